/*
 * Declares a COM-visible list contract for RfidReaderInfo items, with indexing, insert, remove,
 * search and copy members shaped like IList; RfidReaderInfoCollection fulfils it by inheriting
 * List<RfidReaderInfo>.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
	/// <summary>
	/// List of RFID reader settings
	/// </summary>

	[Guid( "AB809388-5D80-4245-A1B9-30C212ADBAF2" ), ComVisible( true )]
	public interface IRfidReaderInfoCollection
	{
		int IndexOf( RfidReaderInfo item );

		void Insert( int index, RfidReaderInfo item );

		void RemoveAt( int index );

		RfidReaderInfo this[int index] { get; set; }

		void Add( RfidReaderInfo item );

		void Clear();

		bool Contains( RfidReaderInfo item );

		void CopyTo( RfidReaderInfo[] array, int arrayIndex );

		int Count { get; }

		bool Remove( RfidReaderInfo item );
	}
}
