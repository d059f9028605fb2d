/*
 * Holds the font, colour, size and tag of one styled piece of laid-out markup. When isHardBlock is
 * set and the tag is an IHardBlock, width and height come from measuring that block instead of the
 * stored values.
 */
using Alnotor.Parsing;
using Alnotor.CompactForms;
using System.Drawing;
using System.Windows.Forms;
namespace Alnotor.CompactForms
{
    public class MarkupCharStyle
    {
        public Font font;
        public Color color;
        private float _width;
        private float _height;
        public object tag;
        public bool isHardBlock = false;

        public float width
        {
            get
            {
                // The block gets this font first, then Measure(int.MinValue); for an ImageBlock
                // that returns its last measurement, or an empty size if none.
                if (isHardBlock && Block != null)
                {
                    Block.Font = font;
                    return ((IInteractableBlock)Block).Measure(int.MinValue).Width;
                }
                return _width;
            }
            set { _width=value; }
        }
        public float height
        {
            get
            {
                if (isHardBlock && Block != null)
                {
                    Block.Font = font;
                    return ((IInteractableBlock)Block).Measure(int.MinValue).Height;
                }
                return _height;
            }
            set { _height = value; }
        }
        /// <summary>
        /// Null when the tag is not an IHardBlock.
        /// </summary>
        internal IHardBlock Block {get {return tag as IHardBlock; } }
    }
 }
