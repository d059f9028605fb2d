namespace Alnotor.Printing.Labels
{
	/// <summary>
	/// How CreateDIBSection reads a bitmap's colour table (in no part; written from BitMapHelper's call): as RGB values,
	/// GDI's DIB_RGB_COLORS (0).
	/// </summary>
	public enum DIB_RGB_COLORS : uint
	{
		DIB_RGB_COLORS = 0
	}
}
