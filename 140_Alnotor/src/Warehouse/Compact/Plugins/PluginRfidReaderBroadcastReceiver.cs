/*
 * Carries plugin-service broadcasts back to one PluginRfidReader, which creates and registers it
 * for the two actions below. OnReceive turns a tag-read intent into an RfidServiceTag for
 * OnTagRead and a write-result intent into arguments for OnTagWrite. Other actions are ignored.
 */
using System;
using Android.App;
using Android.Content;
using Alnotor.PluginInterop.Rfid;

namespace Alnotor.Warehouse.Compact.Plugins
{
    public class PluginRfidReaderBroadcastReceiver : BroadcastReceiver
    {
        public const string INTENT_READ_ACTION_NAME = "com.alnotor.plugins.onRfidTagRead";
        public const string INTENT_WRITE_ACTION_NAME = "com.alnotor.plugins.onRfidTagWrite";

        private PluginRfidReader _reader;

        public PluginRfidReaderBroadcastReceiver(PluginRfidReader reader)
        {
            _reader = reader;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (_reader == null)
                return;

            string action = intent.Action;
            if (action.Equals(INTENT_READ_ACTION_NAME))
            {
                // Missing integer extras default to 0, so a tag without RSSI reports 0.
                var rfidTag = new RfidServiceTag()
                {
                    CommandId = intent.GetStringExtra("CommandId"),
                    PC = intent.GetStringExtra("PC"),
                    TagId = intent.GetStringExtra("TagId"),
                    TIDData = intent.GetStringExtra("TIDData"),
                    USERData = intent.GetStringExtra("USERData"),
                    RESERVEDData = intent.GetStringExtra("RESERVEDData"),
                    RSSI = intent.GetIntExtra("RSSI", 0),
                    AntennaId = intent.GetIntExtra("AntennaId", 0)
                };

                _reader.OnTagRead(rfidTag);
            }
            else if (action.Equals(INTENT_WRITE_ACTION_NAME))
            {
                string commandId = intent.GetStringExtra("CommandId");
                // A write broadcast without ResultCode reads as 0, which OnTagWrite treats as
                // success.
                int resultCode = intent.GetIntExtra("ResultCode", 0);
                string errorText = intent.GetStringExtra("ErrorText");

                _reader.OnTagWrite(commandId, resultCode, errorText);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // With the reader cleared, any later OnReceive returns at once.
            _reader = null;
            base.Dispose(disposing);
        }
    }
}
