/*
 * Builds command templates: each static method creates a new BaseCommand from a fixed command name
 * and an ordered list of parameter descriptors, each pairing a parameter name with the CLR type
 * its value is declared to have. No state is shared, so every call returns an independent object
 * that the caller fills in without touching other results. Parameters typed BaseCommand or
 * BaseCommand[] hold nested commands, and the methods at the end (ReportParam, AccessParam,
 * AccesscriteriaParam, SelectRecordParam, UntraceableParam) build commands whose names match those
 * parameter names. Parameters built with EnumIntParam have their value written as its integer
 * number.
 */
using MelleVia.Zebra.ENUMS;

namespace MelleVia.Zebra.Commands
{
    /// <summary>
    /// Фабрика команд.
    /// </summary>
    public static class CommandFactory
    {
        /// <summary>
        /// Takes no parameters, so the command carries only its name. Each name string goes to
        /// BaseCommand exactly as written, lower case here and in the adm commands but mixed case
        /// in most others.
        /// </summary>
        public static BaseCommand AbortCommand()
        {
            var command = new BaseCommand("abort");
            return command;
        }

        /// <summary>
        /// Parameterless, like AbortCommand. Each call allocates a fresh BaseCommand, so setting
        /// values on one result never changes another.
        /// </summary>
        public static BaseCommand CapabilitiesCommand()
        {
            var command = new BaseCommand("GetCapabilities");
            return command;
        }

        /// <summary>
        /// Its single Password parameter is declared as string.
        /// </summary>
        public static BaseCommand AdmConnectCommand()
        {
            var command = new BaseCommand("admconnect",
                new BaseParam("Password", typeof (string))
                );
            return command;
        }

        /// <summary>
        /// Takes no parameters; the lower-case name is the whole command.
        /// </summary>
        public static BaseCommand AdmDisconnectCommand()
        {
            var command = new BaseCommand("admdisconnect");
            return command;
        }

        /// <summary>
        /// Also parameterless, so only the name is passed on.
        /// </summary>
        public static BaseCommand AdmListConnectionsCommand()
        {
            var command = new BaseCommand("admlistconnections");
            return command;
        }

        /// <summary>
        /// Three string parameters, listed in the order Password, ReEnter, OldPassword; this list
        /// order is the order BaseCommand receives them in.
        /// </summary>
        public static BaseCommand AdmPasswordCommand()
        {
            var command = new BaseCommand("admpassword",
                new BaseParam("Password", typeof (string)),
                new BaseParam("ReEnter", typeof (string)),
                new BaseParam("OldPassword", typeof (string))
                );
            return command;
        }

        /// <summary>
        /// First of the commands whose first two parameters, ReportConfig and AccessConfig, are
        /// typed BaseCommand; these names match the nested commands built by ReportParam and
        /// AccessParam. The remaining settings mix string, int, short and separate Inc/Exc bool
        /// pairs.
        /// </summary>
        public static BaseCommand AuthenticateCommand()
        {
            var command = new BaseCommand("authenticate",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("MsgData", typeof (string)),
                new BaseParam("MsgLen", typeof (int)),
                new BaseParam("RespLength", typeof (int)),
                new BaseParam("csi", typeof (short)),
                new BaseParam("SentResp", typeof (bool)),
                new BaseParam("StoreResp", typeof (bool)),
                new BaseParam("IncrespLen", typeof (bool)),
                new BaseParam("ExcrespLen", typeof (bool)),
                new BaseParam("CriteriaIndex", typeof (short))
                );
            return command;
        }

        /// <summary>
        /// Takes no parameters; EndAccessSequence and ExecAccessSequence are built by their own
        /// methods below.
        /// </summary>
        public static BaseCommand BeginAccessSequenceCommand()
        {
            var command = new BaseCommand("BeginAccessSequence");
            return command;
        }

