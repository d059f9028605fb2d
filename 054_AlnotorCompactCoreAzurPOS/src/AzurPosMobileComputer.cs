/*
 * Supplies the device's built-in cash register and its device view, creating each once per
 * instance and then reusing it. The register class is picked in this order: a type set through
 * InitializeBuiltInType, then ShtrihJPosCashRegister found by reflection among the loaded
 * assemblies, then AzurPosServiceCashRegister. Whichever class is picked is given the same fixed
 * local TCP connection string.
 */
using System;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.KKM.AzurPOS;

namespace Alnotor.Compact.Core.AzurPOS
{
    public class AzurPosMobileComputer : AndroidMobileComputer
    {
        /// <summary>
        /// Static, so one injected type applies to every instance, but only to instances that have
        /// not yet cached a register.
        /// </summary>
        private static Type _builtInType;
        private CashRegisterDeviceView _dw;
        private Alnotor.Warehouse.Compact.CashRegister _builtInCashRegister;

        public static void InitializeBuiltInType(Type t)
        {
            _builtInType = t;
        }

        protected override string GetManufacturer()
        {
            return "AzurPOS";
        }

        public override Alnotor.Warehouse.Compact.CashRegister CreateBuiltInCashRegister()
        {
            if (_builtInCashRegister == null)
            {
                // Activator.CreateInstance needs a public parameterless constructor, and the cast
                // throws if the injected type is not a CashRegister.
                if (_builtInType != null)
                {
                    _builtInCashRegister = (Alnotor.Warehouse.Compact.CashRegister)Activator.CreateInstance(_builtInType);
                    Log.Write("AzurPOS. Used directly setted cash register class type.");
                }
                else
                {
                    _builtInCashRegister = GetBuiltInShtrihJPos();
                    if (_builtInCashRegister == null)
                    {
                        _builtInCashRegister = new AzurPosServiceCashRegister();
                        Log.Write("AzurPOS. Used AzurPosServiceCashRegister.");
                    }
                    else
                    {
                        Log.Write("AzurPOS. Used builtin ShtrihJPos.");
                    }
                }
                // Runs for every newly created register, whichever branch created it.
                _builtInCashRegister.SetConnectionString("TCPIP://127.0.0.1:12345");
            }

            return _builtInCashRegister;
        }

        private Alnotor.Warehouse.Compact.CashRegister GetBuiltInShtrihJPos()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Only the first loaded assembly with this exact name is searched. If that
                // assembly lacks the type, or the type is not a CashRegister (the as cast gives
                // null), the method returns null and the caller falls back to the service
                // register.
                if (String.Compare(assembly.GetName().Name, "Alnotor.Compact.Core") == 0)
                {
                    var jpos_type = assembly.GetType("Alnotor.Warehouse.Compact.KKM.Shtrih.ShtrihJPosCashRegister");
                    if (jpos_type == null)
                        return null;
                    return Activator.CreateInstance(jpos_type) as Alnotor.Warehouse.Compact.CashRegister;
                }
            }
            return null;
        }

        public override CashRegisterDeviceView GetBuiltInCashRegisterDeviceView()
        {
            if (_dw == null)
            {
                _dw = new CashRegisterDeviceView { Name = "AzurPOS", IsBuiltIn = true };
            }
            return _dw;
        }
    }
}
