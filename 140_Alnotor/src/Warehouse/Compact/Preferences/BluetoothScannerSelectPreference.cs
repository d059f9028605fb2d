/*
 * A preference row that, on its first bind, adds a panel with a filter checkbox, a device list and
 * a refresh button, then starts a Bluetooth search right away. A search runs only after
 * Bluetooth-availability and fine-location permission checks pass. It shows a cancellable progress
 * dialog, collects each newly found device, and rebuilds the list with stored USB scanners first
 * and Bluetooth devices after. Tapping an entry writes it into static selection properties and
 * calls back on the activity held in PreferenceActivity. Cancelling, dismissing or pressing Back
 * on the dialog raises a private event that ends a running search and re-enables the controls.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Preference;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Core.DeviceDependency;
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Preferences
{
    public class BluetoothScannerSelectPreference : Preference, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener, IDialogInterfaceOnKeyListener
    {
        /// <summary>
        /// Static, so the choice is shared by all instances and readable after this preference is
        /// gone; a tap sets it to null when the tapped item's Tag is not a BluetoothDevice.
        /// </summary>
        public static BluetoothDevice SelectedDevice { get; set; }
        /// <summary>
        /// Alias that reads and writes the same static SelectedDevice.
        /// </summary>
        public static BluetoothDevice SelectedBluetoothDevice
        {
            get => SelectedDevice;
            set => SelectedDevice = value;
        }
        /// <summary>
        /// Assigned from the same Tag as SelectedDevice on every tap, so picking one kind of device
        /// clears the other unless the tag is of both types.
        /// </summary>
        public static IUSBBarcodeScannerSupportInfoProvider SelectedUSBDevice { get; set; }
        /// <summary>
        /// Close does nothing while this is null, and clears it before calling OnBackPressed, so
        /// one assignment allows only one close.
        /// </summary>
        public static FragmentActivity PreferenceActivity { get; set; }

        /// <summary>
        /// Raised by OnDismiss, OnCancel and the Back key; FillListBox subscribes
        /// Activity_WaitMessageCancelled for the length of one search only.
        /// </summary>
        private event EventHandler WaitMessageCancelled;
        /// <summary>
        /// Devices found by the current search, kept free of duplicates by OnBluetoothDeviceFound
        /// and cleared when each search starts.
        /// </summary>
        private List<BluetoothDevice> _btList = new List<BluetoothDevice>();
        /// <summary>
        /// Static bitmaps, decoded once by InitImages and shared by every instance.
        /// </summary>
        private static Bitmap printerIcon = null;
        private static Bitmap unknownBtDeviceIcon = null;
        /// <summary>
        /// A preference view can be bound more than once, so this flag keeps the panel from being
        /// added again and the search from restarting.
        /// </summary>
        private bool binded = false;

        private Alnotor.CompactForms.ListBox _listBox;
        private Alnotor.CompactForms.Button refreshButton;
        private Alnotor.CompactForms.CheckBox filterNameCheckBox;
        private RelativeLayout layout;
        private Android.App.ProgressDialog pd;

        public BluetoothScannerSelectPreference(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            LayoutResource = Resource.Layout.bluetoothScannerLayout;
        }

        public BluetoothScannerSelectPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutResource = Resource.Layout.bluetoothScannerLayout;
        }

        public BluetoothScannerSelectPreference(Context context) : base(context)
        {
            LayoutResource = Resource.Layout.bluetoothScannerLayout;
        }        
        public override void OnBindViewHolder(PreferenceViewHolder holder)
        {
            base.OnBindViewHolder(holder);

            if (!binded)
            {
                InitImages();

                var vg = holder.ItemView as ViewGroup;
                if (vg != null)
                {
                    var p = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    vg.AddView(CreateVisualElements(), p);
                }
                binded = true;
                // Starts the first search through the same path as a user tap, after the panel
                // (and so refreshButton) has been created.
                refreshButton_Click(refreshButton, EventArgs.Empty);
            }
        }
               
        public void ShowWaitMessage(string strText, object objCaller, Context context = null)
        {
            ShowWaitMessage(strText, objCaller, true, context);
        }
        /// <summary>
        /// Returns early while a dialog is already showing, so repeated searches never stack
        /// dialogs; canCancel controls both Back-cancel and touch-outside cancel.
        /// </summary>
        public void ShowWaitMessage(string strText, object objCaller, bool canCancel, Context context = null)
        {
            if (pd != null && pd.IsShowing)
            {
                return;
            }
            if (context == null)
            {
                context = Common.Context;
            }
            FormStack.Invoke(() =>
            {
                pd = new Android.App.ProgressDialog(context);
                pd.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                pd.SetMessage(strText);
                pd.SetOnKeyListener(this);
                pd.SetCancelable(canCancel);
                pd.SetCanceledOnTouchOutside(canCancel);
                pd.SetOnCancelListener(this);
                pd.SetOnDismissListener(this);
                pd.Show();
            }, false);
        }

        /// <summary>
        /// Dismissing fires OnDismiss and so WaitMessageCancelled; OnBluetoothDiscoveryCompleted
        /// unsubscribes before calling this so a normal finish is not treated as a cancel.
        /// </summary>
        public void HideWaitMessage(object objCaller)
        {
            FormStack.Invoke(() =>
            {
                if (pd != null)
                {
                    pd.Dismiss();
                    pd.Dispose();
                    pd = null;
                }
            }, false);
        }
        /// <summary>
        /// Fires for every close, including HideWaitMessage, so listeners of WaitMessageCancelled
        /// must check whether a search is still running.
        /// </summary>
        public void OnDismiss(IDialogInterface dialog)
        {
            OnWaitMessageCancelled();
        }

        public void OnCancel(IDialogInterface dialog)
        {
            OnWaitMessageCancelled();
        }

        /// <summary>
        /// Returning true on key-down consumes it, so the dialog's own Back handling does not run;
        /// Back is routed to OnCancel instead, and key-up events pass through.
        /// </summary>
        public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
        {
            if (e.Action == KeyEventActions.Down)
            {
                if (keyCode == Keycode.Back)
                {
                    OnCancel(null);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Decodes from the owner form's resources only when a static field is still null, so the
        /// cost is paid once per process.
        /// </summary>
        private void InitImages()
        {
            if (printerIcon == null)
            {
                printerIcon = BitmapFactory.DecodeResource(FormStack.OwnerForm.Resources, Resource.Drawable.printer_icon);
            }
            if (unknownBtDeviceIcon == null)
            {
                unknownBtDeviceIcon = BitmapFactory.DecodeResource(FormStack.OwnerForm.Resources, Resource.Drawable.unknown_device_icon);
            }
        }

        /// <summary>
        /// The checkbox is pinned to the top and the button to the bottom, and the list box is
        /// placed between them with Below and Above rules that reference their ids, so those ids
        /// must be assigned before the list's rules are added.
        /// </summary>
        private View CreateVisualElements()
        {
            var table = new RelativeLayout(Context);
            table.Id = Common.GetNextId();

            int padH = (int)FormStyle.CurrentStyle.MainHorizSpacing;
            int padV = (int)FormStyle.CurrentStyle.MainVerticalSpacing;
            _ = (int)FormStyle.CurrentStyle.ElementsBigVerticalSpacing;
            int padE = (int)FormStyle.CurrentStyle.ElementsNormalVerticalSpacing;
            _ = TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Context.Resources.DisplayMetrics);

            {
                layout = new RelativeLayout(Context);
                layout.Id = Common.GetNextId();

                filterNameCheckBox = new Alnotor.CompactForms.CheckBox(Context);
                filterNameCheckBox.Id = Common.GetNextId();
                // Filtering starts on, and the checkbox stays disabled until the first search
                // completes.
                filterNameCheckBox.Checked = true;
                filterNameCheckBox.Text = LR.Get("Display only matching");
                // Toggling starts a whole new search through FillListBox, not just a redraw of the
                // current results.
                filterNameCheckBox.CheckChanged += (o, e) => FillListBox();
                filterNameCheckBox.Visibility = ViewStates.Visible;
                filterNameCheckBox.Enabled = false;

                var lp = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
                lp.SetMargins(padH, padV, padH, 0);
                lp.AddRule(LayoutRules.AlignParentTop);
                table.AddView(filterNameCheckBox, lp);

                lp = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
                lp.AddRule(LayoutRules.AlignParentBottom);
                lp.SetMargins(padH, padE, padH, padV);

                refreshButton = new Alnotor.CompactForms.Button(Context);
                refreshButton.Id = Common.GetNextId();
                refreshButton.Text = LR.Get("Refresh");
                refreshButton.Click += refreshButton_Click;
                table.AddView(refreshButton, lp);

                lp = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
                // The list fills the space between the checkbox and the button.
                lp.AddRule(LayoutRules.Below, filterNameCheckBox.Id);
                lp.AddRule(LayoutRules.Above, refreshButton.Id);
                lp.SetMargins(0, padE, 0, 0);

                _listBox = new Alnotor.CompactForms.ListBox(Context);
                _listBox.Id = Common.GetNextId();
                _listBox.Background = new ColorDrawable(Color.Transparent);
                _listBox.ForeColor = Color.Black;
                // Starts with no selection, so nothing is chosen until the user taps an entry.
                _listBox.SelectedIndex = -1;
                _listBox.SelectedItem = null;
                _listBox.Enabled = true;
                _listBox.TextColor = Color.Black;
                _listBox.Font = FormStyle.CurrentStyle.NormalFont;
                _listBox.ItemClick += listBox_ItemClick;
                
                table.AddView(_listBox, lp);
            }
            return table;
        }

        /// <summary>
        /// Only MultiLineListItem entries carry a device in Tag; any other item is logged and
        /// ignored, leaving the selection unchanged.
        /// </summary>
        private void listBox_ItemClick(object sender, ListItem listItem)
        {
            var selectedItem = listItem as MultiLineListItem;
            if (selectedItem == null)
            {
                Log.Write(LR.GetLog("Выбранный элемент списка не поддерживается."));
                return;
            }

            SelectedDevice = selectedItem.Tag as BluetoothDevice;
            SelectedUSBDevice = selectedItem.Tag as IUSBBarcodeScannerSupportInfoProvider;
            Close();
        }
        private void Close()
        {
            if(PreferenceActivity != null)
            {
                var old = PreferenceActivity;
                PreferenceActivity = null;
                old.OnBackPressed();
            }
        }

        /// <summary>
        /// Ignores taps while a search runs, because the button is disabled from the start of a
        /// search until OnBluetoothDiscoveryCompleted.
        /// </summary>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            if (!refreshButton.Enabled)
            {
                return;
            }
            FillListBox();
        }
        
        private void OnWaitMessageCancelled()
        {
            WaitMessageCancelled?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Work runs inside two callbacks: the Bluetooth availability check, then the fine-location
        /// permission request, which Android requires for device discovery. The cancel handler is
        /// subscribed before the dialog is shown so an early cancel is caught. Clearing _btList and
        /// calling UpdateList shows the USB scanners immediately. When Bluetooth is absent or an
        /// exception is thrown, OnBluetoothDiscoveryCompleted is called directly to hide the dialog
        /// and restore the controls.
        /// </summary>
        private void FillListBox()
        {
            BTSearchForm.CheckHaveBluetoothAndDoAction(Context, () =>
            {
                FormStack.OwnerForm.CheckOrRequestPermission(Android.Manifest.Permission.AccessFineLocation, () =>
                    {
                        WaitMessageCancelled += Activity_WaitMessageCancelled;
                        ShowWaitMessage(LR.Get("...searching for bluetooth devices..."), this, true, Context);

                        try
                        {
                            refreshButton.Enabled = false;
                            filterNameCheckBox.Enabled = false;
                            _btList.Clear();
                            UpdateList();

                            if (CommonDevice.Current.Bluetooth != null)
                            {
                                CommonDevice.Current.Bluetooth.Enabled = true;
                                CommonDevice.Current.Bluetooth.DiscoverDevices(OnBluetoothDeviceFound, OnBluetoothDiscoveryCompleted);
                            }
                            else
                            {
                                OnBluetoothDiscoveryCompleted();
                                AudioPlayer.PlayError();
                                MessageBox.Show(Context, LR.Get("Bluetooth interface is not available for this device."));
                            }

                        }
                        catch (Exception ex)
                        {
                            Log.Write(LR.GetLog("Заполнение списка bluetooth-устройств"), ex);
                            OnBluetoothDiscoveryCompleted();
                            MessageBox.Show(Context, LR.Get("Error searching for bluetooth devices"));
                            refreshButton.Enabled = true;
                            filterNameCheckBox.Enabled = true;
                        }
                    },
                    LR.Get("You have no rights to get the location and thus may not search for bluetooth devices! "));
            });
        }
        
        /// <summary>
        /// A disabled refresh button means a search is still running; once completion has
        /// re-enabled it, later dismiss events do nothing here.
        /// </summary>
        private void Activity_WaitMessageCancelled(object sender, EventArgs e)
        {
            if (!refreshButton.Enabled)
            {
                CommonDevice.Current.Bluetooth.StopDiscover();
                OnBluetoothDiscoveryCompleted();
            }
        }

        /// <summary>
        /// Duplicates are detected with Contains, so this relies on BluetoothDevice equality; each
        /// new device rebuilds the whole list.
        /// </summary>
        private void OnBluetoothDeviceFound(BluetoothDevice device)
        {
            var exists = this._btList.Contains(device);
            if (!exists)
            {
                this._btList.Add(device);
                this.UpdateList();
            }
        }
        /// <summary>
        /// The handler is removed before hiding the dialog, because hiding fires OnDismiss, and a
        /// handler still attached would call StopDiscover on a finished search.
        /// </summary>
        private void OnBluetoothDiscoveryCompleted()
        {
            WaitMessageCancelled -= Activity_WaitMessageCancelled;
            HideWaitMessage(this);
            refreshButton.Enabled = true;
            filterNameCheckBox.Enabled = true;
        }

        /// <summary>
        /// Rebuilds from scratch: a USB header and entries only when storage has scanners, then a
        /// Bluetooth header when any device was found. With filtering on, only devices marked
        /// MayBeBTScanner are listed; with it off, printers get the printer icon and all others the
        /// unknown icon. Example: filter on, two devices found and neither marked, gives the
        /// Bluetooth header with no entries below it.
        /// </summary>
        private void UpdateList()
        {
            _listBox.Items.Clear();

            var usb = USBScannerStorage.Instance.GetScanners();
            if (usb.Count > 0)
            {
                var separator = new SeparatorListItem(LR.Get("<div class=\"__listbox_separator\">USB devices</div>"));
                _listBox.Items.Add(separator);
                foreach (var item in usb)
                {
                    _listBox.Items.Add(new MultiLineListItem(item.USBScannerName, item, printerIcon));
                }
            }

            if (_btList.Count > 0)
            {
                var separator = new SeparatorListItem(LR.Get("<div class=\"__listbox_separator\">Bluetooth devices</div>"));
                _listBox.Items.Add(separator);
                foreach (var btDev in this._btList)
                {
                    if (filterNameCheckBox != null && filterNameCheckBox.Checked)
                    {
                        if (btDev.MayBeBTScanner)
                        {
                            // Carriage returns in the name become commas so the name stays on the
                            // bold first line, since \r\n separates the lines of the item text.
                            var name = btDev.Name.Replace("\r", ", ");
                            MultiLineListItem item = new MultiLineListItem(
                                string.Format(LR.Get("<b size=\"+1\">{0}</b>\r\n<r size=\"-2\">{1}\r\nscanner</r>"), name, btDev.AddressString),
                                btDev,
                                unknownBtDeviceIcon);
                            _listBox.Items.Add(item);
                        }
                    }
                    else
                    {
                        if (btDev.IsMobilePrinter())
                        {
                            var printerModel = btDev.GetMobilePrinterModel();
                            var name = $"<b size=\"+1\">{btDev.Name}</b>\r\n<r size=\"-2\">{btDev.AddressString}\r\n</r>";
                            _listBox.Items.Add(new MultiLineListItem(
                                name,
                                btDev,
                                printerIcon));
                        }
                        else
                        {
                            MultiLineListItem item = new MultiLineListItem(
                                string.Format(LR.Get("<b size=\"+1\">{0}</b>\r\n<size r=\"-2\">{1}\r\nunknown</r>"), btDev.Name, btDev.AddressString),
                                btDev,
                                unknownBtDeviceIcon);
                            _listBox.Items.Add(item);
                        }
                    }                    
                }
            }
        }
    }
}
