/*
 * Whether a filter pin receives data (Input) or sends it (Output).
 */
namespace DirectShowNETCF.Enums
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum PinDirection
    {
        Input = 0,
        Output = 1
    }
}
