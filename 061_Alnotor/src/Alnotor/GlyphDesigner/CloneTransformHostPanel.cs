/*
 * Wraps a TransformationHostPanel with a cached location and size so that panels can be measured,
 * compared for overlap and resized. Setting Size writes through to the wrapped panel, resizes the
 * hosted component to match, and then resizes the panel to the component's transformed bounds.
 * Width, Height and Recalc all go through that same setter. SetLocation moves the real panel first
 * and then copies its location back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms.Design;

namespace Alnotor.GlyphDesigner
{
    public class CloneTransformHostPanel
    {
        public CloneTransformHostPanel(TransformationHostPanel panel)
        {
            Panel = panel;
            Location = panel.Location;
            Size = panel.Size;
        }

        public TransformationHostPanel Panel { get; set; }

        public Special.Drawing.Point Location { get; set; }

        /// <summary>
        /// Swaps width and height for quarter turns, so a 100x40 panel rotated 90 degrees needs a
        /// 40x100 component; any other angle keeps the size.
        /// </summary>
        private Size GetComponentSize(Size size, int rotate)
        {
            switch (rotate)
            {
                case 0:
                case 180:
                    return size;
                case 90:
                case 270:
                    return new Size(size.Height, size.Width);
                default:
                    return size;
            }
        }

        private Size size;
        public Size Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
                Panel.Size = size;
                var component = Panel.Component;
                // The transform work runs only when the component's own bounds differ from the
                // requested size.
                var r = component.VirtualBounds;
                if (r.Size != size)
                {
                    // The location is saved here and restored after resizing, so a resize never
                    // shifts the panel.
                    var pt = Panel.Location;
                    var parentPanel = component.Parent as TransformationHostPanel;
                    var group = parentPanel.TransformGroups[component];
                    var matrix = group.Matrix;
                    // The angle comes from the cosine element of the parent group's matrix, so it
                    // falls between 0 and 180 degrees. For example, an element of 0 gives π/2,
                    // which rounds to 90.
                    var angle = Math.Acos(matrix.Elements[0]);
                    var rotate = (int)Math.Round(angle * 180 / Math.PI, 0);
                    if (rotate % 90 == 0)
                    {
                        component.Size = GetComponentSize(size, rotate);
                    }
                    // The panel takes the size of the component's rectangle mapped through the
                    // transform, so it can end up different from the requested size.
                    Panel.Size = Panel.ToChildRectangle(component, (Special.Drawing.Rectangle)new Rectangle(new Point(0, 0), component.Size)).Size;
                    Panel.Location = pt;
                }
            }
        }

        public Rectangle Rect
        {
            get
            {
                return new Rectangle((Point)Location, Panel.Size);
            }
        }

        /// <summary>
        /// Rectangles that only touch give a zero-width result on the shared edge. That result
        /// still differs from Empty unless it lies at the origin, so it counts as intersecting.
        /// </summary>
        internal bool Intersect(CloneTransformHostPanel panel)
        {
            return global::System.Drawing.Rectangle.Intersect(this.Rect, panel.Rect) != global::System.Drawing.Rectangle.Empty;
        }

        /// <summary>
        /// Re-assigning Size runs the resize logic again against the panel's current size.
        /// </summary>
        internal void Recalc()
        {
            Location = Panel.Location;
            Size = Panel.Size;
        }

        /// <summary>
        /// Area of the cached size; for example, 40x100 gives 4000.
        /// </summary>
        internal int Square
        {
            get { return Size.Width * Size.Height; }
        }

        public int Width
        {
            get { return Size.Width; }
            set
            {
                Size = new Size(value, Height);
            }
        }

        public int Height
        {
            get { return Size.Height; }
            set
            {
                Size = new Size(Width, value);
            }
        }

        public void SetLocation(int x, int y)
        {
            Panel.SetLocation(x, y);
            Location = Panel.Location;
        }
    }
}
