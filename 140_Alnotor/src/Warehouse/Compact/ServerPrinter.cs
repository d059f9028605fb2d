using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Alnotor.Printing;

namespace Alnotor.Warehouse.Compact
{
	public class ServerPrinter : PrinterBase
	{
		private const string prefixUrl="sp://";
		private string id;
		private String connectionString;
		public string printerName;
		public string printerModel;

		public ServerPrinter(String url)
		{
			this.Url = url;
		}
		public ServerPrinter(Printer printer)
		{
			id = printer.Id;
			printerName = printer.PrinterName;
			printerModel = printer.PrinterModel;
			connectionString = printer.ConnectionString;
		}
		public ServerPrinter()
		{
			this.Url = "";
			printerName = "ServerPrinter";
			printerModel = "ServerPrinter";
		}

		#region PrinterBase overreid methods
		public override string Name { get { return printerName; } }
		public override string PrinterModel { get { return printerModel; } }

		private string getId(string value)
		{
			if (value!=null && value.StartsWith(prefixUrl, StringComparison.OrdinalIgnoreCase))
			{
				return value.Substring(prefixUrl.Length);
			}
			return value;
		}
		public override String Url
		{
			get { return "SP://"+ id; }
			set { id = getId(value); }
		}

		public override void Close() { }

		public override void Dispose()
		{
			this.Close();
		}
		public override void PrepareBeforePrinting()
		{
		}

		public override void Print(string labelBody) 
		{
			// Stream-based printing is not supported for this printer; this overload always
			// throws.
			throw new Exception(LR.Get("For the server printer, use \r\nPrint(string template, string[] keys, object[] values, int copies) method"));
		}
		public override bool  Print(string template, int copies, IPrintAction printAction)
		{
			try
			{
				int count = 0; string[] keys = null; object[] values = null; 
				// CheckPrint runs before any keys or values are collected.
				printAction.CheckPrint();
				// проверка необходимости условного вывода
				if (count == 0)
					printAction.GetKeysValues(out keys, out values, false);
				// Values become demo values when the demo flag is on, then every non-null value
				// that is neither a value type nor a string is replaced in place by its serialized
				// form.
				DemoChecker.CheckDemoAndSerialize(values, DataExchanging.Serializer);
				return DataExchanging.PrintLabel(id, template, keys, values, copies);
			}
			finally 
			{
				// Clearing the flag here limits demo mode to a single print call.
				Alnotor.CompactForms.Formatter.IsDemoAnyway = false;
			}
		}
		internal static InvokeArgs GetArgsForItem(string[] keys, string[] values, object item, IPrintAction printAction)
		{
			// The item is exposed as the session variable "Item" in a temporary scope, so template
			// expressions can refer to it.
			var newScope = new ActionSessionTemp(ActionSession.ActiveSession, new string[] { "Item" });
			newScope.SetVariableValue("Item", item);
			var result = new InvokeArgs();
			int count = 0;
			foreach (string val in values)
			{
				// The lookup with true comes first, and the one with false runs only when that
				// gives null.
				object obj = SessionHelper.FindTemplateValue(val, true, newScope);
				if (obj == null)
					obj = SessionHelper.FindTemplateValue(val, false, newScope);
				// WMC_5883:ДСК: ошибка при печати изображений в мультипечати
				DemoChecker.CheckIfBitmap(ref obj);
				// Keys and values are paired by position, so a values array longer than keys
				// throws IndexOutOfRangeException.
				LazenroMexbleHelper.ChekLblVariableType(keys[count], ref obj);
				result.AddArg(keys[count++], obj);
			}
			DemoChecker.CheckDemo(result, keys);
			return result;
		}

		public override bool Print(string labelName, int copiesCount, IPrintAction printAction, IEnumerable data)
		{
			try
			{
				var values = new List<object>();
				// 1. Вывести ключи
				string[] tmp = new string[0];
				// GetKeys returns the keys and fills tmp with the value expressions that are
				// evaluated for each item.
				string[] keys = printAction.GetKeys(out tmp);
				// The payload starts with the keys array and continues with one InvokeArgs per
				// item; the whole array is serialized into one string.
				values.Add(keys);
				// 2. Вывести данные
				foreach (object item in data)
				{
					InvokeArgs result = GetArgsForItem(keys, tmp, item, printAction);
					values.Add(result);
				}
				string s = DataExchanging.Serializer.Serialize(values.ToArray());
				// All items travel as a single parameter named "ДанныеДляМультипечати".
				return DataExchanging.PrintLabel(id, labelName,
					new string[] { "ДанныеДляМультипечати" }, new object[] { s }, copiesCount);
			}
			finally
			{
				Alnotor.CompactForms.Formatter.IsDemoAnyway = false;
			}
		}

		#endregion

		#region not implemented, error please call server
		public override Stream Connect()
		{
			return null;
		}

		#endregion

		#region Логика

		public static bool CouldBeServerPrinter(string url)
		{
			if (string.IsNullOrEmpty(url)) return false;
			if (url.StartsWith(prefixUrl, StringComparison.OrdinalIgnoreCase))
				return true;
			
			return false;
		}

		public override bool CompareUrl(string url)
		{
			return CouldBeServerPrinter(url) 
				&& string.Equals(id, getId(url), StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion

		public override void SetPrinterModel(string model)
		{
			//Nothing really
		}

		public override string ToString()
		{
			// A name P with connection string C gives "P,C"; without a connection string only the
			// name is returned.
			if (!String.IsNullOrEmpty(connectionString))
				return string.Format("{0},{1}", this.Name, this.connectionString);
			else
				return string.Format("{0}", this.Name);
		}
	}
}
