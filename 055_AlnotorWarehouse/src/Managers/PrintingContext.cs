using System;

namespace Alnotor.Warehouse.Managers
{
    /// <summary>
    /// The printing manager the host sets (the server's PrintingManager); print actions print
    /// through it.
    /// </summary>
    public static class PrintingContext
    {
        public static IPrintingManager Current { get; set; }

        public static bool PrintLabelWithMapping(string warehouseId, string documentTypeName, string userName, string templateName, string[] keys, object[] values, int labelsCount)
        {
            return Manager.PrintLabelWithMapping(warehouseId, documentTypeName, userName, templateName, keys, values, labelsCount);
        }

        public static bool PrintLabel(string printerId, string templateName, string[] keys, object[] values, int count)
        {
            return Manager.PrintLabel(printerId, templateName, keys, values, count);
        }

        private static IPrintingManager Manager
        {
            get
            {
                if (Current == null)
                    throw new InvalidOperationException("No printing manager is set (PrintingContext.Current).");
                return Current;
            }
        }
    }
}
