using System;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Collections;
using System.Drawing.Imaging;

namespace Alnotor
{
	/// <summary>
	/// Reads texts, images and icons from the assembly that holds
	/// Alnotor.Warehouse.Com.Resources.Class.
	/// </summary>
	public class LocalizationResources
	{
		/// <summary>
		/// Main manager.
		/// </summary>
		private static ResourceManager manager;


		private static Hashtable prefixToManager;
		public LocalizationResources()
		{
		}

		static LocalizationResources()
		{
			manager = new ResourceManager ("Alnotor.Warehouse.Com.Resources.Resource", typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly);

			prefixToManager = new Hashtable();
			string[] allManifests = typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly.GetManifestResourceNames();
			foreach (string r in allManifests)
			{
				// Every other .resources file becomes a prefixed table; e.g.
				// "Alnotor.Warehouse.Com.Resources.Menu.resources" is reached with the prefix
				// "Menu".
				if (r.EndsWith(".resources") && r != "Alnotor.Warehouse.Com.Resources.Resource.resources")
				{
					string name = r.Substring(0, r.Length - ".resources".Length);
					ResourceManager m = new ResourceManager(name, typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly);
					string prefix = name.Substring("Alnotor.Warehouse.Com.Resources.".Length);
					prefixToManager[prefix] = m;
				}
			}
		}

		public static string GetString(string key)
		{ 
			try
			{
				// Keys without a backslash use the main table; "Menu\Open" looks up "Open" in the
				// Menu table.
				int slashPos = key.IndexOf('\\');
				if (slashPos == -1)
					return manager.GetString (key, CultureInfo.InvariantCulture);

				string prefix = key.Substring(0, slashPos);
				// An unknown prefix returns the key itself, so the missing text shows up on
				// screen.
				if (!prefixToManager.ContainsKey(prefix))
					return key;

				string realKey = key.Substring(slashPos + 1);

				ResourceManager m = prefixToManager[prefix] as ResourceManager;

				string text = m.GetString(realKey, CultureInfo.InvariantCulture);
				// A value starting with "@" names another key in the same table, whose text
				// replaces it when found.
				if (text.StartsWith("@"))
				{
					string textFile = m.GetString(text.Substring(1), CultureInfo.InvariantCulture);
					if (textFile != null)
						text = textFile;
				}
				return text;
			}
			catch
			{
				// Any failure, including a null key or a missing entry, yields an empty string.
				return "";
			}
		}
		/// <summary>
		/// Returns image by name from assembly.
		/// </summary>
		/// <param name="name">Image name.</param>
		/// <returns>Image object.</returns>
		public static System.Drawing.Image GetImage (string name)
		{
			// The name is relative to the Images folder, e.g. "Logo.png".
			return Image.FromStream(typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly.GetManifestResourceStream ("Alnotor.Warehouse.Com.Resources.Images."+name));
		}

		/// <summary>
		/// Returns icon by name from assembly.
		/// </summary>
		/// <param name="name">Icon name.</param>
		/// <returns>Icon object.</returns>
		public static System.Drawing.Icon GetIcon (string name)
		{
			Stream strm = typeof(Alnotor.Warehouse.Com.Resources.Class).Assembly.GetManifestResourceStream ("Alnotor.Warehouse.Com.Resources.Images."+name);
			return new Icon (strm);
		}
	}
}
