using Alnotor.DataCollection;

namespace MelleVia
{
}
