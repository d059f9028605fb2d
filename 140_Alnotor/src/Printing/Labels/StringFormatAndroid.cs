/*
 * Carries the alignments and the two coefficients that AndroidCanvasHelper reads to build paints
 * and offset text.
 */
namespace Alnotor.Printing.Labels
{
    public sealed class StringFormatAndroid
    {
        public StringFormatAndroid()
        {
        }

        public System.Drawing.StringAlignment Alignment { get; set; }

        public System.Drawing.StringAlignment LineAlignment { get; set; }

        public float coefficientX { get; set; }

        public float coefficientY { get; set; }
    }
}
