/*
 * Carries a set of barcode strings that starts empty and keeps each distinct value once.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    public class BarcodeSearchContext
    {
        public BarcodeSearchContext()
        {
            SearchedBarcodes = new HashSet<String>();
        }

        public HashSet<String> SearchedBarcodes { get; private set; }
    }
}
