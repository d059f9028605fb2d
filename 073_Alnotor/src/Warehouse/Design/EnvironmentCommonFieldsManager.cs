/*
 * Shows a field collection in the design tree under the common calculated fields caption, and
 * keeps every other behaviour of ProductFieldsManager.
 */
using DevExpress.XtraTreeList;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	class EnvironmentCommonFieldsManager : ProductFieldsManager
	{
		public EnvironmentCommonFieldsManager(FieldInfoCollection fields, EnvironmentHost host) : base(fields, host)
		{
		}

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLLncg-2441", "Common calculated fields");
		}
	}
}
