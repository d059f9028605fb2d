namespace MelleVia
{
}
