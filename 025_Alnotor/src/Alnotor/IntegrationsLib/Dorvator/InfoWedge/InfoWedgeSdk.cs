/*
 * Builds the broadcasts and the filter used to talk to the external scan application, and logs its
 * command replies. SetInfoWedgeStatus sends the enable or disable command. GetIntentFilter admits
 * both scan data and command results, and LogIntent writes out any known result extras.
 * InfoWedgeScanner creates one instance and uses all three methods.
 */
using System;
using System.Text;
using Android.Content;

namespace Alnotor.IntegrationsLib.Dorvator.InfoWedge
{
    public sealed class InfoWedgeSdk
    {
        //Dorvator_Integration_Guide_1.0.2.pdf
        public const string SCAN_SERVICE_PACKAGE_NAME = "com.rscja.infowedge";

        /// <summary>
        /// Action and extra names are built by joining this prefix with a suffix. For example, the
        /// command action becomes com.symbol.infowedge.api.ACTION.
        /// </summary>
        private const string PREFIX_API = "com.symbol.infowedge.api.";
        private const string POSTFIX_ACTION = "ACTION";
        private const string POSTFIX_ENABLE_INFOWEDGE = "ENABLE_INFOWEDGE";

        public const string BARCODE_INTENT_NAME = "com.infowedge.data";
        public const string BARCODE_VALUE_EXTRA_NAME = "data_string";
        public const string BARCODE_TYPE_EXTRA_NAME = "symbology";

        private const string COMMAND_IDENTIFIER = "COMMAND_IDENTIFIER";

        private const string SEND_RESULT = "SEND_RESULT";
        private const string TRUE = "true";

        private readonly Context _context;

        internal InfoWedgeSdk(Context context)
        {
            _context = context;
        }

        public void SetInfoWedgeStatus(bool enabled)
        {
            var infoWedgeCommand = new Intent();
            infoWedgeCommand.SetAction($"{PREFIX_API}{POSTFIX_ACTION}");
            // The enabled flag is sent as a boolean extra named
            // com.symbol.infowedge.api.ENABLE_INFOWEDGE.
            infoWedgeCommand.PutExtra($"{PREFIX_API}{POSTFIX_ENABLE_INFOWEDGE}", enabled);
            // SEND_RESULT is sent as the string "true", not as a boolean. COMMAND_IDENTIFIER
            // carries ENABLE_INFOWEDGE, which LogIntent prints as COMMAND ID if a reply carries
            // it.
            infoWedgeCommand.PutExtra(SEND_RESULT, TRUE);
            infoWedgeCommand.PutExtra(COMMAND_IDENTIFIER, POSTFIX_ENABLE_INFOWEDGE);
            _context.SendBroadcast(infoWedgeCommand);
        }

        public IntentFilter GetIntentFilter()
        {
            // Admits the scan data action and com.symbol.infowedge.api.RESULT_ACTION, and adds the
            // DEFAULT category to the filter.
            var intentFilter = new IntentFilter(BARCODE_INTENT_NAME);
            intentFilter.AddAction($"{PREFIX_API}RESULT_ACTION");
            intentFilter.AddCategory("android.intent.category.DEFAULT");

            return intentFilter;
        }

        public void LogIntent(Intent intent)
        {
            if (intent == null)
            {
                return;
            }

            try
            {
                // Each extra is added only if present, so an intent with none of them writes
                // nothing. Example: an intent whose only extra is RESULT "SUCCESS" logs the single
                // line RESULT: SUCCESS.
                StringBuilder sb = new StringBuilder();

                if (intent.HasExtra($"{PREFIX_API}RESULT_GET_INFOWEDGE_STATUS"))
                {
                    var enabled = intent.GetStringExtra($"{PREFIX_API}RESULT_GET_INFOWEDGE_STATUS");

                    sb.AppendLine("INFO WEDGE STATUS: " + enabled);
                }

                if (intent.HasExtra("COMMAND"))
                {
                    var command = intent.GetStringExtra("COMMAND");

                    sb.AppendLine("COMMAND: " + command);
                }

                if (intent.HasExtra(COMMAND_IDENTIFIER))
                {
                    var commandId = intent.GetStringExtra(COMMAND_IDENTIFIER);

                    sb.AppendLine("COMMAND ID: " + commandId);
                }

                if (intent.HasExtra("RESULT"))
                {
                    var result = intent.GetStringExtra("RESULT");

                    sb.AppendLine("RESULT: " + result);
                }

                if (intent.HasExtra("RESULT_INFO"))
                {
                    sb.AppendLine("+ RESULT INFO:");

                    // Every key of the RESULT_INFO bundle is listed on its own indented line. A
                    // null bundle adds only the heading.
                    var resultInfo = intent.GetBundleExtra("RESULT_INFO");

                    var keys = resultInfo?.KeySet();
                    if (keys != null)
                    {
                        foreach (var key in keys)
                        {
                            sb.AppendLine("\t- " + key + ": " + resultInfo.Get(key));
                        }
                    }
                }

                if (sb.Length > 0)
                {
                    var info = sb.ToString();

                    Log.Write(info);
                    Log.LogCat(info, "MS_INFOWEDGE");
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading extras is logged at Info level and never reaches the
                // caller.
                Log.Write(ex, Log.LogType.Info);
            }
        }
    }
}
