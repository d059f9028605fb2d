/*
 * Keeps the application's user and group lists as static state and loads or saves them as one
 * serialized singleton block through a cached reader. Update reloads that block. When server auth
 * is on, the version is unchanged and the reload leaves exactly one user, Update adds back the
 * users held before the reload and persists the merged list. The login methods delegate to
 * AuthorizationService and mark the form session on success. Barcode lookup and the autologin
 * switch work against the loaded users and the app configuration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Warehouse;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;



namespace Alnotor.Warehouse
{
	/// <summary>
	/// Singleton entity whose static user and group lists are read from and written to local
	/// storage as one block under the "Alnotor.Warehouse.Authorization" key.
	/// </summary>
	[ComVisible(false)]
	[EntityType(EntityTypeCode.Singleton)]
	[EntityBind("Alnotor.Warehouse.Authorization")]
	[Intellisense(true)]
	public class Authorization
	{
		/// <summary>
		/// Update sets this to false while it reloads and to true once it finishes, so Loaded reads
		/// false during a reload.
		/// </summary>
		private static bool _fLoaded = false;
		private static string version = null;
		private static UserCollection users = new UserCollection();
		private static UserGroupCollection groups = new UserGroupCollection();

		[NonSerialized]
		private static ISerializationReader dataReader;

		static Authorization() { }

		[Intellisense(false)]
		public Authorization() { }


		[Intellisense(false)]
		public static bool Loaded
		{
			get { return _fLoaded; }
		}

		[Intellisense(false)]
		public static string Version
		{
			get
			{
				// An empty or null version is replaced by a fresh GUID on first read, so callers
				// never see an empty value; for example, a null version becomes a new GUID string
				// that later reads return unchanged.
				if (string.IsNullOrEmpty(version))
					version = Guid.NewGuid().ToString();
				return version;
			}
			set { version = value; }
		}

		public static UserCollection Users { get { return users; } }

		public static UserGroupCollection Groups { get { return groups; } }



		static ISerializationReader DataReader
		{
			get
			{
				// The reader is rebuilt whenever the documents path differs from the one it was
				// made for, so a changed path reads the block from the new location. The cast
				// requires the cached reader to be an XmlSerializationReader.
				if (dataReader == null || ((XmlSerializationReader)dataReader).DocumentsRoot != PathConfiguration.DocumentsPath)
					dataReader = SerializationContext.GetReader("Alnotor.Warehouse.Authorization");
				return dataReader;
			}
		}

		[Intellisense(false)]
		public static void Update()
		{
			_fLoaded = false;
			if (MainApp.CurrentApp != null && MainApp.CurrentApp.HasServerAuth)
			{
				// The version and users are snapshotted before Load because Load replaces the
				// static lists from storage.
				string oldVersion = Version;
				var oldusers = new List<User>();
				foreach (var user in Users)
				{
					oldusers.Add(user);
				}

				Load();

				// The merge runs only when users existed before, the version did not change and
				// the reload left exactly one user. Example: with three users before and one
				// after, the two whose Id differs from the remaining user are added back.
				if (oldusers.Count > 0 && oldVersion == Version && Users.Count == 1)
				{
					var loginedUser = Users[0];
					if (loginedUser != null)
					{
						bool added = false;
						foreach (var user in oldusers)
						{
							// Skipping the remaining user's own Id keeps that user from appearing
							// twice.
							if (user.Id != loginedUser.Id)
							{
								Users.Add(user);
								added = true;
							}
						}
						// Storage is written only when at least one user was added back.
						if (added)
							Persist();
					}
				}
			}
			else
				Load();
			_fLoaded = true;
		}

		static void Load()
		{
			// Locking on the reader instance serializes reads and writes that go through the same
			// reader.
			lock (DataReader)
			{
				DataReader.ReadSingletonData("Alnotor.Warehouse.Authorization", typeof(Authorization));
			}
		}

		[Intellisense(false)]
		public static void Persist()
		{
			lock (DataReader)
			{
				DataReader.WriteSingletonData("Alnotor.Warehouse.Authorization", typeof(Authorization));
			}
		}

		[Intellisense(true, ContextInfo = ContextInfo.WarehouseScript | ContextInfo.Applications | ContextInfo.ProcessCollection)]
		public static AuthorizationResult Login(string barcode)
		{
			var result = AuthorizationService.ProcessLogin(barcode);
			if (result.Success)
				FormStack.Session["alreadyLogined"] = true;
			return result;
		}

		[Intellisense(true, ContextInfo = ContextInfo.WarehouseScript | ContextInfo.Applications | ContextInfo.ProcessCollection)]
		public static AuthorizationResult Login(string login, string password)
		{
			var result = AuthorizationService.ProcessLogin(login, password);
			if (result.Success)
				FormStack.Session["alreadyLogined"] = true;
			return result;
		}

		[Intellisense(true)]
		public static User FindUserByBarcode(string barcode)
		{
			if (string.IsNullOrEmpty(barcode))
				return null;
			// If the first hashed form of the barcode matches no user, the Digest form is tried; a
			// null result means neither form matched.
			var user = Users.FindByBarcode(MD5.ComputeMD5HashFromString(barcode));
			if (user == null)
				user = Users.FindByBarcode(MD5.Digest(barcode).ToString());
			return user;
		}

		[Intellisense(true, ContextInfo = ContextInfo.WarehouseScript | ContextInfo.Applications | ContextInfo.ProcessCollection)]
		public static bool SetAutologinMode(bool enabled)
		{
			try
			{
				// Disabling clears the setting and saves it, whether or not anyone is logged in.
				if (!enabled)
				{
					MainApp.Configuration.AppSettings["autologin"] = "";
					MainApp.Configuration.SaveDocument();
					return true;
				}
				if (CurrentUser == null)
				{
					return false;
				}
				// Enabling stores MainApp.intRPhCr as the setting. It needs a current user and a
				// non-empty value, and it returns false otherwise.
				string curSettings = MainApp.intRPhCr;
				if (string.IsNullOrEmpty(curSettings))
				{
					return false;
				}
				// If the value is unchanged, the configuration document is not saved again.
				if (MainApp.Configuration.AppSettings["autologin"] == curSettings)
				{
					return true;
				}
				MainApp.Configuration.AppSettings["autologin"] = curSettings;
				MainApp.Configuration.SaveDocument();
				return true;

			}
			catch (Exception ex)
			{
				// Any failure is logged and reported as false, so callers never see the exception.
				Log.Write("SetAutologinMode", ex, Log.LogType.Error);
				return false;
			}
		}

		[Intellisense(true, ContextInfo = ContextInfo.WarehouseScript | ContextInfo.Applications | ContextInfo.ProcessCollection)]
		public static User CurrentUser { get { return MainApp.CurrentUser; } }

		[Intellisense(true, ContextInfo = ContextInfo.WarehouseScript | ContextInfo.Applications | ContextInfo.ProcessCollection)]
		public static UserGroup CurrentGroup { get { return MainApp.CurrentGroup; } }
	}
}
