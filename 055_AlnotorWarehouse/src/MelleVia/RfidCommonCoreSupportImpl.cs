/*
 * Bridges warehouse runtime services to the RFID support interface. It finds products by a search
 * code through the current runtime context's products manager, and reads or writes named custom
 * fields on tags that implement IExpandable. A failed lookup is logged and returns null.
 */
using System;
using Alnotor.Barcoding;
using Alnotor.Warehouse;

namespace MelleVia
{
    public class RfidCommonCoreSupportImpl : IRfidCommonCoreSupport
    {
        public string MainPath { get { return PathConfiguration.MainPath; } }
        public int G2IMPlus_WritingVariableEPCBankSize
        {
            // Fixed at -1 for every caller.
            get { return -1; }
        }

        public object SelectedProduct(string productSearchCode)
        {
            // A null or empty code returns null without touching the runtime context.
            if (string.IsNullOrEmpty(productSearchCode))
            {
                return null;
            }
            try
            {
                // Any exception, including a failed cast of Current, is logged below and the
                // method returns null.
                return ((BaseRuntimeContext) BaseRuntimeContext.Current).ProductsManager.FindEverywhere(new BarcodeData(productSearchCode), null, null, false, true);
            }catch(Exception ex)
            {
                Log.Write(ex);
            }
            return null;
        }

        public object GetValueCustomRfidField(RfidTag rfidTag, string nameAs)
        {
            var expandable = rfidTag as IExpandable;
            // A tag without IExpandable yields null, which looks the same as a null field value.
            return expandable != null ? expandable.GetField(nameAs) : null;
        }

        public bool TrySetValueCustomRfidField(RfidTag rfidTag, string nameAs, object value)
        {
            var expandable = rfidTag as IExpandable;
            // Returning false without writing lets callers tell a tag that is not expandable from
            // a successful set.
            if (expandable == null)
            {
                return false;
            }
            expandable.SetField(nameAs, value);
            return true;
        }
    }
}
