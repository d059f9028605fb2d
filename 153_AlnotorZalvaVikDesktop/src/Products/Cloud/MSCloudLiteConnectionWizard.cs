/*
 * Drives the page sequence of the cloud-connection wizard on top of StartWizard, choosing each
 * next page from the type of the page before it and keeping it in currentPage. The first page is
 * the connection-attempt page for the MDLP cloud and the greeting page otherwise. From there the
 * flow runs through user binding (after the greeting only), device adding and device exchange, and
 * ends on LicensePage, where IsFinish reports the end. Shared state lives in static
 * MSCloudLiteConnectionSettings: the constructor clears its error flag and device code, page
 * creation clears NotFirst, and the error flag drives the two Visibility properties.
 */
using System;
using System.Windows;
using Alnotor.Infrastructure;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud
{
	public class MSCloudLiteConnectionWizard : StartWizard
	{
		public MSCloudLiteConnectionWizard(AppDescription descr)
		{
			wizardWindow = this;
			// Resets the shared error flag and device code so state left over from a previous run
			// does not carry into this wizard.
			MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = false;
			MSCloudLiteConnectionSettings.DeviceCode = string.Empty;
		}
		public override string PageHeader
		{
			get
			{
				// Pages that implement INavigationController supply their own title; any other
				// page, or no page yet, uses the base header.
				var navigationController = this.currentPage as INavigationController;
				if (navigationController != null)
				{
					return navigationController.PageTitle;
				}
				return base.PageHeader;
			}
		}
		protected override bool IsFinish()
		{
			if (currentPage is LicensePage)
				return true;
			return false;
		}

		protected bool NeedShowPage(Type typeofPage, FrameworkElement before)
		{
			Alnotor.Log.Write(string.Format("NeedShowPage({0}, {1})", typeofPage == null ? "<null>" : typeofPage.ToString(), before == null ? "<null>" : before.ToString()), Alnotor.Log.LogType.Debug);

			return true;
		}
		/// <summary>
		/// Last page handed out by the page factories below; PageHeader, BackEnabled and IsFinish
		/// read it.
		/// </summary>
		private FrameworkElement currentPage;
		public override bool BackEnabled
		{
			get
			{
				if (currentPage is BeginWizardPage)
					return false;
				return base.BackEnabled;
			}
			set
			{
				OnPropertyChanged("BackEnabled");
			}
		}

		public Visibility MSCloudLiteConnectionError
		{
			get
			{
				if (MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError)
					return Visibility.Visible;
				else
					return Visibility.Hidden;
			}
			set
			{
				// An empty property name tells WPF bindings that every property changed, so both
				// Visibility properties are read again; the assigned value is not used.
				OnPropertyChanged("");
			}
		}

		public Visibility MSCLoudLiteConnection
		{
			get
			{
				if (MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError)
					return Visibility.Hidden;
				else
					return Visibility.Visible;
			}
			set
			{
				OnPropertyChanged("");
			}
		}

		protected override bool CanForward(FrameworkElement currentPage)
		{
			return true;
		}

		public override bool NumerationVisible
		{
			get
			{
				return  true;
			}
		}

		private bool skipped;
		protected override FrameworkElement GetPageForwardNullBefore(int step)
		{
			// Clearing NotFirst before creating the greeting page hides its Back and Skip buttons.
			MSCloudLiteConnectionSettings.NotFirst = false;
			currentPage = new CloudConnectionGreetingPage(MultiLang.TR.Translate("A1GXVg-1931", "Authorization in the Alnotor personal account"));
			return currentPage;
		}

		protected override FrameworkElement GetPageBack(int step)
		{
			// Going back clears the skip state, so later forward steps create pages again.
			skipped = false;
			var cp = base.GetPageBack(step);
			currentPage = cp;
			return cp;
		}

		protected override FrameworkElement GetPageForward(int step, FrameworkElement before)
		{
			// With no previous page the wizard is at its start and builds the first page itself;
			// otherwise the base class decides.
			if (before == null)
			{
				MSCloudLiteConnectionSettings.NotFirst = false;
				if (AppOptions.IsMdlpCloud(App.AppDescription))
					currentPage = new CloudConnectionAttemptPage(LR.Get("Подключение к облаку МДЛП"));
				else
					currentPage = new CloudConnectionGreetingPage(MultiLang.TR.Translate("A1GXVg-1931", "Authorization in the Alnotor personal account"));
			}
			else
				currentPage = base.GetPageForward(step, before);
			if (currentPage == null)
				currentPage = base.GetPageForward(step, before);
			return currentPage;
		}

		protected override FrameworkElement GetPageForwardExtended(int step, FrameworkElement before)
		{
			// Each branch maps the previous page type to the next page, and null means there is no
			// further page. While skipped is true, only DeviceExchangeAttemptPage still leads on,
			// to LicensePage.
			if (before is LicensePage)
			{
				currentPage = null;
			}
			else if (before is CloudConnectionAttemptPage)
			{
				if (skipped == false)
				{
					if (AppOptions.IsMdlpCloud(App.AppDescription))
						currentPage = new DeviceAddingPage(LR.Get("Регистрация устройства в облаке МДЛП"), LR.Get("Подтверждение регистрации в облаке МДЛП"));
					else
						currentPage = new DeviceAddingPage(MultiLang.TR.Translate("A1GXZQ-1932", "Registration in the Internet exchange service"), MultiLang.TR.Translate("A1GXaQ-1933", "Confirmation of registration in the Internet exchange service"));
				}
				else
					currentPage = null;
			}
			else
				if (before is CloudConnectionGreetingPage)
			{
				if (skipped == false)
				{

                    // User binding is offered only for the common cloud option, and only when the
                    // gate option is either set as available or absent; otherwise the wizard stops
                    // after the greeting.
                    if (AppOptions.IsCloudCommon(App.AppDescription) &&
                        ((MSCloudLiteConnectionSettings.IsAvailableGateOptionSet() ||
                         MSCloudLiteConnectionSettings.IsGateOptionAbsent())))
                        currentPage = new CloudUserBindingAttemptPage(
                            MultiLang.TR.Translate("A1GXbg-1934", "Connecting to the Internet exchange service"), this);
					else
					{
						currentPage = null;
					}
				}
				else
					currentPage = null;
			}
            else
                if (before is CloudUserBindingAttemptPage)
			{
				if (skipped == false)
				{
					if (AppOptions.IsMdlpCloud(App.AppDescription))
						currentPage = new DeviceAddingPage(LR.Get("Регистрация устройства в облаке МДЛП"), LR.Get("Подтверждение регистрации в облаке МДЛП"));
					else
						currentPage = new DeviceAddingPage(MultiLang.TR.Translate("A1GXZQ-1932", "Registration in the Internet exchange service"), MultiLang.TR.Translate("A1GXaQ-1933", "Confirmation of registration in the Internet exchange service"));
				}
				else
					currentPage = null;
			}
			else
				if (before is DeviceAddingPage)
			{
				if (skipped == false)
				{
					currentPage = new DeviceExchangeAttemptPage(
					AppOptions.IsMdlpCloud(App.AppDescription) ? LR.Get("Первичный обмен устройства с облаком МДЛП")
					: MultiLang.TR.Translate("A1GXfQ-1935", "Primary data exchange for the device"));
				}
				else
					currentPage = null;
			}
			else
				if (before is DeviceExchangeAttemptPage)
			{
				// After the first data exchange the wizard ends on the license page whatever the
				// skip state.
				currentPage = new LicensePage();
				return currentPage;
			}
			else
				currentPage = base.GetPageForwardExtended(step, before);
			return currentPage;
		}

		protected override FrameworkElement CreateAfterConnectionTypePage()
		{
			return new InstallDevicePage(this);
		}

		private FrameworkElement ActivatePage(Type tp)
		{
			return Activator.CreateInstance(tp) as FrameworkElement;
		}

	}
}
