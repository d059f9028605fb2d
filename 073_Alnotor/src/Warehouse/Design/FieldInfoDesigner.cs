/*
 * A designer for a FieldInfo that removes from the displayed property set each property named in
 * an optional hide list.
 */
namespace Alnotor.Warehouse.Design
{
	internal class FieldInfoDesigner : IDesigner
	{
		readonly string[] _hideFields;
		readonly FieldInfo _fieldInfo;

		internal FieldInfoDesigner(FieldInfo fieldInfo, string[] hideFields = null)
		{
			_fieldInfo = fieldInfo;
			_hideFields = hideFields;
		}

		public object Component { get { return _fieldInfo; } }

		public void FilterProperties(PropertyDescriptorCollectionEx properties)
		{
			// A null or empty list leaves every property in place; names with no matching
			// descriptor are skipped.
			if (_hideFields == null || _hideFields.Length == 0)
				return;
			foreach (string fieldName in _hideFields)
			{
				var propDesc = properties.Find(fieldName, false);
				if (propDesc != null)
					properties.Remove(propDesc);
			}
		}
	}
}
