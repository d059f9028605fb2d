// Stand-in for the Smart Device Framework's full-screen helper (OpenNETCF.Windows.Forms) that kiosk mode on
// Windows CE calls: on the desktop the form loses its border and fills its screen's working area.
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
	public static class FullScreen
	{
		public static void StartFullScreen(Form form)
		{
			form.FormBorderStyle = FormBorderStyle.None;
			form.Bounds = Screen.FromControl(form).Bounds;
		}
	}
}
