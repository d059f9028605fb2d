/*
 * Fakes a transparent panel by taking a screenshot of the parent's client area and painting it as
 * the panel's background. The constructor captures the image before Parent is set.
 * UpdateBackground must release the cached bitmap before capturing again, because the capture
 * method does nothing while a bitmap is held. The bitmap is released on Dispose.
 */
using System;
using System.Windows.Forms;
using Alnotor.CompactForms;
using System.Drawing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Класс управляющего элемента, предназначенного для эмуляции эффекта прозрачности панели
    /// </summary>
    /// <nodoc/>
    public class TransparentPanel : Panel
    {
        private Image _backgroundParentImage;

        public TransparentPanel(System.Windows.Forms.Control parent)
        {
            InitBackgroundImage(parent); // Создаём картинку с фоном родительского окна
            this.Parent = parent; // Присваеваем родительский контрол после создания фона
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (_backgroundParentImage != null)
            {
                _backgroundParentImage.Dispose();
                _backgroundParentImage = null;
            }
        }

        public void UpdateBackground()
        {
            if (_backgroundParentImage != null)
            {
                _backgroundParentImage.Dispose();
                _backgroundParentImage = null;
            }
            InitBackgroundImage(this.Parent);
        }

        /// <summary>
        /// Инициализация картинки с фоном родительского элемента в панель
        /// </summary>
        private void InitBackgroundImage(System.Windows.Forms.Control parent)
        {
            try
            {
                if (_backgroundParentImage != null)
                    return;

                // Because ClientRectangle always starts at (0,0), this gives the screen position
                // of the parent's client origin.
                Point parentPoint = parent.PointToScreen(this.ClientRectangle.Location);
                Size parentSize = parent.ClientSize;

                // A parent with zero width or height makes the Bitmap constructor throw; the catch
                // logs it, the field stays null, and painting falls back to the default
                // background.
                _backgroundParentImage = new Bitmap(parentSize.Width, parentSize.Height);

                using (Graphics gScreenShot = Graphics.FromImage(_backgroundParentImage))
                {
                    gScreenShot.CopyFromScreen(parentPoint.X, parentPoint.Y, 0, 0, parentSize);
                }

            }
            catch (Exception ex)
            {
                Log.Write("InitBackgroundImage error", ex);
            }
        }        

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (_backgroundParentImage != null)
            {
                // Drawn at the panel's origin at the parent's full client size, not offset by the
                // panel's own position within the parent.
                e.Graphics.DrawImage(_backgroundParentImage, 0, 0);
            }
            else
                base.OnPaintBackground(e);
        }
    }
}
