using MelleVia.Printing.DataAccess;
using MelleVia;
using MelleVia.Printing.Management;

namespace MelleVia.Printing.DataAccess
{
}
