using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Android;
using Android.OS;
using Android.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;

using AndroidX.Core.Content;

using Alnotor.CompactForms;
using Alnotor.Diagnostics;

namespace Alnotor.Warehouse.Compact
{
	#region Location Helper classes

	/// <summary>
	/// Location service class. Uses Android.Locations.LocationManager to obtain current location.
	/// </summary>
	/// <remarks>
	/// Use service in own code for Xamarin:
	/// - Call Start() when you app starts
	/// - Call Pause() when you app sleeps
	/// - Call Resume() when you app resumes
	/// - Call Stop() when you app exits
	/// </remarks>
	public partial class GeoLocationService : Java.Lang.Object, ILocationListener, IDisposable
	{
		#region Service and one class static properties

		private Android.Locations.LocationManager _locationManager = null;
		static bool working = false;
		static bool paused = false;
		static GeoLocationService one = null;
		private System.Threading.ManualResetEvent startEvent;

		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		//Singletone
		protected static GeoLocationService One
		{
			get
			{
				if (one == null)
				{
					one = new GeoLocationService();
					one.StartImpl();
				}
				return one;
			}
		}
		private IList<string> currentProviders = new List<string>();
		private object lockObj = new object();

		protected GeoLocationService()
		{
		}

		#endregion

		#region Static interface

		/// <summary>
		/// Start the background location work.
		/// </summary>
		/// <remarks>
		/// Usefull for prepares.
		/// </remarks>
		static public void Start()
		{
			if (one == null)
			{
				one = new GeoLocationService();
				one.StartImpl();
			}
			else
			{
				one.StartImpl();
			}
		}

		/// <summary>
		/// Stop the background location work.
		/// </summary>
		static public void Stop()
		{
			if (one != null)
				one.StopImpl();
		}

		/// <summary>
		/// Stop the background location work.
		/// </summary>
		/// <remarks>
		/// Location can be detected again by call Resume() later.
		/// </remarks>
		static public void Pause()
		{
			if (working)
			{
				paused = true;
				One.StopImpl();
			}
		}

		/// <summary>
		/// Restart the background location work after it was stopped by Pause().
		/// </summary>
		static public void Resume()
		{
			if (working)
			{
				paused = false;
				One.StartImpl();
			}
		}
		#endregion

		#region Impl - start and stop impl

