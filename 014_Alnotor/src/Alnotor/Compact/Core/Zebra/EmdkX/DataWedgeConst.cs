/*
 * Holds the intent actions, extra keys and values used to send commands to DataWedge and to read
 * its scan broadcasts. Keeping them in one place lets the profile setup, the receiver filter and
 * the scan handler agree on the same strings.
 */
namespace Alnotor.Compact.Core.Zebra.EmdkX
{

    static class DataWedgeConst
    {
        /// <summary>
        /// Action that DataWedge is configured to use for scan output. The receiver filters on it
        /// and OnReceive compares against it, so both must stay equal to the profile's
        /// intent_action.
        /// </summary>
        public const string INTENT_FILTER = "com.alnotor.android.ZalvaVik.v3.DWMSDataCapture1.ACTION";

        public const string ACTIVITY_ACTION_FROM_SERVICE =
            "com.alnotor.android.ZalvaVik.v3.DWMSDataCapture1.service.ACTION";

        /// <summary>
        /// Extra keys carried by each scan broadcast. The label type string is looked up in the
        /// decoder table, and the data string is passed on as the scanned value.
        /// </summary>
        public const string DATAWEDGE_INTENT_KEY_SOURCE = "com.symbol.datawedge.source";
        public const string DATAWEDGE_INTENT_KEY_LABEL_TYPE = "com.symbol.datawedge.label_type";
        public const string DATAWEDGE_INTENT_KEY_KEY_DATA = "com.symbol.datawedge.data_string";

        /// <summary>
        /// Name of the profile created at startup and targeted by every SET_CONFIG, so changing it
        /// creates a separate profile.
        /// </summary>
        public const string EXTRA_PROFILENAME = "DWMSDataCapture1";
        public const string EXTRA_GET_VERSION_INFO = "com.symbol.datawedge.api.GET_VERSION_INFO";
        public const string EXTRA_CREATE_PROFILE = "com.symbol.datawedge.api.CREATE_PROFILE";
        public const string EXTRA_KEY_APPLICATION_NAME = "com.symbol.datawedge.api.APPLICATION_NAME";
        public const string EXTRA_KEY_NOTIFICATION_TYPE = "com.symbol.datawedge.api.NOTIFICATION_TYPE";
        public const string EXTRA_SOFT_SCAN_TRIGGER = "com.symbol.datawedge.api.SOFT_SCAN_TRIGGER";
        public const string EXTRA_RESULT_NOTIFICATION = "com.symbol.datawedge.api.NOTIFICATION";
        public const string EXTRA_REGISTER_NOTIFICATION = "com.symbol.datawedge.api.REGISTER_FOR_NOTIFICATION";
        public const string EXTRA_UNREGISTER_NOTIFICATION = "com.symbol.datawedge.api.UNREGISTER_FOR_NOTIFICATION";
        public const string EXTRA_SET_CONFIG = "com.symbol.datawedge.api.SET_CONFIG";
        
        public const string EXTRA_RESULT_NOTIFICATION_TYPE = "NOTIFICATION_TYPE";
        public const string EXTRA_KEY_VALUE_SCANNER_STATUS = "SCANNER_STATUS";
        public const string EXTRA_KEY_VALUE_PROFILE_SWITCH = "PROFILE_SWITCH";
        public const string EXTRA_KEY_VALUE_CONFIGURATION_UPDATE = "CONFIGURATION_UPDATE";
        public const string EXTRA_KEY_VALUE_NOTIFICATION_STATUS = "STATUS";
        public const string EXTRA_KEY_VALUE_NOTIFICATION_PROFILE_NAME = "PROFILE_NAME";
        public const string EXTRA_SEND_RESULT = "SEND_RESULT";
        public const string EXTRA_EMPTY = "";
        public const string EXTRA_RESULT_GET_VERSION_INFO = "com.symbol.datawedge.api.RESULT_GET_VERSION_INFO";
        public const string EXTRA_RESULT = "RESULT";
        public const string EXTRA_RESULT_INFO = "RESULT_INFO";
        public const string EXTRA_COMMAND = "COMMAND";

        /// <summary>
        /// Action used for every command broadcast sent to DataWedge.
        /// </summary>
        public const string ACTION_DATAWEDGE = "com.symbol.datawedge.api.ACTION";
        /// <summary>
        /// Notification and result actions that the receiver registers for alongside scan output.
        /// </summary>
        public const string ACTION_RESULT_NOTIFICATION = "com.symbol.datawedge.api.NOTIFICATION_ACTION";
        public const string ACTION_RESULT = "com.symbol.datawedge.api.RESULT_ACTION";
    }
}
