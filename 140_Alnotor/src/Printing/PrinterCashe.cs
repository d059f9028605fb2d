/*
 * Caches printer devices by URL so that each address gives back one shared instance. PrinterBase
 * objects are kept in a list and found by asking each one whether it matches a URL or another
 * printer. Other IPrinterDevice implementations are kept in a dictionary keyed by URL, ignoring
 * case. Add returns a cached device when a lookup succeeds, and otherwise builds one through
 * PrinterFactory and stores it in the collection that fits its type. CloseAll closes every cached
 * device and empties both collections.
 */
using Alnotor.Warehouse.Compact;
using System;
using System.Collections.Generic;

namespace Alnotor.Printing
{
    public class PrinterCashe
    {
        private List<PrinterBase> list = new List<PrinterBase>();
        private Dictionary<string, IPrinterDevice> pdCashe = new Dictionary<string, IPrinterDevice>(StringComparer.OrdinalIgnoreCase);
        public bool TryGetValue(string url, out IPrinterDevice result)
        {
            result = null;
            // For addresses that could be Bluetooth, a BluetoothPrinter is also matched through
            // CheckAdressAndSetModelel, so one device can be found under another URL form. The
            // first matching list entry wins, and the dictionary is searched only after the list.
            bool adressCheck = BluetoothDevice.CouldBeBluetoothUrl(url);
            foreach (PrinterBase item in list)
            {
                BluetoothPrinter btprinter = item as BluetoothPrinter;
                if (item.CompareUrl(url) || (adressCheck == true && btprinter != null && btprinter.CheckAdressAndSetModelel(url)))
                {
                    result = item;
                    return true;
                }
            }
            return pdCashe.TryGetValue(url, out result);
        }
        public bool TryGetValue(PrinterBase Printer, out PrinterBase result)
        {
            foreach (PrinterBase item in list)
            {
                if (item.ComparePrinter(Printer))
                {
                    result = item;
                    return true;
                }
            }
            result = null;
            return false;
        }
        public IPrinterDevice Add(string url)
        {
            IPrinterDevice result = null;
            if (!TryGetValue(url, out result))
            {
                result = PrinterFactory.ProducePrinter(url);
                // When the factory returns null, nothing is cached and null is returned.
                if (result != null)
                {
                    if (result is PrinterBase)
                        list.Add(result as PrinterBase);
                    else
                        pdCashe.Add(url, result);
                }
            }
            return result;
        }
        public PrinterBase Add(PrinterBase Printer)
        {
            PrinterBase result = null;
            // If an equivalent printer is already cached, that instance is returned instead of the
            // argument, and the argument is not stored.
            if (!TryGetValue(Printer, out result))
            {
                result = Printer;
                if (result != null)
                    list.Add(result);
            }
            return result;
        }

        public void Remove(IPrinterDevice printer)
        {
            // Only list entries are removed here. Devices held in the dictionary need Remove(url),
            // and neither overload closes the device.
            if (printer is PrinterBase)
                list.Remove(printer as PrinterBase);
        }
        public void Remove(string url)
        {
            IPrinterDevice result = null;
            if (TryGetValue(url, out result))
            {
                if (result is PrinterBase)
                    list.Remove(result as PrinterBase);
                else
                    pdCashe.Remove(url);
            }
        }
        public void CloseAll() 
        {
            foreach (var item in list)
            {
                if (item != null)
                    item.Close();
            }
            list.Clear();
            foreach (var item in pdCashe.Values)
            {
                item.Close();
            }
            pdCashe.Clear();
        }
    }
}
