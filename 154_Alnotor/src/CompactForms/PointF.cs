/*
 * A mutable pair of float coordinates; the parameterless constructor sets both to zero.
 */
namespace Alnotor.CompactForms
{
    public class PointF
    {
        public PointF()
        {
            X = 0;
            Y = 0;
        }

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }
    }

}
