namespace MelleVia.Printing
{
}
