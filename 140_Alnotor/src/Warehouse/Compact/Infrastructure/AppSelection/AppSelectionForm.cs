/*
 * Runs a connection-selection wizard. AppSelectionForm shows one page fragment at a time in the
 * wizardPager container and switches pages through GoToPage, going back to the barcode page each
 * time the form is shown. AppSelectionChoice is one of these pages, and its two buttons call back
 * into the form to open the list or new-connection page. The form creates one AppsManager and
 * passes it to the list, new-connection and barcode pages, initializes it on show and ends its app
 * search when closing. Menu events, floating-button clicks and cancel keys go to the current
 * fragment first, and the form acts only when the fragment does not handle them.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Camera;
using Alnotor.Warehouse.Compact.Infrastructure.ActionBars;
using Alnotor.Warehouse.Compact.Passports;
using static Android.Views.View;
using static Alnotor.CompactForms.Baloon;
using static Alnotor.CompactForms.FormControl;
using static Alnotor.CompactForms.FormOptions;
using static Alnotor.CompactForms.FormStack;
using static Alnotor.Warehouse.Compact.AppSettings;
using static Alnotor.Warehouse.Compact.Infrastructure.AppActivator;
using static Alnotor.Warehouse.Compact.Infrastructure.AppSelection.AppSelectionForm;
using static Alnotor.Warehouse.Compact.Infrastructure.MenuOptionsHelper;
using static Alnotor.Warehouse.Compact.Localization.LocalizationExtension;
using static Alnotor.Warehouse.Compact.Scanner;
using static Alnotor.Warehouse.Passport;

namespace Alnotor.Warehouse.Compact.Infrastructure.AppSelection
{
    public class AppSelectionChoice : BaseWizardFragment
    {
        /// <summary>
        /// Owning form, set once in the constructor and used only to switch wizard pages.
        /// </summary>
        private AppSelectionForm _main;

        public AppSelectionChoice(AppSelectionForm main)
        {
            _main = main;
        }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with a null root, so the fragment manager attaches the returned view to the
            // wizardPager container.
            var rootView = inflater.Inflate(Resource.Layout.appselection_choice, null);

            return rootView;
        }
        public override void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            LocalizeView(view);

            var nextToList = (Android.Views.View)view.FindViewById<Android.Widget.Button>(Resource.Id.next_to_list_button);
            nextToList.Click += NextToList_Click;
            nextToList.SetBackgroundColor(Color.Transparent);

            var nextToNew = (Android.Views.View)view.FindViewById<Android.Widget.Button>(Resource.Id.next_to_new_button);
            nextToNew.Click += NextToNew_Click;
            nextToNew.SetBackgroundColor(Color.Transparent);
        }

        private void NextToList_Click(object sender, EventArgs e)
        {
            _main.GoToPage(WizardPageEnum.List);
        }

        private void NextToNew_Click(object sender, EventArgs e)
        {
            _main.GoToPage(WizardPageEnum.NewConnection);
        }

    }
    public class AppSelectionForm : FormControl
    {
        /// <summary>
        /// GoToPage builds a barcode page for Barcode and for any value it does not list.
        /// </summary>
        internal enum WizardPageEnum
        {
            Barcode, // страница сканирования штрихкода
            Choice, //страница выбора действия "подключиться к списку" / "подключиться по ссылке"
            NewConnection, //страница добавления нового подключения
            List //список подключений
        }

        /// <summary>
        /// Before the first GoToPage this holds Barcode, the first enum value, and GetTitle,
        /// NeedScanButton and the key handler read it.
        /// </summary>
        private WizardPageEnum _currentPage;

        private BaseWizardFragment _currentFragment;

        private AppsManager _appsManager = new AppsManager();

        /// <summary>
        /// Starts at MinValue, so the first cancel key on the barcode page always shows the hint
        /// instead of closing the form.
        /// </summary>
        private DateTime _lastCancelClick = DateTime.MinValue;

        public AppSelectionForm(Android.Content.Context context) : base(context)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Menu selections on the owner form go to whichever fragment is current at that
            // moment.
            FormStack.OwnerForm.OnIMenuItemSelectedEvent += OwnerForm_OnIMenuItemSelectedEvent;

                Android.Views.LayoutInflater
                .From(Context)
                .Inflate(Resource.Layout.appselection_main, this);
        }

        private void OwnerForm_OnIMenuItemSelectedEvent(object sender, EventArgs e)
        {
            if (_currentFragment != null)
                _currentFragment.OwnerForm_OnIMenuItemSelectedEvent(sender, e);
        }

        public override void UpdateOnShow()
        {
            base.UpdateOnShow();
            // Always resets to the barcode page. If the barcode page is already current, GoToPage
            // returns early and the existing fragment is restarted below.
            GoToPage(WizardPageEnum.Barcode);

            if (_currentFragment is AppSelectionBarcode)
                (_currentFragment as AppSelectionBarcode).OnStartInternal();

            // Runs after the page switch, so the new barcode page already holds the same manager
            // that is being initialized here.
            _appsManager.Init(true);
        }

        public override void UpdateOnRestore(FormControl childForm)
        {
            base.UpdateOnRestore(childForm);
            // After a child form closes, only a barcode page is restarted; other pages are left as
            // they are.
            if (_currentFragment is AppSelectionBarcode)
                (_currentFragment as AppSelectionBarcode).OnStartInternal();
        }

        internal void GoToPage(WizardPageEnum v)
        {
            // A request for the page already shown does nothing, but only after a fragment exists,
            // so the first call always builds one.
            if (_currentFragment != null && _currentPage == v)
                return;

            BaseWizardFragment newFragment;
            switch (v)
            {
                case WizardPageEnum.Choice:
                    newFragment = new AppSelectionChoice(this);
                    break;
                case WizardPageEnum.List:
                    newFragment = new AppSelectionList(this, _appsManager);
                    break;
                case WizardPageEnum.NewConnection:
                    newFragment = new AppSelectionNewConnection(this, _appsManager);
                    break;
                default:
                    newFragment = new AppSelectionBarcode(this, _appsManager);
                    break;
            }

            // Assumes the owner form is a FragmentActivity; each switch replaces the fragment in
            // the wizardPager container.
            var trans = ((FragmentActivity)FormStack.OwnerForm).SupportFragmentManager.BeginTransaction();
            trans.Replace(Resource.Id.wizardPager, newFragment);

            try
            {
                // Commits even if the activity state has been saved. Any exception is swallowed,
                // and the fields below are updated either way.
                trans.CommitAllowingStateLoss();
            }
            catch (Exception)
            {
            }

            _currentFragment = newFragment;
            _currentPage = v;

            // The title is built from _currentPage, so that field must be set before this block
            // runs.
            FormStack.InvokeIfNeeded(delegate
            {
                UpdateTitle();
                FormStack.OwnerForm.ActionBarManager.Apply();
                ProcessFloatButtons(true);
            }, false);
        }

        /// <summary>
        /// Lets page fragments ask the form to refresh its floating buttons.
        /// </summary>
        internal void FloatButtons()
        {
            ProcessFloatButtons(true);
        }

        protected override string GetTitle()
        {
            // The list and new-connection pages use the same header, and the barcode and choice
            // pages use the default one.
            if (_currentPage == WizardPageEnum.List || _currentPage == WizardPageEnum.NewConnection)
                return Context.Resources.GetString(Resource.String.appselection_list_header);

            return Context.Resources.GetString(Resource.String.appselection_default_header);
        }

        public override void OnHide()
        {
            base.OnHide();
            // Matches the OnStartInternal calls made on show and restore.
            if (_currentFragment is AppSelectionBarcode)
                (_currentFragment as AppSelectionBarcode).OnStopInternal();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (_currentFragment is AppSelectionBarcode)
                (_currentFragment as AppSelectionBarcode).OnStopInternal();

            // Stops the app search started in the AppsManager shared with the pages.
            _appsManager.EndSearchApps();
        }


        /// <summary>
        /// True only on the list page while the list is in delete mode, where the new button
        /// deletes the selected items through NewOpFab_Click.
        /// </summary>
        public override bool NeedNewButton
        {
            get
            {
                if (_currentPage == WizardPageEnum.List && _currentFragment != null)
                {
                    var list = _currentFragment as AppSelectionList;
                    if (list != null)
                        return list.DeleteMode;
                }

                return false;
            }
        }


        /// <summary>
        /// Shown only on the barcode page. It is hidden if Style/ForceHideScanButton parses as
        /// true, if no back camera is found, or if the current device scanner turns off
        /// ShowScanButton. For example, a setting of "True" returns false. Any exception makes it
        /// visible.
        /// </summary>
        public override bool NeedScanButton
        {
            get
            {
                try
                {
                    if (_currentPage != WizardPageEnum.Barcode)
                        return false;

                    // Here true means hide. Each later check runs only while nothing has asked to
                    // hide the button yet.
                    var mode = false;

                    if (mode == false)
                    {
                        var forceHideScanButtonSetting = MainApp.Configuration["Style"]["ForceHideScanButton"];
                        if (!string.IsNullOrEmpty(forceHideScanButtonSetting))
                        {
                            var res = false;
                            // A value that does not parse as a bool is ignored and does not hide
                            // the button.
                            if (bool.TryParse(forceHideScanButtonSetting, out res))
                                mode = res;
                        }
                    }

                    if (mode == false)
                        mode = !Device.IsBackCameraAvailable();

                    if (mode == false)
                    {
                        var dc = CommonDevice.Current;
                        if (dc != null)
                        {
                            var sc = dc.Scanner;
                            if (sc != null)
                                mode = !sc.ShowScanButton;
                        }
                    }

                    return !mode;
                }
                catch (Exception)
                {
                }

                return true;
            }
        }

        /// <summary>
        /// Acts only on the list page and there runs DeleteSelected on the current list fragment.
        /// </summary>
        protected override void NewOpFab_Click(object sender, EventArgs e)
        {
            if (_currentPage == WizardPageEnum.List && _currentFragment != null)
            {
                (_currentFragment as AppSelectionList).DeleteSelected();
            }
        }

        protected override void DefaultFab_Click(object sender, EventArgs e)
        {
            // The fragment decides whether to run the callback, which starts the owner form's
            // global camera action.
            if (_currentFragment != null)
                _currentFragment.OnDefaultFab_Click(() =>
                {
                    FormStack.OwnerForm.GlobalCameraClick();
                });
        }

        /// <summary>
        /// Lets fragments start the same action as the default floating button.
        /// </summary>
        internal void FabClick()
        {
            DefaultFab_Click(null, EventArgs.Empty);
        }

        public override void Form_KeyDown(Android.Views.View.KeyEventArgs e)
        {
            if ((e.KeyCode == Android.Views.Keycode.Back) ||
                (e.KeyCode == FormOptions.EscapeKey) ||
                (e.KeyCode == Android.Views.Keycode.Escape))
            {
                // Inside this branch only FormOptions.EscapeKey can equal Del, and in that case
                // Del leaves the form open.
                if (e.KeyCode != Android.Views.Keycode.Del) // Не закрывать форму с экрана подключения при нажатии на DEL
                {
                    // If the fragment handles the cancel itself, or no fragment exists, the event
                    // is not marked handled.
                    if (_currentFragment != null && !_currentFragment.OnCancel())
                    {
                        if (_currentPage != WizardPageEnum.Barcode)
                        {
                            // From any other page, a cancel returns to the barcode page instead of
                            // leaving the form.
                            GoToPage(WizardPageEnum.Barcode);
                            e.Handled = true;
                            return;
                        }
                        else
                        {
                            // Exit needs two presses within 2 seconds. A press at 0 s shows the
                            // hint, a press at 1.5 s closes the form, and a press at 3 s would
                            // show the hint again.
                            if ((DateTime.Now - _lastCancelClick).TotalSeconds > 2)
                            {
                                Baloon.ShowBaloon(LR.Get("Press again to exit"), 2000);
                                _lastCancelClick = DateTime.Now;
                            }
                            else
                            {
                                // Clears the selected app before closing so the session holds no
                                // selection from this wizard.
                                FormStack.Session["selectedApp"] = null;
                                Close();
                            }
                        }
                        e.Handled = true;
                    }
                }
            }
        }
    }
}
