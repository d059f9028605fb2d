using System.Configuration;

namespace MelleVia.Configuration
{
}
