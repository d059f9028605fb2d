using System.Windows.Forms;
using System.Security;
using MelleVia.Printing.Management;

namespace MelleVia.Printing
{
}
