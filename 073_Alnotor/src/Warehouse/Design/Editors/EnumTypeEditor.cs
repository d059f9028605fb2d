using System;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Written from its callers (the enum editors of 073 and the [Editor] names of the model): a drop-down of an
	/// enum's values under their readable names.
	/// </summary>
	public class EnumTypeEditor : ListableValueEditor
	{
		private readonly Type enumType;

		public EnumTypeEditor(Type enumType)
		{
			this.enumType = enumType;
		}

		protected override object[] GetListValues(string filter = null)
		{
			Array values = Enum.GetValues(enumType);
			object[] result = new object[values.Length];
			values.CopyTo(result, 0);
			return result;
		}

		protected override string GetValueDisplayName(object value)
		{
			return value != null && value.GetType() == enumType ? EnumValuesHelper.Instance.GetEnumName(enumType, value) : base.GetValueDisplayName(value);
		}
	}
}
