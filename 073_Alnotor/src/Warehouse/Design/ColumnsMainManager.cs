using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The columns of a document type's lines in the tree (DirFieldsManager tells them from the header's fields by
	/// it), and the header's fields. In no part; written from their callers.
	/// </summary>
	internal class ColumnsMainManager : FieldsManager
	{
		public ColumnsMainManager(FieldInfoCollection columns, DocumentTypesHost host)
			: base(columns, host, null)
		{
		}

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BYS-iw-2592", "Columns");
		}
	}

	/// <summary>The fields of a document type's header in the tree (the base fields' names beside BaseFieldsMainManager's).</summary>
	internal class FieldsMainManager : FieldsManager
	{
		public FieldsMainManager(FieldInfoCollection fields, DocumentTypesHost host)
			: base(fields, host, null)
		{
		}

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BYS-iw-2593", "Header fields");
		}
	}

	/// <summary>The names of a document line's own properties, which no column may take (as the products' base fields).</summary>
	internal static class BaseColumnsMainManager
	{
		private static List<string> names;

		public static List<string> GetBaseColumnsNames()
		{
			if (names == null)
			{
				names = new List<string>();
				foreach (System.Reflection.PropertyInfo property in typeof(DocumentItem).GetProperties())
					names.Add(property.Name);
			}
			return names;
		}
	}

	/// <summary>The names of a document's own properties, which no header field may take.</summary>
	internal static class BaseFieldsMainManager
	{
		private static List<string> names;

		public static List<string> GetBaseFieldNames()
		{
			if (names == null)
			{
				names = new List<string>();
				foreach (System.Reflection.PropertyInfo property in typeof(Document).GetProperties())
					names.Add(property.Name);
			}
			return names;
		}
	}
}
