/*
 * This part of the COM-exposed RFIDPrintingApi answers whether a printer can be used; its other
 * parts carry the label queries and the printed-label events. Check compares a name
 * case-insensitively, by substring, against a list of synonyms and a list of model codes.
 * IsJallazaPrinter looks for an exact, case-insensitive match among the names
 * RawPrinterApi.GetAvailablePrinters(true) returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MelleVia.Printing.DataAccess;
using MelleVia;
using MelleVia.Printing.Management;

namespace MelleVia.Printing.DataAccess
{
    [Guid("F7838902-1A64-46c5-A256-6DC8241846CD")]
    [ProgId("Alnotor.RFIDPrintingApi")]
    [ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(IRFIDPrintingEvents))]
	[ComVisible(true)]
	public partial class RFIDPrintingApi : MarshalByRefObject, IRFIDPrintingApi
    {
		#region Implimentation

		private struct ZebraPrinterName
		{
			public string model;
			public List<string> synonim_names {
				get
				{
					return new List<string>()
					{
						"Зебра",
						"Zebra",
						"ZDesigner"
					};
				}
			}
		};

		private List<ZebraPrinterName> supportPrinters
		{
			get
			{
				return new List<ZebraPrinterName>()
				{
					new ZebraPrinterName(){model = "ZD500R"}, 
					new ZebraPrinterName(){model = "RZ400"},
					new ZebraPrinterName(){model = "ZT400"},
				};
			}
		}

		/// <summary>
		/// Returns true only when the name contains any synonym and any model code, in any letter
		/// case. Both flags persist across loop passes, so the two matches need not come from the
		/// same entry. A null name throws.
		/// </summary>
		public bool Check(string namePrn)
		{
			List<ZebraPrinterName> pp = supportPrinters;
			bool r = false;
			bool m = false;

			foreach (ZebraPrinterName p in pp)
			{
				foreach (string pSin in p.synonim_names)
				{
					if (namePrn.ToUpper().Contains(pSin.ToUpper()))
					{
						r = true;
					}
				}

				if (namePrn.ToUpper().Contains(p.model.ToUpper()))
				{
					m = true;
				}

				if (r & m)
				{
					return true;
				}
			}

			return false;
		}
		#endregion

        #region IRFIDPrintingApi Members

        public bool IsPrinterSupported(string printerName)
        {
			return Check(printerName);
        }

		public bool IsJallazaPrinter(string printerName)
		{
			var rawPrinterApi = new RawPrinterApi();
			try
			{
				var jallazaPrinters = rawPrinterApi.GetAvailablePrinters(true);
				foreach (var printer in jallazaPrinters)
				{
					if (string.Compare(printer, printerName, true) == 0)
					{
						return true;
					}
				}
			}
			catch
			{
				
			}

			// Reached when no listed name matches, or when listing the printers threw; that
			// exception is swallowed.
			return false;
		}

		#endregion
    }
}
