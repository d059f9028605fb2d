using System.Windows.Forms;
using System.Drawing;

namespace Special.Gui
{
	/// <summary>
	/// Provides size limits.
	/// </summary>
	public interface IBoundsLimitedControl
	{
		/// <summary>
		/// Minimum available size.
		/// </summary>
		Size MinimumSize{get;}

		/// <summary>
		/// Maximum available size.
		/// </summary>
		/// <remarks>
		/// Large value indicates that any size (more than MinimumSize) is available.
		/// </remarks>
		Size MaximumSize{get;}
	}

}
