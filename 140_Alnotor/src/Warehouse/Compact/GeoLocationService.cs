using System;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The rest of GeoLocationService (GPSDevice.cs; in no part, written from its callers there): a fix's time, Android's
	/// milliseconds since 1970 UTC, as a UTC date.
	/// </summary>
	public partial class GeoLocationService
	{
		private static DateTime ToUTC(long time)
		{
			return UnixEpoch.AddMilliseconds(time);
		}
	}
}
