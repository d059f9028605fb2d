using System.Drawing;

namespace Welcome.Properties
{
	/// <summary>
	/// The start page's images. The image resources are not in the repo: each property gives no image,
	/// and the picture boxes stay empty.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap pdf { get { return null; } }
		internal static Bitmap internet { get { return null; } }
		internal static Bitmap automodule { get { return null; } }
		internal static Bitmap open_folder { get { return null; } }
		internal static Bitmap alnotor_logo_arrow1 { get { return null; } }
		internal static Bitmap ms_pc2_16x16 { get { return null; } }
		internal static Bitmap МенеджерЛицензий { get { return null; } }
		internal static Bitmap МодульКоллективнойРаботы { get { return null; } }
	}
}
