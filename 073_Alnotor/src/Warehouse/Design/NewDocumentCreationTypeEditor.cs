/*
 * Supplies a drop-down property editor whose list holds four translated choices for how a new
 * document is created: never automatically, on entering the document list, only when that list is
 * empty, or silently without its form.
 */
using System;
using MultiLang;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	class NewDocumentCreationTypeEditor : ListableValueEditor
	{
		public NewDocumentCreationTypeEditor()
			: base(null)
		{ }

		/// <summary>
		/// The filter argument is not used, and the four strings are always returned in the same
		/// fixed order.
		/// </summary>
		protected override object[] GetListValues(string filter = null)
		{
            return new object[] { MultiLang.TR.Translate("BLJZXg-2249", "Do not create a new document automatically"), 
                                  MultiLang.TR.Translate("BLJZZw-2250", "Open the form for creating a new document when entering the list of documents"), 
                                  MultiLang.TR.Translate("BLJZZw-2251", "Open the form for creating a new document if the list of documents is empty"), 
                                  MultiLang.TR.Translate("BLJZZw-2252", "Create a new document automatically without showing the form of a new document") };
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			return base.EditValue(context, provider, value);
		}
	}
}
