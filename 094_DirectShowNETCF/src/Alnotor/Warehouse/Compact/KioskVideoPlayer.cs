using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowNETCF.Enums;
using DirectShowNETCF.Imports;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Written from its callers (in no part: 094's MK4000 and 139's Symbol kiosk drivers hand it out as their VideoPlayer;
    /// PlayVideoAction drives it): plays a video file through a DirectShow filter graph in the host control, at the
    /// volume given from 0 to 100, and raises VideoEnded when the graph completes.
    /// </summary>
    public class KioskVideoPlayer : VideoPlayer
    {
        private IGraphBuilder graph;
        private VideoState state;
        private byte volume = 100;

        public override void Play(Control host, VideoStretching stretching, string videoFile)
        {
            Stop();
            Guid clsid = CLSID.FilterGraph, iid = IID.IFilterGraph2;
            object obj;
            int hr = NativeMethods.CoCreateInstance(ref clsid, IntPtr.Zero, 1u, ref iid, out obj);
            if (hr < 0 || (hr = (graph = (IGraphBuilder)obj).RenderFile(videoFile, null)) < 0)
            {
                state = VideoState.Error;
                throw new COMException("KioskVideoPlayer.Play", hr);
            }
            var window = (IVideoWindow)graph;
            window.put_Owner(host.Handle);
            window.put_WindowStyle(0x40000000 | 0x02000000); // WS_CHILD | WS_CLIPCHILDREN
            window.SetWindowPosition(0, 0, host.Width, host.Height);
            window.put_Visible(OABool.OATrue);
            Volume = volume;
            ((IMediaControl)graph).Run();
            state = VideoState.Playing;
            OnVideoStarted();
            IGraphBuilder playing = graph;
            new System.Threading.Thread(delegate()
            {
                EventCode code;
                ((IMediaEventEx)playing).WaitForCompletion(-1, out code);
                if (graph == playing && state != VideoState.Stopped)
                {
                    state = VideoState.Stopped;
                    OnVideoEnded();
                }
            }) { IsBackground = true }.Start();
        }

        public override void Pause()
        {
            if (graph == null) return;
            ((IMediaControl)graph).Pause();
            state = VideoState.Paused;
            OnVideoPaused();
        }

        public override void Resume()
        {
            if (graph == null) return;
            ((IMediaControl)graph).Run();
            state = VideoState.Playing;
            OnVideoResumed();
        }

        public override void Stop()
        {
            if (graph == null) return;
            IGraphBuilder stopped = graph;
            graph = null;
            state = VideoState.Stopped;
            ((IMediaControl)stopped).Stop();
            ((IVideoWindow)stopped).put_Visible(OABool.OAFalse);
            ((IVideoWindow)stopped).put_Owner(IntPtr.Zero);
            Marshal.ReleaseComObject(stopped);
        }

        public override byte Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                // DirectShow's volume is in hundredths of a decibel, from -10000 (silence) to 0 (full).
                if (graph != null)
                    ((IBasicAudio)graph).put_Volume(value == 0 ? -10000 : (value - 100) * 40);
            }
        }

        public override VideoState VideoState
        {
            get { return state; }
        }
    }
}
