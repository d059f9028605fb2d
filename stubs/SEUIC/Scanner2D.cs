// Stand-in for the SEUIC (AutoID) D300 SDK's 2D scanner (SCAN.Scanner2D), a device these machines lack: one reader,
// enabled and disabled as the driver asks; Trigger plays a decode (the code and its symbology name as the SDK gives
// them), which reaches the driver through OnScanedEvent only while the reader is enabled.
using System;

namespace SCAN.Scanner2D
{
	public class Scanner
	{
		static Scanner instance;
		static bool enabled;

		public class CodeInfo
		{
			public string barcode;
			public string codetype;
		}

		public event Action<CodeInfo> OnScanedEvent;

		public static bool IsSound { get; set; }

		public static Scanner Instance()
		{
			return instance ?? (instance = new Scanner());
		}

		public static void Enable()
		{
			enabled = true;
		}

		public static void Disable()
		{
			enabled = false;
		}

		/// <summary>The trigger pull of this stand-in: the reader decodes the code (a test's own call).</summary>
		public static bool Trigger(string barcode, string codetype)
		{
			Action<CodeInfo> handler = instance == null ? null : instance.OnScanedEvent;
			if (!enabled || handler == null)
				return false;
			handler(new CodeInfo { barcode = barcode, codetype = codetype });
			return true;
		}
	}
}
