using System;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Android.Locations;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Android client's GPS device (140's GPSDevice over GeoLocationService) with the device's location providers
	/// (the Mono.Android stand-in's LocationManager) and the launcher as the forms' owner, the location permission granted.
	/// </summary>
	public class AndroidGeoLocationTests
	{
		class Launcher : LauncherActivity
		{
			public override Android.Content.PM.Permission CheckSelfPermission(string permission) => Android.Content.PM.Permission.Granted;
		}

		static Location Fix(string provider, double latitude, double longitude, float accuracy, int secondsAgo) =>
			new Location(provider)
			{
				Latitude = latitude,
				Longitude = longitude,
				Accuracy = accuracy,
				Time = DateTimeOffset.UtcNow.AddSeconds(-secondsAgo).ToUnixTimeMilliseconds()
			};

		/// <summary>
		/// With no provider on the device gives no location (0, 0); with GPS and network on, the fix of the enabled
		/// providers is the location: a more accurate one replaces it only when at most a minute old, a point on
		/// latitude 0 counts as no fix.
		/// </summary>
		[Fact]
		public void Location_IsTheBestFreshFixOfTheEnabledProviders()
		{
			FormStack.OwnerForm = new Launcher();
			var gps = new GPSDevice();
			try
			{
				GeoLocationService.Start();
				Assert.Equal(0, gps.Location.Latitude);
				GeoLocationService.Stop();

				LocationManager.Enable(LocationManager.GpsProvider);
				LocationManager.Enable(LocationManager.NetworkProvider);
				GeoLocationService.Start();
				LocationManager.Report(Fix(LocationManager.GpsProvider, 55.75, 37.61, 20, 10));
				LocationManager.Report(Fix(LocationManager.NetworkProvider, 59.93, 30.33, 5, 90));
				Assert.Equal(55.75, gps.Location.Latitude);

				LocationManager.Report(Fix(LocationManager.NetworkProvider, 59.93, 30.33, 5, 30));
				LocationPoint location = gps.Location;
				Assert.Equal(59.93, location.Latitude);
				Assert.Equal(30.33, location.Longitude);

				LocationManager.Report(Fix(LocationManager.NetworkProvider, 0, 30.33, 1, 0));
				Assert.Equal(55.75, gps.Location.Latitude);
			}
			finally
			{
				GeoLocationService.Stop();
				LocationManager.Enable(LocationManager.GpsProvider, false);
				LocationManager.Enable(LocationManager.NetworkProvider, false);
				FormStack.OwnerForm = null;
			}
		}
	}
}
