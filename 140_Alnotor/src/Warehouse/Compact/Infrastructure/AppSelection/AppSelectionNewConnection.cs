/*
 * A wizard page that finds an application server, either from a typed address or by network
 * discovery, and lets the user pick one of the application instances that server offers. Enter or
 * the find button runs findServerButton_Click. A non-empty address is checked and passed straight
 * to FillBasesForServer. An empty field starts FindRemoteServersTask, which fills the shared
 * _servers list and the list box. Clicking a server loads its instances through
 * FillBasesForServerTask, clicking an instance registers it through AppsManager, and a LevelUpItem
 * goes back to the server list.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Alnotor.CompactForms;
using Alnotor.Exceptions;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.Compact.Config;
using Alnotor.Warehouse.Compact.Forms.SpecializedListboxCollections;
using Alnotor.Warehouse.Compact.Localization;
using Google.Android.Material.TextField;

namespace Alnotor.Warehouse.Compact.Infrastructure.AppSelection
{
	public class AppSelectionNewConnection : BaseWizardFragment
	{
		private AppSelectionForm _main;
		private AppsManager _appManager;
		private TextBox _serverAddressBox;
		private ListBox _listBox;
		
		public AppSelectionNewConnection(AppSelectionForm main, AppsManager manager)
		{
			_main = main;
			_appManager = manager;
		}
		
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.appselection_newconnection, null);
		}

	    /// <summary>
	    /// Null until a discovery is started; the same list object is handed to
	    /// FindRemoteServersTask, which fills it in place, so UpdateMode and FillListForServers
	    /// later see the discovered servers.
	    /// </summary>
	    private List<MSServerInfo> _servers;
		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			// These style spacings are used below as the find button's margins and the address
			// box's padding, not as centre positions.
			int horizontalCenter = (int)FormStyle.CurrentStyle.MainHorizSpacing;
			int verticalCenter = (int)FormStyle.CurrentStyle.ElementsBigVerticalSpacing;
			int separatorVertical = FormStyle.CurrentStyle.ElementsNormalVerticalSpacing;

			base.OnViewCreated(view, savedInstanceState);
			view.LocalizeView();

			_listBox = view.FindViewById<ListBox>(Resource.Id.selection_list);
			_listBox.ItemClick += listBox_ItemClick;
			_listBox.ForeColor = FormStyle.CurrentStyle.ForeColor;
			_listBox.ItemSelectionMode = Alnotor.CompactForms.ListBox.SelectionMode.SelectAlwaysBackgroundChangingOnly;

			Alnotor.CompactForms.Button findServersButton = view.FindViewById<Alnotor.CompactForms.Button>(Resource.Id.selection_find_button);
			findServersButton.Click += findServerButton_Click;

			// Margins are only adjusted when the button sits in a RelativeLayout; any other parent
			// leaves its layout untouched.
			RelativeLayout.LayoutParams buttonLayoutParams = findServersButton.LayoutParameters as RelativeLayout.LayoutParams;
			if (buttonLayoutParams != null)
			{
				buttonLayoutParams.SetMargins(horizontalCenter, 0, horizontalCenter, verticalCenter);
				findServersButton.LayoutParameters = buttonLayoutParams;
			}

			_serverAddressBox = view.FindViewById<TextBox>(Resource.Id.selection_textbox);
			_serverAddressBox.EditText.SetSingleLine(true);
			_serverAddressBox.Hint = LR.Get("Server address");
			_serverAddressBox.EditText.SetTextSize(Android.Util.ComplexUnitType.Dip, 24f);
			_serverAddressBox.KeyDown += serverAddressBox_KeyDown;
			_serverAddressBox.SetPadding(horizontalCenter, verticalCenter, horizontalCenter, 0);
		}

		public override void OnStart()
		{
			base.OnStart();
			UpdateMode();
		}

		public override void OnStop()
		{
			// Hides the soft keyboard so it does not stay open after the page is left.
			FormStack.OwnerForm.HideSoftInput(HideSoftInputFlags.None);

			base.OnStop();
		}
		
		/// <summary>
		/// Puts focus on the address box, then rebuilds the server list if a discovery has run and
		/// moves focus to the list when it has entries; otherwise the list is cleared.
		/// </summary>
		private void UpdateMode()
		{
			_serverAddressBox.Focus();

			if (_servers != null)
			{
				FillListForServers();
				if (_servers.Count > 0)
					_listBox.RequestFocus();
			}
			else
			{
				_listBox.SetItemsCollection(new ListBox.ListItemCollection(_listBox, ""), -1);
			}
		}
		
		#region serverAddressBox handing
		
		/// <summary>
		/// Both the configured enter key and the standard Enter key start a search, and D-pad down
		/// moves focus from the field into the list.
		/// </summary>
		private void serverAddressBox_KeyDown(object sender, View.KeyEventArgs e)
		{
			if (e.KeyCode == FormOptions.EnterKey || e.KeyCode == Keycode.Enter)
			{
				findServerButton_Click(null, EventArgs.Empty);
				return;
			}
			if (e.KeyCode == Keycode.DpadDown)
			{
				_listBox.RequestFocus();
				return;
			}
		}
		
		private bool CheckUrl(string url)
		{
			bool valid = false;
			try
			{
                if (!url.StartsWith("zhttp") && !url.StartsWith("http"))
				{
            	    url = "http://" + url;
				}
                Uri uri = new Uri(url);
                if (uri != null )
                    valid = true;
			}
			catch (System.Exception)
			{
			}
			return valid;
		}
		
		private void findServerButton_Click(object sender, EventArgs e)
		{
		    // The network check comes first, so neither a typed address nor a discovery is
		    // attempted while no connection exists.
		    if (!CommonDevice.Current.NetworkInfo.AnyNetworksAvailable)
			{
				Alnotor.CompactForms.Baloon.ShowError(LR.Get("The network manager didn't find any network connections"), Context);
				return;
			}

			string serverAddress = _serverAddressBox.Text;
			if (!string.IsNullOrEmpty(serverAddress))
			{
				// The keyboard is hidden before validation, so it is already closed when the error
				// balloon appears.
				FormStack.OwnerForm.HideSoftInput(HideSoftInputFlags.None);
				if (!CheckUrl(serverAddress))
				{
					Alnotor.CompactForms.Baloon.ShowError(LR.Get("Wrong server address in the input field - correct or clear the " +
                                            "field to find all servers on the network. "), Context);
					return;
				}
				
				// The empty friendly name marks this entry as typed by hand; FillBasesForServer
				// and the task use that to skip the LevelUpItem row.
				FillBasesForServer(new MSServerInfo { Url = serverAddress, ServerFriendlyName = string.Empty });
				return;
			}
			
			// A fresh list replaces any earlier results before the background search fills it.
			_servers = new List<MSServerInfo>();
			new FindRemoteServersTask(_listBox, _servers).Execute();
		}

        /// <summary>
        /// Runs discovery off the UI thread while a cancellable wait message is shown, then shows
        /// the servers it found in the list box.
        /// </summary>
        class FindRemoteServersTask : AsyncTask<Java.Lang.Void, Java.Lang.Void, List<MSServerInfo>>
        {
            readonly ListBox _listBox;
            readonly List<MSServerInfo> _listServers;

            /// <summary>
            /// Set by the wait message's Cancel callback and cleared again when the background work
            /// finishes, so the next run starts uncancelled.
            /// </summary>
            bool stopDiscovery;

            public FindRemoteServersTask(ListBox listBox, List<MSServerInfo> listServers)
            {
                _listBox = listBox;
                _listServers = listServers;
            }

	        protected override void OnPreExecute()
	        {
		        WaitMessage.Show(FormStack.OwnerForm, LR.Get("...Please wait..."), FormStack.OwnerForm, true, true,
			        LR.Get("Cancel"),
			        () =>
			        {
			        	// The flag guards against a second Cancel while StopDiscover is still
			        	// running; it is reset right after.
			        	if (!stopDiscovery)
			        	{
			        		stopDiscovery = true;
			        		Alnotor.WS_Discovery.StopDiscover();
				            stopDiscovery = false;
			        	}
			        });
	        }

            protected override List<MSServerInfo> RunInBackground(params Java.Lang.Void[] arrParams)
            {
	            // Null here, unlike the empty list returned when nothing is found, tells
	            // OnPostExecute that no network was available.
	            if (!CommonDevice.Current.NetworkInfo.AnyNetworksAvailable)
		            return null;

                List<MSServerInfo> res = new List<MSServerInfo>();
                if (!stopDiscovery)
                {
                    List<WS_Discovery_Device> devices = WS_Discovery.Discover("AlnotorPlatform:Server", 5000);
                    if (devices == null) return res;
                    foreach (var dev in devices)
                    {
                        // Each device gives two addresses: Url is built from its presentation URL,
                        // and IPAddressUrl pairs its IP with the port taken from that URL, which
                        // FillBasesForServerTask tries if Url fails.
                        res.Add(new MSServerInfo
                        {
                            ServerFriendlyName = dev.FriendlyName,
                            Url =
                                dev.PresentationUrl.ExtractAddressPort(10501.ToString()),
                            IPAddressUrl = string.Format("{0}:{1}", dev.IPAddress,
                                dev.PresentationUrl.ExtractPort(10501.ToString()))
                        });
                    }
                }
                stopDiscovery = false;
                return res;
            }

            protected override void OnPostExecute(Java.Lang.Object result)
            {
                base.OnPostExecute(result);
            }
	        
			protected override void OnPostExecute(List<MSServerInfo> servers)
            {
	            // A null result shows the no-network error only if the network is still missing
	            // when the task finishes; otherwise the list is just cleared.
	            if (servers == null)
	            {
		            if (CommonDevice.Current.NetworkInfo.AnyNetworksAvailable)
		            {
			            _listBox.SetItemsCollection(new ListBox.ListItemCollection(_listBox, ""), -1);
		            }
		            else
		            {
			            Baloon.ShowError(LR.Get("The network manager didn't find any network connections"), null);
		            }
	            }
	            else if (servers.Count == 0)
                {
					// An empty discovery clears the list and shows a hint to enter the address by
					// hand.
					_listBox.SetItemsCollection(new ListBox.ListItemCollection(_listBox, ""), -1);
					_listBox.Items.Add(new MultiLineListItem(LR.Get("<i size=\"-1\">Failed to find any server automatically. Specify server address manually.</i>")));
		        }
                else
                {
	                // Copying into _listServers updates the fragment's _servers, because both
	                // names refer to the same list.
	                _listServers.Clear();
	                _listServers.AddRange(servers);

					ItemsColumnCollection itemsColumnCollection = new ItemsColumnCollection
		            {
			            new ItemsColumn
			            {
				            Format = "<r size=\"-1\">{Item.ServerFriendlyName}\r\n{Item.Url}</r>",
				            Width = new Length(100, LengthUnits.Percent)
			            }
		            };

					MulticolumnCachedCollection listItems = new MulticolumnCachedCollection(_listBox, ActionSession.ActiveSession, servers, itemsColumnCollection);
                    _listBox.SetItemsCollection(listItems, 0);
                }

	            // Reached on every branch, so the wait message is always closed.
	            WaitMessage.Hide(FormStack.OwnerForm);
            }
        }
		
		#endregion

		#region listBox handling

		private void listBox_ItemClick(object sender, ListItem item)
		{
			if (item == null)
				return;

			// Instances rejected by IsAppFiltered clear "selectedApp" from the session and set the
			// error text instead of being registered.
			if (item.Tag is AppInstanceInfo)
			{
				AppInstanceInfo selected = (item.Tag as AppInstanceInfo);
				if ( Config.Config.Instance.IsAppFiltered(selected))
				{
					Baloon.ShowErrorAnyway(LR.Get("Selected database relates to another Alnotor Platform product! "), 3000);
					AppsOps.GetAppOps().ErrorText = LR.Get("Selected database relates to another Alnotor Platform product! ");
					FormStack.Session["selectedApp"] = null;
					return;
				}
				else
				{
					// Only when RegisterNewApp reports success through the callback is the
					// instance stored in the session and the selection form closed.
					_appManager.RegisterNewApp(selected, e => 
					{
						if (e)
						{
							FormStack.Session["selectedApp"] = selected;
							_main.Close();
						}
					}, true);
				}
				UpdateMode();
				return;
			}

			if (item.Tag is MSServerInfo)
			{
				FillBasesForServer((MSServerInfo)item.Tag);
				return;
			}
			
			// The LevelUpItem row, which only appears for discovered servers, returns from the
			// instance list to the server list.
			if ((item.Tag != null) && (item.Tag is LevelUpItem))
			{
				FillListForServers();
			}
		}
		
		/// <summary>
		/// _currentMsServer is kept only for a typed address, recognised by its empty friendly
		/// name; a discovered server clears it.
		/// </summary>
		private void FillBasesForServer(MSServerInfo msServerInfo)
		{
		    _currentMsServer = null;
			if (string.IsNullOrEmpty(msServerInfo.ServerFriendlyName))
			{
				_currentMsServer = msServerInfo;
			}
			new FillBasesForServerTask(_listBox).Execute(msServerInfo);
		}

		private void FillListForServers()
		{
			if (_servers == null)
			{
				_listBox.SetItemsCollection(new ListBox.ListItemCollection(_listBox, ""), -1);
				return;
			}

			if (_servers.Count == 0)
			{
				_listBox.SetItemsCollection(new ListBox.ListItemCollection(_listBox, ""), -1);
				_listBox.Items.Add(new MultiLineListItem(LR.Get("<i size=\"-1\">Failed to find any server automatically. Specify server address manually.</i>")));
				return;
			}

			ItemsColumnCollection columns = new ItemsColumnCollection
			{
				new ItemsColumn
				{
					Format = "<r size=\"-1\">{Item.ServerFriendlyName}\r\n{Item.Url}</r>",
					Width = new Length(100, LengthUnits.Percent)
				}
			};

			MulticolumnCachedCollection serverItems = new MulticolumnCachedCollection(_listBox, ActionSession.ActiveSession, _servers, columns);
			// Math.Max turns a negative IndexOf result into 0, so the first server is selected
			// when the remembered server is not in the list.
			int selectedIndex = _currentMsServer != null ? serverItems.IndexOf(_currentMsServer) : 0;
			_listBox.SetItemsCollection(serverItems, Math.Max(selectedIndex, 0));
		}
		
		#endregion

		private MSServerInfo _currentMsServer;

		/// <summary>
		/// Fetches a server's application instances on a worker thread limited to ten seconds, with
		/// a retry through the IP address, and shows them grouped in the list box.
		/// </summary>
		class FillBasesForServerTask : AsyncTask<MSServerInfo, Java.Lang.Void, string>
        {
            /// <summary>
            /// Enabled rows show the name normally; disabled rows also grey the name. Both show the
            /// comment in a smaller grey line.
            /// </summary>
            const string SearchFormat = "<r>{Item.Name}</r>\r\n" + "<r size=\"-2\" color=\"#6E6E6E\">{Item.Comment:E80}</r>";
            const string SearchFormatDisabled = "<r color=\"#6E6E6E\">{Item.Name}</r>\r\n" + "<r size=\"-2\" color=\"#6E6E6E\">{Item.Comment:E80}</r>";

            readonly ListBox _listBox;
            ManagerService _managerService;
			FilterableHybridCollection _items;
			/// <summary>
			/// Records whether a LevelUpItem was added, which decides the selected index when no
			/// instances are found.
			/// </summary>
			bool _withParent;
            /// <summary>
            /// Set by the Cancel callback before it aborts the worker thread; the flag stops the
            /// timeout path from aborting the thread a second time.
            /// </summary>
            bool canceling;
			Thread thread;
			
	        public FillBasesForServerTask(ListBox listBox)
            {
                _listBox = listBox;
            }

	        protected override void OnPreExecute()
            {
                _listBox.SetItemsCollection(new ListBox.ListItemCollection(_listBox, ""), -1);
	            WaitMessage.Show(FormStack.OwnerForm, LR.Get("...Please wait..."),
		            FormStack.OwnerForm, true, true,
		            LR.Get("Cancel"),
		            () =>
		            {
			            // The abort is only attempted while a worker thread exists and no cancel
			            // is already in progress.
			            if (!canceling && thread != null)
			            {
				            canceling = true;
				            thread.Abort();
			            }
		            });
			}

	        /// <summary>
	        /// Returns null for bad input or no network, an empty string when the service could not
	        /// be reached or both fetch attempts failed, and otherwise the serialized instance
	        /// list.
	        /// </summary>
	        protected override string RunInBackground(params MSServerInfo[] arrParams)
            {
		        try
		        {
			        if (!CommonDevice.Current.NetworkInfo.AnyNetworksAvailable)
				        return null;
			        if (arrParams == null || arrParams.Length != 1)
				        return null;
			        var arg = arrParams[0];
			        if (arg == null || arg.Url == null)
				        return null;
			        var url = arg.Url.Trim();
			        if (string.IsNullOrEmpty(url))
				        return null;
			        string res = string.Empty;

			        try
			        {
				        if (!canceling)
				        {
					        thread = new Thread(() =>
					        {
						        _managerService = ManagerService.GetService(url);
						        if (_managerService != null)
						        {
							        _items = new FilterableHybridCollection();
							        // The LevelUpItem goes into _items first, so it stays at the
							        // top ahead of any instances or messages added later.
							        if (!string.IsNullOrEmpty(arg.ServerFriendlyName))
							        {
								        _items.AddCollection(new List<object>() {new LevelUpItem(1)}, string.Empty);
								        _withParent = true;
							        }

							        try
							        {
								        res = _managerService.GetServerAppInstanceInfos();
							        }
							        catch (System.Exception ex)
							        {
								        Log.Write("AppSelectionForm::FillBasesForServerTask::RunInBackground: ManagerService.GetServerAppInstanceInfos failed",
									        ex, Log.LogType.Warnings);
								        // On failure of the main URL, the same request is repeated
								        // once against the IP-based address, if discovery provided
								        // one.
								        try
								        {
									        if (!string.IsNullOrEmpty(arg.IPAddressUrl))
									        {
										        _managerService = ManagerService.GetService(arg.IPAddressUrl);
										        if (_managerService != null)
										        {
											        res = _managerService.GetServerAppInstanceInfos();
										        }
									        }
								        }
								        catch (System.Exception ex2)
								        {
									        Log.Write("AppSelectionForm::FillBasesForServerTask::RunInBackground: ManagerService.GetServerAppInstanceInfos failed in second try",
										        ex2, Log.LogType.Warnings);
								        }
							        }
						        }
					        });
					        if (!canceling)
					        {
						        thread.Start();
						        // Join waits at most 10000 ms; after that the thread is aborted
						        // unless a cancel has already done so, and res keeps whatever was
						        // assigned before.
						        if (!thread.Join(10000))
						        {
							        if (!canceling)
							        {
								        thread.Abort();
							        }
						        }
					        }
				        }
			        }
			        finally
			        {
				        // Resetting here lets a later run of this task start with no leftover
				        // cancel state or thread.
				        canceling = false;
				        thread = null;
			        }

			        return res;
		        }
		        catch (System.Exception ex)
		        {
			        Log.Write("AppSelectionForm::FillBasesForServerTask::RunInBackground failed", ex);
			        return null;
		        }
	        }

            protected override void OnPostExecute(Java.Lang.Object result)
            {
                base.OnPostExecute(result);
            }

            /// <summary>
            /// An empty result ends here after logging; the list stays cleared from OnPreExecute,
            /// and an error shows only when the network is missing.
            /// </summary>
            protected override void OnPostExecute(string strResult)
            {
	            try
	            {
		            if (string.IsNullOrEmpty(strResult))
		            {
			            Log.Write("OnPostExecute:: strResult == NullOrEmpty", Log.LogType.Debug);
			            if (!CommonDevice.Current.NetworkInfo.AnyNetworksAvailable)
			            {
				            Baloon.ShowError(LR.Get("The network manager didn't find any network connections"), null);
			            }

			            return;
		            }

		            // If the payload does not deserialize to an AppInstanceInfoList, the as-cast
		            // gives null and the page reports that no databases were found.
		            List<AppInstanceInfo> appinfo = DataExchanging.Serializer.Deserialize(strResult) as AppInstanceInfoList;
		            if (appinfo == null || appinfo.Count == 0)
		            {
			            _items.AddCollection(new List<object>() {LR.Get("network databases absent ")}, string.Empty);
			            // With a LevelUpItem present, index 0 selects that row; without one
			            // nothing is selected.
			            _listBox.SetItemsCollection(
				            new AppSelectionGroupedCollection(_listBox, string.Empty, _items),
				            _withParent ? 0 : -1);
			            return;
		            }
		            else
		            {
			            Log.Write("Bases: " + appinfo.Count.ToString(), Log.LogType.Debug);
			            // ProcessAppList builds the rows from the fetched instances, appends them
			            // to _items and uses the service's address and port.
			            _listBox.SetItemsCollection(
				            AppsManager.ProcessAppList(_listBox, SearchFormat, SearchFormatDisabled, _items, appinfo,
					            _managerService.AddressPort), 0);
		            }

		            _listBox.RequestFocus();
	            }
	            finally
	            {
		            // The finally block closes the wait message even on the early return or if
		            // building the list throws.
		            WaitMessage.Hide(FormStack.OwnerForm);
	            }
            }
        }
	}
}
