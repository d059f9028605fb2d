/*
 * Describes the Aisino device to the app. It reports a fixed manufacturer string and hands out one
 * lazily created built-in cash register and one device view per instance. It reads cash-register
 * settings from the shared CashRegistersBook and declares that only the built-in pinpad and cash
 * register are used.
 */
using Alnotor.Compact.Core.CashRegister.Aisino;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Model;
using Alnotor.Warehouse.Compact.Pinpad;

namespace Alnotor.IntegrationsLib.Aisino
{
	public class AisinoMobileComputer : AndroidMobileComputer
    {

        protected override string GetManufacturer()
        {
            return "Vanstone";
        }

        private CashRegister _builtInCashRegister;

        /// <summary>
        /// Created on the first call and cached, so every caller of this instance gets the same
        /// AisinoCashRegister.
        /// </summary>
        public override CashRegister CreateBuiltInCashRegister()
        {
            if (_builtInCashRegister == null)
            {
                _builtInCashRegister = new AisinoCashRegister();
            }
            return _builtInCashRegister;
        }

        private CashRegisterDeviceView _dw;
        public override CashRegisterDeviceView GetBuiltInCashRegisterDeviceView()
        {
            if (_dw == null)
            {
                _dw = new CashRegisterDeviceView() { Name = "Aisino A90", IsBuiltIn = true };
            }
            return _dw;
        }

        public override Warehouse.ICashRegister GetBuiltInCashRegisterSettings()
        {
            // Refreshes the book before the scan so the search sees current entries, then returns
            // the first Warehouse.Atol entry, or null when there is none.
            CashRegistersBook.Update();

            foreach (Warehouse.ICashRegister cashRegister in CashRegistersBook.CashRegisters)
            {
                if (cashRegister is Warehouse.Atol)
                {
                    return cashRegister;
                }
            }
            return null;
        }

        public override bool IsBuiltInPinpadOnly => true;

        public override bool IsBuiltInCashRegisterOnly => true;

        public override PinpadProviderDescription GetBuiltInPinpadProvider()
        {
            return PinpadServiceFactory.CreatePayMobPinpadDescription();
        }

        /// <summary>
        /// The same array instance is returned on every read of PreferredFontSizes.
        /// </summary>
        private readonly float[] _fonts = new float[] { 14f, 15f, 18f, 18f };

        public override float[] PreferredFontSizes => _fonts;
    }
}
