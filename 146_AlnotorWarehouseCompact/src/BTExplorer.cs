/*
 * Watches for and closes a dialog window, and wraps the native ConnectBTE call; the rest of the
 * class declares native entry points. StartFindBTExplorerWindow sets a shared flag and starts a
 * worker thread. Once a second, that thread looks for a top-level window of class "Dialog" and
 * sends it WM_CLOSE. StopFindBTExplorerWindow and Dispose clear the flag, so the loop ends after
 * its current sleep. Connect passes the native return code straight through as a ConnectBTEResult.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Alnotor.Warehouse.Compact
{
	public class BTExplorer : IDisposable
	{
		const int WM_SYSCOMMAND = 0x0112;
		public const int WM_CLOSE = 0x0010;
		const int SC_CLOSE = 0xF060;

		Thread findWindowThr;
		/// <summary>
		/// Shared between the calling thread and the worker: it is true while watching, and it is
		/// the polling loop's only exit condition.
		/// </summary>
		bool findBTExplorerWindow;

		[DllImport("CustomerDLL.dll")]
		private static extern bool BTPInitAPI();

		[DllImport("CustomerDLL.dll")]
		private static extern void BTPCloseAPI();

		[DllImport("CustomerDLL.dll")]
        private static extern unsafe int BTPFindFirstConnection(IntPtr* ConnectionFind, BTP_Connection_Info* ConnectionInfo, BTP_Connection_Query* ConnectionQuery);

		[DllImport("CustomerDLL.dll")]
		private static extern unsafe int BTPFindNextConnection(IntPtr* ConnectionFind, BTP_Connection_Info* ConnectionInfo);
		
		[DllImport("CustomerDLL.dll")]
		private static extern unsafe int BTPFindConnectionClose(IntPtr* ConnectionFind);

		[DllImport("CustomerDLL.dll")]
		private static extern int BTPConnect(uint ConnectionID);

		[DllImport("CustomerDLL.dll")]
		private static extern int BTPDisconnect(uint ConnectionID);

		[DllImport("CustomerDLL.dll")]
        private static extern unsafe int BTPFindFirstService(IntPtr* ServiceFind, BTP_Service_Info* ServiceInfo, BTP_Service_Query* ServiceQuery);

		[DllImport("CustomerDLL.dll")]
        private static extern unsafe int BTPFindNextService(IntPtr* ServiceFind, BTP_Service_Info* ServiceInfo);

		[DllImport("CustomerDLL.dll")]
        private static extern unsafe int BTPFindServiceClose(IntPtr* ServiceFind);

		[DllImport("BTEDll.dll")]
		private static extern int ConnectBTE();

		[DllImport("BTEDll.dll")]
		private static extern int DisconnectBTE(int connectionId);

		public BTExplorer()
		{
		}

		/// <summary>
		/// Запустить поток слежения за окном ошибки BTE
		/// </summary>
		public void StartFindBTExplorerWindow()
		{
			// A call while the flag is already set returns without starting another thread.
			if (findBTExplorerWindow)
				return;

			findBTExplorerWindow = true;
			findWindowThr = new Thread(FindBTExplorerWindow);
			findWindowThr.Start();
		}

		/// <summary>
		/// Поток слежения за окном ошибки BTE
		/// </summary>
		private void FindBTExplorerWindow()
		{
			while(findBTExplorerWindow)
			{
				try
				{
					// Matches any top-level window whose class name is "Dialog", whatever its
					// title; exceptions from the lookup or the close message are swallowed so the
					// loop keeps polling.
					IntPtr hwnd = NativeMethods.FindWindow("Dialog", null);
					if (hwnd != IntPtr.Zero)
						NativeMethods.SendMessage(hwnd, BTExplorer.WM_CLOSE, 0, 0);
				}
				catch { }

				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// Остановить поток слежения за окном ошибки BTE
		/// </summary>
		public void StopFindBTExplorerWindow()
		{
			// Only clears the flag: the thread is not joined, and it leaves the loop only after
			// its current one-second sleep ends.
			findBTExplorerWindow = false;
			findWindowThr = null;
		}

		public ConnectBTEResult Connect()
		{
			// The native int is cast without checking, so a code with no matching ConnectBTEResult
			// member still comes back as that raw number.
			return (ConnectBTEResult)ConnectBTE();
		}

		#region IDisposable Members

		public void Dispose()
		{
			this.StopFindBTExplorerWindow();
		}

		#endregion
	}
}
