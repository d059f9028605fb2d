namespace Alnotor.DataCollection
{
	using System;

	/// <summary>
	/// Convertion's checks called on the value (written from DocumentItemCollection's column lookups, which retry
	/// with the value converted to the column's type).
	/// </summary>
	public static class ConvertionExtensions
	{
		public static bool CanConvert(this object value, Type targetType)
		{
			return Convertion.CanConvert(value, targetType);
		}

		public static object Convert(this object value, Type targetType)
		{
			return Convertion.Convert(value, targetType);
		}
	}
}
