extern alias client;
using System;
using System.IO;
using System.Threading;
using Alnotor.Warehouse.Compact;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;

namespace Enterprise.Tests
{
	/// <summary>
	/// 057's Windows Mobile 6 sound player (Alnotor.Compact.Core.WM6) beside the client: the client keeps its own device
	/// (the assembly holds no MobileComputer); the player plays a sound at once through aygshell (its stand-in keeps the
	/// played files in $AYGSHELL_PLAYED), and asked again for the same sound while playing asynchronously it plays it
	/// once more for each request.
	/// </summary>
	public class DriverWM6AudioTests
	{
		[Fact]
		public void WM6AudioPlayer_PlaysThroughAygshell_OnceMoreForEachRepeatedAsyncRequest() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.WM6").WM6AudioPlayer_PlaysThroughAygshell_OnceMoreForEachRepeatedAsyncRequest(); }

		[Fact]
		public void WM6AudioPlayer_ANewPlayerAfterTheFirstIsDisposed_PlaysAsynchronously() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.WM6").WM6AudioPlayer_ANewPlayerAfterTheFirstIsDisposed_PlaysAsynchronously(); }

		/// <summary>Runs in the client's domain with the player's assembly beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void WM6AudioPlayer_PlaysThroughAygshell_OnceMoreForEachRepeatedAsyncRequest()
			{
				string played = Path.GetTempFileName();
				Environment.SetEnvironmentVariable("AYGSHELL_PLAYED", played);
				Assert.Equal("MobileComputer", CommonDevice.Current.GetType().Name);

				var player = new WM6AudioPlayer();
				player.PlaySound(@"\Windows\barcode.wav", false);
				for (int i = 0; i < 3; i++)
					player.PlaySound("error.wav", true);
				for (int wait = 0; wait < 50 && File.ReadAllLines(played).Length < 4; wait++)
					Thread.Sleep(100);
				player.Dispose();

				Assert.Equal(new[] { @"\Windows\barcode.wav", "error.wav", "error.wav", "error.wav" }, File.ReadAllLines(played));
				File.Delete(played);
			}

			public void WM6AudioPlayer_ANewPlayerAfterTheFirstIsDisposed_PlaysAsynchronously()
			{
				string played = Path.GetTempFileName();
				Environment.SetEnvironmentVariable("AYGSHELL_PLAYED", played);
				var first = new WM6AudioPlayer();
				first.PlaySound("ok.wav", true);
				for (int wait = 0; wait < 50 && File.ReadAllLines(played).Length < 1; wait++)
					Thread.Sleep(100);
				first.Dispose();

				var second = new WM6AudioPlayer();
				second.PlaySound("error.wav", true);
				for (int wait = 0; wait < 50 && File.ReadAllLines(played).Length < 2; wait++)
					Thread.Sleep(100);
				second.Dispose();

				Assert.Equal(new[] { "ok.wav", "error.wav" }, File.ReadAllLines(played));
				File.Delete(played);
			}
		}
	}
}
