using MelleVia.Printing.DataAccess;
using System;
using System.Runtime.InteropServices;

#region OneCBindingNameSpace
using _1C;
#endregion


namespace AddIn
{
	[ProgId("AddIn.VelvaVik")]
    [Guid("FA55ED1A-2E8E-4c48-A449-5902280A8A89")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class VelvaVik : AlnotorInterop
	{
		public VelvaVik()
		{
			
		}

		
		#region Объект взаимодествия
		static VelvaVik()
		{
			RFIDPrintingApi.DetailedLog = false;
#if DEBUG
			RFIDPrintingApi.DetailedLog = true;
#endif

			Log.FileName = "VelvaVik.log";
			AlnotorInteropStatics.Instance = new RfidPrintingAlnotorInteropStatics();
		}

		protected override Object CreateInteropObject()
		{
			var intObj = new RFIDPrintingApi();
			RFIDPrintingApi.Static_LabelPrinted += StaticEvents_PrintingLabelsPrinted;
			return intObj;
		}

		protected override void DisposeImpl()
		{
			try
			{
				if (Object != null)
				{
					InvokeMember("Dispose", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, Object, null, null, null, null);
				}
			}
			catch (Exception)
			{
			}
		}

		protected override void InitImpl()
		{
			if (Object != null)
			{
				((RFIDPrintingApi)Object).InitWaitLabelPrintedObj();
			}
		}

		protected override void DoneImpl()
		{
			if (Object != null)
			{
				((RFIDPrintingApi)Object).DeInitWaitLabelPrintedObj();
			}
		}

		private static void StaticEvents_PrintingLabelsPrinted()
		{
			if (Application.AsyncEvent == null)
			{
				if (RFIDPrintingApi.DetailedLog)
					Log.Write(MultiLang.TR.Translate("CdGePA-1", "Application.AsyncEvent is null!"));
				return;
			}
			lock (Application.AsyncEvent)
			{
				Application.AsyncEvent.ExternalEvent("VelvaVik", "ПечатьЭтикетокОкончена", "");
			}
			return;
		}
	}
		#endregion	
}
