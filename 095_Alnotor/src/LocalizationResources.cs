/*
 * Loads localized strings, images and icons from the manifest resources of the assembly that
 * contains Alnotor.Warehouse.Com.Resources.Class. The static constructor builds a default resource
 * manager plus a table of extra managers keyed by prefix. GetString uses the key's text before the
 * first backslash to choose between them, and every lookup uses the invariant culture.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Globalization;

namespace Alnotor
{
	/// <summary>
	/// Localizes strings.
	/// </summary>
	public class LocalizationResources
	{
		private static ResourceManager manager;
		/// <summary>
		/// Maps each extra resource's name, with the common namespace and ".resources" removed, to
		/// its own ResourceManager.
		/// </summary>
		private static Hashtable prefixToManager;

		public LocalizationResources()
		{
		}

		/// <summary>
		/// Initialize.
		/// </summary>
		static LocalizationResources()
		{
			manager = new ResourceManager(
				"Alnotor.Warehouse.Com.Resources.Resource", 
				typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly);

			prefixToManager = new Hashtable();
			string [] resurcesNames = 
				typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly.GetManifestResourceNames();
			foreach (string resourceName in resurcesNames)
			{
				// The default resource is skipped here because the default manager already serves
				// it.
				if (resourceName.EndsWith(".resources") && 
					resourceName != "Alnotor.Warehouse.Com.Resources.Resource.resources")
				{
					string resourceFileName = 
						resourceName.Substring(0, resourceName.Length - ".resources".Length);
					ResourceManager resourceManager = new ResourceManager(resourceFileName,
						typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly);
					// For example "Alnotor.Warehouse.Com.Resources.Forms.resources" is registered
					// under the prefix "Forms".
					string prefix = 
						resourceFileName.Substring("Alnotor.Warehouse.Com.Resources.".Length);
					prefixToManager[prefix] = resourceManager;
				}
			}
		}
		
		/// <summary>
		/// Returns string from localization resources.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <returns>String.</returns>
		public static string GetString(string key)
		{
			try
			{
				// For example, "Forms\Title" gives prefix "Forms" and subkey "Title". A key
				// without a backslash goes to the default manager, which returns null for a
				// missing key.
				int slashPos = key.IndexOf('\\');
				if (slashPos == -1)
					return manager.GetString(key, CultureInfo.InvariantCulture);
				string prefix = key.Substring(0, slashPos);
				// An unknown prefix returns the key itself, so the raw key shows up in the text.
				if (!prefixToManager.ContainsKey(prefix))
					return key;
				string subKey = key.Substring(slashPos + 1);
				ResourceManager resourceManager = prefixToManager[prefix] as ResourceManager;
				string str = resourceManager.GetString(subKey, CultureInfo.InvariantCulture);
				// A value that starts with "@" names another key in the same manager. It is
				// resolved only one level deep and kept unchanged if the target is missing.
				if (str.StartsWith(@"@"))
				{
					string str2 = resourceManager.GetString(str.Substring(1), CultureInfo.InvariantCulture);
					if (str2 != null)
						str = str2;
				}
				return str;
			}
			catch
			{
				// Any exception yields an empty string. This includes a null key, or a missing
				// subkey, where str is null and StartsWith throws.
				return "";
			}
		}
		
		/// <summary>
		/// Returns image from localization resources.
		/// </summary>
		/// <param name="name">Name of file to load.</param>
		/// <returns>Image.</returns>
		public static Image GetImage(string name)
		{
			return Image.FromStream(typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly.GetManifestResourceStream(
				"Alnotor.Warehouse.Com.Resources.Images." + name));
		}

		/// <summary>
		/// Returns icon from localization resources.
		/// </summary>
		/// <param name="name">Name of file to load.</param>
		/// <returns>Icon.</returns>
		public static Icon GetIcon(string name)
		{
			System.IO.Stream imageStream = typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly.GetManifestResourceStream(
				"Alnotor.Warehouse.Com.Resources.Images." + name);
			return new Icon(imageStream);
		}
	}
}
