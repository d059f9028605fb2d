/*
 * A thread-safe list of LicenseInfo items that supports custom binary serialization and
 * exact-match filtering. GetObjectData stores the items as an array under "_items" and the count
 * under "_count". The private constructor reads that array back and uses reflection to install it
 * as the private "list" field of System.Collections.CollectionBase. The three finders each scan
 * every item and copy matches into a new collection, leaving this one unchanged.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.Documents)]
	[LocalizedName("LicenseInfo[]", "ru-RU")]
	[LocalizedName("LicenseInfo[]","")]
	[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.LicenseInfoCollection")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class LicenseInfoCollection : ThreadSafeCollection<LicenseInfo> , System.Runtime.Serialization.ISerializable
	{
		public LicenseInfoCollection() : base() {}

		/// <summary>
		/// Deserialization constructor, called by the formatter through ISerializable. It does not
		/// call the public constructor's body, so the item list is set up only through the
		/// reflection step below.
		/// </summary>
		private LicenseInfoCollection(SerializationInfo info, StreamingContext context)
		{
			var obj = info.GetValue("_items", typeof(object)) as System.Array;
			var cnt = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// The array is wrapped in a new ArrayList and written straight into CollectionBase's
			// private "list" field, so no insert hooks run for the restored items. GetField
			// returns null if that field is absent, and SetValue would then throw.
			var fieldInfo = typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			fieldInfo.SetValue(this, new ArrayList(obj));
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", this.Count);
		}
		///////////////////////////////////////
		//
		//  LicenseInfoCollection Finders...
		//
		///////////////////////////////////////

		public LicenseInfoCollection FindByCompanyName(string companyName )
		{
			// An empty source returns an empty new collection, never null and never this instance.
			// A null companyName matches only items whose CompanyName is null, because string ==
			// compares by value and treats two nulls as equal.
			if ( Count == 0 ) return new LicenseInfoCollection();
			LicenseInfoCollection matches = new LicenseInfoCollection();
			foreach ( LicenseInfo item in this )
			{
				if ( item.CompanyName == companyName )
				{
					matches.Add( item );
				}
			}
			return matches;
		}


		public LicenseInfoCollection FindByEndDate(System.DateTime endDate )
		{
			if ( Count == 0 ) return new LicenseInfoCollection();
			LicenseInfoCollection matches = new LicenseInfoCollection();
			foreach ( LicenseInfo item in this )
			{
				// DateTime == compares only Ticks and ignores Kind, so a local time and a UTC time
				// with the same clock reading count as equal. The time of day must match exactly,
				// so 23:59 on the same day does not match midnight.
				if ( item.EndDate == endDate )
				{
					matches.Add( item );
				}
			}
			return matches;
		}


		public LicenseInfoCollection FindByMaxUsers(int maxUsers )
		{
			if ( Count == 0 ) return new LicenseInfoCollection();
			LicenseInfoCollection matches = new LicenseInfoCollection();
			foreach ( LicenseInfo item in this )
			{
				// Exact integer match only: FindByMaxUsers(10) returns items with MaxUsers of
				// exactly 10 and leaves out 11 or 0.
				if ( item.MaxUsers == maxUsers )
				{
					matches.Add( item );
				}
			}
			return matches;
		}
	}


}
