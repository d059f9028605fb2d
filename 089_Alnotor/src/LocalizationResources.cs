/*
 * Looks up strings, images and icons embedded in the assembly that holds
 * Alnotor.ZalvaVik.Resources.Class. The static constructor sets up one resource manager for the
 * main string table and one for each other embedded .resources file. GetString picks a manager by
 * a backslash-separated prefix in the key, always with the invariant culture. Images and icons are
 * read straight from manifest resource streams under the Images name.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.IO;

using System.Globalization;
using System.Resources;

namespace Alnotor
{
	public class LocalizationResources
	{
        /// <summary>
        /// Serves keys that contain no backslash.
        /// </summary>
        private static ResourceManager manager;
        private static Hashtable prefixToManager;

        static LocalizationResources()
        {
            manager = new ResourceManager("Alnotor.ZalvaVik.Resources.Resource", typeof(Alnotor.ZalvaVik.Resources.Class).Assembly);

            // Each embedded .resources file other than the main one gets its own manager, keyed by
            // the name after the namespace. For example
            // "Alnotor.ZalvaVik.Resources.Forms.resources" gives the prefix "Forms".
            prefixToManager = new Hashtable();
            string[] names = typeof(Alnotor.ZalvaVik.Resources.Class).Assembly.GetManifestResourceNames();
            foreach (string name in names)
            {
                // The main table is skipped here because manager already covers it.
                if (name.EndsWith(".resources") && name != "Alnotor.ZalvaVik.Resources.Resource.resources")
                {
                    string managerName = name.Substring(0, name.Length - ".resources".Length);
                    ResourceManager prefixManager = new ResourceManager(managerName, typeof(Alnotor.ZalvaVik.Resources.Class).Assembly);
                    string prefix = managerName.Substring("Alnotor.ZalvaVik.Resources.".Length);
                    prefixToManager[prefix] = prefixManager;
                }
            }
        }

		/// <summary>
		/// For "Forms\Title", the prefix "Forms" selects that file's manager and "Title" is looked
		/// up there. An unknown prefix returns the key itself, a missing entry returns null, and
		/// any exception, such as a null key, yields an empty string.
		/// </summary>
		public static string GetString(string key)
		{
			try
			{
                int pos = key.IndexOf('\\');
                if (pos == -1)
                    return manager.GetString(key, CultureInfo.InvariantCulture);

                string prefix = key.Substring(0, pos);
                if (!prefixToManager.ContainsKey(prefix))
                    return key;

                string realkey = key.Substring(pos + 1);
                ResourceManager manager1 = prefixToManager[prefix] as ResourceManager;
                string resstring = manager1.GetString(realkey, CultureInfo.InvariantCulture);
                // A value like "@Other" is redirected once to the entry "Other" in the same
                // manager; if that entry is missing, the text "@Other" is returned as is.
                if (resstring != null && resstring.StartsWith("@"))
                {
                    string tmpstring = manager1.GetString(resstring.Substring(1), CultureInfo.InvariantCulture);
                    if (tmpstring != null)
                        resstring = tmpstring;
                }
                return resstring;
			}
			catch
			{}

			return "";
		}

        public static System.Drawing.Image GetImage(string name)
        {
            // GetImage("Open.png") opens "Alnotor.ZalvaVik.Resources.Images.Open.png"; GetIcon
            // builds the name the same way.
            Stream stream = typeof(Alnotor.ZalvaVik.Resources.Class).Assembly.GetManifestResourceStream("Alnotor.ZalvaVik.Resources." + "Images." + name);

            return System.Drawing.Image.FromStream(stream);
        }

        public static System.Drawing.Icon GetIcon(string name)
        {
            Stream stream = typeof(Alnotor.ZalvaVik.Resources.Class).Assembly.GetManifestResourceStream("Alnotor.ZalvaVik.Resources." + "Images." + name);

            System.Drawing.Icon icon = new System.Drawing.Icon(stream);
            return icon;
        }
	}
}
