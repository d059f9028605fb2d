/*
 * Draws a Wi-Fi signal icon, one of five embedded bitmaps, chosen by the signal strength that
 * CommonDevice.Current.NetworkInfo reports. Start sets up one of two update routes depending on
 * UpdateWiFiStatebyEvent: a WiFiStateChanged subscription or a 3-second polling timer. Both routes
 * call RedrawData, which invalidates only when the chosen bitmap changes. Stop undoes whichever
 * route Start chose, and OnEnabledChanged pauses or resumes it. The bitmaps are static: they are
 * loaded on the first SelectBitmap call and shared by all instances.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Alnotor.Warehouse.Compact;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Компонент, позволяющий визуально отображить состояния подключения WiFi
    /// Во время инициализации должно быть вызвано Start - в событии OnShown,
    /// чтобы компонент мог проверять события в режиме реального времени, даже когда
    /// форма не активна.
    /// </summary>
    public class WiFiControl : Control
    {
        /// <summary>
        /// True between a successful Start and Stop. It gates painting, Stop and OnEnabledChanged.
        /// </summary>
        bool active;
        /// <summary>
        /// Records which route Start chose, so Stop and OnEnabledChanged undo the same one.
        /// </summary>
        bool byEvent;
        Timer timer = null;

        /// <summary>
        /// Null until LoadBmp runs. SelectBitmap checks this field to decide whether loading is
        /// needed.
        /// </summary>
        static Bitmap nowifi;
        static Bitmap lowwifi;
        static Bitmap medwifi;
        static Bitmap goodwifi;
        static Bitmap exwifi;
        /// <summary>
        /// Null means no icon is drawn. RedrawData sets it to null while the control or its parent
        /// is hidden or disabled.
        /// </summary>
        private Bitmap currentState;

        /// <summary>
        /// Created on the first painted icon and reused after that.
        /// </summary>
        System.Drawing.Imaging.ImageAttributes attr;
        
        public WiFiControl()
        {
        }

        /// <summary>
        /// Начать отслеживание состояния WiFi
        /// </summary>
        public bool Start()
        {
            // Start fails when the network is inactive or there is no Wi-Fi adapter.
            if (!(CommonDevice.Current.NetworkInfo.Active && CommonDevice.Current.NetworkInfo.WiFiAdapterAvaible))
            {
                active = false;
                return false;
            }

            // Stopping first means a repeated Start neither subscribes twice nor leaves an old
            // timer running.
            Stop();
            
            active = true;

            if (CommonDevice.Current.NetworkInfo.UpdateWiFiStatebyEvent)
            {
                byEvent = true;
                CommonDevice.Current.NetworkInfo.WiFiStateChanged += needUpdateData;
            }
            else
            {
                byEvent = false;
                timer = new Timer();
                timer.Interval = 3000;
                timer.Tick += needUpdateData;
                timer.Enabled = true;
            }

            // The bitmap is chosen right away, so the icon appears before the first event or tick.
            currentState = SelectBitmap();
            Invalidate();
            return true;

        }

        /// <summary>
        /// Закончить отслеживание состояния WiFi
        /// </summary>
        public void Stop()
        {
            if (!active)
                return;

            if (byEvent)
            {
                CommonDevice.Current.NetworkInfo.WiFiStateChanged -= needUpdateData;
            }
            else
            {
                if (timer != null)
                {
                    timer.Enabled = false;
                    timer.Dispose();
                    timer = null;
                }
            }

            active = false;
        }

        private void needUpdateData(object sender, EventArgs e)
        {
            RedrawData();
        }

        private void RedrawData()
        {
            // While the control is hidden or disabled the bitmap is cleared. The first update
            // after it becomes visible then counts as a change and repaints.
            if (Parent == null || !Parent.Enabled || !Parent.Visible || !Enabled || !Visible)
            {
                currentState = null;
                return;
            }

            Bitmap bmp = SelectBitmap();
            // Compares references to the shared bitmaps, so a signal that stays in the same band
            // causes no repaint.
            if (bmp != currentState)
            {
                currentState = bmp;
                Invalidate();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (!active)
                return;

            if (Enabled)
            {
                if (byEvent)
                {
                    // Removing the handler before adding it keeps it from being attached twice
                    // when Enabled toggles repeatedly.
                    CommonDevice.Current.NetworkInfo.WiFiStateChanged -= needUpdateData;
                    CommonDevice.Current.NetworkInfo.WiFiStateChanged += needUpdateData;
                    return;
                }
                else
                {
                    // Disabling only pauses the timer without disposing it, so re-enabling
                    // restarts the same timer.
                    if (timer != null && !timer.Enabled)
                    {
                        timer.Enabled = true;
                        return;
                    }
                }
            }
            else
            {
                if (byEvent)
                {
                    CommonDevice.Current.NetworkInfo.WiFiStateChanged -= needUpdateData;
                    return;
                }
                else
                {
                    if (timer != null && timer.Enabled)
                    {
                        timer.Enabled = false;
                    }
                }
            }
        }



        private void LoadBmp()
        {
            exwifi = new Bitmap(typeof(WiFiControl).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.wifistatus_ex.png"));
            medwifi = new Bitmap(typeof(WiFiControl).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.wifistatus_med.png"));
            goodwifi = new Bitmap(typeof(WiFiControl).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.wifistatus_good.png"));
            lowwifi = new Bitmap(typeof(WiFiControl).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.wifistatus_low.png"));
            nowifi = new Bitmap(typeof(WiFiControl).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.wifistatus_none.png"));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!active || currentState == null || !CommonDevice.Current.NetworkInfo.Active)
            {
                base.OnPaint(e);
                return;
            }

            if (attr == null)
            {
                attr = new System.Drawing.Imaging.ImageAttributes();
                // The top-left pixel of the no-signal icon is the transparent colour for every
                // icon.
                attr.SetColorKey(nowifi.GetPixel(0, 0), nowifi.GetPixel(0, 0));
            }


            // The icon is stretched only when the control size is a whole multiple of it: a 16×16
            // icon in a 32×32 control is drawn at 2×. Otherwise it is centred at its own size, so
            // 16×16 in 20×20 goes at (2,2).
            bool scale = false;
            if (currentState.Width != Width || currentState.Height != Height)
            {
                if (Width % currentState.Width == 0 && Height % currentState.Height == 0)
                    scale = true;
            }


            if (scale)
            {
                Rectangle rect = new Rectangle(0, 0, Width, Height);
                e.Graphics.DrawImage(currentState, rect, 0, 0, currentState.Width, currentState.Height, GraphicsUnit.Pixel, attr);
            }
            else
            {
                Rectangle destRect = new Rectangle(
                    (Width - currentState.Width) / 2,
                    (Height - currentState.Height) / 2,
                    (currentState.Width),
                    (currentState.Height));

                e.Graphics.DrawImage(currentState, destRect, 0, 0, destRect.Width, destRect.Height, GraphicsUnit.Pixel, attr);
            }
        }

        private Bitmap SelectBitmap()
        {
            if (nowifi == null) LoadBmp();

            int signal = CommonDevice.Current.NetworkInfo.SignalStrengthInDecibels;

            // Bands: 0 or below -90 is none; -90 to -72 is low; -71 to -68 is medium; -67 to -58
            // is good; -57 and above is excellent. Example: -65 gives goodwifi.
            if (signal == 0 || signal < -90)
                return nowifi;
            if (signal < -71)
                return lowwifi;
            if (signal < -67)
                return medwifi;
            if (signal < -57)
                return goodwifi;
            else
                return exwifi;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // After base disposal, any polling timer is stopped and released.
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Dispose();
                timer = null;
            }
        }
    }
}
