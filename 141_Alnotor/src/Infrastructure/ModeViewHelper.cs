/*
 * Builds once, on first use, a shared static list of the four display entries for app instance
 * modes, and hands them out by mode or as a list.
 */
using System.Collections.Generic;
using System.Linq;
using MultiLang;

namespace Alnotor.Infrastructure {
	internal class ModeViewHelper {
		public static List<AppInstanceSettings.AppModeView> modes;

		private static void FillModes() {
			// GetModeView relies on the order of these Adds: 0 Device, 1 Folder, 2 local Server, 3
			// remote Server.
			modes = new List<AppInstanceSettings.AppModeView>(4);

			modes.Add(new AppInstanceSettings.AppModeView() { Mode = AppInstanceMode.Device, Alias = TR.Translate("AXsLhw-93", "Direct connection to the device"), Description = TR.Translate("AXsLjA-94", "This mode is used for Batch operation with a mobile device or Android device connected directly to this PC. The application server capabilities are NOT AVAILABLE in this mode!") });
			modes.Add(new AppInstanceSettings.AppModeView() { Mode = AppInstanceMode.Folder, Alias = TR.Translate("AXsLjw-95", "Direct connection to the folder (RDP mode)"), Description = TR.Translate("AXsLkQ-96", "This mode is good for multiple users working on this machine via RDP.") });
			modes.Add(new AppInstanceSettings.AppModeView() { Mode = AppInstanceMode.Server, Remote = false, Alias = TR.Translate("AXsLkg-97", "Server base on this PC"), Description = TR.Translate("AXsLlA-98", "In this mode, the database is running under ZalvaVik server on this PC, while other computers, mobile devices, and Android devices can connect to it over the network") });
			modes.Add(new AppInstanceSettings.AppModeView() { Mode = AppInstanceMode.Server, Remote = true, Alias = TR.Translate("AXsLlQ-99", "Connecting to server database"), Description = "" });
		}

		/// <summary>
		/// For Server, remote picks index 3 instead of 2; for other modes remote is ignored.
		/// </summary>
		public static AppInstanceSettings.AppModeView GetModeView(AppInstanceMode mode, bool remote) {
			if (modes == null) {
				FillModes();
			}

			switch (mode) {
				case AppInstanceMode.Device:
					return modes[0];
				case AppInstanceMode.Folder:
					return modes[1];
				case AppInstanceMode.Server:
					if (!remote) {
						return modes[2];
					} else {
						return modes[3];
					}
			}

			// Any other mode value gets null.
			return null;
		}

		public static List<AppInstanceSettings.AppModeView> GetModeViews(bool full = false) {
			if (modes == null) {
				FillModes();
			}

			if (full) {
				// Returns the shared cached list itself, so changes to it affect later calls.
				return modes;
			} else {
				// Take(3) leaves out the remote server entry, the last one added.
				return new List<AppInstanceSettings.AppModeView>(modes.Take(3));
			}
		}


	}
}
