/*
 * Describes a device whose cash register and pinpad are built in: both built-in-only flags are
 * true, the register object and its device view are created once and cached, register settings are
 * looked up in CashRegistersBook, and the pinpad provider comes from PinpadServiceFactory.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Alnotor.Compact.Core.AzurPOS.Pinpad.Protocol;
using Alnotor.Compact.Core.CashRegister.Aisino;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Model;
using Alnotor.Warehouse.Compact.Pinpad;
using Alnotor.Compact.Hardware;
using Alnotor.Warehouse.Compact.Commands;
using Alnotor.Warehouse.Compact.CashRegisters;

namespace Alnotor.Compact.Core.Aisino
{
    public class AisinoMobileComputer : AndroidMobileComputer
    {
        /// <summary>
        /// Cached device view that GetBuiltInCashRegisterDeviceView creates on its first call.
        /// </summary>
        private CashRegisterDeviceView _dw;

        protected override string GetManufacturer()
        {
            return "Vanstone";
        }

        public override Alnotor.Warehouse.Compact.CashRegister CreateBuiltInCashRegister()
        {
            // The register is created on the first call only, and later calls return that same
            // AisinoCashRegister instance.
            if (_builtInCashRegister == null)
            {
                _builtInCashRegister = new AisinoCashRegister();
            }

            return _builtInCashRegister;
        }

        public override CashRegisterDeviceView GetBuiltInCashRegisterDeviceView()
        {
            return _dw ?? (_dw = new CashRegisterDeviceView { Name = "Aisino A90", IsBuiltIn = true });
        }

        public override ICashRegister GetBuiltInCashRegisterSettings()
        {
            // Refreshes the book first, then returns the first entry that is an Atol, or null when
            // no entry is.
            CashRegistersBook.Update();
            foreach (ICashRegister cashRegister in CashRegistersBook.CashRegisters)
            {
                if (cashRegister is Alnotor.Warehouse.Atol)
                {
                    return cashRegister;
                }
            }
            return null;
        }

        private Alnotor.Warehouse.Compact.CashRegister _builtInCashRegister;
        /// <summary>
        /// PreferredFontSizes returns this same array, so a change made by one caller is seen by
        /// every later caller.
        /// </summary>
        private float[] _fonts = { 14, 15, 18, 18 };

        public override bool IsBuiltInPinpadOnly
        {
            get { return true;}
        }

        public override bool IsBuiltInCashRegisterOnly
        {
            get { return true; }
        }

        public override PinpadProviderDescription GetBuiltInPinpadProvider()
        {
            return PinpadServiceFactory.CreatePayMobPinpadDescription();
        }

        public override float[] PreferredFontSizes
        {
            get { return _fonts; }
        }
    }
}