        /// <summary>
        /// Uses the same layout as ReadCommand: nested configs, a string Password, Bank typed
        /// RfidBankId, then Offset and Length as short, so each holds at most 32767, and
        /// CriteriaIndex.
        /// </summary>
        public static BaseCommand BlockEraseCommand()
        {
            var command = new BaseCommand("BlockErase",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("Password", typeof (string)),
                new BaseParam("Bank", typeof (RfidBankId)),
                new BaseParam("Offset", typeof (short)),
                new BaseParam("Length", typeof (short)),
                new BaseParam("CriteriaIndex", typeof (short)));
            return command;
        }

        /// <summary>
        /// DoLock is a single bool here, not a do/no pair. BlockMask is a byte array, which
        /// Helper.StringToByteArray can produce from a hex string such as "FF00".
        /// </summary>
        public static BaseCommand BlockPermaLockCommand()
        {
            var command = new BaseCommand("BlockPermaLock",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("Password", typeof (string)),
                new BaseParam("DoLock", typeof (bool)),
                new BaseParam("Bank", typeof (RfidBankId)),
                new BaseParam("BlockPtr", typeof (short)),
                new BaseParam("BlockRange", typeof (short)),
                new BaseParam("BlockMask", typeof (byte[])),
                new BaseParam("CriteriaIndex", typeof (short)));
            return command;
        }

        /// <summary>
        /// Mode is declared as CHANGE_CONFIG_MODE through a plain BaseParam, not EnumIntParam, so
        /// its value does not go through the integer conversion that EnumIntParam applies.
        /// </summary>
        public static BaseCommand ChangeConfigCommand()
        {
            var command = new BaseCommand("ChangeConfig",
                new BaseParam("Mode", typeof (CHANGE_CONFIG_MODE))
                );
            return command;
        }

        /// <summary>
        /// These parameter names start in lower case (override, disableLowPower, password), unlike
        /// most commands; each name is kept exactly as written.
        /// </summary>
        public static BaseCommand ConnectCommand()
        {
            var command = new BaseCommand("Connect",
                new BaseParam("override", typeof (bool)),
                new BaseParam("disableLowPower", typeof (bool)),
                new BaseParam("password", typeof (string))
                );
            return command;
        }

        /// <summary>
        /// Password is typed long here, as in Kill and untraceable, whereas Read, Write, Lock and
        /// the other access commands declare it as string.
        /// </summary>
        public static BaseCommand CryptoCommand()
        {
            var command = new BaseCommand("crypto",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("Password", typeof (long)),
                new BaseParam("KeyId", typeof (int)),
                new BaseParam("IncCustom", typeof (bool)),
                new BaseParam("ExcCustom", typeof (bool)),
                new BaseParam("Challenge", typeof (string)),
                new BaseParam("Profile", typeof (int)),
                new BaseParam("bc", typeof (int)),
                new BaseParam("ProtMode", typeof (int)),
                new BaseParam("Offset", typeof (int)),
                new BaseParam("CriteriaIndex", typeof (short))
                );
            return command;
        }

        /// <summary>
        /// Parameterless; it only carries its name.
        /// </summary>
        public static BaseCommand EndAccessSequenceCommand()
        {
            var command = new BaseCommand("EndAccessSequence");
            return command;
        }

        /// <summary>
        /// Takes a nested ReportConfig but, unlike the tag-access commands, no AccessConfig.
        /// DoSelect and NoSelect are two separate bool parameters rather than one switch.
        /// </summary>
        public static BaseCommand ExecAccessSequenceCommand()
        {
            var command = new BaseCommand("ExecAccessSequence",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("DoSelect", typeof (bool)),
                new BaseParam("NoSelect", typeof (bool)),
                new BaseParam("CriteriaIndex", typeof (short))
                );
            return command;
        }

        /// <summary>
        /// Parameterless query; only the name is passed.
        /// </summary>
        public static BaseCommand GetAllSupportedRegionsCommand()
        {
            var command = new BaseCommand("GetAllSupportedRegions");
            return command;
        }

