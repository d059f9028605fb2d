using Alnotor.DataCollection;
using MelleVia.Configuration;
using MelleVia.Serialisation;

namespace MelleVia.Configuration
{
}
