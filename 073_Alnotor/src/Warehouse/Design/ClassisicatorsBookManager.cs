/*
 * Represents the classificators book in the design environment tree with a fixed localized display
 * text and icon name, adding nothing else to the base manager.
 */
using System.Text;

namespace Alnotor.Warehouse.Design
{
	class ClassisicatorsBookManager : EnvObjectManager
	{
		public ClassisicatorsBookManager(Alnotor.Warehouse.ClassificatorsBook clsBook, EnvironmentHost host)
			: base(clsBook, host)
		{
		}

		public override string GetDisplayText()
		{
			return LocalizationResources.GetString("Design\\EnvironmentTree\\ClassisicatorsBookManager.cs:17");
		}

		public override string GetIconName()
		{
			return LocalizationResources.GetString("Design\\EnvironmentTree\\ClassisicatorsBookManager.cs:21");
		}
	}
}
