/*
 * Behaves like the default selector, except that the setup wizard is a StartWizardExpress with the
 * same translated title.
 */
using System.Windows;
using Alnotor.Infrastructure;

namespace Alnotor.ZalvaVik.Desktop.Products
{
	public class ExpressSelector : DefaultSelector
	{
		public override StartWizard GetWizard(AppDescription appDescr)
		{
			return new StartWizardExpress
			{
				Title = string.Format(MultiLang.TR.Translate("AV4Y4Q-176", "Setting \"{0}\""), appDescr.AppName)
			};
		}
	}
}
