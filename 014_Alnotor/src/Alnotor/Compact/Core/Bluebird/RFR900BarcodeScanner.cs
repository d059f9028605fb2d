/*
 * Bridges a reader wrapper to the BarcodeScanner base. The constructor fetches the wrapper and
 * subscribes to its read event, and turning the scanner on or off only toggles the wrapper's
 * trigger key plus a local flag. Each non-empty read has any ";sym:" suffix cut off before it is
 * reported through OnScan.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.Core.Android;
using Alnotor.Warehouse.Compact;
using System;

namespace Alnotor.Compact.Core.Bluebird
{
    public class RFR900BarcodeScanner : BarcodeScanner
    {
        private Context context;
        private ReaderWrapper wrapper;
        private bool isTurnedOn;

        public RFR900BarcodeScanner(Context context)
        {
            this.context = context;
            if (wrapper == null)
            {
                // GetReader can return null; the scanner is then built without a reader, and
                // turning it on or off only flips isTurnedOn.
                wrapper = ReaderWrapper.GetReader(context);
                if (wrapper != null)
                {
                    wrapper.SetTriggerMode(1);
                    wrapper.BarcodeRead += Wrapper_BarcodeRead;
                    wrapper.SetTriggerMode(1);
                    wrapper.SetModeKeyEnable(0);
                }
            }
        }


        private void Wrapper_BarcodeRead(object sender, EventArgs e)
        {
            if (sender != null)
            {
                // The scanned text arrives as the event sender, not in the event args; a sender
                // that is not a string becomes null and is ignored.
                string data = sender as string;

                if (!String.IsNullOrEmpty(data))
                {
                    // For example, "ABC;sym:X" gives 3 here, so only "ABC" is reported.
                    int sym = data.IndexOf(";sym:");
                    if (sym >= 0)
                    {
                        data = data.Substring(0, sym);
                    }

                    TurnOffAfterSuccessScan();
                    OnScan(data, Barcoding.BarcodeType.Unknown, true);
                }

            }
        }

        ~RFR900BarcodeScanner()
        {
            this.Dispose(false);
        }


        /// <summary>
        /// Unhooking the handler stops the wrapper from calling back into this instance. Because
        /// wrapper is then nulled, a second call goes straight to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (wrapper != null)
            {
                wrapper.BarcodeRead -= Wrapper_BarcodeRead;
                wrapper = null;
            }
            base.Dispose(disposing);
        }



        public override bool IsTurnedOn
        {
            get { return isTurnedOn; }
        }

        protected override void TurnOffInternal()
        {
            // The guard makes repeated turn-off calls do nothing, and the flag changes even when
            // no wrapper exists.
            if (isTurnedOn)
            {
                isTurnedOn = false;
                if (wrapper != null)
                {
                    wrapper.TriggerKeyEnabled = false;
                }
            }
        }
        protected override void TurnOnInternal()
        {
            if (!isTurnedOn)
            {
                isTurnedOn = true;
                if (wrapper != null)
                {
                    wrapper.TriggerKeyEnabled = true;
                }
            }
        }
    }
}
