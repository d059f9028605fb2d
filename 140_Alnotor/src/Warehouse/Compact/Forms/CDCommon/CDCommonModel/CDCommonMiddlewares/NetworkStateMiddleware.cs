/*
 * Checks whether any network is available. When ConnectionDiagnostics reports a network, it
 * records ConnectToNetworkOk and defers to base.Handle. Otherwise it records NotConnectedToNetwork
 * with the last server version and a bold label, fills the instruction, button and error fields,
 * and returns without base.Handle. An exception from any step is logged, and the context is
 * returned as it stands, also without base.Handle.
 */
namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares
{
    using System;
    using Compact.Exchanging.Diagnostics;
    using ConnectionDiagnostic.CDCommon.CDCommonModel;

    public class NetworkStateMiddleware : CDChainResponsibilityBase
    {
        private static readonly string NO_NETWORK_STATUS_VALUE_TEXT =
            LR.Get("No network available on the device, turn on Wi-Fi or mobile network.");

        private static readonly string NO_NETWORK_TEXT = LR.Get("No network");

        public override CDContext Handle(CDContext context)
        {
            try
            {
                if (ConnectionDiagnostics.CheckAnyNetworkStatus())
                {
                    context.Response.Statuses.Add(CDCommonStatus.ConnectToNetworkOk, new CDCommonStatusValue(OK_TEXT));
                    return base.Handle(context);
                }
                else
                {
                    // An empty string when no server version has been stored, so the status always
                    // gets a non-null first entry.
                    string lastServerVersionString = DataStorage.LastServerVersion == null
                        ? string.Empty
                        : DataStorage.LastServerVersion.ToString();
                    context.Response.Statuses.Add(CDCommonStatus.NotConnectedToNetwork,
                        new CDCommonStatusValue(new[]
                        {
                            lastServerVersionString,
                            GetBoldString(NO_NETWORK_TEXT)
                        }, null, null));
                    context.Response.InstructionMessage = GetTakeActionText(NO_NETWORK_STATUS_VALUE_TEXT);
                    context.Response.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    context.Response.ErrorCode = "CCT0001";
                    context.Response.SupportUrl = "https://kb.example/ru/3.4/cct0001";
                    context.Response.ButtonText = READ_INSTRUCTION_TEXT;
                    context.Response.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    context.Response.IsExpectedError = true;
                    return context;
                }
            }
            catch (Exception e)
            {
                // Any response fields set before the exception stay as they are.
                Log.Write(e);
                return context;
            }
        }
    }
}
