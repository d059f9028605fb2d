/*
 * Tree node with a fixed translated caption over a placeholder object, with all other behaviour
 * from EnvObjectManager.
 */
using DevExpress.XtraTreeList;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	class PDAManager : EnvObjectManager
	{
		public PDAManager(EnvironmentHost host) : base (new object(), host)
		{
		}

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLJdxQ-2343", "Data collection terminals");
		}
	}
}
