/*
 * Two option levels, Default and Advanced; Default is the zero value.
 */
namespace Alnotor.ZalvaVik.Desktop
{
    public enum OptionsLevel
    {
        Default,
        Advanced
    }
}
