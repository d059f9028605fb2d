using System;
using System.Windows.Forms;

using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	public class PlayVideoAction : VisualAction
	{
		
		public PlayVideoAction ()
		{
		}
		
		/// <summary>
		/// the video file path pattern
		/// </summary>
		public string Video { get; set; }
		/// <summary>
		/// Stretching algorithm
		/// </summary>
		public VideoStretching  Stretching { get; set; }
		/// <summary>
		/// Volume from 0 to 100
		/// </summary>
		public byte Volume { get; set; }

		/// <summary>
		/// Действие интерактивно
		/// </summary>
		public override bool Interactive {
			get { return true; }
		}
		/// <summary>
		/// Really FullScreen - allow hidding taskbar etc. 
		/// </summary>
		public override bool ReallyFullscreen 
		{ 
			get { return true; } 
		}
		
		/// <summary>
		/// Запускает процесс воспроизведения
		/// </summary>
		public override void Begin()
		{
			//сканер нам не нужен, но его может включить любой другой action из сценария, сделаем его впустую
			CommonDevice.Current.TurnOffScanner();
			
			base.Begin();
			
			// Stays true unless Play returns normally, so every failure path finishes the action
			// at once rather than leaving the screen waiting.
			bool end = true;
			
			if (CommonDevice.Current.VideoPlayer == null) {
				Baloon.ShowErrorAnyway (LR.Get ("Video playback is not supported on this device."));
			}
			else {
				TextBlock file = this.Session.ProcessTemplate (this.Video);
				if (string.IsNullOrEmpty ((string)file)) {
					Baloon.ShowErrorAnyway (string.Format (LR.Get ("No video set for playback")));
				}
				else if (!System.IO.File.Exists ((string)file)) {
					Baloon.ShowErrorAnyway (string.Format (LR.Get ("The video file '{0} ' is missing."), (string)file));
				}
				else {
					// Subscribed before Play so a video that ends immediately still reaches the
					// handler.
					CommonDevice.Current.VideoPlayer.VideoEnded += this.VideoPlayer_VideoEnded;
					
					CommonDevice.Current.VideoPlayer.Volume = this.Volume;
					
					// If Play throws, the VideoEnded subscription is removed in the catch block;
					// otherwise it is removed in the handler.
					try {
						CommonDevice.Current.VideoPlayer.Play (this.Flow, this.Stretching, (string)file);
						end = false;
					}
					catch (Exception ex) {
						CommonDevice.Current.VideoPlayer.VideoEnded -= this.VideoPlayer_VideoEnded;
						Log.Write (string.Format (LR.Get ("Video file playback error '{0}'"), (string)file), ex, Log.LogType.Error);
						Baloon.ShowErrorAnyway (string.Format (LR.Get ("Video file playback error '{0}'") + ": {1}", (string)file, ex.Message));
					}
				}
			}
			
			if (end) {
				this.OnFinished();
			}
			else if (this.NeedScanner) {
				CommonDevice.Current.TurnOnScanner();
			}
		}
		
		private void VideoPlayer_VideoEnded(object sender, EventArgs e)
		{
			//отключим событие
			CommonDevice.Current.VideoPlayer.VideoEnded -= this.VideoPlayer_VideoEnded;
			//остановим плеер
			CommonDevice.Current.VideoPlayer.Stop();
			
			this.OnFinished();
		}
		
        protected override void OnAutoClose()
        {
			// Leaving early or closing automatically stops playback so the player does not keep
			// running after the screen is gone.
			if (CommonDevice.Current.VideoPlayer != null) {
				CommonDevice.Current.VideoPlayer.Stop();
			}
			
            base.OnAutoClose();
        }

		/// <summary>
		/// Происходит перед закрытием окна, когда оно ещё видимое
		/// </summary>
		public override void BeforeLeave()
		{
			if (CommonDevice.Current.VideoPlayer != null) {
				CommonDevice.Current.VideoPlayer.Stop();
			}
			
			base.BeforeLeave();
		}
		
		/// <summary>
		/// Освобождает ресурсы
		/// </summary>
		protected override void DisposeInternalResources()
		{
		}
	}
}
