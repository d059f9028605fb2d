// Stand-in for MRG.Controls.UI.LoadingCircle, a third-party "busy" spinner control that no package
// registry serves. It keeps the properties its users set and draws nothing; used by 047's updater window.
using System.Drawing;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
	public class LoadingCircle : Control
	{
		public enum StylePresets { MacOSX, Firefox, IE7, Custom }

		public bool Active { get; set; }
		public Color Color { get; set; }
		public int InnerCircleRadius { get; set; }
		public int OuterCircleRadius { get; set; }
		public int NumberSpoke { get; set; }
		public int SpokeThickness { get; set; }
		public int RotationSpeed { get; set; }
		public StylePresets StylePreset { get; set; }
	}
}
