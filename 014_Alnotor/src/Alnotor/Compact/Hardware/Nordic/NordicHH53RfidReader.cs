/*
 * Specializes the Nordic RFID reader for one device by choosing which hardware buttons act as the
 * RFID trigger; everything else comes from the base class.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Alnotor.BasicUtils;
using Alnotor.Compact.Core;
using Alnotor.Compact.Core.Android;
using Alnotor.Compact.Hardware.RFIDTools;
using MelleVia;
using MelleVia.Netum;
using Com.Rfidread;
using Com.Rfidread.Interf;
using Java.Nio.FileNio;
using Java.Util;
using Boolean = System.Boolean;
using Exception = Java.Lang.Exception;

namespace Alnotor.Compact.Hardware.Nordic
{
    internal class NordicHH53RfidReader : NordicRfidReader
    {
        internal NordicHH53RfidReader(Context context) : base(context)
        {
        }

        /// <summary>
        /// A new set is built on each access; the L1 and R1 buttons are the trigger keys.
        /// </summary>
        protected override HashSet<Keycode> TriggerKeys => new HashSet<Keycode> {Keycode.ButtonL1, Keycode.ButtonR1};
    }
}
