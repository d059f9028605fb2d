using Alnotor.DataCollection;
using MelleVia.Configuration;

namespace MelleVia.Configuration
{
}
