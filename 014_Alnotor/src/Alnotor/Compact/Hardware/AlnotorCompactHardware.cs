/*
 * Declares an empty AlnotorCompactHardware class with only a parameterless constructor.
 */
namespace Alnotor.Compact.Hardware
{
    public class AlnotorCompactHardware
    {
        public AlnotorCompactHardware()
        {
        }
    }
}
