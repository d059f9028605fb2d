/*
 * Keeps one shared object that lets the user pick a database on the device. It lists bases already
 * known to the device, finds servers on the local network and the bases each one offers, and
 * parses scanned connection barcodes. It then opens either a classic server base or a cloud-lite
 * base. For the cloud-lite path, the order of calls matters: TryParseScannedBaseString sets the
 * helper's ConnectionUrl and SessionKey and the parse flags, and CloudLiteTryDeviceRegister
 * registers the device and queues OpenCloudLiteBaseByConnectionString. That method blocks on
 * RegisterWaiter while CloudLiteWaitRegister polls the registration status. The result reaches the
 * UI through FormStack.Session keys and by stopping the running action workflow. CurrentStatus and
 * ErrorText are the shared state that callers read after each step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Widget;
using Alnotor.CompactForms;
using Alnotor.Connectivity.CloudLite;
using Alnotor.Connectivity.CloudLite.Models;
using Alnotor.Infrastructure;
using Alnotor.Security;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.Config;
using Alnotor.Warehouse.Compact.Forms.SpecializedListboxCollections;
using Alnotor.Warehouse.Compact.Infrastructure.AppCreating;
using Alnotor.Warehouse.Compact.Statistics;
using ICSharpCode.SharpZipLib.Zip;
using Environment = Alnotor.Warehouse.Environment;
using ListItem = Alnotor.CompactForms.ListItem;

namespace Alnotor.Warehouse.Compact.Infrastructure.AppSelection
{
	/// <summary>
	/// Has a private constructor, so callers always go through GetAppOps and share the static
	/// instance. That instance holds the bases manager, the parse flags, the status and the running
	/// selection workflow.
	/// </summary>
	public class AppsOps
	{
		/// <summary>
		/// CurrentStatus starts at Idle, the enum default. Discovery sets Discovering and then
		/// Completed through OnDiscoverComplete. Cloud registration sets CloudRegistering, and
		/// failure paths set Error.
		/// </summary>
		public enum Status
		{
			Idle,			Discovering,			Completed,			Error,
			CloudRegistering
		}
		
		public enum ErrorReason
		{
			Unknown,			NetworkNotAvailable,			NetworkDnsError,			NetworkError,			MsServersNotFound,			MsServerUnavailable,			MsServerError,			CloudUnavailable,
			CloudError
		}
		
		/// <summary>
		/// Created when the type initializes. Every caller of GetAppOps gets this same object, so
		/// its status, flags and ErrorText are shared by all screens.
		/// </summary>
		private static readonly AppsOps appsOps = new AppsOps();

		/// <summary>
		/// Holds the list of bases the device knows. CheckExistBase fills it lazily the first time
		/// it finds the list empty.
		/// </summary>
		private AppsManager _appsManager = new AppsManager();

		/// <summary>
		/// OpenCloudLiteBaseByConnectionString resets this before it queues CloudLiteWaitRegister,
		/// then blocks on it. The polling loop sets it on every exit path, so the opener resumes
		/// after the loop ends, whether it ended on success, error or cancel.
		/// </summary>
		private readonly ManualResetEventSlim RegisterWaiter = new ManualResetEventSlim();

		private bool inited;
		/// <summary>
		/// Is non-null only while the base-selection operation runs. OpenConnectionToBaseForm sets
		/// it and ActionWorkflow_Ended clears it. Choosing a base stops it with
		/// ApplicationState.Finish.
		/// </summary>
		private ActionWorkflow _actionWorkflow;

		/// <summary>
		/// Used as a key for LR.Get. The resolved text is stored in trouble.Info when a server
		/// gives no usable answer.
		/// </summary>
		private static string TIMEOUT_SERVER_RESPONSE_TEXT = "Timed out waiting for server response";

		/// <summary>
		/// Is also compared after resolution with trouble.Info at the end of
		/// OpenClassicBaseByConnectionString, to tell the other-product case apart from other
		/// troubles.
		/// </summary>
		private static string ANOTHER_PRODUCT_FOR_CLIENT_TEXT =
			"Attempt to connect to the database of another product based on Alnotor Platform";

		/// <summary>
		/// Markup template for each known base in the list box: the name, then a smaller gray line
		/// with the connection string and comment. The list collection fills each {Item.X}
		/// placeholder from the item. The Disabled variant also grays the name.
		/// </summary>
		private const string BaseFormat = "<r>{Item.Name}</r>\r\n<r size=\"-2\" color=\"#6E6E6E\">{Item.GetConnectionString()}\r\n{Item.Comment:E80}</r>";
		private const string BaseFormatDisabled = "<r color=\"#6E6E6E\">{Item.Name}</r>\r\n<r size=\"-2\" color=\"#6E6E6E\">{Item.GetConnectionString()}\r\n{Item.Comment:E80}</r>";
		/// <summary>
		/// OpenConnectionToBaseForm looks up the selection operation in Environment.Operations
		/// under this name.
		/// </summary>
		public const string ConnectionToBaseDocumentTypeName = "#clinternal_ConnectionToBase";
		/// <summary>
		/// File name looked up in MainApp.LaunchDirectory by TryLoadFakeDocActions.
		/// </summary>
		private const string fakeDocFilename = "cliConnectionDocument.mslx";
		/// <summary>
		/// Same markup as BaseFormat without the connection string line. FillListBoxByMsServerBases
		/// uses it for bases found on a server.
		/// </summary>
		private const string SearchFormat = "<r>{Item.Name}</r>\r\n<r size=\"-2\" color=\"#6E6E6E\">{Item.Comment:E80}</r>";
		private const string SearchFormatDisabled = "<r color=\"#6E6E6E\">{Item.Name}</r>\r\n<r size=\"-2\" color=\"#6E6E6E\">{Item.Comment:E80}</r>";

		private AppsManager GetManager()
		{
			return _appsManager;
		}

		private static CloudLiteHelper GetCloudLiteConnection()
		{
			return CloudLiteHelper.Instance;
		}

		public bool CheckCloudLiteConnection()
		{
			return GetCloudLiteConnection().CheckConnection(false);
		}

		public InvokeResult CloudLiteDeviceCheckRegistration()
		{
			return GetCloudLiteConnection().CloudLiteDeviceCheckRegistration();
		}

		public InvokeResult CloudLiteDeviceRegister(string barcodeString)
		{
			return GetCloudLiteConnection().CloudLiteDeviceRegister(barcodeString);
		}

		/// <summary>
		/// The loop runs for i from 0 to TryCount inclusive, so it calls the helper up to six times
		/// with no delay between calls. It returns true at the first success and false only after
		/// all six calls fail.
		/// </summary>
		private static bool CheckConnection(CloudLiteHelper cloudLiteHelper)
		{
			int TryCount = 5;
			for (int i = 0; i <= TryCount; i++)
			{
				if (cloudLiteHelper.CheckConnection(false))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Is written by the UI through CloudLiteCancelDeviceRegisterChecking and read by the
		/// polling loop on a thread-pool thread, hence volatile. CloudLiteTryDeviceRegister clears
		/// it at the start of each attempt.
		/// </summary>
		private static volatile bool cancelRegister;

		public void CloudLiteCancelDeviceRegisterChecking()
		{
			cancelRegister = true;
		}

		/// <summary>
		/// Guards the one-time re-registration in OpenCloudLiteBaseByConnectionString. Nothing here
		/// clears it, so the retry happens at most once for the shared instance.
		/// </summary>
		private bool _secondRegister;

		/// <summary>
		/// Any exception from Parse goes to the caller. The parsed value is then matched against
		/// known bases.
		/// </summary>
		public AppInstanceInfo CheckExistBase(string connectionString)
		{
			var mSConnectionString = MSConnectionString.Parse(connectionString, true);
			return CheckExistBase(mSConnectionString);
		}
		
		/// <summary>
		/// Finds the known base whose Id equals the barcode's BaseIdentifier. It attaches the saved
		/// cloud-lite file from that base's folder only when the file's GateConnectionId matches
		/// the barcode's. If the file exists but the ids differ, CloudLiteInformation keeps its
		/// earlier value. If the file is missing, it is cleared. Returns null when no base matches.
		/// </summary>
		public AppInstanceInfo CheckExistBase(MSConnectionString connectionString)
		{
			// Init(false) runs only while the list is empty, so the first lookup loads the bases
			// and later lookups reuse them.
			if (_appsManager.Apps.Count < 1)
				_appsManager.Init(false);
			foreach (var info in _appsManager.Apps)
			{
				if (connectionString.BaseIdentifier == info.Id)
				{
					var appInfo = info;
					var cloudLiteInformationPath = Path.Combine(info.DatabasePath, "CloudLiteBaseInfo.json");
					if (File.Exists(cloudLiteInformationPath))
					{
						var cloudLiteLoadedInformation = CloudLiteInfo.Load(cloudLiteInformationPath);
						if (cloudLiteLoadedInformation.GateConnectionId == connectionString.GateConnectionId)
						{
							appInfo.CloudLiteInformation = cloudLiteLoadedInformation;
						}
					}
					else
					{
						appInfo.CloudLiteInformation = null;
					}
					return appInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Reading this property does real work: it clears ErrorText, makes up to six connection
		/// checks and makes a status request, and it can set CurrentStatus to Error.
		/// CloudLiteWaitRegister reads it once or twice per loop, so each read costs a round trip
		/// to the cloud.
		/// </summary>
		public string RegisterStatus
		{
			get
			{
				ErrorText = null;
				var cloudLiteHelper = GetCloudLiteConnection();
				if (CheckConnection(cloudLiteHelper))
				{
					var result = cloudLiteHelper.CloudLiteDeviceCheckRegistration();
					// The status is read from the result after the null check, so a null result
					// returns null.
					if (result == null || !(bool)result.Result)
					{
						return null;
					}
					// The loops elsewhere compare this against "Ready" and "PartiallyRegistered".
					// When the reply also has ErrorText, the status is still returned but
					// CurrentStatus becomes Error, which ends CloudLiteWaitRegister.
					var strResult = result["Status"] as string;
					if (result.Contains("ErrorText"))
					{
						ErrorText = result["ErrorText"] as string;
						CurrentStatus = Status.Error;
					}
					return strResult;
				}
				else
				{
					// Offline case. The error text names the helper's ConnectionUrl, and the null
					// return keeps the wait loop from seeing "Ready".
					CurrentStatus = Status.Error;
					ErrorText = string.Format(LR.Get("Cloud connection at: ({0}) - not available"),
						cloudLiteHelper.ConnectionUrl);
					return null;
				}
			}
		}

		public bool CloudLiteTryDeviceRegister(string barcodeString)
		{
			var connectionString = MSConnectionString.Parse(barcodeString, true);
			return CloudLiteTryDeviceRegister(connectionString);
		}

		/// <summary>
		/// Needs CloudLiteBaseParsed, which ParseAction sets from an earlier
		/// TryParseScannedBaseString. Keys already on the helper win. Missing ones are taken from
		/// the saved CloudLiteBaseInfo.json. A registration request is sent only when the private
		/// key or the common key is still empty. A true return means only that the open was queued,
		/// not that the base is open.
		/// </summary>
		public bool CloudLiteTryDeviceRegister(MSConnectionString connectionString)
		{
			var cloudHelper = GetCloudLiteConnection();
			cancelRegister = false;
			CurrentStatus = Status.CloudRegistering;
			if (connectionString != null)
			{
				if (CloudLiteBaseParsed)
				{
					if (CheckConnection(cloudHelper))
					{

						CurrentStatus = Status.CloudRegistering;
						CloudLiteInfo cloudLiteInfo = GetCloudLiteInfoFromBase(cloudHelper);
						if (cloudLiteInfo!=null)
						{
							// Fills only empty values, so keys already on the helper are never
							// overwritten by the file.
							if(string.IsNullOrEmpty(cloudHelper.ClientPrivateKey))cloudHelper.ClientPrivateKey = cloudLiteInfo.ClientPrivateKey;
							if (string.IsNullOrEmpty(cloudHelper.CommonKey)) cloudHelper.CommonKey = cloudLiteInfo.CommonKey;
						}
						
						if (string.IsNullOrEmpty(cloudHelper.ClientPrivateKey)
						    || string.IsNullOrEmpty(cloudHelper.CommonKey))
						{
							var result =
								cloudHelper.CloudLiteDeviceRegister(connectionString.SourceUrl);
							// Treats any Result that is not a boxed bool true as a failed request.
							// This includes a null reply.
							if (result == null || !((result.Result is bool) && (bool)result.Result))
							{

								CurrentStatus = Status.Error;
								ErrorText =
									string.Format(LR.Get("Failed to send a connection request to {0}."),
										cloudHelper.ConnectionUrl);
								return false;
							}

							// Saves the new keys so that GetCloudLiteInfoFromBase and
							// GetCloudLiteConfirmationInfo find them on later calls.
							SaveCloudLiteBaseRegistrationInfo(cloudHelper);
						}
						
					}
					else
					{
						CurrentStatus = Status.Error;
						// When the cloud is unreachable, the message goes to the "startupError"
						// session key instead of ErrorText. A failed stat is sent, and the
						// diagnostic form opens for the helper's URL.
						FormStack.Session["startupError"] = string.Format(LR.Get("Cloud connection at: ({0}) - not available"),
							cloudHelper.ConnectionUrl);
						var message = "Opening base over qrcode:{0}";
						var success = false;
						var dictionary = new Dictionary<string, object>();
						dictionary.Add("QRCode", connectionString.Trouble.OriginalURL);
						dictionary.Add("CloudLite", true);
						dictionary.Add("ConnectionUrl", cloudHelper.ConnectionUrl);
						SendConnectionStats(message, success, dictionary, new[] { connectionString.Trouble.OriginalURL });
						ConnectionDiagnosticFormChooser.StartDiagnosticForm(true, cloudHelper.ConnectionUrl);
						return false;
					}
				}
				else
				{
					CurrentStatus = Status.Error;
					ErrorText = LR.Get(
						"Alnotor Platform base connection barcode does not contain information for Internet exchange connection");
					return false;
				}
			}
			else
			{
				CurrentStatus = Status.Error;
				ErrorText = LR.Get("Incorrect registration barcode format");
				return false;
			}

			// Runs on the thread pool because OpenCloudLiteBaseByConnectionString blocks on
			// RegisterWaiter until the registration is confirmed.
			ThreadPool.QueueUserWorkItem(x => OpenCloudLiteBaseByConnectionString(connectionString));
			return true;
		}

		/// <summary>
		/// Polls every two seconds. It stops only when the status reads "Ready", when CurrentStatus
		/// becomes Error, or when registration is cancelled. The first time the status is
		/// "PartiallyRegistered" and the confirmation is confirmed, it shows a wait message once.
		/// It then releases the waiting opener.
		/// </summary>
		private void CloudLiteWaitRegister()
		{
			ErrorText = null;
			bool bAccepted = false;

			// Serves as the key that pairs WaitMessage.Show with the matching Hide.
			object waiter = new object();

			while (RegisterStatus != "Ready" && CurrentStatus != Status.Error && !cancelRegister)
			{
				if (!bAccepted && RegisterStatus == "PartiallyRegistered" && GetCloudLiteConfirmationInfo()?.IsConfirmed == true)
				{
					WaitMessage.Show(LR.Get("Access from this device is allowed. Please wait until the data exchange is completed."),
						waiter, false);
					bAccepted = true;
				}
				Thread.Sleep(2000);
			}

			if (bAccepted)
				WaitMessage.Hide(waiter);

			RegisterWaiter.Set();
		}


		/// <summary>
		/// Copies the helper's current keys, token, URL and pincode into a CloudLiteInfo.
		/// GateConnectionId takes the helper's SessionKey, which is what CheckExistBase later
		/// compares with the barcode. The file is written as
		/// MainDatabaseDataPath/DatabaseId/CloudLiteBaseInfo.json, the same path
		/// GetCloudLiteInfoFromBase reads. The folder is created if missing and any old file is
		/// deleted first.
		/// </summary>
		private void SaveCloudLiteBaseRegistrationInfo(CloudLiteHelper cloudLiteHelper)
		{
			var cloudLiteInfo = new CloudLiteInfo()
			{
				ClientPrivateKey = cloudLiteHelper.ClientPrivateKey,
				ClientPublicKey = cloudLiteHelper.ClientPublicKey,
				CloudToken = cloudLiteHelper.CloudToken,
				ConnectionUrl = cloudLiteHelper.ConnectionUrl,
				DevicePincode = cloudLiteHelper.DevicePincode,
				ServerPublicKey = cloudLiteHelper.ServerPublicKey,
				CommonKey = cloudLiteHelper.CommonKey,
				GateConnectionId = cloudLiteHelper.SessionKey,
			};
			var appInfo = cloudLiteHelper.GetAppInfo();
			var databaseDataPath = Path.Combine(PathConfiguration.MainDatabaseDataPath, appInfo.DatabaseId);
			if (!string.IsNullOrEmpty(databaseDataPath))
			{
				if (!Directory.Exists(databaseDataPath))
					Directory.CreateDirectory(databaseDataPath);
				var path = Path.Combine(databaseDataPath, "CloudLiteBaseInfo.json");
				if (File.Exists(path))
					File.Delete(path);
				cloudLiteInfo.Save(path);
			}
		}

		/// <summary>
		/// Reads the file written by SaveCloudLiteBaseRegistrationInfo for the helper's current
		/// database. Returns null when no file exists yet, so callers must handle a device that has
		/// not registered.
		/// </summary>
		private CloudLiteInfo GetCloudLiteInfoFromBase(CloudLiteHelper cloudLiteHelper)
		{
			var appInfo = cloudLiteHelper.GetAppInfo();
			var databaseDataPath = Path.Combine(PathConfiguration.MainDatabaseDataPath, appInfo.DatabaseId);
			if (!string.IsNullOrEmpty(databaseDataPath))
			{
				var path = Path.Combine(databaseDataPath, "CloudLiteBaseInfo.json");
				if (File.Exists(path))
				{
					var cloudLiteInfo=CloudLiteInfo.Load(path);
					return cloudLiteInfo;
				}
			}

			return null;
		}

		public void OpenCloudLiteBaseByConnectionString(string scannedBarcode)
		{
			var connectionString = MSConnectionString.Parse(scannedBarcode, true);
			OpenCloudLiteBaseByConnectionString(connectionString);
		}

		/// <summary>
		/// Waits for registration if needed, then looks for a known base matching the barcode. If
		/// none is saved, or its common key or pincode is missing, it pulls settings and the common
		/// key from the cloud, saves the base, reloads its app info, and gets tokens for "v2"
		/// exchange. Otherwise it restores the helper's keys from the saved info. Both paths end by
		/// publishing the base in session and stopping the workflow.
		/// </summary>
		public void OpenCloudLiteBaseByConnectionString(MSConnectionString connectionString)
		{
			Log.Write($"CloudLiteinitialOpenBase {connectionString}", Log.LogType.Info);
			if (RegisterStatus != "Ready" || GetCloudLiteConfirmationInfo()?.IsConfirmed != true)
			{
				// Reset before queuing the poller, so a signal left from an earlier wait cannot
				// let Wait return at once.
				RegisterWaiter.Reset();
				System.Threading.ThreadPool.QueueUserWorkItem(x => CloudLiteWaitRegister());
				RegisterWaiter.Wait();
				// Returns quietly. RegisterStatus or the cancel call has already set ErrorText or
				// the flag.
				if (cancelRegister || CurrentStatus == Status.Error)
					return;
			}
			var cloudHelper = GetCloudLiteConnection();
			var savedAppInfo = CheckExistBase(connectionString);

			// Stored before either branch so the diagnostic and error paths can also read the
			// scanned URL.
			FormStack.Session["selectedAppQRCode"] = connectionString.Trouble.OriginalURL;
			if (savedAppInfo == null || string.IsNullOrEmpty(savedAppInfo.CloudLiteInformation?.CommonKey)
			                         || string.IsNullOrEmpty(savedAppInfo.CloudLiteInformation?.DevicePincode))
			{
				try
				{
					if (string.IsNullOrEmpty(cloudHelper.ClientPrivateKey))
						cloudHelper.ClientPrivateKey = GetCloudLiteInfoFromBase(cloudHelper).ClientPrivateKey;
					
					var settings = cloudHelper.GetCloudLiteSettings();
					settings.InternetExchangeMode = cloudHelper.GetServerInternetExchangeMode();
					try
					{
						if (string.IsNullOrEmpty(settings.CommonKey))
							settings.CommonKey = cloudHelper.GetCommonKey();

					}
					catch
					{
						// The first failure to get the common key runs registration again. That
						// queues a new open on the thread pool, so this call sends a success stat
						// and returns. A second failure, or a failed re-registration, is rethrown
						// to the outer catch.
						if (!_secondRegister)
						{
							_secondRegister = true;
							if (CloudLiteTryDeviceRegister(connectionString))
							{
								var message = "Opening base over qrcode:{0}";
								var success = true;
								var dictionary = new Dictionary<string, object>();
								dictionary.Add("QRCode", connectionString.Trouble.OriginalURL);
								dictionary.Add("CloudLite", true);

								SendConnectionStats(message, success, dictionary, new[] { connectionString.Trouble.OriginalURL });

								return;
							}
						}

						throw;
					}
					var appInfo = cloudHelper.GetAppInfo();

					_appsManager.SaveCloudLiteBase(settings, appInfo);
                    // The base's app info is reloaded from its data folder so the session gets the
                    // stored instance with the new settings. If the file is absent, savedAppInfo
                    // keeps the value from CheckExistBase.
                    var appInfoJsonPath =Path.Combine(PathConfiguration.MainDatabaseDataPath, appInfo.DatabaseId, AppInstanceInfo.appInfoName);
					if (File.Exists(appInfoJsonPath))
					{
						savedAppInfo = AppInstanceInfo.Load(appInfoJsonPath);
						savedAppInfo.CloudLiteInformation = settings;
					}
					// Is called only after SaveCloudLiteBase has been given the settings that hold
					// the key.
					cloudHelper.DeleteCommonKey();

					// Tokens are requested only for "v2" exchange when the base does not use
					// server-side authorization.
					if (settings.InternetExchangeMode == "v2" && !savedAppInfo.HasServerAuth)
					{
						GetTokensByTempuidAndSave(cloudHelper, savedAppInfo.CloudLiteInformation, savedAppInfo.Id);
					}
				}
				catch (Exception e)
				{
					CurrentStatus = Status.Error;
					FormStack.Session["startupError"] = LR.Get("Failed to open cloud database");
					Log.Write(LR.Get("Failed to open cloud database"), e);
					var message = "Opening base over qrcode:{0}";
					var success = false;
					var dictionary = new Dictionary<string, object>();
					dictionary.Add("QRCode", connectionString.Trouble.OriginalURL);
					dictionary.Add("CloudLite", true);
					dictionary.Add("Error", e.ToString());
					dictionary.Add("ErrorText", ErrorText);
					SendConnectionStats(message, success, dictionary, new[] { connectionString.Trouble.OriginalURL });

					ConnectionDiagnosticFormChooser.StartDiagnosticForm(true, cloudHelper.ConnectionUrl);
					return;
				}
			}
			else
			{
				// Reuses the saved keys and URL instead of asking the cloud. CommonKey and
				// DevicePincode are not copied onto the helper here.
				var settings = cloudHelper.GetCloudLiteSettings();

				cloudHelper.ClientPrivateKey = savedAppInfo.CloudLiteInformation.ClientPrivateKey;
				cloudHelper.ClientPublicKey = savedAppInfo.CloudLiteInformation.ClientPublicKey;
				cloudHelper.CloudToken = savedAppInfo.CloudLiteInformation.CloudToken;
				cloudHelper.ConnectionUrl = savedAppInfo.CloudLiteInformation.ConnectionUrl;
				cloudHelper.ServerPublicKey = savedAppInfo.CloudLiteInformation.ServerPublicKey;

				// The server's exchange mode is asked for only when the saved mode is not already
				// "v2".
				if (savedAppInfo.CloudLiteInformation.InternetExchangeMode != "v2")
				{
					settings.InternetExchangeMode = cloudHelper.GetServerInternetExchangeMode();
				}

				if (settings.InternetExchangeMode == "v2")
				{
					// The checker returns a legacy flag, and HasServerAuth is set to its inverse.
					// Tokens are fetched only when there is no server auth and no refresh token is
					// stored yet; GetString's "" default stands for a missing one.
					var isLegacyMode = CloudLite.AuthTypeChecker.GetCloudLiteAuthInfo(savedAppInfo.CloudLiteInformation.DatabasePageUrl);
					savedAppInfo.HasServerAuth = !isLegacyMode;
					var refreshTokenString = Common.Context
						.GetLoginInfoSharedPreferences(savedAppInfo.Id)
						.GetString("RefreshToken", "");

					if (!savedAppInfo.HasServerAuth && string.IsNullOrEmpty(refreshTokenString))
					{
						GetTokensByTempuidAndSave(cloudHelper, savedAppInfo.CloudLiteInformation, savedAppInfo.Id);
					}
				}
			}
			var msg = "Opening base over qrcode:{0}";
			var succ = true;
			var dic1 = new Dictionary<string, object>();
			dic1.Add("QRCode", connectionString.Trouble.OriginalURL);
			dic1.Add("CloudLite", true);
			SendConnectionStats(msg, succ, dic1, new[] { connectionString.Trouble.OriginalURL });

			// These session keys carry the selection to the code that consumes it. Stopping the
			// workflow then raises Ended.
			FormStack.Session["selectionAppFromActionForm"] = true;
			FormStack.Session["selectedAppCloud"] = savedAppInfo.CloudLiteInformation;
			FormStack.Session["selectedApp"] = savedAppInfo;
			if (_actionWorkflow != null)
				_actionWorkflow.Stop(ApplicationState.Finish);
		}
		
		/// <summary>
		/// Builds the message by formatting the template with args, and uses "Info" or "Error" as
		/// the level. The raw template is passed as well, together with the detail dictionary. For
		/// example, "Opening base over qrcode:{0}" with args {"X"} gives "Opening base over
		/// qrcode:X".
		/// </summary>
		private void SendConnectionStats( string template,
			bool isSuccess, 
			Dictionary<string, object> dict,
			params string[] args)
		{

			ElasticStatisticSender.SendMessage(string.Format(template, args),
				isSuccess ? "Info" : "Error",
				template,
				dict);
		}
		private void GetTokensByTempuidAndSave(CloudLiteHelper cloudHelper, CloudLiteInfo cloudLiteInfo, string id)
		{
			var tempuid = cloudHelper.GetTempuid().Result;

			var tokenSource = new TokenSource();
			var authenticate = new OAuthClientAuthenticate(cloudHelper.DatabaseFromAirUrl.TrimEnd('/') + "/DataStorage.asmx",
				tokenSource, MainApp.GetOne());
			try
			{
				authenticate.RequestTokensByTempuid(tempuid );
			}
			catch (WebException e)
			{
				var text = string.Format(LR.Get("An error occurred when obtaining tokens using tempuid: {0}"), e.Message);
				Log.Write(text);
			}
			catch (Exception e)
			{
				Log.Write(e);
			}

			var accessToken = tokenSource.GetToken();
			var refreshToken = tokenSource.GetRefreshToken();

			if (!string.IsNullOrEmpty(accessToken) && !string.IsNullOrEmpty(refreshToken))
			{

				var prefs = Common.Context.GetLoginInfoSharedPreferences(id).Edit();
				prefs.PutString("Login", "");
				prefs.PutString("Password", "");
				prefs.PutString("Token", accessToken);
				prefs.PutString("RefreshToken", refreshToken);
				// Apply is Android's asynchronous write of the edited preferences.
				prefs.Apply();
			}
		}

		/// <summary>
		/// Falls back to 0 when GetManager returns null. DeviceFilteredBasesCount below follows the
		/// same pattern.
		/// </summary>
		public int DeviceBasesCount
		{
			get
			{
				var m = GetManager();
				if (m != null)
				{
					return m.AppsCount;
				}
				return 0;
			}
		}

		public int DeviceFilteredBasesCount
		{
			get
			{
				AppsManager m = GetManager();
				if (m != null)
				{
					return m.AppsFilteredCount;
				}

				return 0;
			}
		}

		/// <summary>
		/// Returns a new empty list instead of null when there is no manager.
		/// </summary>
		public AppInstanceInfoList GetDeviceBases()
		{
			AppsManager m = GetManager();
			if (m != null)
			{
				return m.GetSupportedApps();
			}
			return new AppInstanceInfoList();
		}

		/// <summary>
		/// Before removing a base, clears MainApp's last-used pointers that refer to it.
		/// LastCurrentApp is matched by Id. Only when LastCurrentApp is null is LastCurrentAppCloud
		/// matched by an equal non-null CloudToken. The folders are deleted while appInfo still
		/// holds their paths, and only then is the entry removed from the manager and its login
		/// preferences cleared.
		/// </summary>
		public void RemoveBase(AppInstanceInfo appInfo)
		{
			var m = GetManager();
			if (m != null)
			{
				var lastAppInfo = MainApp.LastCurrentApp;
				var lastCloudLiteInformation= MainApp.LastCurrentAppCloud;
				if (lastAppInfo != null)
				{
					if (lastAppInfo.Id.Equals(appInfo.Id))
					{
						MainApp.LastCurrentApp = null;
						MainApp.IsTemporaryAppExit = false;
					}
				}else
				{
					if (lastCloudLiteInformation != null)
					{
						var cloudLiteInformation=appInfo.CloudLiteInformation;
						if (cloudLiteInformation != null)
							if (lastCloudLiteInformation.CloudToken != null &&
							    lastCloudLiteInformation.CloudToken.Equals(cloudLiteInformation.CloudToken))
							{
								MainApp.LastCurrentAppCloud = null;
								MainApp.IsTemporaryAppExit = false;
							}
					}
				}
				appInfo.CloudLiteInformation = null;
				RemoveDataBase(appInfo);
				m.Remove(appInfo);
				Common.Context.ClearLoginInfoSharedPreferences(appInfo.Id);

			}
		}

		/// <summary>
		/// Deletes the base's database folder and then its data folder. A failure on one is logged
		/// and does not stop the other. Paths that are empty or do not exist are skipped.
		/// </summary>
		private void RemoveDataBase(AppInstanceInfo selected)
		{
			var datapath = selected.GetDatabasePath();
			if (!string.IsNullOrEmpty(datapath) && Directory.Exists(datapath))
			{
				try
				{
					Common.RemoveDirectory(datapath);
				}
				catch (Exception e)
				{
					Log.Write(string.Format(LR.Get("Deleting the '{0}' folder"),selected.GetDatabasePath()), e);
				}
			}

			var datapath2 = selected.GetDatabaseDataPath();
			if (!string.IsNullOrEmpty(datapath2) && Directory.Exists(datapath2))
			{
				try
				{
					Common.RemoveDirectory(datapath2);
				}
				catch (Exception e)
				{
					Log.Write(string.Format(LR.Get("Deleting the '{0}' folder"),selected.GetDatabaseDataPath()), e);
				}
			}
		}

		public void SearchNewApps(object st, bool updateAnyway = false)
		{
			var m = GetManager();
			if (m != null)
			{
				m.SearchNewApps(st, updateAnyway);
			}
		}

		/// <summary>
		/// Clears ErrorText, then returns null unless the saved cloud-lite file has a private key.
		/// Only then does it ask the cloud whether the device was confirmed.
		/// </summary>
		public ConfirmationState GetCloudLiteConfirmationInfo()
		{
			ErrorText = null;
			var cloudHelper = GetCloudLiteConnection();
			var cloudLiteInfo = GetCloudLiteInfoFromBase(cloudHelper);
			if (cloudLiteInfo == null || string.IsNullOrEmpty(cloudLiteInfo.ClientPrivateKey))
			{
				return null;
			}
			return GetCloudLiteConnection().GetConfirmationInfo();
		}

		/// <summary>
		/// Returns a warning text without any network call when the retry URL is empty or not an
		/// absolute URI. Otherwise it returns the helper's result.
		/// </summary>
		public string CloudLiteRetryConfirmationRequest(ConfirmationState cs)
		{
			if (cs == null || string.IsNullOrEmpty(cs.RetryUrl))
			{
				var text = LR.Get("Empty url '{0}' for retrying confirmation request.");
				Log.Write(text, Log.LogType.Warning);
				return text;
			}
			if (!Uri.TryCreate(cs.RetryUrl, UriKind.Absolute, out _))
			{
				var text = string.Format(LR.Get("Invalid url '{0}' for retrying confirmation request."), cs.RetryUrl);
				Log.Write(text, Log.LogType.Warning);
				return text;
			}
			return GetCloudLiteConnection().RetryConfirmationRequest(cs);
		}

		/// <summary>
		/// With no known bases, shows a single hint item and passes -1 as the selected index.
		/// Otherwise the manager builds the items with BaseFormat and the first item is selected.
		/// </summary>
		public void FillDeviceBases(Alnotor.CompactForms.ListBox listBox)
		{
			if (DeviceBasesCount == 0)
			{
				var emptyCollection = new ListBox.ListItemCollection(listBox, string.Empty);
				emptyCollection.Add(new MultiLineListItem(
					LR.Get("<i size=\"- 1\">You haven't worked with any databases on this mobile device yet. Use a network connection or upload data to your mobile device for the first time using a direct PC connection.</i>")));
				listBox.SetItemsCollection(emptyCollection, -1);
				return;
			}
			var m = GetManager();
			if (m != null)
			{
				var collection = m.ProcessAppList(listBox, BaseFormat, BaseFormatDisabled);
				listBox.SetItemsCollection(collection, 0);
			}
		}

		public static AppsOps GetAppOps()
		{
			return appsOps;
		}

		/// <summary>
		/// Is not cleared between discoveries. FindRemoteServersTask adds only servers whose
		/// IPAddressUrl is not already listed.
		/// </summary>
		public List<MSServerInfo> DiscoveredServers { get; } = new List<MSServerInfo>(5);

		private AppInstanceInfoList currentBases = new AppInstanceInfoList();

		/// <summary>
		/// StartDiscoverBasesForMSServer clears this list before each search.
		/// FillBasesForServerTask then adds to it.
		/// </summary>
		public AppInstanceInfoList DiscoveredBasesForServer { get; } = new AppInstanceInfoList();

		private AppsOps()
		{
		}

		/// <summary>
		/// Replaces originalType's actions with those from the launch-directory file, but only when
		/// the file deserializes to a DocumentType that has at least one action. Any error while
		/// reading is swallowed and the original actions stay.
		/// </summary>
		private static void TryLoadFakeDocActions(DocumentType originalType)
		{
			var filename = Path.Combine(MainApp.LaunchDirectory, fakeDocFilename);
			if (File.Exists(filename))
			{
				try
				{
					
					var deserialized = DataExchanging.Serializer.DeserializeFile(filename) as DocumentType;
					if (deserialized != null && deserialized.Actions.Count > 0)
					{
						originalType.Actions.Clear();
						originalType.Actions.AddRange(deserialized.Actions);
					}
				}
				catch (Exception)
				{
				}
			}
		}
		
		/// <summary>
		/// Loads the internal types when no operations exist yet, and falls back to
		/// AppSelectionForm when the selection operation is missing or has no actions. It clears
		/// the current base from session and MainApp before starting the workflow. Only one
		/// workflow runs at a time; a second call while one is active only logs a warning.
		/// </summary>
		public void OpenConnectionToBaseForm()
		{
			if (Environment.Operations.Count == 0)
				Environment.LoadInternalTypes(true);
			var operation = Environment.Operations.FindByName(ConnectionToBaseDocumentTypeName);
			if (operation == null || operation.Actions.Count == 0)
			{
				Log.Write(LR.Get("Failed to load base selection operation"), Log.LogType.Warning);
				FormStack.Show(typeof(AppSelectionForm));
				return;
			}

			FormStack.Session["selectedAppCloud"] = null;
			FormStack.Session["selectedApp"] = null;
			MainApp.CurrentApp = null;
			MainApp.CurrentAppCloud = null;
			Common.AppBaseId = null;
			Formatter.IsDemo = false;

			if (_actionWorkflow == null)
			{
				_actionWorkflow = ActionWorkflow.Create(operation);
				_actionWorkflow.Start();
				// The action bar is changed through InvokeIfNeeded because this may be called off
				// the UI thread.
				FormStack.InvokeIfNeeded(() =>
				{
					FormStack.OwnerForm.ActionBarManager.SubTitleAdd = string.Empty;
					FormStack.OwnerForm.ActionBarManager.UpdateTheme(Alnotor.CompactForms.ActionBar.ActionBarTheme.Default);
				});
				_actionWorkflow.Ended += ActionWorkflow_Ended;
			}
			else
			{
				Log.Write(LR.Get("Base selection operation is already started"), Log.LogType.Warning);
			}
		}

		public event EventHandler<WorkflowEventArgs> OpenConnectToBaseEnd;
		/// <summary>
		/// Disposes and clears the workflow so OpenConnectionToBaseForm can start a fresh one, then
		/// forwards the event to subscribers.
		/// </summary>
		private void ActionWorkflow_Ended(object sender, WorkflowEventArgs e)
		{
			_actionWorkflow.Dispose();
			_actionWorkflow = null;
			OpenConnectToBaseEnd?.Invoke(sender, e);
		}

		public static void SetEndApp()
		{
			MainApp.EndAppFlag = true;
		}



		/// <summary>
		/// The boolean properties below are computed from this value, so only the setters here
		/// change them. ReadyForDiscover is simply the opposite of Discovering.
		/// </summary>
		public Status CurrentStatus { get; private set; }

		public bool Discovering
		{
			get { return CurrentStatus == Status.Discovering; }
		}

		public bool Completed
		{
			get { return CurrentStatus == Status.Completed; }
		}

		public bool Error
		{
			get { return CurrentStatus == Status.Error; }
		}

		public string ErrorText { get; set; }

		public bool ReadyForDiscover
		{
			get { return !Discovering; }
		}

		/// <summary>
		/// ParseAction clears both flags on every parse and sets them from the barcode.
		/// ComplexBaseParsed is true when one barcode carries both a base id and a gateway.
		/// </summary>
		public bool ClassicBaseParsed { get; set; }
		public bool CloudLiteBaseParsed { get; set; }

		public bool ComplexBaseParsed => ClassicBaseParsed && CloudLiteBaseParsed;

		/// <summary>
		/// Without any network, sets Error and raises DiscoverComplete at once, before any task
		/// runs. Otherwise the task calls OnDiscoverComplete, which sets Completed.
		/// </summary>
		public void StartDiscoverMSServers()
		{

			if (CommonDevice.Current.NetworkInfo.AnyNetworksAvailable)
			{
				CurrentStatus = Status.Discovering;
				new FindRemoteServersTask(DiscoveredServers, OnDiscoverComplete).Execute();
				return;
			}
			CurrentStatus = Status.Error;
			DiscoverComplete?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// With no discovered servers, shows a hint to enter the address by hand and selects
		/// nothing (-1). Otherwise one full-width column shows each server's name and URL, and the
		/// first row is selected.
		/// </summary>
		public void FillListBoxByMSServers(Alnotor.CompactForms.ListBox listBox)
		{
			if (listBox != null && DiscoveredServers != null)
			{
				if (DiscoveredServers.Count == 0)
				{
					listBox.SetItemsCollection(new ListBox.ListItemCollection(listBox, ""), -1);
					listBox.Items.Add(new MultiLineListItem(
						LR.Get("<i size=\"-1\">Failed to find any server automatically. Specify server address manually.</i>")));
				}
				else
				{
					ItemsColumnCollection columns = new ItemsColumnCollection()
					{
						new ItemsColumn
						{
							Format = "<r size=\"-1\">{Item.ServerFriendlyName}\r\n{Item.Url}</r>",
							Width = new Length(100, LengthUnits.Percents)
						}
					};
					MulticolumnCachedCollection collection =
						new MulticolumnCachedCollection(listBox, ActionSession.ActiveSession, DiscoveredServers, columns);

					listBox.SetItemsCollection(collection, 0);
				}
			}
		}

		/// <summary>
		/// Resolves short links through MSConnectionString.GetUrlFromShortUrl. Any other string
		/// comes back unchanged.
		/// </summary>
		private string GetOriginalUrlIfNeed(string uri)
		{
			if (!uri.Contains("shortlink.example"))
				return uri;

			return MSConnectionString.GetUrlFromShortUrl(uri);
		}

		public void StartDiscoverBasesForMSServer(Row msServerInfoRow)
		{
			if (msServerInfoRow != null)
			{
				var trimmedUrl = GetOriginalUrlIfNeed(msServerInfoRow.Fields["Url"] as string);


				if (!string.IsNullOrEmpty(trimmedUrl))
				{
					trimmedUrl = trimmedUrl.Trim();
					if (trimmedUrl.IndexOf(':') < 0)
					{
						trimmedUrl = trimmedUrl + ":" + 10501;
					}

					StartDiscoverBasesForMSServer(new MSServerInfo() { Url = trimmedUrl, ServerFriendlyName = string.Empty });
				}
			}
		}

		/// <summary>
		/// Like StartDiscoverMSServers: with no network it sets Error and raises DiscoverComplete
		/// at once. Otherwise it clears the previous results and starts the task for this server.
		/// </summary>
		public void StartDiscoverBasesForMSServer(MSServerInfo msServerInfo)
		{
			if (CommonDevice.Current.NetworkInfo.AnyNetworksAvailable)
			{
				CurrentStatus = Status.Discovering;
				DiscoveredBasesForServer.Clear();
				new FillBasesForServerTask(DiscoveredBasesForServer, msServerInfo, OnDiscoverComplete).Execute(msServerInfo);
				return;
			}
			CurrentStatus = Status.Error;
			DiscoverComplete?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Puts a level-up item first unless emptyBase is set. When no bases were found, adds a
		/// text item and selects index 0 if the level-up item is there, or -1 if not. Otherwise the
		/// static ProcessAppList adds the bases after the level-up entry.
		/// </summary>
		public void FillListBoxByMsServerBases(Alnotor.CompactForms.ListBox listBox, string addressPort, bool emptyBase = false)
		{
			if (listBox != null && DiscoveredBasesForServer != null)
			{
				var fhc = new FilterableHybridCollection();
				if (!emptyBase)
					fhc.AddCollection(
						new List<object>() { new LevelUpItem(1) }, string.Empty
					);
				if (DiscoveredBasesForServer.Count == 0)
				{
					fhc.AddCollection(
						new List<object>() { LR.Get("network databases absent ") }, string.Empty
					);
					listBox.SetItemsCollection(new AppSelectionGroupedCollection(listBox, string.Empty, fhc), !emptyBase ? 0 : -1);
					return;
				}
				var collection = AppsManager.ProcessAppList(listBox, SearchFormat, SearchFormatDisabled, fhc, DiscoveredBasesForServer, addressPort);
				listBox.SetItemsCollection(collection, 0);
				listBox.RequestFocus();
			}
		}

		MSConnectionString ParseAction(string scannedConnectionString, out string sessionId, out string url)
		{
			ClassicBaseParsed = false;
			CloudLiteBaseParsed = false;
			sessionId = string.Empty;
			url = string.Empty;
			if (IsParameterlessBarcode(scannedConnectionString))
			{
				var separated = scannedConnectionString.Split("@");
				if (separated.Length > 1)
				{
					sessionId = separated[0];
					url = separated[1];
					CloudLiteBaseParsed = true;
				}
			}
			else
			{
				MSConnectionString connectionString = null;
				try
				{
					connectionString = MSConnectionString.Parse(scannedConnectionString, true);
					sessionId = connectionString.GateConnectionId;
					url = connectionString.GateUrl;
				}
				catch (MSConnectionException msConnectionException)
				{
					// connectionString is still null when Parse throws, so the exception with its
					// trouble details is passed on to the caller's catch.
					if (connectionString == null)
						throw;
					connectionString.Trouble = msConnectionException.Trouble;
				}
				catch
				{
					if (connectionString == null)
						return null;
				}
				// Flags are set only for a barcode without trouble: the cloud flag from HaveGate,
				// the classic flag from a non-empty base id.
				if (connectionString.Trouble.NoTrouble)
				{
					CloudLiteBaseParsed = connectionString.HaveGate;
					ClassicBaseParsed = !string.IsNullOrEmpty(connectionString.BaseIdentifierAsString);
				}
				return connectionString;
			}
			return null;
		}
		
		/// <summary>
		/// Compares in lower case, so "HTTP" and "Http" prefixes also count as URLs.
		/// </summary>
		private bool IsParameterlessBarcode(string value)
		{
			return !value.ToLower().StartsWith("http") && value.Contains("@");
		}

		private void ParseRegisterData(CloudLiteHelper cloudLiteHelper, string registerData)
		{
			var regDataSplit = registerData.Split("@");
			if (regDataSplit.Length > 2)
			{
				var schemeUrl = new Uri(cloudLiteHelper.ConnectionUrl);
				string baseHost = regDataSplit[2].TrimEnd('/');
				if (cloudLiteHelper.ConnectionUrl.TrimEnd('/') == baseHost
				    || schemeUrl.Scheme + "://" + schemeUrl.Host == regDataSplit[2].TrimEnd('/'))
				{
					var serverPublicKey =
						"-----BEGIN PUBLIC KEY-----\n" + regDataSplit[1] + "\n-----END PUBLIC KEY-----";
					var token = regDataSplit[0];
					cloudLiteHelper.ServerPublicKey = GO.EncryptForDevice(serverPublicKey);
					cloudLiteHelper.CloudToken = GO.EncryptForDevice(token);
				}
			}
		}

		/// <summary>
		/// Returns a hint for barcodes that are clearly not connection codes, and null when the
		/// value looks usable or is empty. The license prefixes are checked first because they also
		/// fail the HTTP check and would otherwise get the generic message. The ".apk" check is
		/// case-insensitive.
		/// </summary>
		public string GetErrorMessageFromConnectionBarcode(string scannedBarcode)
		{
			if (string.IsNullOrEmpty(scannedBarcode))
				return null;

			var ucValue = scannedBarcode.ToUpperInvariant();
			var lcValue = scannedBarcode.ToLowerInvariant();
			if (ucValue.StartsWith("LTEST") || ucValue.StartsWith("LICNN"))
			{
				return LR.Get("This is a license activation barcode, not a connection barcode.");
			}

			if (!ucValue.StartsWith("HTTP"))
			{
				return LR.Get("This is not a connection barcode, find the connection barcode.");
			}

			if (lcValue.EndsWith(".apk"))
			{
				return LR.Get("This barcode is for downloading the App, not for connecting the App to the database.");
			}

			return null;
		}

		/// <summary>
		/// Always copies the parsed URL and session id onto the shared helper, even empty ones from
		/// a classic barcode. A parsed barcode with trouble is reported to statistics but still
		/// returned. For gateway barcodes, the register data is fetched and applied, and a failure
		/// there is only reported and logged. Any other exception is reported and rethrown.
		/// </summary>
		public MSConnectionString TryParseScannedBaseString(string value)
		{
			if (string.IsNullOrEmpty(value))
				return null;
			ErrorText = null;
			try
			{
				var cloudHelper = GetCloudLiteConnection();
				MSConnectionString connectionString = ParseAction(value, out string sessionId, out string url);
				cloudHelper.ConnectionUrl = url;
				cloudHelper.SessionKey = sessionId;

				// For a gateway-only barcode, ParseAction returns null and there is no trouble
				// to report.
				if (connectionString != null && !connectionString.Trouble.NoTrouble)
				{
					var message = "Opening base over qrcode:{0}";
					var success = false;
					var dictionary = new Dictionary<string, object>();
					dictionary.Add("QRCode", value);
					dictionary.Add("GateUrl", connectionString.GateUrl);
					dictionary.Add("BaseIdentifier", connectionString.BaseIdentifier);
					dictionary.Add("DataServerUrlOnMSServer", connectionString.DataServerUrlOnMSServer);
					dictionary.Add("GateConnectionId", connectionString.GateConnectionId);
					dictionary.Add("ShortURL", connectionString.Trouble.ShortURL);
					dictionary.Add("Error", connectionString.Trouble.GetException().ToString());

					SendConnectionStats(message, success, dictionary, new[] { value });
				}
				
				if (CloudLiteBaseParsed)
				{
					{
						try
						{
							var registerData = cloudHelper.GetRegisterData(cloudHelper.ConnectionUrl, cloudHelper.SessionKey);
							if (!string.IsNullOrEmpty(registerData))
							{
								ParseRegisterData(cloudHelper, registerData);
							}
						}
						catch (Exception e)
						{
							var message = "Opening base over qrcode:{0}";
							var success = false;
							var dictionary = new Dictionary<string, object>();
							dictionary.Add("QRCode", value);
							dictionary.Add("GateUrl", connectionString.GateUrl);
							dictionary.Add("BaseIdentifier", connectionString.BaseIdentifier);
							dictionary.Add("DataServerUrlOnMSServer", connectionString.DataServerUrlOnMSServer);
							dictionary.Add("GateConnectionId", connectionString.GateConnectionId);
							dictionary.Add("ShortURL", connectionString.Trouble.ShortURL);
							dictionary.Add("Error", e.ToString());

							SendConnectionStats(message, success, dictionary, new[] { cloudHelper.SessionKey });

							Log.Write(e, Log.LogType.Warning);
						}
					}
				}
				else
				{
					return connectionString;
				}
				return connectionString;
			}
			catch (Exception e)
			{
				var message = "Error parsing  qr:{0}";
				var success = false;
				var dictionary = new Dictionary<string, object>();
				dictionary.Add("QRCode", value);
				dictionary.Add("Error", e.ToString());
				SendConnectionStats(message, success, dictionary, new[] { value });
				throw;
			}
		}

		/// <summary>
		/// Both short overloads pass a null activity, which the main overload replaces with
		/// FormStack.OwnerForm.
		/// </summary>
		public bool OpenClassicBaseByConnectionString(string url)
		{
			return OpenClassicBaseByConnectionString(url, null);
		}

		public bool OpenClassicBaseByConnectionString(MSConnectionString connectionString)
		{
			return OpenClassicBaseByConnectionString(connectionString, null);
		}

		/// <summary>
		/// Parse errors are handled here instead of thrown: a connection exception shows a "server
		/// not found" balloon, any other error is logged, and both return false.
		/// </summary>
		public bool OpenClassicBaseByConnectionString(string url, Activity activity)
		{
			MSConnectionString connectionString = null;
			try
			{
				connectionString = MSConnectionString.Parse(url, true);
				return OpenClassicBaseByConnectionString(connectionString, activity);
			}
			catch (MSConnectionException msConnectionException)
			{
				Log.Write(msConnectionException.Trouble.Caption, msConnectionException, Log.LogType.Info);
				Alnotor.CompactForms.Baloon.ShowError(LR.Get("Alnotor Platform server at the specified address was not found"));
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
			return false;
		}

		/// <summary>
		/// First asks the main host for the base's instance, with a 5000 timeout. If that fails, it
		/// tries each alternative host in turn. An instance and address that come back are then
		/// deserialized and registered through TryAddAndSelect. Every failure path reports a stat,
		/// hides the wait message and returns false, mostly after showing the trouble.
		/// </summary>
		public bool OpenClassicBaseByConnectionString(MSConnectionString connectionString, Activity activity)
		{
			if (activity == null)
				activity = FormStack.OwnerForm;
			bool deviceRegistered = false;
			MSConnectionError trouble = connectionString.Trouble;
			FormStack.Session["selectedAppQRCode"] = trouble.OriginalURL;
			try
			{
				// When the barcode already has trouble or no main host, the network steps are
				// skipped and the trouble checks at the end decide the result.
				if (trouble.NoTrouble && !string.IsNullOrEmpty(connectionString.MainHost))
				{
					WaitMessage.Show(activity, LR.Get("...Please wait..."), activity, false);
					string schemeUrl = connectionString.UrlScheme;
					// The custom "zalvavik" scheme is sent over HTTP.
					if (schemeUrl == "zalvavik")
						schemeUrl = "http";
					string mainAddress = schemeUrl + "://" + connectionString.MainHost + "/" + connectionString.BaseIdentifierAsString;

					WaitMessage.Hide(activity);
					WaitMessage.Show(activity, LR.Get("Connecting to") + "\r\n" + mainAddress, activity, false);
					var service = ManagerService.GetService(mainAddress);
					if (service != null)
					{
						service.Timeout = 5000;
						bool error = false;
						string resultAppInstance = null;
						string addressPort = null;
						try
						{
							string result = service.GetServerAppInstanceById(connectionString.BaseIdentifierAsString );
							resultAppInstance = result;
							addressPort = service.AddressPort;
							if (!string.IsNullOrEmpty(connectionString.TempUid))
							{
								// Saved in session only when the barcode carries a temporary uid.
								FormStack.Session["__tempuid__"] = connectionString.TempUid;
							}
						}
						catch (Exception e)
						{
							trouble.AddDetail(mainAddress, e.Message);
							trouble.AddDiagnostics();
							Log.Write(string.Format("'{0}'\r\nFirst connection to '{1}'", connectionString, mainAddress), e);
							error = true;
							// With no alternative hosts, the first failure is final and ends the
							// method.
							if (!connectionString.HaveAltHosts)
							{
								var message = "Opening base over qrcode:{0}";
								var success = false;
								var dictionary = new Dictionary<string, object>();
								dictionary.Add("QRCode", trouble.OriginalURL);
								dictionary.Add("ShortURL", trouble.ShortURL);
								dictionary.Add("Error", trouble.GetException().ToString());
								SendConnectionStats(message, success, dictionary, new[] { mainAddress });
								WaitMessage.Hide(activity);
								ErrorText = null;
								trouble.Info = LR.Get(TIMEOUT_SERVER_RESPONSE_TEXT);
								trouble.Display(true);
								return false;
							}
						}
						if (error && connectionString.HaveAltHosts)
						{
							Exception lastError = null;
							Exception error3 = null;
							string failedAdress = null;
							foreach (string altHost in connectionString.AltHosts)
							{
								error = false;
								try
								{
									mainAddress = string.Format("{0}://{1}:{2}/{3}",
										schemeUrl,
										altHost,
										connectionString.Port,
										connectionString.BaseIdentifierAsString);
									WaitMessage.Hide(activity);
									WaitMessage.Show(activity, LR.Get("Connecting to") + "\r\n" + mainAddress, activity, false);
									Exception error2 = null;
									// Runs on a background thread so Join can wait at most 10000
									// ms. A thread still alive after that is aborted. Its
									// ThreadAbortException is not counted as a failure for this
									// host.
									Thread thread = new Thread(() =>
									{
										try
										{
											service = ManagerService.GetService(mainAddress);
											if (service != null)
											{
												service.Timeout = 5000;
												string result = service.GetServerAppInstanceById(connectionString.BaseIdentifierAsString );
												resultAppInstance = result;
												addressPort = service.AddressPort;
												if (!string.IsNullOrEmpty( connectionString.TempUid))
												{
													FormStack.Session["__tempuid__"] =  connectionString.TempUid;
												}
											}
										}
										catch (Exception e2)
										{
											error2 = e2;
										}
									}
									);
									thread.IsBackground = true;
									thread.Start();
									thread.Join(10000);
									if (thread.IsAlive)
									{
										thread.Abort();
									}
									if ((error2 != null) && !(error2 is System.Threading.ThreadAbortException))
									{
										// error3 and failedAdress keep the first failing host, and
										// lastError keeps the latest one. The final report names
										// the first failure.
										if (error3 == null)
										{
											error3 = error2;
											failedAdress = mainAddress;
										}
										lastError = error2;
										error = true;
									}
								}
								catch (Exception e)
								{
									trouble.AddDetail(mainAddress, e.Message);
									trouble.AddDiagnostics();
									Log.Write(string.Format("Connection error. '{0}'", mainAddress), e);
									error = true;
									var message = "Opening base over qrcode:{0}";
									var success = false;
									var dictionary = new Dictionary<string, object>();
									dictionary.Add("QRCode", trouble.OriginalURL);
									dictionary.Add("ShortURL", trouble.ShortURL);
									dictionary.Add("Error", trouble.GetException().ToString());
									SendConnectionStats(message, success, dictionary, new[] { mainAddress });
									WaitMessage.Hide(activity);
									ErrorText = null;
									trouble.Info = LR.Get(TIMEOUT_SERVER_RESPONSE_TEXT);
									trouble.Display(true);
									return false;
								}
								// Records whether the latest alternative attempt passed. A true
								// value later skips the trouble report at the end.
								deviceRegistered = !error;
								if (!error)
								{
									break;
								}
							}
							// Fires only when no host returned an instance and at least one raised
							// an error.
							if (string.IsNullOrEmpty(resultAppInstance) && lastError != null)
							{
								trouble.AddDetail(failedAdress, error3.Message);
								trouble.AddDiagnostics();
								Log.Write(string.Format("Connection error. '{0}'", failedAdress), error3);
								error = true;
								var message = "Opening base over qrcode:{0}";
								var success = false;
								var dictionary = new Dictionary<string, object>();
								dictionary.Add("QRCode", trouble.OriginalURL);
								dictionary.Add("ShortURL", trouble.ShortURL);
								dictionary.Add("Error", trouble.GetException().ToString());
								SendConnectionStats(message, success, dictionary, new[] { failedAdress });

								WaitMessage.Hide(activity);
								ErrorText = null;
								trouble.Info = LR.Get(TIMEOUT_SERVER_RESPONSE_TEXT);
								trouble.Display(true);
								return false;
							}
						}
						// TryAddAndSelect returns false both for a base filtered out by Config and
						// for any failure to deserialize it. Both cases are reported as another
						// product.
						if (!string.IsNullOrEmpty(resultAppInstance) && !string.IsNullOrEmpty(addressPort))
						{
							if (!TryAddAndSelect(resultAppInstance, addressPort, connectionString.SourceUrl))
							{
								trouble.AddDiagnostics();
								trouble.Info = LR.Get(ANOTHER_PRODUCT_FOR_CLIENT_TEXT);
								trouble.AddDetail(mainAddress, LR.Get(ANOTHER_PRODUCT_FOR_CLIENT_TEXT));
								WaitMessage.Hide(activity);
								ErrorText = LR.Get("Selected database relates to another Alnotor Platform product! ");
								return false;
							}
						}
						else
						{
							trouble.AddDiagnostics();
							trouble.Info = LR.Get(TIMEOUT_SERVER_RESPONSE_TEXT);
							trouble.AddDetail(mainAddress, LR.Get(TIMEOUT_SERVER_RESPONSE_TEXT));
							trouble.Display(true);
							return false;
						}
					}
					WaitMessage.Hide(activity);
				}
			}
			catch (MSConnectionException ex)
			{
				var message = "Opening base over qrcode:{0}";
				var success = false;
				var dictionary = new Dictionary<string, object>();
				dictionary.Add("QRCode", trouble.OriginalURL);
				dictionary.Add("ShortURL", trouble.ShortURL);
				dictionary.Add("Error", trouble.GetException().ToString());
				SendConnectionStats(message, success, dictionary, new[] { connectionString.Trouble.OriginalURL });
				ex.Trouble.Display(true);
				CurrentStatus = Status.Error;
				ErrorText = null;
				return false;
			}
			catch (Exception e)
			{
				trouble.Caption = LR.Get("Error attempting to connect / add database ");
				Log.Write(string.Format("url: {0}", connectionString), e);
				Log.Write(LR.Get("Error when scanning the database barcode."), e);
			}
			// Only an unresolved trouble with no successful alternative host leads here. The
			// other-product case sets ErrorText and returns without displaying the trouble. Every
			// other trouble is displayed and sets Error.
			if (!trouble.NoTrouble && !deviceRegistered)
			{
				var message = "Opening base over qrcode:{0}";
				var success = false;
				var dictionary = new Dictionary<string, object>();
				dictionary.Add("QRCode", trouble.OriginalURL);
				dictionary.Add("ShortURL", trouble.ShortURL);
				dictionary.Add("Error", trouble.GetException().ToString());
				SendConnectionStats(message, success, dictionary, new[] { connectionString.Trouble.OriginalURL });
				if (trouble.Info == LR.Get(ANOTHER_PRODUCT_FOR_CLIENT_TEXT))
				{
					GetAppOps().ErrorText = LR.Get("Selected database relates to another Alnotor Platform product! ");
					return false;
				}
				trouble.Display(true);
				CurrentStatus = Status.Error;
				ErrorText = null;
				return false;
			}
			var message1 = "Opening base over qrcode:{0}";
			var success1 = true;
			var dictionary1 = new Dictionary<string, object>();
			dictionary1.Add("QRCode", trouble.OriginalURL);
			dictionary1.Add("ShortURL", trouble.ShortURL);
			SendConnectionStats(message1, success1, dictionary1, new[] { connectionString.Trouble.OriginalURL });

			return true;
		}

		/// <summary>
		/// Does the same deserialization and filter check as TryAddAndSelect but only returns the
		/// instance, with its server address set. Returns null for empty input, a filtered base or
		/// any failure.
		/// </summary>
		private AppInstanceInfo GetAppInstanceInfoFromString(string appInstance, string addressPort, string qrConnectionString)
		{
			try
			{
				if (string.IsNullOrEmpty(appInstance) == false)
				{
					AppInstanceInfo appInfo = DataExchanging.Serializer.Deserialize(appInstance) as AppInstanceInfo;
					appInfo.QrConnectionString = qrConnectionString;
					if (appInfo != null && !Config.Config.Instance.IsAppFiltered(appInfo))
					{
						appInfo.MSServerAddress = addressPort;
						return appInfo;
					}
				}
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
			return null;
		}

		/// <summary>
		/// Registers the deserialized base through RegisterNewApp with updateMode false, which goes
		/// through SelectBase. Any exception is logged and gives false.
		/// </summary>
		bool TryAddAndSelect(string appInstance, string addressPort, string qrConnectionString)
		{
			bool result = false;
			try
			{
				if (string.IsNullOrEmpty(appInstance) == false)
				{
					AppInstanceInfo appInfo = DataExchanging.Serializer.Deserialize(appInstance) as AppInstanceInfo;
					appInfo.QrConnectionString = qrConnectionString;
					if (appInfo != null && !Config.Config.Instance.IsAppFiltered(appInfo))
					{
						appInfo.MSServerAddress = addressPort;
						RegisterNewApp(appInfo, false);
						result = true;
					}
				}
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
			return result;
		}

		public void SelectBase(AppInstanceInfo appInfo)
		{
			SelectBase(appInfo, false, true);
		}

		/// <summary>
		/// A base that Config filters out is rejected: the session selection is cleared and an
		/// error set. With register, the session keys and the workflow stop are applied only after
		/// the manager's callback reports success. Without it they are applied at once.
		/// "selectionAppFromActionForm" is set only when the current form is an ActionForm.
		/// </summary>
		public void SelectBase(AppInstanceInfo appInfo, bool updateMode, bool register)
		{
			var m = GetManager();
			if (Config.Config.Instance.IsAppFiltered(appInfo))
			{
				ErrorText = LR.Get("Selected database relates to another Alnotor Platform product! ");
				FormStack.Session["selectedApp"] = null;
				return;
			}
			if (register)
			{
				m.RegisterNewApp(appInfo, e =>
				{
					if (e)
					{
						if (FormStack.Current is ActionForm)
							FormStack.Session["selectionAppFromActionForm"] = true;
						FormStack.Session["selectedApp"] = appInfo;
						if (_actionWorkflow != null)
							_actionWorkflow.Stop(ApplicationState.Finish);
					}
				}, updateMode);
			}
			else
			{
				if (FormStack.Current is ActionForm)
					FormStack.Session["selectionAppFromActionForm"] = true;
				FormStack.Session["selectedApp"] = appInfo;
				if (_actionWorkflow != null)
					_actionWorkflow.Stop(ApplicationState.Finish);
			}
		}

		/// <summary>
		/// Registers and selects in one call. Unlike TryAddAndSelect, updateMode defaults to true.
		/// </summary>
		public void RegisterNewApp(AppInstanceInfo appInfo, bool updateMode = true)
		{
			SelectBase(appInfo, updateMode, true);
		}
		
		public event EventHandler DiscoverComplete;
		/// <summary>
		/// Is passed as the completion callback to both discovery tasks, and marks the search
		/// Completed before notifying listeners.
		/// </summary>
		private void OnDiscoverComplete()
		{
			CurrentStatus = Status.Completed;
			DiscoverComplete?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Is an Android AsyncTask. OnPreExecute shows a cancelable wait message, RunInBackground
		/// runs the discovery off the UI thread, and OnPostExecute merges the results into the
		/// owner's list and calls the completion callback.
		/// </summary>
		class FindRemoteServersTask : AsyncTask<Java.Lang.Void, Java.Lang.Void, List<MSServerInfo>>
		{
			/// <summary>
			/// A weak reference lets the owner's list be collected while the task is still
			/// running. The callback is also held strongly so it survives until completion.
			/// </summary>
			private WeakReference<List<MSServerInfo>> _listServers;
			private WeakReference<Action> completeAction;
			private readonly Action _completeActionHold;
			/// <summary>
			/// Is set while the Cancel handler stops discovery and then cleared. RunInBackground
			/// skips discovery if it sees it set, and clears it when done.
			/// </summary>
			bool stopDiscovery;

			public FindRemoteServersTask(List<MSServerInfo> listServers, Action completeAction = null)
			{
				_completeActionHold = completeAction;
				if (completeAction != null)
				{
					this.completeAction = new WeakReference<Action>(completeAction);
				}
				_listServers = new WeakReference<List<MSServerInfo>>(listServers);
			}

			protected override void OnPreExecute()
			{
				WaitMessage.Show(FormStack.OwnerForm, LR.Get("...Please wait..."), FormStack.OwnerForm, true, true, LR.Get("Cancel"),
					() =>
					{
						if (!stopDiscovery)
						{
							stopDiscovery = true;
							WS_Discovery.StopDiscover();
							stopDiscovery = false;
						}
					});
			}

			protected override List<MSServerInfo> RunInBackground(params Java.Lang.Void[] arrParams)
			{
				List<MSServerInfo> newServers = new List<MSServerInfo>();
				if (!stopDiscovery)
				{
					// A null result from discovery gives an empty list. Each device's presentation
					// URL is reduced to address and port with 10501 as the default. The IP-based
					// URL is kept as a second key for matching.
					List<WS_Discovery_Device> list = WS_Discovery.Discover("AlnotorPlatform:Server", 5000);
					if (list == null)
					{
						return newServers;
					}
					foreach (WS_Discovery_Device current in list)
					{
						newServers.Add(
							new MSServerInfo()
							{
								ServerFriendlyName = current.FriendlyName,
								Url = current.PresentationUrl.ExtractAddressPort(10501.ToString()
								),
								IPAddressUrl = $"{current.IPAddress}:{current.PresentationUrl.ExtractPort(10501.ToString())}"
								
							});
					}
				}
				stopDiscovery = false;
				return newServers;
			}

			protected override void OnPostExecute(Java.Lang.Object result)
			{
				base.OnPostExecute(result);
			}

			/// <summary>
			/// Adds a server only when its IPAddressUrl is not already in the list. Because
			/// additions happen inside the loop, duplicates within the same batch are also dropped.
			/// If the list has been collected, the results are discarded, but the wait message is
			/// still hidden and the callback still runs.
			/// </summary>
			protected override void OnPostExecute(List<MSServerInfo> servers)
			{
				List<MSServerInfo> list;
				if (_listServers.TryGetTarget(out list))
				{
					bool ipExist=false;
					foreach (var server1 in servers)
					{
						foreach (var server2 in list)
						{
							if (server2.IPAddressUrl == server1.IPAddressUrl)
							{
								ipExist = true;
								break;
							}
						}

						if(!ipExist)
							list.Add(server1);
						ipExist = false;
					}
				}
				
				WaitMessage.Hide(FormStack.OwnerForm);
				if (this.completeAction != null)
				{
					Action completeAction;
					if (this.completeAction.TryGetTarget(out completeAction))
					{
						completeAction();
					}
				}
			}
		}

		/// <summary>
		/// Fetches the bases of one server. The request runs on its own thread so it can be capped
		/// at 10000 ms and aborted by Cancel. The XML result is parsed in OnPostExecute, each base
		/// is checked against the server, and the bases are added to the owner's list.
		/// </summary>
		class FillBasesForServerTask : AsyncTask<MSServerInfo, Java.Lang.Void, string>
		{
			WeakReference<AppInstanceInfoList> list;
			WeakReference<Action> completeAction;
			private MSServerInfo _msServerInfo;

			public FillBasesForServerTask(AppInstanceInfoList appsList, MSServerInfo serverInfo, Action completeAction = null)
			{
				_msServerInfo = serverInfo;
				if (completeAction != null)
				{
					this.completeAction = new WeakReference<Action>(completeAction);
				}
				list = new WeakReference<AppInstanceInfoList>(appsList);
			}

			/// <summary>
			/// Is shared between the Cancel handler on the UI thread and the worker. Setting
			/// canceling keeps the timeout from aborting a thread that has already finished its
			/// job.
			/// </summary>
			bool canceling;
			Thread thread;

			protected override void OnPreExecute()
			{
				WaitMessage.Show(FormStack.OwnerForm, LR.Get("...Please wait..."), FormStack.OwnerForm, true, true, LR.Get("Cancel"),
					() =>
					{
						if (!canceling)
						{
							if (thread != null)
							{
								canceling = true;
								thread.Abort();
							}
						}
					});
			}

			/// <summary>
			/// Returns null when there is no network, when there is not exactly one server, or when
			/// its URL is empty. Otherwise it returns the server's reply, or an empty string when
			/// nothing was fetched.
			/// </summary>
			protected override string RunInBackground(params MSServerInfo[] arrParams)
			{
				try
				{
					if (!CommonDevice.Current.NetworkInfo.AnyNetworksAvailable)
					{
						return null;
					}
					if (arrParams == null || arrParams.Length != 1)
					{
						return null;
					}
					MSServerInfo paramInfo = arrParams[0];
					if (paramInfo == null || paramInfo.Url == null)
					{
						return null;
					}
					string url = paramInfo.Url.Trim();
					if (string.IsNullOrEmpty(url))
					{
						return null;
					}
					string res = string.Empty;
					try
					{
						if (!canceling)
						{
							thread = new Thread(() =>
							{
								{
									ManagerService service = ManagerService.GetService(url);
									if (service != null)
									{
										try
										{
											res = service.GetServerAppInstanceInfos();
										}
										catch (Exception e)
										{
											Log.Write("AppSelectionForm::FillBasesForServerTask::RunInBackground: ManagerService.GetServerAppInstanceInfos failed", e, Log.LogType.Info);
											//если задан айпи адрес, то поковыряем спрашивая по нему
											try
											{
												// The second try uses the server's IP-based address
												// from discovery, when one was recorded.
												if (!string.IsNullOrEmpty(paramInfo.IPAddressUrl))
												{
													service = ManagerService.GetService(paramInfo.IPAddressUrl);
													if (service != null)
													{
														res = service.GetServerAppInstanceInfos();
													}
												} 
											}
											catch (Exception e2)
											{
												Log.Write(
													"AppSelectionForm::FillBasesForServerTask::RunInBackground: ManagerService.GetServerAppInstanceInfos failed in second try",
													e2, Log.LogType.Info);
											}
											
											if (string.IsNullOrEmpty(res))
												Alnotor.CompactForms.Baloon.ShowError(LR.Get("Alnotor Platform server at the specified address was not found"));
										}
									}
									// When no list was fetched, the URL is tried as a classic
									// connection string. On success, res is emptied so
									// OnPostExecute ends without adding bases.
									if (string.IsNullOrEmpty(res) && GetAppOps().OpenClassicBaseByConnectionString(url))
									{
										canceling = true;
										res = string.Empty;
									}
								}
							});
							if (!canceling)
							{
								thread.Start();
								// Aborts the request thread only if it is still running after
								// 10000 ms and the user has not cancelled.
								if (!thread.Join(10000) && !canceling)
								{
									thread.Abort();
								}
							}
						}
					}
					finally
					{
						// Resets the cancel state in every case, so the next run starts clean.
						canceling = false;
						thread = null;
					}
					return res;
				}
				catch (Exception e)
				{
					Log.Write("AppSelectionForm::FillBasesForServerTask::RunInBackground failed", e);
					return null;
				}
			}

			protected override void OnPostExecute(Java.Lang.Object result)
			{
				base.OnPostExecute(result);
			}

			/// <summary>
			/// An empty result only logs, and warns when there is no network. It then returns after
			/// the wait message is hidden, so the completion callback runs only when a reply was
			/// parsed.
			/// </summary>
			protected override void OnPostExecute(string strResult)
			{
				try
				{
					if (string.IsNullOrEmpty(strResult))
					{
						Log.Write("OnPostExecute:: strResult == NullOrEmpty");
						if (!CommonDevice.Current.NetworkInfo.AnyNetworksAvailable)
						{
							Warehouse.Baloon.ShowError(LR.Get("The network manager didn't find any network connections"));
						}
						return;
					}
					List<AppInstanceInfo> appInstanceInfoList;
					// A reply that contains "AppInstanceInfoList" is read as a list. Any other
					// reply is read as one base and wrapped in a one-item list.
					if (strResult.Contains("AppInstanceInfoList"))
					{
						appInstanceInfoList = DataExchanging.Serializer.Deserialize(strResult) as AppInstanceInfoList;
					}
					else
					{
						appInstanceInfoList = new List<AppInstanceInfo>() { DataExchanging.Serializer.Deserialize(strResult) as AppInstanceInfo };
					}
					
					ProcessServerAppInstanceInfoList(appInstanceInfoList);
					AppInstanceInfoList l;
					if (this.list.TryGetTarget(out l))
						l.AddRange(appInstanceInfoList);
				}
				finally
				{
					WaitMessage.Hide(FormStack.OwnerForm);
				}
				if (this.completeAction != null)
				{
					Action completeAction;
					if (this.completeAction.TryGetTarget(out completeAction))
					{
						completeAction();
					}
				}
			}

			/// <summary>
			/// Each base is validated against the server it came from before it is added to the
			/// owner's list.
			/// </summary>
			private void ProcessServerAppInstanceInfoList(IEnumerable<AppInstanceInfo> appInstanceInfoList)
			{
				foreach (AppInstanceInfo appInstanceInfo in appInstanceInfoList)
				{
					appInstanceInfo.ValidateDynamicProperties(_msServerInfo);
				}
			}
		}
	}
}
