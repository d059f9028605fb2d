/*
 * Shows a four-frame exchange animation in a PictureBox while data exchange runs. Initialize
 * supplies the box. Start makes it visible, opens the ManualResetEvent gate and creates one
 * background thread on first use. Finish closes the gate and hides the box. The thread waits on
 * the gate, then advances a shared frame counter and swaps the image through FormStack.Invoke
 * every 200 ms. DisposeResources sets a shutdown flag and opens the gate, so a blocked thread
 * wakes, sees the flag and exits.
 */
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    public class ExchangeCursor
    {
        static PictureBox pictureBox = null;
        static Thread thread = null;
        /// <summary>
        /// Gate for the animation thread: when set, frames keep advancing; when reset, the thread
        /// blocks at WaitOne. It starts set, but no thread exists until Start.
        /// </summary>
        static ManualResetEvent animateMutex = new ManualResetEvent(true);
        static Image upd1Image = new Bitmap(typeof(Alnotor.Warehouse.Compact.DataExchanging).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.exchange-01.png"));
        static Image upd2Image = new Bitmap(typeof(Alnotor.Warehouse.Compact.DataExchanging).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.exchange-02.png"));
        static Image upd3Image = new Bitmap(typeof(Alnotor.Warehouse.Compact.DataExchanging).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.exchange-03.png"));
        static Image upd4Image = new Bitmap(typeof(Alnotor.Warehouse.Compact.DataExchanging).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.exchange-04.png"));
        static Image finerrupdImage = new Bitmap(typeof(Alnotor.Warehouse.Compact.DataExchanging).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.exchange-failed.png"));
        static bool disposed = false;
        /// <summary>
        /// Index of the next frame, 0 to 3. It keeps its value across Finish and Start, so a
        /// restarted animation continues from the frame where it stopped.
        /// </summary>
        static int animateState = 0;

        public static void Initialize(PictureBox animateBox)
        {
            pictureBox = animateBox;
        }

        public static void Start()
        {
            // Without a prior Initialize nothing is shown and no thread is created.
            if (pictureBox == null)
                return;
            FormStack.Invoke(() =>
            {
                pictureBox.Visible = true;
            });
            animateMutex.Set();
            // The thread is created once and reused, so later calls only reopen the gate.
            if (thread == null)
            {
                thread = new Thread(new ThreadStart(AnimateExchange));
                thread.IsBackground = true;
                thread.Start();
            }

            Application.DoEvents();
        }

        public static void Finish()
        {
            if (pictureBox == null)
                return;
            // The thread stops at its next WaitOne, so a frame already being drawn or the current
            // 200 ms sleep still completes first.
            animateMutex.Reset();
            FormStack.Invoke(() =>
            {
                pictureBox.Visible = false;
            });
            Application.DoEvents();
        }

        public static void DisposeResources()
        {
            disposed = true;
            pictureBox = null;
            // Setting the gate after raising the flag wakes a thread blocked after Finish, so it
            // reaches the disposed check and leaves the loop.
            animateMutex.Set();
        }

        static void AnimateExchange()
        {
            while (true)
            {
                animateMutex.WaitOne();
                if (disposed)
                {
                    break;
                }
                if (pictureBox == null)
                {
                    // With no box to draw into, closing the gate makes the loop block instead of
                    // spinning.
                    animateMutex.Reset();
                }
                else
                {
                    FormStack.Invoke(() =>
                    {
                        if (!pictureBox.Visible) pictureBox.Visible = true;
                        // Example: state 2 shows the third image and moves to 3, and state 3 shows
                        // the fourth image and wraps to 0. A full cycle is four ticks of about 200
                        // ms, roughly 800 ms.
                        switch (animateState)
                        {
                            case 0:
                                animateState = 1;
                                pictureBox.Image = upd1Image;
                                break;
                            case 1:
                                animateState = 2;
                                pictureBox.Image = upd2Image;
                                break;
                            case 2:
                                animateState = 3;
                                pictureBox.Image = upd3Image;
                                break;
                            case 3:
                                animateState = 0;
                                pictureBox.Image = upd4Image;
                                break;
                        }
                        pictureBox.Invalidate();
                        Application.DoEvents();
                    });
                    Thread.Sleep(200);
                }
            }
            // Reached only after DisposeResources has set the disposed flag.
            thread = null;
        }
    }
}
