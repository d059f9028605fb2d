/*
 * Tree node with a fixed caption and icon name over a placeholder object, so the node holds no
 * data of its own.
 */
using DevExpress.XtraTreeList;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	class EquipmentManager : EnvObjectManager
	{
		public EquipmentManager(EnvironmentHost envHost) : base(new object(), envHost)
		{
		}

		public override string GetIconName()
		{
			return "Вся среда";
		}

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLJe4A-2373", "Equipment");
		}
	}
}
