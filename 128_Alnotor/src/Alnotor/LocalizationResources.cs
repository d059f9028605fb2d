/*
 * Resolves display strings from a "localization" section of the default configuration file first,
 * and otherwise from .resources embedded in the assembly of Alnotor.MSClient.Resources.Class. The
 * static constructor creates the main resource manager and a table that maps every other embedded
 * resource set, named without its namespace prefix, to its own manager. GetString sends a key of
 * the form prefix\name to the matching manager and a key without a backslash to the main manager.
 * Images and icons are loaded from the embedded Images resources.
 */
using System;
using System.Collections;
using System.Text;
using System.Resources;
using System.Drawing;
using System.IO;

namespace Alnotor
{
	public class LocalizationResources
	{		
		private static ResourceManager manager;
		/// <summary>
		/// Stays null until a default configuration exists, so each call retries until the section
		/// is found.
		/// </summary>
		private static Special.Configuration.AppSettingsSection localization = null;
		private static Hashtable prefixToManager;

		public LocalizationResources()
		{
		}

		static LocalizationResources()
		{
			manager = new ResourceManager("Alnotor.MSClient.Resources.Resource",
				typeof(Alnotor.MSClient.Resources.Class).Assembly);

			prefixToManager = new Hashtable();

			string[] resources = typeof(Alnotor.MSClient.Resources.Class).Assembly.GetManifestResourceNames();
			foreach (string name in resources)
				if (name.EndsWith(".resources") && name != "Alnotor.MSClient.Resources.Resource.resources")
				{
					// For example, "Alnotor.MSClient.Resources.Menu.resources" becomes base name
					// "Alnotor.MSClient.Resources.Menu", stored under "Menu".
					string prefix = name.Substring(0, name.Length - ".resources".Length);
					ResourceManager rm = new ResourceManager(prefix, typeof(Alnotor.MSClient.Resources.Class).Assembly);
					string listPrefix = prefix.Substring("Alnotor.MSClient.Resources.".Length);
					prefixToManager[listPrefix] = rm;
				}
		}

		public static string GetString(string key)
		{
			try
			{				
				if (localization == null && Special.Configuration.ConfigurationFile.Default != null)
					localization = Special.Configuration.ConfigurationFile.Default["localization"]; // встроенная локализация
				if (localization != null)
				{
					// A non-empty configured value overrides every embedded resource.
					string loc = localization[key];
					if (loc != null && loc.Length > 0)
						return loc;
				}					
				// A key such as "Menu\Open" splits into prefix "Menu" and name "Open".
				int pos = key.IndexOf('\\');
				if (pos == -1)
					return manager.GetString(key, System.Globalization.CultureInfo.InvariantCulture);
				string prefix = key.Substring(0, pos);
				if (!prefixToManager.ContainsKey(prefix))
					return key;
				string keyName = key.Substring(pos + 1);
				ResourceManager mgr = prefixToManager[prefix] as ResourceManager;

				string localized = mgr.GetString(keyName, System.Globalization.CultureInfo.InvariantCulture);
				// A value starting with "@" names another key in the same set; if that lookup
				// returns null, the "@" value is returned as is.
				if (localized != null && localized.StartsWith("@"))
				{
					string indirect = mgr.GetString(localized.Substring(1), System.Globalization.CultureInfo.InvariantCulture);
					if (indirect != null)
						localized = indirect;
				}
				return localized;
			}
			catch
			{
				// Any exception during the lookup yields an empty string.
				return "";
			}
		}

		public static Image GetImage(string name)
		{
			// The name is appended to the Images namespace, for example
			// "Alnotor.MSClient.Resources.Images." + name.
			return new Bitmap(typeof(Alnotor.MSClient.Resources.Class).Assembly.GetManifestResourceStream("Alnotor.MSClient.Resources.Images." + name));
		}

		public static Icon GetIcon(string name)
		{
			Stream stream = typeof(Alnotor.MSClient.Resources.Class).Assembly.GetManifestResourceStream("Alnotor.MSClient.Resources.Images." + name);	
			return new Icon(stream);
		}
	}
}