        /// <summary>
        /// attnum is an int, the same name and type that SetAttrCommand declares for the attribute
        /// it writes.
        /// </summary>
        public static BaseCommand GetAttrInfoCommand()
        {
            var command = new BaseCommand("GetAttrInfo",
                new BaseParam("attnum", typeof (int))
                );
            return command;
        }

        /// <summary>
        /// Three independent bool parameters, so any combination of battery, temperature and power
        /// can be set.
        /// </summary>
        public static BaseCommand GetDeviceInfoCommand()
        {
            var command = new BaseCommand("GetDeviceInfo",
                new BaseParam("battery", typeof (bool)),
                new BaseParam("temperature", typeof (bool)),
                new BaseParam("power", typeof (bool))
                );
            return command;
        }

        /// <summary>
        /// region uses the two-argument BaseParam here, while SetRegulatoryCommand declares region
        /// with the extra true argument.
        /// </summary>
        public static BaseCommand GetRegionCommand()
        {
            var command = new BaseCommand("GetRegion",
                new BaseParam("region", typeof (string))
                );
            return command;
        }

        /// <summary>
        /// The next three commands take no parameters.
        /// </summary>
        public static BaseCommand GetSupportedLinkprofilesCommand()
        {
            var command = new BaseCommand("GetSupportedLinkprofiles");
            return command;
        }

        public static BaseCommand GetTagsCommand()
        {
            var command = new BaseCommand("GetTags"); 
            return command;
        }

        public static BaseCommand GetVersionCommand()
        {
            var command = new BaseCommand("GetVersion");
            return command;
        }

