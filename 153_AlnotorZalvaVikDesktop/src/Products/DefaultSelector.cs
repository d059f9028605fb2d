/*
 * Default product selector: reports that 1C settings are always needed, mirrors App's Frontol and
 * DOS TSD flags, and creates a new about, device or setup wizard form on every call.
 */
using System.Windows;
using Alnotor.Infrastructure;

namespace Alnotor.ZalvaVik.Desktop.Products
{
	public class DefaultSelector: IProductSelector
    {
	    public virtual bool Need1CSettings { get { return true; } }
	    public bool NeedFrontolApp { get { return App.FrontolMode; } }
	    public bool NeedDosTsdMode { get { return App.NeedDosTSD; } }

	    public FrameworkElement GetAboutForm(AppDescription appDescr)
	    {
	        return new AboutForm();
	    }

        public FrameworkElement GetDeviceManagementForm(AppDescription appDescr)
        {
            return new DeviceManagementForm();
        }

	    /// <summary>
	    /// Overridable by product variants; the title inserts appDescr.AppName into the translated
	    /// format string.
	    /// </summary>
	    public virtual StartWizard GetWizard(AppDescription appDescr)
	    {
            return new StartWizard
            {
                Title = string.Format(MultiLang.TR.Translate("AV4Y4Q-176", "Setting \"{0}\""), appDescr.AppName),
            };
	    }
    }
}
