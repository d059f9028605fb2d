using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelleVia.ISO
{
	[Guid("5738A68C-626A-4a55-AC97-F5BDE0FBD6B5")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class TypeOfUsage : MarshalByRefObject, ITypeOfUsage
	{
		internal TypeOfUsage(int classCode, string className, int usageCode, string usageDescription)
			: this(classCode, className, usageCode, usageDescription, false)
		{
		}

		internal TypeOfUsage(int classCode, string className, int usageCode, string usageDescription, bool _default)
		{
			this.ClassCode = classCode;
			this.ClassName = className;
			this.UsageCode = usageCode;
			this.UsageDescription = usageDescription;
			// Registration is keyed by full code, so a second type with the same class and usage
			// code throws from Dictionary.Add.
			typesOfUsage.Add(this.FullCode, this);
			// "Default" Usages are usages with 1111 as Usage Code.
			// In some places they are treated as separate usages (0:3, 0:15)
			// In other places they are treat like such only in case if Class Code != Usage Code (0:3, 1:15),
			// but are treated as the same usage (0:3, 3:15)
			if (_default)
			{
				// A default usage also registers every higher usage code up to 15 in the same
				// class with the same description, so codes 3..15 of class 0 all resolve to "for
				// future use".
				for (int i = usageCode + 1; i <= 15; ++i)
					new TypeOfUsage(classCode, className, i, usageDescription);
			}
		}

		private static Dictionary<byte, TypeOfUsage> typesOfUsage = new Dictionary<byte, TypeOfUsage>();

		/// <summary>
		/// Gets TypeOfUsage by its Full Code, which is (ClassCode * 16)  + UsageCode
		/// </summary>
		/// <param name="fullCode">Full code (byte 28 of the RFID chip)</param>
		/// <returns></returns>
		public static TypeOfUsage Get(byte fullCode)
		{
			TypeOfUsage result;
			if (typesOfUsage.TryGetValue(fullCode, out result))
				return result;
			return null;
		}

		/// <summary>
		/// Gets TypeOfUsage by its components
		/// </summary>
		/// <returns>Null, if the TypeOfUsage is unknown</returns>
		public static TypeOfUsage Get(int classCode, int usageCode)
		{
			return Get(GetFullCode(classCode, usageCode));
		}

		#region Instance properties

		public int ClassCode
		{
			get;
			private set;
		}

		public string ClassName
		{
			get;
			private set;
		}

		public int UsageCode
		{
			get;
			private set;
		}

		public string UsageDescription
		{
			get;
			private set;
		}

		internal byte FullCode
		{
			get { return GetFullCode(ClassCode, UsageCode); }
		}

		private static byte GetFullCode(int classCode, int usageCode)
		{
			// Only the low 8 bits are kept, so classCode must be 0..15 and usageCode 0..15; larger
			// values overlap neighbouring codes.
			return unchecked((byte)((classCode << 4) | usageCode));
		}

		#endregion

		/// <summary>
		/// Acquisition item, unspecified
		/// </summary>
		public static readonly TypeOfUsage AcquisitionItem_Unspecified									 = new TypeOfUsage(0, "Acquisition item", 0, "Acquisition item, unspecified");
		/// <summary>
		/// Acquisition item, automated process
		/// </summary>
		public static readonly TypeOfUsage AcquisitionItem_AutomatedProcess							  = new TypeOfUsage(0, "Acquisition item", 1, "Acquisition item, automated process");
		/// <summary>
		/// Acquisition item, manual process
		/// </summary>
		public static readonly TypeOfUsage AcquisitionItem_ManualProcess								 = new TypeOfUsage(0, "Acquisition item", 2, "Acquisition item, manual process");
		/// <summary>
		/// Acquisition item, for future use within the class
		/// </summary>
		public static readonly TypeOfUsage AcquisitionItem_FutureUse									 = new TypeOfUsage(0, "Acquisition item", 3, "Acquisition item, for future use within the class", true);

		/// <summary>
		/// Circulating item, unspecified
		/// </summary>
		public static readonly TypeOfUsage ItemForCirculation_Unspecified								= new TypeOfUsage(1, "Item for circulation", 0, "Circulating item, unspecified");
		/// <summary>
		/// Circulating item, for automatic sorting
		/// </summary>
		public static readonly TypeOfUsage ItemForCirculation_ForAutomaticSorting					   = new TypeOfUsage(1, "Item for circulation", 1, "Circulating item, for automatic sorting");
		/// <summary>
		/// Circulating item, not for automatic sorting
		/// </summary>
		public static readonly TypeOfUsage ItemForCirculation_NotForAutomaticSorting					= new TypeOfUsage(1, "Item for circulation", 2, "Circulating item, not for automatic sorting");
		/// <summary>
		/// Circulating item, for future use within the class
		/// </summary>
		public static readonly TypeOfUsage ItemForCirculation_FutureUse								 = new TypeOfUsage(1, "Item for circulation", 3, "Circulating item, for future use within the class", true);

		/// <summary>
		/// Non-circulating item, unspecified
		/// </summary>
		public static readonly TypeOfUsage ItemNotForCirculation_Unspecified							= new TypeOfUsage(2, "Item not for circulation", 0, "Non-circulating item, unspecified");
		/// <summary>
		/// Non-circulating item, for future use within the class
		/// </summary>
		public static readonly TypeOfUsage ItemNotForCirculation_FutureUse							  = new TypeOfUsage(2, "Item not for circulation", 1, "Non-circulating item, for future use within the class", true);

		/// <summary>
		/// For local use, unspecified sub-class
		/// </summary>
		public static readonly TypeOfUsage ForLocalUse_Unspecified									  = new TypeOfUsage(3, "For local use", 0, "For local use, unspecified sub-class");
		/// <summary>
		/// For local use, for future use within the class
		/// </summary>
		public static readonly TypeOfUsage ForLocalUse_FutureUse										= new TypeOfUsage(3, "For local use", 1, "For local use, for future use within the class", true);
		
		/// <summary>
		/// For local use, unspecified sub-class
		/// </summary>
		public static readonly TypeOfUsage ForLocalUse2_Unspecified									 = new TypeOfUsage(4, "For local use", 0, "For local use, unspecified sub-class");
		/// <summary>
		/// For local use, for future use within the class
		/// </summary>
		public static readonly TypeOfUsage ForLocalUse2_FutureUse									   = new TypeOfUsage(4, "For local use", 1, "For local use, for future use within the class", true);
		
		/// <summary>
		/// For future use, unspecified
		/// </summary>
		public static readonly TypeOfUsage ForFutureUse_Unspecified									 = new TypeOfUsage(5, "For future use", 0, "For future use, unspecified");
		/// <summary>
		/// For future use within the class
		/// </summary>
		public static readonly TypeOfUsage ForFutureUse_FutureUse									   = new TypeOfUsage(5, "For future use", 1, "For future use within the class", true);
		
		/// <summary>
		/// No information
		/// </summary>
		public static readonly TypeOfUsage NoInformation												= new TypeOfUsage(6, "No information about usage", 0, "No information", true);
		
		/// <summary>
		/// Discarded item, unspecified
		/// </summary>
		public static readonly TypeOfUsage DiscardedItem_Unspecified									= new TypeOfUsage(7, "Discarded item", 0, "Discarded item, unspecified");
		/// <summary>
		/// Discarded item, for sale
		/// </summary>
		public static readonly TypeOfUsage DiscardedItem_ForSale										= new TypeOfUsage(7, "Discarded item", 1, "Discarded item, for sale");
		/// <summary>
		/// Discarded item, sold
		/// </summary>
		public static readonly TypeOfUsage DiscardedItem_Sold										   = new TypeOfUsage(7, "Discarded item", 2, "Discarded item, sold");
		/// <summary>
		/// Discarded item, for disposal
		/// </summary>
		public static readonly TypeOfUsage DiscardedItem_ForDisposal									= new TypeOfUsage(7, "Discarded item", 3, "Discarded item, for disposal");
		/// <summary>
		/// Discarded item, for future use within the class
		/// </summary>
		public static readonly TypeOfUsage DiscardedItem_FutureUse									  = new TypeOfUsage(7, "Discarded item", 4, "Discarded item, for future use within the class", true);
		
		/// <summary>
		/// Patron card, unspecified
		/// </summary>
		public static readonly TypeOfUsage PatronCard_Unspecified										   = new TypeOfUsage(8, "Patron card", 0, "Patron card, unspecified");
		/// <summary>
		/// Patron card, adult borrower
		/// </summary>
		public static readonly TypeOfUsage PatronCard_Adult											     = new TypeOfUsage(8, "Patron card", 1, "Patron card, adult borrower");
		/// <summary>
		/// Patron card, young adult borrower
		/// </summary>
		public static readonly TypeOfUsage PatronCard_Young											     = new TypeOfUsage(8, "Patron card", 2, "Patron card, young adult borrower");
		/// <summary>
		/// Patron card, standard child borrower
		/// </summary>
		public static readonly TypeOfUsage PatronCard_Child											     = new TypeOfUsage(8, "Patron card", 3, "Patron card, standard child borrower");
		/// <summary>
		/// Patron card, for future use within the class
		/// </summary>
		public static readonly TypeOfUsage PatronCard_FutureUse									             = new TypeOfUsage(8, "Patron card", 4, "Patron card, for future use within the class", true);
		
		/// <summary>
		/// Library equipment, unspecified
		/// </summary>
		public static readonly TypeOfUsage LibraryEquipment_Unspecified								     = new TypeOfUsage(9, "Library equipment", 0, "Library equipment, unspecified");
		/// <summary>
		/// Library equipment, personal computer
		/// </summary>
		public static readonly TypeOfUsage LibraryEquipment_PersonalComputer							= new TypeOfUsage(9, "Library equipment", 1, "Personal computer");
		/// <summary>
		/// Library equipment, video projector
		/// </summary>
		public static readonly TypeOfUsage LibraryEquipment_VideoProjector							   = new TypeOfUsage(9, "Library equipment", 2, "Video projector");
		/// <summary>
		/// Library equipment, overhead projector
		/// </summary>
		public static readonly TypeOfUsage LibraryEquipment_OverheadProjector							= new TypeOfUsage(9, "Library equipment", 3, "Overhead projector");
		/// <summary>
		/// Library equipment, whiteboard
		/// </summary>
		public static readonly TypeOfUsage LibraryEquipment_Whiteboard									= new TypeOfUsage(9, "Library equipment", 4, "Whiteboard");
		/// <summary>
		/// Library equipment, for future use within the class
		/// </summary>
		public static readonly TypeOfUsage LibraryEquipment_FutureUse								     = new TypeOfUsage(9, "Library equipment", 5, "Library equipment, for future use within the class", true);
	}
}
