namespace MelleVia.Configuration
{
}
