using MelleVia.Configuration;

namespace MelleVia
{
}
