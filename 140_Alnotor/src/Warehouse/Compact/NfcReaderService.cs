/*
 * Wraps Android NFC reader mode behind INfcReaderService, fetching the activity through the
 * supplied delegate on each call. StartListening turns on reader mode for NfcA, NfcB, NfcF and
 * NfcV on the UI thread. The nested callback passes each discovered tag to OnTagDiscovered, which
 * converts it to TagScannedData and raises OnTagScanned while listening. The volatile flag is set
 * only inside the posted UI-thread actions, so it may still read false right after StartListening
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Nfc;
using Android.Nfc.Tech;
using Java.Interop;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Compact
{
    public class NfcReaderService : INfcReaderService
    {
        private readonly Func<Activity> _getActivity;

        private readonly ReaderCallback _callback;
        private volatile bool _isListening;

        public NfcReaderService(Func<Activity> getActivity)
        {
            _getActivity = getActivity ?? throw new ArgumentNullException(nameof(getActivity));
            _callback = new ReaderCallback(this);
        }

        private Activity GetActivity()
        {
            return _getActivity.Invoke();
        }

        private NfcAdapter GetAdapter()
        {
            var activity = GetActivity();
            if (activity == null) return null;
            return NfcAdapter.GetDefaultAdapter(activity);
        }

        public bool IsAvailable => GetAdapter() != null;

        public bool IsEnabled => GetAdapter()?.IsEnabled == true;

        public bool IsListening => _isListening;

        public event EventHandler<TagScannedData> OnTagScanned;

        public void StartListening()
        {
            var activity = GetActivity();
            var adapter = GetAdapter();
            // Does nothing when there is no activity, no NFC hardware, NFC is switched off or
            // reader mode is already on.
            if (activity == null || adapter == null) return;
            if (!adapter.IsEnabled) return;
            if (_isListening) return;

            const NfcReaderFlags flags = NfcReaderFlags.NfcA | NfcReaderFlags.NfcB | NfcReaderFlags.NfcF | NfcReaderFlags.NfcV;

            activity.RunOnUiThread(() =>
            {
                try
                {
                    adapter.EnableReaderMode(activity, _callback, flags, null);
                    _isListening = true;
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                    _isListening = false;
                }
            });
        }

        public void StopListening()
        {
            var adapter = GetAdapter();
            var act = GetActivity();
            // With no activity or adapter there is nothing to disable, so only the flag is
            // cleared.
            if (adapter == null || act == null)
            {
                _isListening = false;
                return;
            }

            act.RunOnUiThread(() =>
            {
                // The finally block clears the flag even when DisableReaderMode throws.
                try { adapter.DisableReaderMode(act); }
                catch (Exception ex) { Log.Write(ex); }
                finally { _isListening = false; }
            });
        }

        public bool Enable() => false;
        public bool Disable() => false;

        public void Dispose()
        {
            StopListening();
            OnTagScanned = null;
        }

        internal void OnTagDiscovered(Tag tag)
        {
            if (!_isListening || tag == null) return;

            // Exceptions, including those from connecting to the tag, are logged here instead of
            // being thrown back into the reader callback.
            try
            {
                var data = ToRawData(tag);
                if (data == null) return;

                OnTagScanned?.Invoke(this, data);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        private static TagScannedData ToRawData(Tag tag)
        {
            if (tag == null) return null;

            var rawTechList = tag.GetTechList();
            // Strips the package prefix, so android.nfc.tech.NfcA becomes NfcA; a null tech list
            // gives an empty list.
            var techList = rawTechList?.Select(t => t.Replace("android.nfc.tech.", string.Empty)).ToList() ?? new List<string>();

            byte[] ndefData = null;
            var ndef = Ndef.Get(tag);
            if (ndef != null)
            {
                try
                {
                    ndef.Connect();
                    // CachedNdefMessage is null when the tag holds no NDEF message, which leaves
                    // NdefData null.
                    ndefData = ndef.CachedNdefMessage?.ToByteArray();
                }
                finally
                {
                    // Close runs in finally so the connection is released even if reading fails; a
                    // close error is only logged.
                    try { ndef.Close(); }
                    catch (Exception ex) { Log.Write(ex); }
                }
            }

            var uid = tag.GetId();
            // UID bytes become uppercase hex without dashes, so {0x04, 0xA1} gives 04A1. A null or
            // empty UID gives a null TagIdHex.
            return new TagScannedData
            {
                Id = uid,
                TagIdHex = uid != null && uid.Length > 0 ? BitConverter.ToString(uid).Replace("-", string.Empty) : null,
                TechList = techList,
                NdefData = ndefData
            };
        }

        /// <summary>
        /// Derives from Java.Lang.Object so it can be handed to the Java NFC API as its reader
        /// callback.
        /// </summary>
        private class ReaderCallback : Java.Lang.Object, NfcAdapter.IReaderCallback
        {
            private readonly NfcReaderService _service;

            public ReaderCallback(NfcReaderService service)
            {
                _service = service;
            }

            public void OnTagDiscovered(Tag tag)
            {
                _service.OnTagDiscovered(tag);
            }
        }
    }
}
