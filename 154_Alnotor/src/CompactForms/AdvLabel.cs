using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// A label that keeps its place when its parent resizes (the Anchor* flags, as AdvPictureBox). Written from the
    /// forms that use it.
    /// </summary>
    public class AdvLabel : Label
    {
        private AnchorController ancController = new AnchorController();

        public AdvLabel()
        {
            ancController.Control = this;
        }

        public bool AnchorLeft
        { get { return ancController.Left; } set { ancController.Left = value; } }

        public bool AnchorRight
        { get { return ancController.Right; } set { ancController.Right = value; } }

        public bool AnchorTop
        { get { return ancController.Top; } set { ancController.Top = value; } }

        public bool AnchorBottom
        { get { return ancController.Bottom; } set { ancController.Bottom = value; } }
    }
}
