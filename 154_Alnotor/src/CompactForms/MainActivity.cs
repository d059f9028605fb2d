using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.AppCompat.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Hardware;
using Alnotor.CompactForms.ActionBar;
using Alnotor.CompactForms.SoftKeyboard;
using Google.Android.Material.Navigation;
using TheArtOfDev.HtmlRenderer.Compact.Adapters;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Application = Android.App.Application;
using Common = Alnotor.Common;
using DialogInterface = Android.Content.IDialogInterface;
using Log = Alnotor.Log;
using Path = System.IO.Path;
using Uri = Android.Net.Uri;
using Android.Provider;
using DroidProvider = Android.Provider.Settings;
using System.Linq;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Main Activity. Third party programs MUST inherit own class from MainActivity.
	/// </summary>
	[Activity(Label = "Main Activity")]
	public class MainActivity : AppCompatActivity
	{
		/// <summary>
		/// Result code for requesting enable bluetooth adapter.
		/// </summary>
		private const int REQUEST_ENABLE_BLUETOOTH = 1001;

		/// <summary>
		/// Result code for requesting access to all files.
		/// </summary>
		protected const int REQUEST_MANAGE_STORAGE = 9999;

		#region ActionBar

		/// <summary>
		/// Navigation Menu Manager.
		/// </summary>
		protected NavigationMenuManager _navigationMenuManager;

		/// <summary>
		/// Navigation Menu Manager.
		/// </summary>
		public NavigationMenuManager NavigationMenuManager => _navigationMenuManager;

		/// <summary>
		/// Layout content.
		/// </summary>
		protected View contentLayout;

		/// <summary>
		/// Layout content.
		/// </summary>
		public View ContentLayout => contentLayout;

		/// <summary>
		/// Main coontrols manager.
		/// </summary>
		protected ActionBarManager _actionBarManager;

		/// <summary>
		/// Main layout.
		/// </summary>
		protected RelativeLayout _layoutMain;

		/// <summary>
		/// Title label.
		/// </summary>
		protected Label _mainMenuTitle;

		/// <summary>
		/// Subtitle label.
		/// </summary>
		protected Label _mainMenuSubtitle;

		/// <summary>
		/// Navigation menu manager.
		/// </summary>
		protected NavigationView _navigationView;

		/// <summary>
		/// Internal layout that holds the current view.
		/// </summary>
		protected RelativeLayout _layout;

		/// <summary>
		/// Главное меню приложения.
		/// </summary>
		protected IMenu menu;

		/// <summary>
		/// Нижняя панель приложения.
		/// </summary>
		protected RelativeLayout bottomBar;

		/// <summary>
		/// Footer panel.
		/// </summary>
		protected LinearLayout footerPanel;

		/// <summary>
		/// Title label.
		/// </summary>
		public Label MainMenuTitle => _mainMenuTitle;

		/// <summary>
		/// Subtitle label.
		/// </summary>
		public Label MainMenuSubtitle => _mainMenuSubtitle;

		/// <summary>
		/// Navigation menu manager.
		/// </summary>
		public NavigationView NavigationView => _navigationView;

		/// <summary>
		/// Menu manager.
		/// </summary>
		public ActionBarManager ActionBarManager => _actionBarManager;

		/// <summary>
		/// Main layout.
		/// </summary>
		public RelativeLayout LayoutMain => _layoutMain;

		#endregion ActionBar

		/// <summary>
		/// Is current device is a tablet?
		/// </summary>
		public bool IsTablet => GetScreenSize() > 6.5;

		#region Mobile Computer things

		/// <summary>
		/// Определяет является ли устройство MC-based, т.е. базируется на плагине от MC-производителя
		/// </summary>
		/// <returns></returns>
		public bool IsMobileComputerPluginBased()
		{
			var (storeId, contentUri) = GetMobileComputerPluginInfoIfAvailable();
			// The device counts as plugin-based when either value is non-empty; the base override
			// returns two empty strings, so the answer here is false.
			return !string.IsNullOrEmpty(storeId) || !string.IsNullOrEmpty(contentUri);
		}

		/// <summary>
		/// Получить описатели для обращения к контент-провайдеру мобильного компьютера
		/// При их отсутствии будут возвращены пустые строки.
		/// </summary>
		public virtual (string StoreId, string ContentUri) GetMobileComputerPluginInfoIfAvailable()
		{
			return (string.Empty, string.Empty);
		}

		/// <summary>
		/// зарезервировано
		/// </summary>
		public virtual bool HasCamera
		{
			get { return false; }
		}

		/// <summary>
		/// зарезервировано
		/// </summary>
		public virtual void GlobalCameraClick()
		{
		}

		/// <summary>
		/// зарезервировано
		/// </summary>
		public virtual void InitGlobalCameraScannerIfNeed()
		{
		}

		/// <summary>
		/// зарезервировано
		/// </summary>
		public virtual bool IsHardScannerPresent
		{
			get { return false; }
		}

		/// <summary>
		/// зарезервировано
		/// </summary>
		public virtual void TurnOnScanner()
		{
		}

		/// <summary>
		/// зарезервировано
		/// </summary>
		public virtual void TurnOffScanner()
		{
		}

		/// <summary>
		/// зарезервировано
		/// </summary>
		public virtual bool IsTurnedOnScanner
		{
			get { return false; }
		}

		#endregion Mobile Computer things

		#region Application control

		/// <summary>
		/// Completes application work.
		/// </summary>
		/// <param name="errorCode">Specifies the application result.</param>
		public virtual void FinishApplication(int errorCode = 0)
		{
		}

		/// <summary>
		/// Restarts application.
		/// </summary>
		/// <param name="errorCode">Specifies the application result.</param>
		/// <param name="crash">Performs a true RestartApplication (additionally  closes all open databases and terminates the application forcibly)</param>
		public virtual void RestartApplication(int errorCode = 0, bool crash = false)
		{
		}

		#endregion Application control

		#region Screens Stuff

		/// <summary>
		/// Returns device native screen orientation
		/// </summary>
		public virtual ScreenOrientation ScreenOrientationDefault => ScreenOrientation.Unspecified;

		/// <summary>
		/// Return is top using the bluetooth ext sacnner.
		/// </summary>
		public virtual bool IsBluetoothScannerEnabled => false;

		/// <summary>
		/// Updates current screen orientation.
		/// </summary>
		public virtual void UpdateScreenOrientation()
		{
		}

		/// <summary>
		/// Defies how shows left menu at landscape orientation.
		/// False if hide lelf menu.
		/// True if show lelf menu.
		/// </summary>
		public virtual bool LeftMenuLandscapeShowDefault => true;

		/// <summary>
		/// Updates menu layout adjust.
		/// </summary>
		public virtual void UpdateLeftMenuConfig()
		{
		}

		/// <summary>
		/// Determines whether the ActionBar is configured for hiding (if set through code).
		/// When <c>null</c>, default logic will be used.
		/// </summary>
		public virtual bool? ActionBarHidingConfigured => (bool?)null;

		/// <summary>
		/// Determines whether the BottomBar is configured for hiding (if set through code).
		/// When <c>null</c>, default logic will be used.
		/// </summary>
		public virtual bool? BottomBarHidingConfigured => (bool?)null;

		/// <summary>
		/// Determines BottomBar visibility. Will be overwriten if <see cref="BottomBarHidingConfigured"/> is not null.
		/// </summary>
		public virtual ViewStates BottomBarVisibility => ViewStates.Visible;

		/// <summary>
		/// Determines whether the ActionBar is configured visible by default.
		/// </summary>
		public virtual bool ActionBarShowDefault => true;

		/// <summary>
		/// Determines whether the ActionBar is configured for hiding forcibly.
		/// </summary>
		public virtual bool ActionBarHidingHardwareForced => false;

		#endregion Screens Stuff

		#region Fonts

		/// <summary>
		/// Resets fonts to system defaults.
		/// </summary>
		/// <param name="defaults">Selets use restore system default action.</param>
		public virtual void ResetFonts(bool defaults = false)
		{
		}

		#endregion Fonts

		#region Floating Button

		/// <summary>
		/// Gets or sets the drawable of the floating action button.
		/// The button appears above all FormControls.
		/// </summary>
		public virtual Drawable FloatingButtonDrawable
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Appication Id
		/// </summary>
		public virtual string CurrentAppId => string.Empty;

		/// <summary>
		/// Invokes POST_FAB OnClick Event.
		/// </summary>
		protected virtual void RaiseFloatingButtonClickEvent()
		{
		}

		/// <summary>
		/// Invokes POST_FAB OnClick Event if camera scanner is active.
		/// </summary>
		public virtual bool RaiseFloatingButtonClickIfScannerActive()
		{
			return false;
		}

		/// <summary>
		/// Shows POST_FAB.
		/// </summary>
		public virtual void ShowFloatingButton()
		{
		}

		/// <summary>
		/// Hides POST_FAB.
		/// </summary>
		public virtual void HideFloatingButton()
		{
		}

		#endregion Floating Button

		#region Main LAyout stuff

		/// <summary>
		/// Main application layout.
		/// </summary>
		public View MainView => _layout;

		#endregion Main LAyout stuff

		#region Rfid

		public event EventHandler RfidClick;

		public void InvokeRfidClick()
		{
			RfidClick?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Скрывает изображение RFID.
		/// </summary>
		public virtual void HideRfidPicture()
		{
		}

		#endregion Rfid

		/// <summary>
		/// Главное меню приложения.
		/// </summary>
		public IMenu Menu => menu;

		/// <summary>
		/// Нижняя панель приложения.
		/// </summary>
		public RelativeLayout BottomPanel => bottomBar;

		#region Events

		/// <summary>
		/// Событие, вызываемое при смене ориентации экрана.
		/// </summary>
		public event OrientationChangedEventHandler OnOrientationChangedEvent;

		/// <summary>
		/// Событие, вызываемое при создании <see cref="Activity"/>.
		/// </summary>
		public event EventHandler OnActivityCreateEvent;

		/// <summary>
		/// Событие, вызываемое при старте <see cref="Activity"/>.
		/// </summary>
		public event EventHandler OnActivityStartEvent;

		/// <summary>
		/// Событие, вызываемое при возобновлении <see cref="Activity"/>.
		/// </summary>
		public event EventHandler OnActivityResumeEvent;

		/// <summary>
		/// Событие, вызываемое при приостановке <see cref="Activity"/>.
		/// </summary>
		public event EventHandler OnActivityPauseEvent;

		/// <summary>
		/// Событие, вызываемое при остановке <see cref="Activity"/>.
		/// </summary>
		public event EventHandler OnActivityStopEvent;

		/// <summary>
		/// Событие, вызываемое при уничтожении <see cref="Activity"/>.
		/// </summary>
		public event EventHandler OnActivityDestroyEvent;

		/// <summary>
		/// Событие, вызываемое при сохранении состояния <see cref="Activity"/>.
		/// </summary>
		public event EventHandler OnSaveInstanceStateEvent;

		/// <summary>
		/// Событие, вызываемое при восстановлении состояния <see cref="Activity"/>.
		/// </summary>
		public event EventHandler OnRestoreInstanceStateEvent;

		/// <summary>
		/// Событие, вызываемое при получении результата работы компонента Activity.
		/// </summary>
		public event ActivityResultEventHandler OnActivityResultEvent;

		/// <summary>
		/// Событие, вызываемое при нажатии на элемент <see cref="IMenuItem"/>.
		/// </summary>
		public event EventHandler OnIMenuItemSelectedEvent;

		#endregion Events

		#region Resources

		/// <summary>
		/// Gets the battery run out indentifier.
		/// </summary>
		public int ResBatteryRunOut
		{
			get { return _resBatteryRunOut; }
		}

		/// <summary>
		/// Gets the cell indentifier.
		/// </summary>
		public int ResCell
		{
			get { return _resCell; }
		}

		/// <summary>
		/// Gets the dialog error indentifier.
		/// </summary>
		public int ResError
		{
			get { return _resError; }
		}

		/// <summary>
		/// Gets the incoming indentifier.
		/// </summary>
		public int ResIncoming
		{
			get { return _resIncoming; }
		}

		/// <summary>
		/// Gets the barcode indentifier.
		/// </summary>
		public int ResBarcode
		{
			get { return _resBarcode; }
		}

		/// <summary>
		/// Gets the RFID indentifier.
		/// </summary>
		public int ResRfid
		{
			get { return _resRfid; }
		}

		/// <summary>
		/// Gets the message indentifier.
		/// </summary>
		public int ResMessage
		{
			get { return _resMessage; }
		}

		/// <summary>
		/// Gets the scan indentifier.
		/// </summary>
		public int ResScan
		{
			get { return _resScan; }
		}

		/// <summary>
		/// Gets the checklist indentifier.
		/// </summary>
		public int ResCheckList
		{
			get { return _resCheckList; }
		}

		/// <summary>
		/// Gets the camera indentifier.
		/// </summary>
		public int ResCamera
		{
			get { return _resCamera; }
		}

		/// <summary>
		/// Gets the button default indentifier.
		/// </summary>
		public int BtnDefault
		{
			get { return _resBtnDefault; }
		}

		/// <summary>
		/// Gets the button disabled indentifier.
		/// </summary>
		public int BtnDefaultDisabled
		{
			get { return _resBtnDefaultDisabled; }
		}

		/// <summary>
		/// Gets the button focused indentifier.
		/// </summary>
		public int BtnFocused
		{
			get { return _resBtnFocused; }
		}

		/// <summary>
		/// Gets the button pressed indentifier.
		/// </summary>
		public int BtnPressed
		{
			get { return _resBtnPressed; }
		}

		/// <summary>
		/// Determines demo text shape
		/// </summary>
		public int DemoTextShape { get; protected set; }

		/// <summary>
		/// Subclasses override this to enable debug behaviour; the base always reports false.
		/// </summary>
		public virtual bool IsDebugging { get; } = false;

		/// <summary>
		/// Resource ID battery run out.
		/// </summary>
		protected int _resBatteryRunOut;

		/// <summary>
		/// Resource ID display main menu.
		/// </summary>
		protected int _resCell;

		/// <summary>
		/// Resource ID error on display dialog.
		/// </summary>
		protected int _resError;

		/// <summary>
		/// Resource ID incoming notification.
		/// </summary>
		protected int _resIncoming;

		/// <summary>
		/// Resource ID barcode reader.
		/// </summary>
		protected int _resBarcode;

		/// <summary>
		/// Resource ID RFID reader.
		/// </summary>
		protected int _resRfid;

		/// <summary>
		/// Resource ID message.
		/// </summary>
		protected int _resMessage;

		/// <summary>
		/// Resource ID scaning.
		/// </summary>
		protected int _resScan;

		/// <summary>
		/// Resource ID checklist.
		/// </summary>
		protected int _resCheckList;

		/// <summary>
		/// Resource ID camera.
		/// </summary>
		protected int _resCamera;

		/// <summary>
		/// Resource ID default button.
		/// </summary>
		protected int _resBtnDefault;

		/// <summary>
		/// Resource ID default button disabled.
		/// </summary>
		protected int _resBtnDefaultDisabled;

		/// <summary>
		/// Resource ID focused button.
		/// </summary>
		protected int _resBtnFocused;

		/// <summary>
		/// Resource ID pressed button.
		/// </summary>
		protected int _resBtnPressed;

		#endregion Resources

		/// <summary>
		/// Flag process in global RESCAN KEY process.
		/// </summary>
		public static bool AllowCancelledRegularKeys { get; set; }

		#region Title

		/// <summary>
		/// Обновить заголовок.
		/// </summary>
		public void RefreshTitle()
		{
			// This and the Title and SubTitle setters marshal to the UI thread through
			// FormStack.InvokeIfNeeded, so they can be called from any thread.
			FormStack.InvokeIfNeeded(() => { ActionBarManager.RefreshTitle(); }, false);
		}

		/// <summary>
		/// Gets or sets заголовок.
		/// If <see langword="null" /> or <see cref="string.Empty" /> then hides title.
		/// </summary>
		public string Title
		{
			get { return ActionBarManager.Title; }
			set { FormStack.InvokeIfNeeded(() => { ActionBarManager.Title = value; }, false); }
		}

		/// <summary>
		/// Gets or sets подзаголовок.
		/// </summary>
		public string SubTitle
		{
			get { return ActionBarManager.SubTitle; }
			set { FormStack.InvokeIfNeeded(() => { ActionBarManager.SubTitle = value; }, false); }
		}

		#endregion Title

		#region Implementation of Activity

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			// Subscribers receive the result before the base handler runs.
			OnActivityResultEvent?.Invoke(this, new ActivityResultEventArgs(requestCode, resultCode, data));

			base.OnActivityResult(requestCode, resultCode, data);
		}

		protected override void OnCreate(Bundle bundle)
		{
			GraphicsAdapter.MainActivity = this;

			OnActivityCreateEvent?.Invoke(this, EventArgs.Empty);

			// The subscription is added on every OnCreate, so each created instance listens for
			// its own Bluetooth enable result.
			this.OnActivityResultEvent += HandleBluetoothEnablePromptResult;

			base.OnCreate(bundle);
		}

		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			// Before Common.Context exists no form infrastructure is running, so only the base
			// handler runs.
			if (Common.Context == null)
			{
				base.OnConfigurationChanged(newConfig);
				return;
			}

			OrientationChangedEventArgs orientationEventArgs = new OrientationChangedEventArgs(newConfig.Orientation);
			OnOrientationChangedEvent?.Invoke(this, orientationEventArgs);

			// On screens under 6 inches the orientation passed to the base is Undefined;
			// subscribers above have already received the real orientation.
			if (GetScreenSize() < 6)
			{
				newConfig.Orientation = Android.Content.Res.Orientation.Undefined;
			}

			base.OnConfigurationChanged(newConfig);
			try
			{
				FormStack.Current?.UpdateOnConfigurationChanged();
			}
			catch (Exception exceptionLocal)
			{
				Log.Write("OnConfigurationChanged: UpdateOnConfigurationChanged failed", exceptionLocal);
			}

			Log.Write("OnConfigurationChanged exit...", Log.LogType.Debug);
		}

		#region Lifecycle Implimentation

		protected override void OnStart()
		{
			OnActivityStartEvent?.Invoke(this, EventArgs.Empty);

			base.OnStart();
		}

		protected override void OnResume()
		{
			Common.ActiveContext = this;
			// Stale key history from before the pause would break the Down/Up pairing in
			// DispatchKeyEvent, so it is cleared on every resume.
			keys.Clear();

			try
			{
				if (Common.Context != null)
				{
					/* Необходимо для того чтобы при восстановлении приложения markuplayout и ее составляющие
				   правильно раскладывались. Вызывается до FormStack.DefferedInvalidateAllViews */
					TextMarkup.RestoreMarkupLayoutsOnResume();
					// Markup layouts must be restored before the deferred invalidation, otherwise
					// they lay out wrongly after the app returns.
					FormStack.DefferedInvalidateAllViews();
				}
			}
			catch (Exception exceptionLoc)
			{
				Log.Write(exceptionLoc);
			}

			OnActivityResumeEvent?.Invoke(this, EventArgs.Empty);
			base.OnResume();
			// Runs after base.OnResume so the focused view exists and the window is active when
			// focus is requested again.
			ResotreFocusAfterResume();
		}

		/// <summary>
		/// Восстановление фокуса ввода после OnResume для устранения неполадок с продолжением ввода данных за пределами приложения
		/// </summary>
		private void ResotreFocusAfterResume()
		{
			if (!Common.IsArrows)
			{
				return;
			}

			try
			{
				var focusedView = CurrentFocus;
				if (focusedView != null)
				{
					focusedView.ClearFocus();
					// The focus is requested again after a 100 ms delay so that the preceding
					// ClearFocus takes effect first.
					MainView?.PostDelayed(() => focusedView.RequestFocusFromTouch(), 100);
				}
			}
			catch (Exception exceptionLoc)
			{
				Log.Write("OnResume. Error while restoring focus.", exceptionLoc, Log.LogType.Info);
			}
		}

		protected override void OnPause()
		{
			// ActiveContext is cleared only if it still points at this instance, so a newer
			// activity that already set itself is left intact.
			if (this == Common.ActiveContext)
			{
				Common.ActiveContext = null;
			}

			if (Common.Context != null)
			{
				/* Приостанавливает анимацию markuplayout чтобы избежать вылетов если приложение не на переднем плане */
				TextMarkup.PauseMarkupLayouts();
			}

			OnActivityPauseEvent?.Invoke(this, EventArgs.Empty);
			base.OnPause();
		}

		protected override void OnStop()
		{
			if (this == Common.ActiveContext)
			{
				Common.ActiveContext = null;
			}

			OnActivityStopEvent?.Invoke(this, EventArgs.Empty);
			base.OnStop();
		}

		protected override void OnDestroy()
		{
			if (this == Common.ActiveContext)
			{
				Common.ActiveContext = null;
			}

			OnActivityDestroyEvent?.Invoke(this, EventArgs.Empty);
			base.OnDestroy();
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			OnSaveInstanceStateEvent?.Invoke(this, EventArgs.Empty);
			base.OnSaveInstanceState(outState);
		}

		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			OnRestoreInstanceStateEvent?.Invoke(this, EventArgs.Empty);
			base.OnRestoreInstanceState(savedInstanceState);
		}

		#endregion Lifecycle Implimentation

		protected double GetScreenSize()
		{
			double ret = 0;
			try
			{
				// This model always reports 7 inches, which exceeds the 6.5 tablet threshold.
				if (Build.Manufacturer == "Motorola Solutions" && Build.Model == "ET1")
				{
					return 7;
				}

				DisplayMetrics dm = Resources.DisplayMetrics;
				float dpi = (int)dm.DensityDpi;
				var dpin = (dm.Xdpi + dm.Ydpi) / 2;

				// The density bucket is replaced by the measured average dpi only when the bucket
				// is more than 10% higher. For example, a bucket of 320 against a measured 280
				// gives a ratio of about 1.14, so 280 is used.
				if (dpin < dpi && dpi / dpin > 1.1)
				{
					dpi = dpin;
				}

				float widthInches = (dm.WidthPixels / dpi);
				float heightInches = dm.HeightPixels / dpi;
				// Diagonal in inches. For example, 720x1280 px at 320 dpi gives 2.25 by 4.0
				// inches, a diagonal of about 4.59.
				ret = Math.Sqrt((widthInches * widthInches) + (heightInches * heightInches));
			}
			catch
			{
			}

			return ret;
		}

		#endregion Implementation of Activity

		/// <summary>
		/// The menu item collection.
		/// </summary>
		private readonly MenuItem.MenuItemCollection _menuItems = new MenuItem.MenuItemCollection();

		/// <summary>
		/// Gets the menu item collection.
		/// </summary>
		/// <value>
		/// The menu item collection.
		/// </value>
		public MenuItem.MenuItemCollection MenuItems
		{
			get { return _menuItems; }
		}

		public void HideSystemUI(bool saveOld = true)
		{
			SystemUIHelper.HideSystemUI(this, saveOld);
		}

		public void RestoreSystemUI()
		{
			SystemUIHelper.RestoreSystemUI();
		}

		public event MenuItem.MenuItemCollectionEventHandler MenuItemSelected;

		public virtual void OnMenuItemSelected(MenuItem menuItem)
		{
			MenuItemSelected?.Invoke(this, new MenuItem.MenuItemCollectionEventArgs(menuItem));
		}

		/// <summary>
		/// Выбор пункта основного меню.
		/// </summary>
		/// <param name="item">Выбранный пункт. См: <see cref="IMenuItem" />.</param>
		/// <returns>
		/// Используется возвращаемое значение по умолчанию <see cref="OnOptionsItemSelected" />.
		/// </returns>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			MenuItem menuItem = _menuItems.FindItemById(item.ItemId);
			if (menuItem != null)
			{
				OnMenuItemSelected(menuItem);
			}
			else
			{
				// Items not registered in _menuItems are passed on raw, with the IMenuItem itself
				// as the sender.
				OnIMenuItemSelectedEvent?.Invoke(item, EventArgs.Empty);
			}

			// The base result is returned whether or not the item was found in _menuItems.
			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// Вернули результат активити включения Bluetooth
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void HandleBluetoothEnablePromptResult(object sender, ActivityResultEventArgs e)
		{
			if (e.RequestCode != REQUEST_ENABLE_BLUETOOTH)
			{
				return;
			}

			BluetoothEnableRequestState.MarkRequestFinished();
		}

		protected virtual void UpdatePanelLayout()
		{
		}

		public void UpdateLayout()
		{
			UpdatePanelLayout();
		}

		/// <summary>
		/// Returns width of internal layout
		/// </summary>
		/// <returns></returns>
		public int GetClientWidth()
		{
			// Returns 0 before the layout exists; before the first layout pass the view itself
			// also reports 0.
			return _layout == null ? 0 : _layout.Width;
		}

		/// <summary>
		/// Returns height of internal layout
		/// </summary>
		/// <returns></returns>
		public int GetClientHeight()
		{
			return _layout == null ? 0 : _layout.Height;
		}

		#region KeyWatching

		public static event KeyEventHandler GlobalKeyEvent;

		/// <summary>
		/// Исправляет код нажатой кнопки. Замена 160 (ENTER) на 66 (SOFT_ENTER)
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		protected KeyEvent RemapKey(KeyEvent e)
		{
			// NumpadEnter is rewritten to Enter with every other field copied, so downstream code
			// only has to check Keycode.Enter.
			if (e.KeyCode == Keycode.NumpadEnter)
			{
				// на АТОЛе клавиша Enter чужая и программой обрабатываться не будет, поэтому Ентер меняем на клавишу ПОДТВЕРДИТЬ
				return new KeyEvent(
					e.DownTime,
					e.EventTime,
					e.Action,
					Keycode.Enter,
					e.RepeatCount,
					e.MetaState,
					e.DeviceId,
					e.ScanCode,
					e.Flags,
					e.Source);
			}

			return e;
		}

		public override bool DispatchKeyEvent(KeyEvent e)
		{
			// Every key event passes through here before the base dispatcher; the open message box
			// check comes first so no key, remapped or not, reaches forms while a message is
			// showing.
			Android.Util.Log.Debug("KEYWATCHER", string.Format("key {0} {1} EventTime:{2} DownTime:{3} IsCanceled:{4} Flags:{5} RepeatCount:{6} Source:{7}",
				e.KeyCode, e.Action, e.EventTime, e.DownTime, e.IsCanceled, e.Flags.ToString("X"), e.RepeatCount, e.Source));

			// Окошко с сообщением открыто, НЕ пропускаем сигнал дальше вверх
			if (MessageBox.IsShowing)
			{
				return true;
			}

			e = RemapKey(e);

			// Keys that pass NeedIgnoreCancelledKey are routed through keyEventInternal with a
			// synthesized pairing, while the others go straight to the base dispatcher.
			if (NeedIgnoreCancelledKey(e))
			{
				// для кнопки сканирования отправляем дополнительное нажатие (KEYCODE_SEARCH)
				// например, после нажатия сканирования на TC55 приходит нажатие KEYCODE_SEARCH с
				// полем IsCanceled=true и последующие за ним нажатия кнопки сканирования игнорируеются в DispatchKeyEvent.
				// На некоторых устройствах (TC70) приходит KeyCode7, который ни чем не обрабатывается потом
				if (e.Action == KeyEventActions.Up)
				{
					// An Up whose EventTime equals its DownTime arrived with no real press; a Down
					// is synthesized once per key so the form sees the press, guarded by the last
					// recorded action to avoid a repeated Down.
					if (e.EventTime == e.DownTime)
					{
						if (!keys.ContainsKey(e.KeyCode) || keys[e.KeyCode].Action != KeyEventActions.Down)
						{
							keys[e.KeyCode] = e;

							var keyEvent = new KeyEvent(
								e.DownTime,
								e.EventTime,
								KeyEventActions.Down,
								e.KeyCode,
								e.RepeatCount,
								e.MetaState,
								e.DeviceId,
								e.ScanCode,
								e.Flags,
								e.Source);

							return keyEventInternal(keyEvent);
						}
					}
					else
					{
						// A separate Up with no recorded Down before it gets a synthetic Down
						// first, stamped with DownTime, so handlers receive a complete Down then
						// Up pair.
						if (!keys.ContainsKey(e.KeyCode) || keys[e.KeyCode].Action == KeyEventActions.Up)
						{
							keys[e.KeyCode] = e;

							var keyEvent = new KeyEvent(
								e.DownTime,
								e.DownTime,
								KeyEventActions.Down,
								e.KeyCode,
								e.RepeatCount,
								e.MetaState,
								e.DeviceId,
								e.ScanCode,
								e.Flags,
								e.Source);

							keyEventInternal(keyEvent);

							return keyEventInternal(e);
						}
						keys[e.KeyCode] = e;

						return keyEventInternal(e);
					}
				}
				else if (e.DownTime != e.EventTime && keys.ContainsKey(e.KeyCode) && keys[e.KeyCode].Action != KeyEventActions.Down)
				{
					keys[e.KeyCode] = e;

					var keyEvent = new KeyEvent(
						e.DownTime,
						e.EventTime,
						KeyEventActions.Up,
						e.KeyCode,
						e.RepeatCount,
						e.MetaState,
						e.DeviceId,
						e.ScanCode,
						e.Flags,
						e.Source);

					return keyEventInternal(keyEvent);
				}

				// The last event per key code is always recorded in keys before delivery; the
				// pairing checks above depend on this history, which OnResume clears.
				keys[e.KeyCode] = e;

				return keyEventInternal(e);
			}

			return base.DispatchKeyEvent(e);
		}

		/// <summary>
		/// если e.IsCanceled==true то кнопка не обрабатывается в DispatchKeyEvent.
		/// но согласно документации https://developer.android.com/reference/android/view/KeyEvent#FLAG_CANCELED_LONG_PRESS
		/// на некоторых устройствах флаг FLAG_CANCELED_LONG_PRESS приходит поэтому там эту кнопку нужно пропускать в DispatchKeyEvent.
		/// решением проблемы является определять приходящий на DispatchKeyEvent код из _keys перед base.DispatchKeyEvent
		/// </summary>
		public static bool NeedIgnoreCancelledKey(KeyEvent e)
		{
			// Here Back, Escape and Enter count as the "enter" group. With
			// AllowCancelledRegularKeys set, only a cancelled key from that group is excluded;
			// otherwise any cancelled key, or an auto-repeated key from that group, is excluded
			// and goes to the base dispatcher.
			bool isEnter = e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape || e.KeyCode == Keycode.Enter;

			if (AllowCancelledRegularKeys)
			{
				if (e.IsCanceled && isEnter)
				{
					return false;
				}
			}
			else if (e.IsCanceled || (isEnter && e.RepeatCount > 0))
			{
				return false;
			}

			return true;
		}

		protected bool keyEventInternal(KeyEvent e)
		{
			// With no current form nothing handles keys, so false is returned and the base
			// dispatcher is never reached from here.
			if (FormStack.Current == null)
			{
				return false;
			}

			if (GlobalKeyEvent != null)
			{
				// Global handlers get the first chance; setting Handled stops the form and the
				// action bar from seeing the key.
				Android.Views.View.KeyEventArgs keyArgs = new Android.Views.View.KeyEventArgs(false, e.KeyCode, e);

				GlobalKeyEvent(this, keyArgs);
				if (keyArgs.Handled)
				{
					return true;
				}
			}

			// Контроллы на FormControl.OnKeyDown или на VirtualView.OnGlobalKeyDown (что угодно, что хочет поймать события)
			// работают как и раньше в DispatchKeyEvent
			if (e.Action == KeyEventActions.Down && (e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape || e.KeyCode == FormOptions.EscapeKey))
			{
				// The action bar may consume Back first, for example to close its own menu, before
				// the form treats it as a system Back.
				if (ActionBarManager != null && ActionBarManager.ProcessBack()) // даем возможность обработать "нажатие" в самом меню прежде чем обрабатывать системный Back
				{
					return true;
				}
			}
			else if (e.KeyCode == Keycode.Menu)
			{
				OpenOptionsMenu();
				return true;
			}

			if (_view != null && _view.DispatchKeyEvent(e))
			{
				return true;
			}

			// Back, Escape and Del fall through to the base dispatcher only when _treatBackDefault
			// is set, when there is no view, or, for Del only, when the view lacks focus;
			// otherwise they are swallowed.
			return ((e.KeyCode != Keycode.Back && e.KeyCode != FormOptions.EscapeKey && e.KeyCode != Keycode.Escape && e.KeyCode != Keycode.Del)
					|| (_treatBackDefault || _view == null || (!_view.HasFocus && e.KeyCode == Keycode.Del)))
					&& base.DispatchKeyEvent(e);
		}

		#endregion KeyWatching

		#region Permissions & Menagement Services

		/// <summary>
		/// Флаг обработки клавиши "Назад" по умолчанию.
		/// </summary>
		protected bool _treatBackDefault;

		/// <summary>
		/// Действие при получении доступа ко всем файлам.
		/// </summary>
		protected Action _pendingStorageSuccess;

		/// <summary>
		/// Действие при отказе в доступе ко всем файлам.
		/// </summary>
		protected Action _pendingStorageDeny;

		/// <summary>
		/// Счётчик кодов запроса разрешений.
		/// </summary>
		private int permissionCounter;

		/// <summary>
		/// Служба запроса разрешений.
		/// </summary>
		/// <param name="context">Текущий контекст.</param>
		/// <param name="dialogMessage">Сообщение.</param>
		/// <param name="callback">Метод обвратного вызова при закрытии окна.</param>
		public void ShowMessagePermission(Context context, string dialogMessage, Action callback)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(context);
			builder.SetTitle(LR.Get("Getting permissions "));
			builder.SetMessage(dialogMessage);
			builder.SetCancelable(false);
			builder.SetPositiveButton("OK", delegate { callback?.Invoke(); });

			FormStack.InvokeIfNeeded(
				() =>
				{
					builder.Create()
							.Show();
				});
		}

		/// <summary>
		/// Проверяет/запрашивает разрешение.
		/// </summary>
		/// <param name="permission">Разрешение</param>
		public bool CheckHavePermission(string permission)
		{
			bool returnValue = false;
			// для Android 6.0 и выше нужно запрашивать привилегии
			if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
			{
				returnValue = ContextCompat.CheckSelfPermission(this, permission) == Permission.Granted;
			}
			else
			{
				// для старых устройств считается что привилегии всегда есть
				returnValue = true;
			}

			return returnValue;
		}

		/// <summary>
		/// Метод запроса разрешений
		/// </summary>
		/// <param name="permission">Запрашиваемое разрешение</param>
		/// <param name="code">Код запроса</param>
		///  <param name="act">Действие по итогу результата</param>
		public void RequestPermissions(string permission, int code, Action<bool> act)
		{
			if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
			{
				// When the system suggests showing a rationale, no request is made and the
				// callback gets false at once.
				if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
				{
					act(false);
					return;
				}

				ActivityCompat.RequestPermissions(this, new string[] { permission }, code);

				// The code must be unique among pending requests; Dictionary.Add throws if the
				// same code is still waiting.
				_permDict.Add(code, states =>
				{
					// Granted if any result is granted; for the single permission requested here,
					// that means that permission was granted.
					if (states.Any(x => x))
					{
						act(true);
					}
					else
					{
						act(false);
					}
				});
			}
			else
			{
				// Below API 23 this reports false, unlike CheckHavePermission, which reports true.
				act(false);
			}
		}

		/// <summary>
		/// Метод запроса разрешений
		/// </summary>
		/// <param name="permissions">Запрашиваемые разрешения</param>
		/// <param name="success">Действие в случае получения всех разрешений</param>
		/// <param name="deny">Действие в случае полного или частичного отсутствия разрешений</param>
		/// <param name="rerequest">Запроса разрешения пользователю принудительно (Даже если ранее запрошено и отклонено ShowRequestPermissionRationale == true)</param>
		public void CheckAndRequestPermissions(string[] permissions, Action success, Action deny, bool rerequest)
		{
			try
			{
				if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
				{
					var listPermissionsNeedRequest = new List<string>();
					var listPermissionsRationale = new List<string>();

					foreach (string permission in permissions)
					{
						if (ContextCompat.CheckSelfPermission(this, permission) != Permission.Granted)
						{
							listPermissionsNeedRequest.Add(permission);
						}
					}

					// Without rerequest, only permissions for which the system would show a
					// rationale are requested; denied permissions with no rationale fall through
					// to success.
					if (rerequest == false)
					{
						foreach (string permission in listPermissionsNeedRequest)
						{
							if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
							{
								listPermissionsRationale.Add(permission);
							}
						}
					}
					else
					{
						listPermissionsRationale.AddRange(listPermissionsNeedRequest);
					}

					if (listPermissionsRationale.Count > 0)
					{
						// The counter starts at 0 and is shared by all request paths, which keeps
						// the codes in _permDict distinct.
						int code = permissionCounter++;
						ActivityCompat.RequestPermissions(this, listPermissionsRationale.ToArray(), code);
						_permDict.Add(code, states =>
						{
							// The callback calls deny if any permission was refused, including
							// when the results array is empty after a cancelled dialog.
							if (states.Any(x => x == false))
							{
								deny?.Invoke();
								return;
							}

							success?.Invoke();
						});
						return;
					}
				}

				success?.Invoke();
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
		}

		/// <summary>
		/// Запрос к хранилищу.
		/// </summary>
		/// <param name="permissions">Разрешения.</param>
		/// <param name="success">Успешное выполнение.</param>
		/// <param name="deny">Отказано в доступе.</param>
		/// <param name="rerequest">Повторный запрос.</param>
		protected void RequestExternalStoragePermission(string[] permissions, Action success, Action deny, bool rerequest)
		{
			if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
			{
				var listPermissionsNeedRequest = new List<string>();
				var listPermissionsRationale = new List<string>();

				foreach (string permission in permissions)
				{
					if (ContextCompat.CheckSelfPermission(this, permission) != Permission.Granted)
					{
						listPermissionsNeedRequest.Add(permission);
					}
				}

				if (rerequest == false)
				{
					foreach (string permission in listPermissionsNeedRequest)
					{
						if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
						{
							listPermissionsRationale.Add(permission);
						}
					}
				}
				else
				{
					listPermissionsRationale.AddRange(listPermissionsNeedRequest);
				}

				if (listPermissionsRationale.Count > 0)
				{
					int code = permissionCounter++;

					// Для версий Android 11+ необходимо запрашивать новые разрешения.
					if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
					{
						// On API 30 and later, all-files access is granted in the system settings
						// screen rather than through the permission dialog; the outcome arrives
						// through OnActivityResult with REQUEST_MANAGE_STORAGE, and the pending
						// actions are kept for it.
						if (!Android.OS.Environment.IsExternalStorageManager)
						{
							try
							{
								Uri uri = Uri.Parse("package:" + PackageName);
								Intent intent = new Intent(DroidProvider.ActionManageAppAllFilesAccessPermission, uri);
								StartActivityForResult(intent, REQUEST_MANAGE_STORAGE);
							}
							catch (Exception ex)
							{
								Log.Write("Ошибка предоставления разрешений для версии 11 и более", ex, Log.LogType.Error);
								// Falls back to the general all-files settings screen when the
								// per-package screen cannot be opened.
								Intent intent = new Intent(DroidProvider.ActionManageAllFilesAccessPermission); //"android.settings.MANAGE_ALL_FILES_ACCESS_PERMISSION"
								StartActivityForResult(intent, REQUEST_MANAGE_STORAGE);
							}

							// Only one pending storage request is kept; a later call overwrites
							// these actions.
							_pendingStorageSuccess = success;
							_pendingStorageDeny = deny;
							return;
						}

						success?.Invoke();
						return;
					}
					else
					{
						ActivityCompat.RequestPermissions(this, listPermissionsRationale.ToArray(), code);
					}

					// The callback is registered under the code of the permission dialog
					// requested above.
					_permDict.Add(code, states =>
					{
						if (states.Any(x => x == false))
						{
							deny?.Invoke();
							return;
						}

						success?.Invoke();
					});

					return;
				}
			}

			success?.Invoke();
		}

		/// <summary>
		/// Проверить или запросить разрешение.
		/// </summary>
		/// <param name="permission">Разрешение.</param>
		/// <param name="onCanAccess">Получен доступ.</param>
		/// <param name="onDeny">Отказ в дступе.</param>
		/// <param name="errorMessage">Сообщение в случае отказа в доступе.</param>
		public void CheckOrRequestPermission(string permission, Action onCanAccess, Action onDeny, string errorMessage = null)
		{
			// Проверяем разрешение
			// Только для устройств версии API 23(Marshmallow) и выше, для младших версий у пользователя при установке программы запрашвается согласие на все требуемые разрешения
			if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
			{
				// The check uses Common.Context rather than this activity.
				if (ContextCompat.CheckSelfPermission(Common.Context, permission) == Permission.Granted)
				{
					onCanAccess?.Invoke();
				}
				else
				{
					RequestPermissions(permission, permissionCounter++, state =>
					{
						if (state)
						{
							onCanAccess?.Invoke();
						}
						else
						{
							if (!string.IsNullOrEmpty(errorMessage))
							{
								Baloon.ShowError(errorMessage);
							}

							onDeny?.Invoke();
						}
					});
				}
			}
			else
			{
				onCanAccess?.Invoke();
			}
		}

		/// <summary>
		/// Проверяет необходимые разрешения для правильной работы Bluetooth-а
		/// </summary>
		/// <param name="onAccess"></param>
		/// <param name="errorMessage"></param>
		public void CheckOrRequestPermissionsForBluetoothWorking(Action onAccess, string errorMessage = null)
		{
			// 31 - Android 12
			if ((int)Build.VERSION.SdkInt < 31)
			{
				CheckOrRequestPermission(Android.Manifest.Permission.AccessFineLocation, onAccess);
				return;
			}

			// Для устройств на Андроид от 12 версии требуется разрешение BLUETOOTH_SCAN
			string[] permissions = { Android.Manifest.Permission.Bluetooth, Android.Manifest.Permission.BluetoothAdmin, "android.permission.BLUETOOTH_CONNECT", "android.permission.BLUETOOTH_SCAN" };

			CheckAndRequestPermissions(
				permissions,
				success: () =>
				{
					// 33 - Android 13
					if ((int)Build.VERSION.SdkInt >= 33)
					{
						Intent intent = new Intent(BluetoothAdapter.ActionRequestEnable);
						if (BluetoothEnableRequestState.TryMarkRequestStarted())
						{
							StartActivityForResult(intent, REQUEST_ENABLE_BLUETOOTH);
						}
					}

					onAccess?.Invoke();
				},
				deny: () =>
				{
					if (!string.IsNullOrEmpty(errorMessage))
					{
						Baloon.ShowError(errorMessage);
					}
				},
				true);
		}

		public void CheckOrRequestPermission(string permission, Action onCanAccess, string errorMessage = null)
		{
			// Только для устройств версии API 23(Marshmallow) и выше, для младших версий у пользователя при установке программы запрашвается согласие на все требуемые разрешения
			if (Build.VERSION.SdkInt < BuildVersionCodes.M)
			{
				onCanAccess?.Invoke();
				return;
			}

			// Проверяем разрешение
			if (ContextCompat.CheckSelfPermission(Common.Context, permission) == Permission.Granted)
			{
				onCanAccess?.Invoke();
				return;
			}

			RequestPermissions(permission, permissionCounter++, state =>
			{
				if (state)
				{
					onCanAccess?.Invoke();
				}
				else
				{
					if (!string.IsNullOrEmpty(errorMessage))
					{
						Baloon.ShowError(errorMessage);
					}
				}
			});
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			if (_permDict.ContainsKey(requestCode))
			{
				// Each callback runs once and is then removed. Codes not registered here are
				// passed to the base handler a second time.
				bool[] states = grantResults.Select(x => x == Permission.Granted).ToArray();
				_permDict[requestCode](states);
				_permDict.Remove(requestCode);
			}
			else
			{
				base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			}
		}

		#endregion Permissions & Menagement Services

		#region Navigation View

		/// <summary>
		/// Показывает или скрывает <see cref="ActionBarManager"/>.
		/// </summary>
		/// <param name="vis">TRUE, если необходимо показать меню.</param>
		public void SetActionBarVisibility(bool vis)
		{
			ActionBarManager.SetActionBarVisibility(vis);
		}

		#endregion Navigation View

		#region Content View

		protected bool showQuickActionsMenu = true;

		public void SetView(View viewarg)
		{
			if (_layout == null)
			{
				return;
			}

			// SetView and RestoreView lock the same object, so adding a view and marking it
			// current happen as one step.
			lock (this)
			{
				InternalAddView(viewarg);

				_layout.RequestLayout();

				RestoreView(viewarg);
			}
		}

		private void InternalAddView(View viewarg)
		{
			if (viewarg != null)
			{
				var parentView = viewarg.Parent as ViewGroup;
				// A view already hosted in _layout is left in place so that its position and state
				// are kept.
				if (parentView == _layout)
				{
					return;
				}

				// Android throws if a view with a parent is added to another group, so it is
				// detached first.
				parentView?.RemoveView(viewarg);

				var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

				_layout.AddView(viewarg, layoutParams);
			}
		}

		public void RemoveView(View viewarg, bool withRestore = true)
		{
			if (_layout == null || viewarg == null)
			{
				return;
			}

			// If we call RemoveView() for View, which is already disposed, than next restore cycle will restore it from diposing
			BaseView baseView = viewarg as BaseView;
			// A disposed view is skipped, since FormStack.RestoreLast would bring it back.
			if (baseView != null && baseView.IsDisposed)
			{
				return;
			}

			if (viewarg.Parent == _layout)
			{
				_layout.RemoveView(viewarg);
				if (withRestore)
				{
					// Removing the visible view shows the previous form from the stack, unless
					// withRestore is false.
					FormStack.RestoreLast();
				}
			}
		}

		/// <summary>
		/// Восстанавливает View со стека форм, если нужно вставляет его в основное Layout.
		/// </summary>
		/// <param name="viewarg">Устанавливаемый View</param>
		public void RestoreView(View viewarg)
		{
			lock (this)
			{
				// Only views without a parent are added; a view that still belongs to another
				// group is not moved here.
				if (viewarg.Parent == null)
				{
					InternalAddView(viewarg);
				}

				_view = viewarg;

				// Контролы не должны принимать на себя контроль, т.к. должно работать только Form и FormStack
				_view.Focusable = false;
				_view.ClearFocus();

				FormControl control = viewarg as FormControl;
				if (control != null)
				{
					// need to update because each control has own action buttons
					control.UpdateActionBar();
				}
			}
		}

		private View _view;

		#endregion Content View

		#region Methods

		/// <summary>
		/// Скрытие клавиатуры.
		/// </summary>
		/// <param name="flags">Инструкция по обработке запроса на скрытие клавиатуры.</param>
		public void HideSoftInput(HideSoftInputFlags flags = HideSoftInputFlags.None)
		{
			if (this.MainView == null)
			{
				return;
			}

			SoftKeyboardHelper.HideKeyboard(this, this.MainView, flags);
		}

		/// <summary>
		/// Отображение клавиатуры.
		/// </summary>
		/// <param name="view">Объект которому необходимо передать фокус.</param>
		public void ShowSoftInput(View view = null)
		{
			// On devices with arrow keys the soft keyboard is never shown.
			if (Common.IsArrows)
			{
				return;
			}

			if (view != null)
			{
				SoftKeyboardHelper.ShowKeyboard(this, view, ShowFlags.Implicit);
				view.RequestFocus();
			}
			else
			{
				// With no target view, the keyboard is toggled, so a keyboard that is already
				// visible may be hidden.
				SoftKeyboardHelper.ToggleKeyboard(this, ShowFlags.Implicit);
			}
		}

		#endregion Methods

		#region ProgressBar

		/// <summary>
		/// Показывает панель состояния(прогресс-бар).
		/// </summary>
		public void ShowProgressBar()
		{
			FormStack.InvokeIfNeeded(() => { SetSupportProgressBarIndeterminateVisibility(true); }, false);
		}

		/// <summary>
		/// Скрывает панель состояния(прогресс-бар).
		/// </summary>
		public void HideProgressBar()
		{
			FormStack.InvokeIfNeeded(() => { SetSupportProgressBarIndeterminateVisibility(false); }, false);
		}

		#endregion ProgressBar

		public virtual void DumpLogcat()
		{
		}

		public virtual object CreateDefaultMobileComputer()
		{
			return null;
		}

		public virtual void ProcessLogin()
		{
		}

		public virtual IBarcodeSender BarcodeSender => null;

		/// <summary>
		/// Перечень нажатых на клавиатуре кнопок (keyCode: keyEvent). в группе keys содержится keyEvent с последней нажатой кнопкой
		/// </summary>
		private Dictionary<Keycode, KeyEvent> keys = new Dictionary<Keycode, KeyEvent>();

		/// <summary>
		/// Разрешения для дозапроса по индексу
		/// </summary>
		private readonly Dictionary<int, Action<bool[]>> _permDict = new Dictionary<int, Action<bool[]>>();
	}
}
