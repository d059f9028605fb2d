using System.Windows;
using System.Windows.Controls;
using Alnotor.Infrastructure;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// The last page of the Internet exchange wizard: the licence of the database (its licence file in the
    /// database folder) and Finish. Written from its caller, MSCloudLiteConnectionWizard.
    /// </summary>
    public class LicensePage : UserForm, INavigationController
    {
        public LicensePage()
        {
            Content = new TextBlock { Margin = new Thickness(10), TextWrapping = TextWrapping.Wrap, Text = MultiLang.TR.Translate("AV4LcA-60", "License") };
        }

        public override string PageTitle { get { return MultiLang.TR.Translate("AV4LcA-60", "License"); } }
        public bool AbortEnabled { get { return false; } }
        public bool DoSomethingBeforeForward() { return false; }
        public string ForwardButtonText { get { return MultiLang.TR.Translate("AV43Xg-288", "Finish"); } }
        public bool ForwardEnabled { get { return false; } }
        public bool BackEnabled { get { return true; } }
        public bool FinishEnabled { get { return true; } }
        public bool SkipVisible { get { return false; } }
        public bool SkipEnabled { get { return false; } }
        public void RefreshOnShow() { }
        public System.Action OnPropertiesChanged { get; set; }
        public void OnClosing() { }
    }

    /// <summary>
    /// "About": the application and its version. Written from its caller, DefaultSelector.
    /// </summary>
    public class AboutForm : UserForm
    {
        public AboutForm()
        {
            var descr = App.AppDescription;
            Content = new TextBlock { Margin = new Thickness(10), Text = descr == null ? "" : descr.AppName + " " + descr.AppVersion };
        }
    }

    /// <summary>
    /// The devices registered with the database (MSCloudLiteDevicesHelper). Written from its caller, DefaultSelector.
    /// </summary>
    public class DeviceManagementForm : UserForm
    {
        public DeviceManagementForm()
        {
            var list = new ListBox { DisplayMemberPath = "DeviceId" };
            list.ItemsSource = Products.Cloud.MSCloudLiteDevicesHelper.GetRegisteredDevices();
            Content = list;
        }
    }
}
