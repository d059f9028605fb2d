/*
 * Presents a domain type's properties as spreadsheet rows, with the built-in Properties first and
 * the ExtensionProperties after them. Row r below Properties.Count is a built-in property; any
 * higher row is extension index r minus that count. Built-in rows cannot be written or deleted.
 * Writing to the row just past the end appends a new extension property before the base class
 * stores the value.
 */
using System.Linq;
using Alnotor.Windows.Controls;
using System;

namespace Alnotor.Eaf.Model.UI
{
	/// <summary>
	/// Адаптер, который сопрягает DomainTypeInfo и DomainPropertyBinderBoundGrid
	/// </summary>
	public class DomainTypeDataAdapter : Spreadsheet_DataAdapterBase<DomainPropertyInfo>
	{
		private DomainTypeInfo typeInfo;

		public DomainTypeDataAdapter(DomainTypeInfo typeInfo)
		{
			this.typeInfo = typeInfo;
		}

		public DomainTypeInfo TypeInfo
		{
			get { return typeInfo; }
		}

		#region DataAdapterBase interface

		public override int RowsCount
		{
			get { return typeInfo.Properties.Count + typeInfo.ExtensionProperties.Count; }
		}

		public override DomainPropertyInfo GetRow(int rowIndex)
		{
			if (rowIndex < typeInfo.Properties.Count)
				return typeInfo.Properties[rowIndex];
			else
				return typeInfo.ExtensionProperties[rowIndex - typeInfo.Properties.Count];
		}

		public override bool CanSetDataAt(Windows.Controls.Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			// запретить перезаписывать стандартные свойства
			if (rowIndex < typeInfo.Properties.Count)
				return false;
			// разрешить дописывать пользовательские свойства (разрешить добавление строки)
			if (rowIndex == RowsCount)
				return true;

			return base.CanSetDataAt(spreadsheet, rowIndex, columnIndex);
		}

		public override void SetDataAt(Windows.Controls.Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
		{
			// добавить новую строку
			if (rowIndex == RowsCount)
			{
				var newExtensioProperty = new DomainPropertyInfo();
				// Adding first means the row index no longer lies past RowsCount when
				// base.SetDataAt handles it.
				typeInfo.ExtensionProperties.Add(newExtensioProperty);
			}

			base.SetDataAt(spreadsheet, rowIndex, columnIndex, value);
		}

		protected override void DeleteRow(int index)
		{
			// удалять можно только пользовательские свойства
			if (index < typeInfo.Properties.Count)
				return;
			// With 3 built-in properties, row 5 removes extension entry 2; an index past the last
			// extension entry does nothing.
			int extensionIndex = index - typeInfo.Properties.Count;
			if (extensionIndex < typeInfo.ExtensionProperties.Count)
				typeInfo.ExtensionProperties.RemoveAt(extensionIndex);
		}
		
		#endregion DataAdapterBase interface
	}
}
