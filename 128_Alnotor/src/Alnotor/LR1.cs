/*
 * Declares an empty class whose only constructor takes no arguments and does nothing.
 */
namespace Alnotor
{
    public class LR1
    {
        public LR1()
        {
        }
    }
}
