/*
 * Mutable value type holding two ints, First and Second, as public fields.
 */
namespace Alnotor
{
    public struct DualOffset
    {
        public int First;
        public int Second;

        public DualOffset(int first, int second)
        {
            this.First = first;
            this.Second = second;
        }
    }
}
