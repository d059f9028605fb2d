using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Video player with hardware acceleration
    /// </summary>
    public abstract class VideoPlayer
    {
        /// <summary>
        /// Play video file in a control
        /// </summary>
        public abstract void Play(Control host, VideoStretching stretching, string videoFile);

        /// <summary>
        /// Temporarily stop video playback. Call <see cref="Resume"/> to continue.
        /// </summary>
        public abstract void Pause();

        /// <summary>
        /// Resumes paused playback.
        /// </summary>
        public abstract void Resume();

        /// <summary>
        /// Stop the video playback completely.
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// Volume of playback
        /// </summary>
        public abstract byte Volume { get; set; }

		/// <summary>
		/// Current status of VideoPlayer.
		/// </summary>
		public abstract VideoState VideoState { get; }

		/// <summary>
		/// Occurs when video playback starts
		/// </summary>
		public event EventHandler VideoStarted;
		/// <summary>
		/// Raises the VideoStarted event.
		/// </summary>
		protected virtual void OnVideoStarted() { if (VideoStarted != null) VideoStarted(this, EventArgs.Empty); }

		/// <summary>
		/// Occurs when video playback completed
		/// </summary>
		public event EventHandler VideoEnded;
		/// <summary>
		/// Raises the VideoEnded event.
		/// </summary>
        protected virtual void OnVideoEnded() { if (VideoEnded != null) VideoEnded(this, EventArgs.Empty); }

		/// <summary>
		/// Occurs when video playback paused
		/// </summary>
		public event EventHandler VideoPaused;

		/// <summary>
		/// Raises the VideoPaused event.
		/// </summary>
        protected virtual void OnVideoPaused() { if (VideoPaused != null) VideoPaused(this, EventArgs.Empty); }

		/// <summary>
		/// Occurs when paused video playback resumed
		/// </summary>
		public event EventHandler VideoResumed;
		/// <summary>
		/// Raises the VideoResumed event.
		/// </summary>
        protected virtual void OnVideoResumed() { if (VideoResumed != null) VideoResumed(this, EventArgs.Empty); }
    }
}
