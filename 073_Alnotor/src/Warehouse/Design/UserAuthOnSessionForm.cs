using System.Windows.Forms;

namespace Alnotor.Warehouse.Com.Security
{
	/// <summary>
	/// The sign-in window of a server session (in no part): the designer's main window keeps one and forgets it on
	/// disconnecting, and calls nothing on it.
	/// </summary>
	public class UserAuthOnSessionForm : Form
	{
	}
}
