using System;
using System.Runtime.InteropServices;

namespace MelleVia.ISO
{
	[Guid("FD0D52D5-C675-4d9e-8369-326B967F3FE7")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[ProgId("MelleVia.ISO.LibraryItem")]
	public class LibraryItem : MarshalByRefObject, ILibraryItem
	{
		#region Construction
		public LibraryItem()
		{
		}

		public static LibraryItem FromUSER_BANK(RfidTag.USER_BANK bank)
		{
			if (bank == null)
				throw new ArgumentNullException("bank");
			
			var item = new LibraryItem();
			item.PrimaryItemIdentifier = bank.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier];
			item.ISIL = bank.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution];
			item.Title = bank.DataElements[RelativeOids.ISO28560.Title];
			item.ShelfLocation = bank.DataElements[RelativeOids.ISO28560.ShelfLocation];
			item.ParseSetInformation(bank.DataElements[RelativeOids.ISO28560.SetInformation]);
			return item;
		}

		/// <summary>
		/// Parses HEX string and fills the struct fields based on it
		/// </summary>
		/// <param name="setInformation">HEX string with set information - 1byte TotalItems, 1byte ItemIndex</param>
		private void ParseSetInformation(string setInformation)
		{
			// Set information must split into two equal halves; empty or odd-length text resets
			// both numbers to 0.
			if (string.IsNullOrEmpty(setInformation) || setInformation.Length % 2 > 0)
			{
				SetSize = 0;
				SetIndex = 0;
				return;
			}

			try
			{
				// The first half is the set size and the second the index, read as decimal, e.g.
				// "0302" gives size 3, index 2; a half that does not parse leaves its number
				// unchanged.
				SetSize = Convert.ToUInt32(setInformation.Substring(0, setInformation.Length / 2));
			}
			catch (Exception)
			{}

			try
			{
				SetIndex = Convert.ToUInt32(setInformation.Substring(setInformation.Length / 2));
			}
			catch (Exception)
			{}
		}
		#endregion

		/// <summary>
		/// Primary item identifier (hope, usually ISBN)
		/// </summary>
		public string PrimaryItemIdentifier { get; set; }

		/// <summary>
		/// Instition-owner ISIL of library or other institution
		/// </summary>
		public string ISIL { get; set; }

		/// <summary>
		/// Title of the book or other product
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// Shelf location inside of library or other institution
		/// </summary>
		public string ShelfLocation { get; set; }

		/// <summary>
		/// Number of products in group (ex. 2 volumes)
		/// </summary>
		public uint SetSize { get; set; }

		/// <summary>
		/// Index of the current product in the group
		/// </summary>
		public uint SetIndex { get; set; }

		public RfidTag.USER_BANK ToUSER_BANK()
		{
			RfidTag.USER_BANK result = new RfidTag.USER_BANK(RootOid.ISO28560);

			if (!string.IsNullOrEmpty(PrimaryItemIdentifier))
				result.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier] = PrimaryItemIdentifier;

			if (!string.IsNullOrEmpty(ISIL))
				result.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution] = ISIL;

			if (!string.IsNullOrEmpty(Title))
				result.DataElements[RelativeOids.ISO28560.Title] = Title;

			if (!string.IsNullOrEmpty(ShelfLocation))
				result.DataElements[RelativeOids.ISO28560.ShelfLocation] = ShelfLocation;

			// Set information is always assigned, even when FormatSetInformation returns null for
			// a 0/0 set.
			result.DataElements[RelativeOids.ISO28560.SetInformation] = FormatSetInformation(SetSize, SetIndex);

			return result;
		}

		private System.Collections.Generic.IEnumerable<DataElement> GetDataElements()
		{
			var dataElements = new DataElementCollection();
			if (!string.IsNullOrEmpty(PrimaryItemIdentifier))
				dataElements.Add(new DataElement(RelativeOids.ISO28560.PrimaryItemIdentifier, PrimaryItemIdentifier));

			if (!string.IsNullOrEmpty(ISIL))
				dataElements.Add(new DataElement(RelativeOids.ISO28560.ISIL_OwnerInstitution, ISIL));

			if (!string.IsNullOrEmpty(Title))
				dataElements.Add(new DataElement(RelativeOids.ISO28560.Title, Title));

			if (!string.IsNullOrEmpty(ShelfLocation))
				dataElements.Add(new DataElement(RelativeOids.ISO28560.ShelfLocation, ShelfLocation));

			dataElements.Add(new DataElement(RelativeOids.ISO28560.SetInformation, FormatSetInformation(SetSize, SetIndex)));

			return dataElements;
		}

		/// <summary>
		/// Combines <see cref="SetSize"/> and <see cref="SetIndex"/> into one string:
		/// the digits of <see cref="SetSize"/> followed by the digits of <see cref="SetIndex"/>, both padded with zeros to the same length
		/// </summary>
		/// <param name="setSize">Total size of the set</param>
		/// <param name="setIndex">Index of the current item in the set</param>
		private static string FormatSetInformation(uint setSize, uint setIndex)
		{
			// A 0/0 pair means no set information and yields null.
			if (setSize == 0 && setIndex == 0)
				return null;

			var totalItemsString = setSize.ToString();
			// The index is padded to the size's width, then whichever is shorter is left-padded so
			// both halves match, e.g. size 12, index 3 gives "1203"; size 3, index 12 gives
			// "0312".
			var itemIndexString = setIndex.ToString(new string('0', totalItemsString.Length));
			var diff = totalItemsString.Length - itemIndexString.Length;

			if (diff < 0)
				totalItemsString = new string('0', -diff) + totalItemsString;
			else if (diff > 0)
				itemIndexString = new string('0', diff) + itemIndexString;

			return totalItemsString + itemIndexString;
		}
	}
}
