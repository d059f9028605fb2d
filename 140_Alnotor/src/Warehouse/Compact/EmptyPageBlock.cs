using System.Drawing;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Пустой блок, с заданой высотой и цветом
    /// </summary>
    public class EmptyPageBlock : FormattedPageBlock
    {
        int height = 1;

        /// <summary>
        /// Пустой блок, с заданой высотой и цветом
        /// </summary>
        public EmptyPageBlock()
        {
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public override int GetBlockHeight(int width)
        {
            // When a uniform border is set it applies to both top and bottom and replaces the
            // separate top and bottom values.
            if (AllBorder > 0)
                return height + AllBorder * 2;

            return height + TopBorder + BottomBorder;
        }

        public override int Paint(Graphics g, int width, Point offset, bool mouseDown)
        {
            // Pressing a spacer changes nothing, so nothing is drawn and only its height is
            // returned.
            if (mouseDown)
                return GetBlockHeight(width);

            return base.Paint(g, width, offset, mouseDown);
        }
    }
}
