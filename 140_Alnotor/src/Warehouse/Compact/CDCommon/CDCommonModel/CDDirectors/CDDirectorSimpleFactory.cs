/*
 * Chooses which exchange director to build from a connection mode and an optional error message.
 * Create asks GetDirectorType for a key, which is a mode prefix plus an error suffix when the
 * message is recognised as a known error, then switches on that key to create one of four
 * directors. The localized texts below are what the message is searched for, so the chosen key
 * depends on the current language's strings.
 */
using System;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces;
using Alnotor.Warehouse.Compact.Forms.CDBuilderImpl.Directors;
using System.Text.RegularExpressions;
using Alnotor.Warehouse.Compact.Forms.CDDirectors;
using Alnotor.Warehouse.Compact.Forms.CDCloudLiteModel.CDCloudLiteDirectors;

namespace Alnotor.Warehouse.Compact.CDCommon.CDCommonModel.CDDirectors
{
    public class CDDirectorSimpleFactory : ISimpleFactory<ICDDirector<IChainResponsibilityHandler<CDContext>>, DirectorFactoryData>
    {
        public const string INTERNET_EXCHANGE = "INTERNET_EXCHANGE_";
        public const string LOCAL_EXCHANGE = "LOCAL_EXCHANGE_";
        public const string EXCEPTED_ERROR = "EXCEPTED_ERROR"; 
        /// <summary>
        /// These joined keys must equal what GetDirectorType returns: LOCAL_EXCHANGE_ plus
        /// EXCEPTED_ERROR gives LOCAL_EXCHANGE_EXCEPTED_ERROR, which is the case label Create
        /// matches.
        /// </summary>
        public const string LOCAL_EXCHANGE_EXCEPTED_ERROR_MODE=LOCAL_EXCHANGE + EXCEPTED_ERROR;
        public const string INTERNET_EXCHANGE_EXCEPTED_ERROR_MODE = INTERNET_EXCHANGE + EXCEPTED_ERROR;

        /// <summary>
        /// These static fields are resolved through LR.Get when the type is first initialized, and
        /// GetDirectorType looks for them as substrings of the incoming message.
        /// </summary>
        public static string NOT_UPLOAD_APP_DESCRIPTION_FILE = Alnotor.LR.Get("Failed to upload the app description file."); 
        public static string NO_USER_IN_CONF_TEXT = Alnotor.LR.Get("There are no users in the configuration.");
        public static string NO_WAREHOUSES_IN_CONF_TEXT = Alnotor.LR.Get("There are no warehouses in the configuration.");
        public static string INCOMPATIBILITY_CONFIGURATION = Alnotor.LR.Get("The configuration was created for a later version of the program"); 
        public static string INCOMPATIBILITY_VERSIONS_TEXT_2 = Alnotor.LR.Get("is too low to work correctly with the server version");  
        public static string APP_SERVER_TEXT = Alnotor.LR.Get("The App Server");
        public static string VERSIONS_REGEX_PATTERN =  Alnotor.LR.Get("The App Server \\(([^\\(\\)]*)\\) and the App \\(([^\\(\\)]*)\\) are incompatible"); 
        public static string ANOTHER_BASE_ERROR_TEXT = Alnotor.LR.Get("Attempt to connect to the database of another product");
        public static string TIMEOUT_FROM_SERVER_RESPONSE = Alnotor.LR.Get("Timed out waiting for server response"); 
        public static string CONFIG_FILE_NOT_FOUND_TEXT = Alnotor.LR.Get("The configuration file was not found or has an incorrect format."); 
        public static string COULD_NOT_LOAD_CONFIGURATION = Alnotor.LR.Get("Couldn't load the configuration file."); 

        /// <summary>
        /// Builds the key Create switches on. LOCAL with a message containing the no-users text
        /// yields LOCAL_EXCHANGE_EXCEPTED_ERROR, and LOCAL with a null message yields
        /// LOCAL_EXCHANGE. Any other mode gets an empty prefix, so its key matches no case.
        /// </summary>
        private string GetDirectorType(string message, DirectorMode directorType)
        {
            var accessMode = directorType switch
            {
                DirectorMode.LOCAL => LOCAL_EXCHANGE,
                DirectorMode.INTERNET => INTERNET_EXCHANGE,
                _ => string.Empty
            };

            if (string.IsNullOrEmpty(message))
                return accessMode;

            string errorMode = string.Empty;
            // Contains is an ordinal, case-sensitive substring test, so a message must carry one
            // of these localized texts verbatim to count as an expected error.
            if (message.Contains(NO_USER_IN_CONF_TEXT) ||
                message.Contains(NO_WAREHOUSES_IN_CONF_TEXT) ||
                message.Contains(NOT_UPLOAD_APP_DESCRIPTION_FILE) ||
                message.Contains(INCOMPATIBILITY_CONFIGURATION) ||
                message.Contains(INCOMPATIBILITY_VERSIONS_TEXT_2) ||
                message.Contains(ANOTHER_BASE_ERROR_TEXT) ||
                message.Contains(TIMEOUT_FROM_SERVER_RESPONSE) ||
                message.Contains(CONFIG_FILE_NOT_FOUND_TEXT) ||
                message.Contains(COULD_NOT_LOAD_CONFIGURATION))
            {
                errorMode = EXCEPTED_ERROR;
            }
            else if (message.Contains(Alnotor.LR.Get(APP_SERVER_TEXT)))
            {
                string pattern = VERSIONS_REGEX_PATTERN;
                var match = (new Regex(pattern)).Match(message);
                if (match.Success)
                    errorMode = EXCEPTED_ERROR;
            }
            return accessMode + errorMode;
        }

        public ICDDirector<IChainResponsibilityHandler<CDContext>> Create(DirectorFactoryData param)
        {
            string modeKey = GetDirectorType(param.Message, param.Mode);
            ICDDirector<IChainResponsibilityHandler<CDContext>> director ;
            // A key that matches no case, such as one built from a mode other than LOCAL or
            // INTERNET, ends in ArgumentException.
            switch (modeKey)
            {
                case LOCAL_EXCHANGE:
                    director = new CDLocalExchangeDirector();
                break;
                case LOCAL_EXCHANGE_EXCEPTED_ERROR_MODE:
                    director = new CDLocalExchangeExceptedErrorDirector();
                break;
                case INTERNET_EXCHANGE:
                    director = new CDCloudLiteDirector();
                break;
                case INTERNET_EXCHANGE_EXCEPTED_ERROR_MODE:
                    director = new CDCloutLiteExceptedErrorDirector();
                break;
                default:
                throw new ArgumentException("Invalid parameter value", nameof(param));
            }

            return director;
        }
    }

    public class DirectorFactoryData
    {

        /// <summary>
        /// Message stays null here, which GetDirectorType treats as no error and so returns the
        /// plain mode prefix.
        /// </summary>
        public DirectorFactoryData(DirectorMode mode)
        {
            Mode = mode;
        }

        public DirectorFactoryData(string message, DirectorMode mode)
        {
            Message = message;
            Mode = mode;
        }
        
        public string Message { get; set; }
        public DirectorMode Mode { get; set; }
    }
}