        /// <summary>
        /// Carries only the two nested configs, with no Password or CriteriaIndex, unlike the
        /// access commands.
        /// </summary>
        public static BaseCommand InventoryCommand()
        {
            var command = new BaseCommand("Inventory",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand))
                );
            return command;
        }

        /// <summary>
        /// Password is typed long, and there are no Bank, Offset or Length parameters.
        /// </summary>
        public static BaseCommand KillCommand()
        {
            var command = new BaseCommand("Kill",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("Password", typeof (long)),
                new BaseParam("CriteriaIndex", typeof (short)));
            return command;
        }

        /// <summary>
        /// epc and epm are byte arrays, which Helper.StringToByteArray can build from hex text, and
        /// version is a short.
        /// </summary>
        public static BaseCommand LocateTagCommand()
        {
            var command = new BaseCommand("LocateTag",
                new BaseParam("version", typeof (short)),
                new BaseParam("epc", typeof (byte[])),
                new BaseParam("epm", typeof (byte[])));
            return command;
        }

        /// <summary>
        /// The five permission fields use EnumIntParam typed ACCESS_PERMISSIONS, so a value of
        /// SECURED_ACCESSIBLE is written as "2" and ACCESSIBLE as "0".
        /// </summary>
        public static BaseCommand LockCommand()
        {
            var command = new BaseCommand("Lock",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("Password", typeof (string)),
                new EnumIntParam("KillPwd", typeof (ACCESS_PERMISSIONS)),
                new EnumIntParam("AccessPwd", typeof (ACCESS_PERMISSIONS)),
                new EnumIntParam("EpcMem", typeof (ACCESS_PERMISSIONS)),
                new EnumIntParam("TidMem", typeof (ACCESS_PERMISSIONS)),
                new EnumIntParam("UserMem", typeof (ACCESS_PERMISSIONS)),
                new BaseParam("CriteriaIndex", typeof (short)));
            return command;
        }

        /// <summary>
        /// All 29 parameters are bool On/Off, Inc/Exc or Enable/Disable pairs except DebugLevel,
        /// which is a byte from 0 to 255. Irregular casing such as ExcStopoperationNotify is kept
        /// verbatim.
        /// </summary>
        public static BaseCommand ProtocolConfigCommand()
        {
            var command = new BaseCommand("ProtocolConfig",
                new BaseParam("EchoOn", typeof (bool)),
                new BaseParam("EchoOff", typeof (bool)),
                new BaseParam("IncCRC", typeof (bool)),
                new BaseParam("ExcCRC", typeof (bool)),
                new BaseParam("EnableDebug", typeof (bool)),
                new BaseParam("DisableDebug", typeof (bool)),
                new BaseParam("DebugLevel", typeof (byte)),
                new BaseParam("IncOperEndSummaryNotify", typeof (bool)),
                new BaseParam("ExcOperEndSummaryNotify", typeof (bool)),
                new BaseParam("IncInvEndSummaryNotify", typeof (bool)),
                new BaseParam("ExcInvEndSummaryNotify", typeof (bool)),
                new BaseParam("IncStartOperationNotify", typeof (bool)),
                new BaseParam("ExcStartOperationNotify", typeof (bool)),
                new BaseParam("IncStopOperationNotify", typeof (bool)),
                new BaseParam("ExcStopoperationNotify", typeof (bool)),
                new BaseParam("Inctriggereventnotify", typeof (bool)),
                new BaseParam("Exctriggereventnotify", typeof (bool)),
                new BaseParam("IncBatteryEventNotify", typeof (bool)),
                new BaseParam("ExcBatteryEventNotify", typeof (bool)),
                new BaseParam("IncTemperatureEventNotify", typeof (bool)),
                new BaseParam("ExcTemperatureEventNotify", typeof (bool)),
                new BaseParam("IncPowerEventNotify", typeof (bool)),
                new BaseParam("ExcPowerEventNotify", typeof (bool)),
                new BaseParam("IncDatabaseEventNotify", typeof (bool)),
                new BaseParam("ExcDatabaseEventNotify", typeof (bool)),
                new BaseParam("IncRadioerrorEventNotify", typeof (bool)),
                new BaseParam("ExcRadioerrorEventNotify", typeof (bool)),
                new BaseParam("IncBatchmodeEventNotify", typeof (bool)),
                new BaseParam("ExcBatchmodeEventNotify", typeof(bool))
                );
            return command;
        }

        /// <summary>
        /// Parameterless; it only carries its name.
        /// </summary>
        public static BaseCommand PurgeTagsCommand()
        {
            var command = new BaseCommand("PurgeTags");
            return command;
        }

        /// <summary>
        /// This is the tag-access layout shared with BlockErase: nested ReportConfig and
        /// AccessConfig, a string Password, an RfidBankId Bank, short Offset and Length, and a
        /// short CriteriaIndex.
        /// </summary>
        public static BaseCommand ReadCommand()
        {
            var command = new BaseCommand("Read",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("Password", typeof (string)),
                new BaseParam("Bank", typeof (RfidBankId)),
                new BaseParam("Offset", typeof (short)),
                new BaseParam("Length", typeof (short)),
                new BaseParam("CriteriaIndex", typeof (short)));
            return command;
        }

        /// <summary>
        /// Uses int wordptr and bitcount instead of Bank, Offset and Length; the command name is
        /// lower case.
        /// </summary>
        public static BaseCommand ReadBufferCommand()
        {
            var command = new BaseCommand("readbuffer",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("Password", typeof (string)),
                new BaseParam("wordptr", typeof (int)),
                new BaseParam("bitcount", typeof (int)),
                new BaseParam("CriteriaIndex", typeof (short)));
            return command;
        }

        /// <summary>
        /// Its one parameter holds an array of nested commands; AccesscriteriaParam builds commands
        /// with the same name, Accesscriteria.
        /// </summary>
        public static BaseCommand SetAccessCriteriaCommand()
        {
            var command = new BaseCommand("SetAccessCriteria",
                new BaseParam("Accesscriteria", typeof (BaseCommand[]))
                );
            return command;
        }

        /// <summary>
        /// Power and LinkProfileIndex are short, while Tari is an int.
        /// </summary>
        public static BaseCommand SetAntennaConfigurationCommand()
        {
            var command = new BaseCommand("SetAntennaConfiguration",
                new BaseParam("Power", typeof (short)),
                new BaseParam("LinkProfileIndex", typeof (short)),
                new BaseParam("Tari", typeof (int)),
                new BaseParam("DoSelect", typeof (bool)),
                new BaseParam("NoSelect", typeof (bool))
                );
            return command;
        }

        /// <summary>
        /// Only atttype is built with the three-argument BaseParam and true; attvalue and offset
        /// are int.
        /// </summary>
        public static BaseCommand SetAttrCommand()
        {
            var command = new BaseCommand("SetAttr",
               new BaseParam("attnum", typeof (int)), 
               new BaseParam("atttype", typeof (string), true),
               new BaseParam("attvalue", typeof (int)),
               new BaseParam("offset", typeof (int))
               );
            return command;
        }

        /// <summary>
        /// Enable and Disable are separate bool parameters.
        /// </summary>
        public static BaseCommand SetDynamicPowerCommand()
        {
            var command = new BaseCommand("SetDynamicPower",
                new BaseParam("Enable", typeof (bool)),
                new BaseParam("Disable", typeof (bool))
                );
            return command;
        }

        /// <summary>
        /// The first three parameters are EnumIntParam typed SL_FLAG, SESSION and STATE, so their
        /// values go through the int cast in EnumIntParam. Population stays a plain int BaseParam.
        /// </summary>
        public static BaseCommand SetQueryParamsCommand()
        {
            var command = new BaseCommand("SetQueryParams",
                new EnumIntParam("QuerySelect", typeof (SL_FLAG)),
                new EnumIntParam("QuerySession", typeof (SESSION)),
                new EnumIntParam("QueryTarget", typeof (STATE)),
                new BaseParam("Population", typeof (int))
                );
            return command;
        }

        /// <summary>
        /// region is declared with the extra true argument, hopping uses the hoppingon/hoppingoff
        /// pair, and enabledchannels is a string.
        /// </summary>
        public static BaseCommand SetRegulatoryCommand()
        {
            var command = new BaseCommand("SetRegulatory",
                new BaseParam("region", typeof (string), true),
                new BaseParam("hoppingon", typeof (bool)),
                new BaseParam("hoppingoff", typeof (bool)),
                new BaseParam("enabledchannels", typeof (string))
                );
            return command;
        }
		
        /// <summary>
        /// Wraps one nested command, built by ReportParam, which is also named ReportConfig.
        /// </summary>
        public static BaseCommand SetReportConfigCommand()
        {
            var command = new BaseCommand("SetReportConfig",
                new BaseParam("ReportConfig", typeof (BaseCommand))
                );
            return command;
        }

        /// <summary>
        /// Holds an array of nested commands built by SelectRecordParam, all named SelectRecord
        /// like the parameter.
        /// </summary>
        public static BaseCommand SetSelectRecordsCommand()
        {
            var command = new BaseCommand("SetSelectRecords",
                new BaseParam("SelectRecord", typeof (BaseCommand[]))
                );
            return command;
        }

        /// <summary>
        /// TriggerType is an EnumIntParam of TRIGGER_ID, and StartDelay is a long.
        /// </summary>
        public static BaseCommand SetStartTriggerCommand()
        {
            var command = new BaseCommand("SetStartTrigger",
                new BaseParam("StartOnHandHeldTrigger", typeof (bool)),
                new BaseParam("IgnoreHandHeldTrigger", typeof (bool)),
                new EnumIntParam("TriggerType", typeof (TRIGGER_ID)),
                new BaseParam("StartDelay", typeof (long)),
                new BaseParam("Repeat", typeof (bool)),
                new BaseParam("NoRepeat", typeof (bool))
                );
            return command;
        }

        /// <summary>
        /// Each of the four stop conditions pairs an enable/disable switch with its limit: tag
        /// count, timeout and inventory count are long, access count is int. That gives 15
        /// parameters in all, and the casing of names such as enableStopOnAccessCount is kept
        /// verbatim.
        /// </summary>
        public static BaseCommand SetStopTriggerCommand()
        {
            var command = new BaseCommand("SetStopTrigger",
                new BaseParam("StopOnHandHeldTrigger", typeof (bool)),
                new BaseParam("IgnoreHandHeldTrigger", typeof (bool)),
                new EnumIntParam("TriggerType", typeof (TRIGGER_ID)),
                new BaseParam("EnableStopOntagcount", typeof (bool)),
                new BaseParam("DisableStopOntagcount", typeof (bool)),
                new BaseParam("StopTagCount", typeof (long)),
                new BaseParam("EnableStopOnTimeout", typeof (bool)),
                new BaseParam("DisableStopOnTimeout", typeof (bool)),
                new BaseParam("StopTimeout", typeof (long)),
                new BaseParam("EnableStopOnInventoryCount", typeof (bool)),
                new BaseParam("DisableStoponInventoryCount", typeof (bool)),
                new BaseParam("StopInventoryCount", typeof (long)),
                new BaseParam("enableStopOnAccessCount", typeof (bool)),
                new BaseParam("DisableStopOnAccessCount", typeof (bool)),
                new BaseParam("StopAccessCount", typeof (int))
                );
            return command;
        }

        /// <summary>
        /// The name is lower case, and Enable and Disable are two separate bool parameters.
        /// </summary>
        public static BaseCommand SetUniqueReportCommand()
        {
            var command = new BaseCommand("setuniquereport",
                new BaseParam("Enable", typeof (bool)),
                new BaseParam("Disable", typeof (bool))
                );
            return command;
        }

        /// <summary>
        /// version and mode are short, and readrate is an int.
        /// </summary>
        public static BaseCommand SimulateInventoryCommand()
        {
            var command = new BaseCommand("SimulateInventory",
                new BaseParam("version", typeof (short)),
                new BaseParam("mode", typeof (short)),
                new BaseParam("readrate", typeof (int))
                );
            return command;
        }

        /// <summary>
        /// This is the only command with a third nested config, UntraceableConfig, whose name
        /// matches the command built by UntraceableParam. Password is long.
        /// </summary>
        public static BaseCommand UntraceableCommand()
        {
            var command = new BaseCommand("untraceable",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("UntraceableConfig", typeof (BaseCommand)),
                new BaseParam("Password", typeof (long)),
                new BaseParam("CriteriaIndex", typeof (short))
                );
            return command;
        }

        /// <summary>
        /// Like ReadCommand, but with a Data byte array in place of Length and an extra
        /// DoBlockWrite bool.
        /// </summary>
        public static BaseCommand WriteCommand()
        {
            var command = new BaseCommand("Write",
                new BaseParam("ReportConfig", typeof (BaseCommand)),
                new BaseParam("AccessConfig", typeof (BaseCommand)),
                new BaseParam("Password", typeof (string)),
                new BaseParam("Bank", typeof (RfidBankId)),
                new BaseParam("Offset", typeof (short)),
                new BaseParam("Data", typeof (byte[])),
                new BaseParam("DoBlockWrite", typeof (bool)),
                new BaseParam("CriteriaIndex", typeof (short)));
            return command;
        }

        /// <summary>
        /// Builds the nested command for ReportConfig parameters from seven Inc/Exc bool pairs. It
        /// uses the constructor overload with a false argument, as do AccessParam and
        /// UntraceableParam.
        /// </summary>
        public static BaseCommand ReportParam()
        {
            var command = new BaseCommand("ReportConfig", false,
                new BaseParam("IncFirstSeenTime", typeof (bool)),
                new BaseParam("ExcFirstSeenTime", typeof (bool)),
                new BaseParam("IncLastSeenTime", typeof (bool)),
                new BaseParam("ExcLastseenTime", typeof (bool)),
                new BaseParam("IncPC", typeof (bool)),
                new BaseParam("ExcPC", typeof (bool)),
                new BaseParam("IncRSSI", typeof (bool)),
                new BaseParam("ExcRSSI", typeof (bool)),
                new BaseParam("IncPhase", typeof (bool)),
                new BaseParam("ExcPhase", typeof (bool)),
                new BaseParam("IncChannelIndex", typeof (bool)),
                new BaseParam("ExcChannelIndex", typeof (bool)),
                new BaseParam("IncTagSeenCount", typeof (bool)),
                new BaseParam("ExcTagSeenCount", typeof (bool))
                );
            return command;
        }

        /// <summary>
        /// Nested value for AccessConfig parameters. Its password is a long even when nested in
        /// Read or Write, whose own Password is a string, and useaccessfilter is a short.
        /// </summary>
        public static BaseCommand AccessParam()
        {
            var command = new BaseCommand("AccessConfig", false,
                new BaseParam("DoSelect", typeof (bool)),
                new BaseParam("NoSelect", typeof (bool)),
                new BaseParam("EnableSummaryNotify", typeof (bool)),
                new BaseParam("DisableSummaryNotify", typeof (bool)),
                new BaseParam("Power", typeof (short)),
                new BaseParam("useaccessfilter", typeof (short)),
                new BaseParam("password", typeof (long))
                );
            return command;
        }

        /// <summary>
        /// Defines two filters with the same seven-parameter layout, prefixed filter1 and filter2,
        /// where data and mask are byte arrays. It is built without the false argument that the
        /// config commands use.
        /// </summary>
        public static BaseCommand AccesscriteriaParam()
        {
            var command = new BaseCommand("Accesscriteria",
                new BaseParam("filter1maskbank", typeof (RfidBankId)),
                new BaseParam("filter1maskstartpos", typeof (short)),
                new BaseParam("filter1data", typeof (byte[])),
                new BaseParam("filter1mask", typeof (byte[])),
                new BaseParam("filter1matchlength", typeof (short)),
                new BaseParam("filter1domatch", typeof (bool)),
                new BaseParam("filter1nomatch", typeof (bool)),
                new BaseParam("filter2maskbank", typeof (RfidBankId)),
                new BaseParam("filter2maskstartpos", typeof (short)), 
                new BaseParam("filter2data", typeof (byte[])),
                new BaseParam("filter2mask", typeof(byte[])),
                new BaseParam("filter2matchlength", typeof(short)),
                new BaseParam("filter2domatch", typeof(bool)),
                new BaseParam("filter2nomatch", typeof(bool))
                );
            return command;
        }

        /// <summary>
        /// Target and Action go through EnumIntParam. MatchPattern is a byte array, and MatchLength
        /// is a short.
        /// </summary>
        public static BaseCommand SelectRecordParam()
        {
            var command = new BaseCommand("SelectRecord",
                new EnumIntParam("Target", typeof (TARGET)),
                new EnumIntParam("Action", typeof (ACTION)),
                new BaseParam("MaskBank", typeof (RfidBankId)),
                new BaseParam("MaskStartPos", typeof (short)),
                new BaseParam("MatchPattern", typeof (byte[])),
                new BaseParam("MatchLength", typeof (short)),
                new BaseParam("DoTruncate", typeof (bool)),
                new BaseParam("NoTruncate", typeof (bool))
                );
            return command;
        }

        /// <summary>
        /// epcLen and assertu use EnumIntParam although they are typed int and bool. An int value
        /// passes the int cast, so 6 gives "6", while a boxed bool fails it and Convert.ToString
        /// writes "True" or "False".
        /// </summary>
        public static BaseCommand UntraceableParam()
        {
            var command = new BaseCommand("UntraceableConfig", false,
                new EnumIntParam("epcLen", typeof (int)),
                new EnumIntParam("assertu", typeof (bool)),
                new BaseParam("showepc", typeof (bool)),
                new BaseParam("hideepc", typeof (bool)),
                new BaseParam("showtid", typeof (bool)),
                new BaseParam("hidesometid", typeof (bool)),
                new BaseParam("hidealltid", typeof (bool)),
                new BaseParam("showuser", typeof (bool)),
                new BaseParam("hideuser", typeof (bool)),
                new BaseParam("togglerange", typeof (bool)),
                new BaseParam("reducerange", typeof (bool))
                );
            return command;
        }
    }
}
