// Stand-in for Android.Nfc and Android.Nfc.Tech of Mono.Android (Xamarin/.NET for Android): the device's NFC adapter
// (one per process, enabled) keeps the reader-mode callback an activity gives it, and a tag brought to the reader
// (Present) reaches that callback while reader mode is on.
using System;
using System.Collections.Generic;

namespace Android.Nfc
{
    [Flags]
    public enum NfcReaderFlags { NfcA = 1, NfcB = 2, NfcF = 4, NfcV = 8 }

    public sealed class NfcAdapter : Java.Lang.Object
    {
        static readonly NfcAdapter device = new NfcAdapter();
        IReaderCallback callback;

        public interface IReaderCallback : Android.Runtime.IJavaObject
        {
            void OnTagDiscovered(Tag tag);
        }

        public static NfcAdapter GetDefaultAdapter(Android.Content.Context context) => device;

        public bool IsEnabled { get; set; } = true;

        public void EnableReaderMode(Android.App.Activity activity, IReaderCallback callback, NfcReaderFlags flags, Android.OS.Bundle extras) { this.callback = callback; }

        public void DisableReaderMode(Android.App.Activity activity) { callback = null; }

        /// <summary>The device's side: a tag held to the reader is reported to the reader-mode callback, if any.</summary>
        public void Present(Tag tag) => callback?.OnTagDiscovered(tag);
    }

    public sealed class Tag : Java.Lang.Object
    {
        readonly byte[] id;
        readonly string[] techList;
        internal readonly NdefMessage Ndef;

        public Tag(byte[] id, string[] techList, NdefMessage ndef = null) { this.id = id; this.techList = techList; Ndef = ndef; }

        public byte[] GetId() => id;
        public string[] GetTechList() => techList;
    }

    public sealed class NdefMessage : Java.Lang.Object
    {
        readonly byte[] bytes;
        public NdefMessage(byte[] bytes) { this.bytes = bytes; }
        public byte[] ToByteArray() => bytes;
    }
}

namespace Android.Nfc.Tech
{
    public sealed class Ndef : Java.Lang.Object
    {
        readonly Tag tag;
        Ndef(Tag tag) { this.tag = tag; }

        /// <summary>The tag's NDEF technology, or null where the tag lists none.</summary>
        public static Ndef Get(Tag tag) => Array.IndexOf(tag.GetTechList() ?? new string[0], "android.nfc.tech.Ndef") >= 0 ? new Ndef(tag) : null;

        public NdefMessage CachedNdefMessage => tag.Ndef;
        public void Connect() { }
        public void Close() { }
    }
}
