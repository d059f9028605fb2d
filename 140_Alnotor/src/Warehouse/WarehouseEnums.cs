/*
 * Enumerations shared by the warehouse code for comparisons, creators, search places, field
 * owners, inheritance, exchange needs, query groups, server objects and string case.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{

	/// <summary>
	/// None is -1, so default(ComparisonType) is Equals. QueryItemGroupType works the same way, so
	/// its default is Or.
	/// </summary>
	[ComVisible(false)]
	public enum ComparisonType
	{
		Equals = 0,
		NotEquals = 1,
		Less = 2,
		More = 3,
		LessOrEquals = 4,
		MoreOrEquals = 5,
		Contains = 6,
		StartsWith = 7,
		None = -1
	}

	public enum CreatedBy
	{
		Unknown = 0,
		Server = 1,
		Device = 2,
		ERP = 3
	}

	/// <summary>
	/// Under Flags, Device is 0, so x.HasFlag(Device) is true for any x, and Device can only be
	/// tested with x == Device.
	/// </summary>
	[Flags]
	public enum DataSearchMode
	{
		Device = 0,
		Server = 1,
		Erp = 2
	}

	[Flags]
	public enum FieldOwner
	{
		Object = 1,
		PackedProduct = 2,
		Product = 4,
		Document = 8,
		DocumentItem = 16,
		Table = 32,
		Row = 64
	}

	public enum InheritableBool
	{
		Inherit = 0,
		True = 1,
		False = 2
	}

	public enum NeedExchangeForDocumentType
	{
		No = 0,
		Yes = 1,
		OnlyForServer = 2
	}

	public enum OpenSHDocumentResult
	{
		Success = 0,
		DemoMode = 1,
		DocumentNotFound = 2,
		NotServerHosted = 3,
		AlreadyFinished = 4,
		UnknownError = 5
	}


	public enum QueryItemGroupType
	{
		Or = 0,
		And = 1,
		Not = 2,
		None = -1
	}

	public enum ServerObjectType
	{
		Document = 0,
		ItemCollection = 1,
		Item = 2,
		DocumentTable = 3,
		Row = 4,
		TableRowCollection = 5,
		Unknown = 6
	}

	public enum StringConvertionType
	{
		None = 0,
		ToLower = 1,
		ToUpper = 2
	}
}