		/// <summary>
		/// Actual impl which starts Location detection.
		/// </summary>
		private void StartInt()
		{
			lock (lockObj)
			{
				// Providers are rebuilt only when nothing is active yet; a running service with at
				// least one provider skips straight to releasing any waiter.
				if ((_locationManager == null) || (currentProviders.Count == 0))
				{
					_locationManager = (Android.Locations.LocationManager)Android.App.Application.Context.GetSystemService("location");
					currentProviders = new List<string>();
					// Check available providers (we use gps and network only).
					if (_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
						currentProviders.Add(LocationManager.GpsProvider);
					if (_locationManager.IsProviderEnabled(LocationManager.NetworkProvider))
						currentProviders.Add(LocationManager.NetworkProvider);
					// With no enabled provider the start ends here without setting working, but
					// the waiter on startEvent is still released so StartImpl does not block
					// forever.
					if (currentProviders.Count == 0) //No location detectors
					{
						if (startEvent != null)
							startEvent.Set();
						return;
					}
					// Registration runs through FormStack.InvokeIfNeeded; updates are removed
					// first so a restart does not register this listener twice.
					FormStack.InvokeIfNeeded(() =>
					{
						try
						{
							if (_locationManager != null)
								_locationManager.RemoveUpdates(this);
						}
						catch { }
						foreach (var prov in currentProviders)
							if (_locationManager.IsProviderEnabled(prov))
								_locationManager.RequestLocationUpdates(prov, 5000, 10, this);
					});
					working = true;
				}
				if (startEvent != null)
					startEvent.Set();
			}
		}

		/// <summary>
		/// Actual background impl which is concurrent by Singletone use.
		/// </summary>
		private void StartImpl()
		{
			if ((_locationManager == null) || (currentProviders.Count == 0))
			{
				// Try to start our location manager when it was not started
				// Check permissions. Request them if we don't have.
				if (!FormStack.OwnerForm.CheckHavePermission(Manifest.Permission.AccessFineLocation))
				{
					if (startEvent == null)
						startEvent = new ManualResetEvent(false);
					startEvent.Reset();
                    FormStack.InvokeIfNeeded(() =>
                    {
						FormStack.OwnerForm.ShowMessagePermission(FormStack.OwnerForm, Alnotor.LR.Get("To get the current location, the app needs permission to access the device location.\nThis is not mandatory – you can manually enable access to location on your device."),
							 () =>
							 {
								 FormStack.OwnerForm.CheckOrRequestPermission(
									  Manifest.Permission.AccessFineLocation,
									  () =>
									  {
										  StartInt();
									  },
									  () => //Permissions cancelled
							  {
								  startEvent.Set();
							  },
								   Alnotor.LR.Get("No rights to get a location!"));
							 });
					});
					// Waits with no timeout, so calling this on the thread that
					// FormStack.InvokeIfNeeded dispatches to would stop the dialog from ever
					// running.
					startEvent.WaitOne();
					startEvent.Dispose();
					startEvent = null;
				}
				else
					StartInt();
			}
		}

		/// <summary>
		/// Stop location detection.
		/// </summary>
		private void StopImpl()
		{
            // Clearing one lets the next One access build a fresh instance; currentProviders
            // becomes null, so callers must check for null as well as empty.
            FormStack.InvokeIfNeeded(() =>
            {
                try
                {
					if (_locationManager != null)
						_locationManager.RemoveUpdates(this);
					_locationManager = null;
					currentProviders = null;
					one = null;
				}
				catch { }
			});
			// Set outside the invoked block, so it can be false before the updates are actually
			// removed.
			working = false;
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">Disposing</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			StopImpl();
		}
		#endregion

		#region Exported location request methods

		/// <summary>
		/// Location request. May take a while.
		/// </summary>
		public static LocationPoint Location
		{
			get
			{
				return (LocationPoint)One.GetCurrentLocation();
			}
		}

		/// <summary>
		/// Request best probable location
		/// </summary>
		/// <returns>location or null</returns>
		private Location GetCurrentLocation()
		{
			//Try the best location
			Location gp = null;
			DateTime gpDT = DateTime.MinValue;
			//First cycle - best by accuracy
			foreach (var prov in currentProviders)
			{
				try
				{
					var geop = _locationManager.GetLastKnownLocation(prov);
					// A zero latitude or longitude is treated as no fix, so points exactly on the
					// equator or prime meridian are skipped.
					if ((geop == null) || (geop.Latitude == 0 || geop.Longitude == 0))
						continue;
					//Take current if we have not
					if (gp == null)
					{
						gp = geop;
						gpDT = ToUTC(geop.Time);
					}
					else
					{
						// A more accurate fix replaces the current one only if it is at most 60 s
						// old; a less accurate one replaces it only when the current fix is over
						// 60 s old. Example: gps 5 m from 90 s ago, then network 30 m: the network
						// fix wins.
						if (geop.Accuracy < gp.Accuracy) //Prefer better accuracy
						{
							if ((DateTime.UtcNow - ToUTC(geop.Time)).TotalSeconds <= 60) // the better accuracy more fresh time we require
							{
								gp = geop;
								gpDT = ToUTC(geop.Time);
							}
						}
						else if ((DateTime.UtcNow - gpDT).TotalSeconds > 60)
						{
							gp = geop;
							gpDT = ToUTC(geop.Time);
						}
					}
				}
				catch { }
			}
			return gp; //Maybe null. It's mean that we do not have a detector
		}
		#endregion

        #region Console mode support
		/// <summary>
		/// Resolve the current address under the location
		/// </summary>
		/// <param name="timeout">Timeout</param>
		/// <param name="withUI">With UI</param>
		/// <returns>address or empty string</returns>
		public static string GetCurrentAddress(int timeout, bool withUI = false)
		{
			return One.implGetCurrentAddress(timeout, withUI);
		}

		/// <summary>
		/// Resolve the current addresses under the location
		/// </summary>
		/// <param name="timeout">Timeout</param>
		/// <param name="maxCnt">Limit resulting list</param>
		/// <param name="withUI">With UI</param>
		/// <returns>adresses list</returns>
		public static List<string> GetCurrentAddresses(int timeout, int maxCnt, bool withUI = false)
		{
			// Blocks the caller on the async geocoding; the inner await uses ConfigureAwait(false)
			// so its continuation does not need the blocked context.
			return One.implGetCurrentAddresses(timeout, maxCnt, withUI).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Implementation getting the current address
		/// </summary>
		/// <param name="withUI">With UI</param>
		public string implGetCurrentAddress(int timeout, bool withUI = false)
		{
			// maxCnt of 1 asks the geocoder for a single result; an empty list becomes "".
			var list = GetCurrentAddresses(timeout, 1, withUI);
			if (list == null || list.Count == 0)
				return "";
			return list[0];
		}

		/// <summary>
		/// Implementation getting the current addresses list
		/// </summary>
		/// <param name="timeout">timeout</param>
		/// <param name="maxCnt">Limit resulting list</param>
		/// <param name="withUI">withUI</param>
		public async System.Threading.Tasks.Task<List<string>> implGetCurrentAddresses(int timeout, int maxCnt, bool withUI = false)
		{
			List<string> addresses = new List<string>();
			try
			{
				if (!Geocoder.IsPresent)
					throw new GeoLocationException(Alnotor.LR.Get("The device doesn't support geocoding. Address requests are not available."));

				// Check permission. Requiest if we don't have.
				if (!FormStack.OwnerForm.CheckHavePermission(Manifest.Permission.AccessFineLocation))
				{
					// The outer wait is set only after the inner grant/cancel wait finishes and
					// the permission is re-checked; it is set even if that check throws inside the
					// callback.
					ManualResetEvent permissionResetEvent = new ManualResetEvent(false);
					permissionResetEvent.Reset();
					FormStack.OwnerForm.ShowMessagePermission(FormStack.OwnerForm,
						Alnotor.LR.Get("To get the current location, the app needs permission to access the device location.\nThis is not mandatory – you can manually enable access to location on your device."),
					() =>
					{
						ManualResetEvent innerEvent = new ManualResetEvent(false);
						innerEvent.Reset();
						FormStack.OwnerForm.CheckOrRequestPermission(
							Manifest.Permission.AccessFineLocation,
							() => //Ok
							{
								lock (lockObj)
								{
									try
									{
										// Uses && where StartInt uses ||, so a manager left
										// non-null from an earlier start is not rebuilt here.
										if ((_locationManager == null) && (currentProviders.Count == 0))
										{
											_locationManager = (Android.Locations.LocationManager)Android.App.Application.Context.GetSystemService("location");
											currentProviders = new List<string>();
											// Check availeable providers (we use gps and network).
											if (_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
												currentProviders.Add(LocationManager.GpsProvider);
											if (_locationManager.IsProviderEnabled(LocationManager.NetworkProvider))
												currentProviders.Add(LocationManager.NetworkProvider);
											if (currentProviders.Count == 0) //No location detectors
												return;
											FormStack.InvokeIfNeeded(() =>
											{
												try
												{
													if (_locationManager != null)
														_locationManager.RemoveUpdates(this);
												}
												catch { }
												foreach (var prov in currentProviders)
													if (_locationManager.IsProviderEnabled(prov))
														_locationManager.RequestLocationUpdates(prov, 5000, 10, this);
											});
											working = true;
										}
									}
									finally
									{
										innerEvent.Set();
									}
								}
							},
							() => //Permissions cancelled
							{
								innerEvent.Set();
							},
							Alnotor.LR.Get("No rights to get a location!"));
						try
						{
							// Waits at most 10 s for the user's answer, then goes on to the explicit
							// permission check.
							innerEvent.WaitOne(10000);
							innerEvent.Dispose();
							if ((int)Build.VERSION.SdkInt >= 23) //Check permissions ways changed in Android 6+
							{
								if (ContextCompat.CheckSelfPermission(Common.Context, Manifest.Permission.AccessFineLocation) != Permission.Granted)
								{
									throw new GeoLocationException(Alnotor.LR.Get("No rights to get a location!"));
								}
							}
						}
						finally
						{
							permissionResetEvent.Set();
						}
					});
					permissionResetEvent.WaitOne();
				}

				if (currentProviders == null || currentProviders.Count == 0)
				{
					// Try to start our location manager when it was not started
					// Check permission. Request them if we don't have.
					StartImpl();
				}

				// StartImpl may leave currentProviders null only via StopImpl; here an empty list
				// means no enabled provider.
				if (currentProviders.Count == 0) //Location manager can't be started
					throw new GeoLocationException(Alnotor.LR.Get("The device doesn't have a location detection system enabled or disabled. Address requests are not available."));

				LocationPoint p = Location;
				// A missing fix converts to the default LocationPoint (0,0) and is reported as not
				// yet received.
				if (p.Latitude == 0 || p.Longitude == 0)
					throw new GeoLocationException(Alnotor.LR.Get("The current location has not yet been received. Try again later"));

				var geoCoder = new Geocoder(Application.Context, Java.Util.Locale.Default);

				//We have permissions and setting. So detect the address in the point
				var fromLocationAsync = await geoCoder.GetFromLocationAsync(p.Latitude, p.Longitude, maxCnt).ConfigureAwait(false);
				if (fromLocationAsync != null)
				{
					foreach (var addr in fromLocationAsync)
					{
						if (addr != null)
						{
							List<string> line = new List<string>();
							// Address lines are joined from the highest index down, so the last
							// line comes first; empty results and duplicates are dropped.
							for (int i = addr.MaxAddressLineIndex; i >= 0; i--)
							{
								line.Add(addr.GetAddressLine(i));
							}
							string s = string.Join(", ", line);
							if (!string.IsNullOrEmpty(s) && !addresses.Contains(s))
								addresses.Add(s);
						}

					}
				}
				return addresses;
			}
			catch (GeoLocationException gge)
			{
				string msg = gge.Message;
				Alnotor.Log.Write(msg, Alnotor.Log.LogType.Error);
				Baloon.ShowErrorAnyway(msg, 8000);
			}
			catch (Exception e)
			{
				Alnotor.Log.Write(Alnotor.LR.Get("Couldn't get the address by the point"), e);
			}
			return addresses;
		}
		#endregion

		#region Location Helper service callbacks

		public void OnLocationChanged(Android.Locations.Location location)
		{
		}

		public void OnProviderDisabled(string provider)
		{
		}

		public void OnProviderEnabled(string provider)
		{
		}

		public void OnStatusChanged(string provider, Availability status, Bundle extras)
		{
		}
		#endregion
	}

	/// <summary>
	/// Simple Point structure
	/// </summary>
	public struct LocationPoint
	{
		public LocationPoint(Double latitude, Double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public Double Latitude { get; set; }
		public Double Longitude { get; set; }

		/// <summary>
		/// Implicit conversion
		/// </summary>
		/// <param name="l">location</param>
		public static implicit operator LocationPoint(Android.Locations.Location l)
		{
			// A null location becomes (0,0), which the callers treat as no fix.
			if (l == null)
				return new LocationPoint();
			return new LocationPoint(l.Latitude, l.Longitude);
		}
	}
    #endregion

    public class GPSDevice
    {
        /// <summary>
		/// Открывает карты приложения с указанной координатой
		/// </summary>
		/// <param name="position">Координаты</param>
		public void OpenMap(string position)
        {
            OpenMap(position, "y");
        }

        public void OpenMap(string position, string priority)
        {
            string search = Regex.Replace(position, @"\s+", " "); //очищаем or url
            // The geo: URI with 0,0 plus a q query asks the maps app to search the text; runs of
            // whitespace, including newlines, collapse to one space first.
            string url = string.Format("geo:0,0?q={0}", search);
            var vv = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            PackageManager packageManager = Common.Context.PackageManager;
            // Without this check StartActivity would throw when no app handles geo: URIs.
            if (vv.ResolveActivity(packageManager) != null)
            {
                Common.Context.StartActivity(vv);
            }
            else
            {
                Baloon.ShowErrorAnyway(Alnotor.LR.Get("Maps not found"));
            }
        }

        /// <summary>
		/// Gets GPS location from device
		/// </summary>
		public LocationPoint Location
        {
            get
            {
                return Alnotor.Warehouse.Compact.GeoLocationService.Location;
            }
        }

        /// <summary>
		/// Gets current location address using GeoCoder
		/// </summary>
		public string Address
        {
            get
            {
                // 25000 is passed as the timeout, but the address code never reads it, so the only
                // bounds are the permission waits.
                return Alnotor.Warehouse.Compact.GeoLocationService.GetCurrentAddress(25000, false);
            }
        }

        /// <summary>
		/// Gets list of addresses of the current location using GeoCoder
		/// </summary>
		public List<string> Addresses
        {
            get
            {
                return Alnotor.Warehouse.Compact.GeoLocationService.GetCurrentAddresses(25000, 10, false);
            }
        }
    }
}
