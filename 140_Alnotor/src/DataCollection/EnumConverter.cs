using System;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// The enumeration converter the client's converters derive from (FieldTypeCodeConverter): on the full framework
	/// it is the framework's own. Written from that caller.
	/// </summary>
	public class EnumConverter : System.ComponentModel.EnumConverter
	{
		public EnumConverter(Type type)
			: base(type)
		{
		}
	}
}
