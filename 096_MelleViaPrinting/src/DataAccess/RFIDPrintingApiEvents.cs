/*
 * Raises the printed-label notifications of RFIDPrintingApi. The instance's WaitLabelsPrinted
 * watcher calls OnLabelPrinted on its dispatch thread, which invokes the shared static delegate
 * first and then this instance's LabelsPrinted event.
 */
using System;
using MelleVia;
using System.Runtime.InteropServices;

namespace MelleVia.Printing.DataAccess
{
    public partial class RFIDPrintingApi : MarshalByRefObject, IRFIDPrintingApi
    {
		[ComVisible(false)]
		public static bool DetailedLog{ get; set; }

		void OnLabelPrinted()
		{
			if (DetailedLog)
				Log.Write("OnLabelsPrinted()");
			
			// The static delegate is shared by all instances, so with several live instances it
			// runs once per instance for each notification.
			if (Static_LabelPrinted != null)
				Static_LabelPrinted();
			
			if (LabelsPrinted != null)
				LabelsPrinted();
			
			if (DetailedLog)
				Log.Write("OnLabelsPrinted() done");
		}

		#region IRFIDPrintingApi Members

		public event LabelsPrintedEventHandler LabelsPrinted;
		public static LabelsPrintedEventHandler Static_LabelPrinted;

		[ComVisible(false)]
		public void InitWaitLabelPrintedObj()
		{
			// Repeat calls keep the existing watcher.
			if (_waitLabelPrintedObj != null)
				return;
			
			_waitLabelPrintedObj = new WaitLabelsPrinted();
			_waitLabelPrintedObj.OnLabelsPrinted = OnLabelPrinted;
			_waitLabelPrintedObj.Start();
		}

		[ComVisible(false)]
		public void DeInitWaitLabelPrintedObj()
		{
			if (_waitLabelPrintedObj == null)
				return;
			
			_waitLabelPrintedObj.Stop();
			_waitLabelPrintedObj = null;
		}

		#endregion
	}
}
