/*
 * Wraps ResourceManager instances, either file-based .resources from the configuration folder or
 * embedded ones registered by name, and hands out shared accessors through static case-insensitive
 * caches. GetAccessor checks embedded registrations, then cached file accessors, then creates and
 * caches a new file-based manager. GetAccessorByPath builds a new, uncached one on each call. Get
 * resolves a key by trying dpi-prefixed variants from the one matching the current resolution
 * downward, enlarges small images taken from a lower-resolution variant, and stores images in
 * ImageCache. The IExpandable members let field lookups read resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Reflection;
using Alnotor;
using Alnotor.CompactForms;
using System.Drawing;

namespace Alnotor.Warehouse.Compact
{
	public class ResourcesManager : IExpandable
	{
		/// <summary>
		/// Filled by GetAccessor and emptied by DisposeAll; embAccessors is filled by
		/// RegisterEmbedded and never cleared.
		/// </summary>
		private static Dictionary<string, ResourcesManager> accessors = new Dictionary<string, ResourcesManager>(StringComparer.InvariantCultureIgnoreCase);
		private static Dictionary<string, ResourcesManager> embAccessors = new Dictionary<string, ResourcesManager>(StringComparer.InvariantCultureIgnoreCase);
		private ResourceManager mgr;

		public static bool ContainsResourceBlock(string name)
		{
			try
			{
				if (embAccessors.ContainsKey(name))
					return true;
				if (accessors.ContainsKey(name))
					return true;
				// Any exception, such as from an invalid name, makes the answer false.
				return File.Exists(Path.Combine(PathConfiguration.ConfigurationPath, name + ".resources"));
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Only file-based accessors are released; embedded ones stay registered. The result is
		/// true in every case.
		/// </summary>
		public static bool DisposeAll()
		{
			foreach (var kvp in accessors)
			{
				try
				{
					if (kvp.Value != null && kvp.Value.mgr != null)
						kvp.Value.mgr.ReleaseAllResources();
				}
				catch
				{
				}
			}
			accessors.Clear();
			return true;
		}
		public void ReleaseResources()
		{
			if (mgr != null)
				mgr.ReleaseAllResources();
			// Afterwards Get and GetImage return null and GetString returns an empty string.
			mgr = null;
		}
		public static ResourcesManager GetAccessorByPath(string path, string name)
		{
			name = name.ToLower();
			string displName = name;
			try
			{
				if (embAccessors.ContainsKey(name))
					return embAccessors[name];
				displName = Path.Combine(path, name + ".resources");
				ResourceManager mgr0 = ResourceManager.CreateFileBasedResourceManager(name, path, null);
				if (mgr0 == null)
					return null;
				mgr0.IgnoreCase = true;
				// This accessor is not stored in accessors, so DisposeAll never releases it.
				return new ResourcesManager { mgr=mgr0};
			}
			catch (Exception ex)
			{
				Log.Write(string.Format(Alnotor.LR.Get("Getting access to the resource file '{0}'"), displName), ex, Log.LogType.Error);
				return null;
			}
		}
		public static ResourcesManager GetAccessor(string name)
		{
			// The type lock also guards GetFromFile, so cache creation and image reads are
			// serialized together.
			lock(typeof(ResourcesManager))
			{
				name = name.ToLower();
				string displName = name;
				try
				{
					if (embAccessors.ContainsKey(name))
						return embAccessors[name];
					if (accessors.ContainsKey(name))
						return accessors[name];
					if (!ContainsResourceBlock(name))
						return null;
					displName = Path.Combine(PathConfiguration.ConfigurationPath, name + ".resources");
					ResourceManager mgr0 = ResourceManager.CreateFileBasedResourceManager(name,
						PathConfiguration.ConfigurationPath, null);
					if (mgr0 == null)
						return null;
					mgr0.IgnoreCase = true;
					var r= new ResourcesManager();
					r.mgr = mgr0;
					accessors[name] = r;
					return r;
				}
				catch (Exception ex)
				{
					Log.Write(string.Format(Alnotor.LR.Get("Getting access to the resource file '{0}'"), displName), ex);
					return null;
				}
			}
		}
		#region ResMgr
		/// <summary>
		/// Ordered from highest to lowest dpi; the empty prefix is the plain key. ScaleDpi falls
		/// back to Dpi, since none is set here.
		/// </summary>
		private static NameDpi[] supportedAdditions = new NameDpi[]
			{
				new NameDpi { Name="hdpi_", Dpi=2},
				new NameDpi { Name="hires_", Dpi=2 },
				new NameDpi { Name="ldpi_", Dpi=1},
				new NameDpi { Name="", Dpi=1},
			};
		private class NameDpi
		{
			public string Name { get; set; }
			public int Dpi { get; set; }

			private int _scaleDpi;
			public int ScaleDpi { get { return _scaleDpi == 0 ? Dpi : _scaleDpi; } set { _scaleDpi = value; } }
		}
		
		public object Get(string key)
		{
			return Get(key, false);
		}
		public object Get(string key, bool registerPermanently)
		{
			if (mgr == null)
				return null;
			// The cache key includes the lower-case base name, so equal keys in different resource
			// blocks stay separate.
			string flatKey = string.Format("{0}.{1}", mgr.BaseName.ToLower(), key.ToLower());
			if (ImageCache.ContainsCached(flatKey))
				return ImageCache.GetImage(flatKey);
			// With HiRes the search starts at index 0 (hdpi_); otherwise at index 2 (ldpi_), so
			// the 2x prefixes are never tried.
			int startIndex = GetAdditionStartIndex();
			object res = null;
			int resIdx = -1;
			for (int i = startIndex; i < supportedAdditions.Length; i++)
			{
				string intKey = string.Format("{0}{1}", supportedAdditions[i].Name, key);
				// A failed lookup is swallowed, so a missing or unreadable variant just moves on
				// to the next prefix.
				try
				{
					res = GetFromFile(intKey);
				}
				catch
				{
				}
				if (res != null)
				{
					resIdx = i;
					break;
				}
			}
			if (res is Image)
			{
				Image img = res as Image;
				// В случае, если картинка найдена не в приоритетном для текущей dpi ресурсе, и картинка мелкая(!),
				// то растягиваем её до нормальных для установленного разрешения размеров (коэффициент из настроек ресурса).
				if (resIdx != startIndex && img.Width < 150 && img.Height < 150)
				{
					// Если текущее разрешение отличается от загруженного, например так, как
					// - 2x ресурс, но терминал одноразрешённый
					// - 1x ресурс, но терминал dpi=1.5
					float coef = (float)supportedAdditions[startIndex].ScaleDpi / (float)supportedAdditions[resIdx].ScaleDpi;
					if (coef > 1.1f)
					{
						Image resized = resizeBitmap(img, (int)(img.Width * coef), (int)(img.Height * coef));
						// The source is disposed, and only the enlarged copy goes into the cache.
						img.Dispose();
						img = resized;
					}
				}
				// Results that are not images are neither cached nor transformed.
				ImageCache.RegisterInCache(flatKey, img, registerPermanently);

				return img;
			}

			return res;
		}
		public static Image resizeBitmap(Image original, int newX, int newY)
		{
			Rectangle rect0 = new Rectangle(0, 0, original.Width, original.Height);
			Rectangle rect1 = new Rectangle(0, 0, newX, newY);
			// The whole source rectangle is drawn scaled into a new bitmap, which the caller owns.
			Bitmap res = new Bitmap(newX, newY);
			using (Graphics recalcImg = Graphics.FromImage(res))
			{
				recalcImg.DrawImage(original, rect1, rect0, GraphicsUnit.Pixel);
			}
			return res;
		}
		private object GetFromFile(string intKey)
		{
			lock (typeof(ResourcesManager))
				return mgr.GetObject(intKey);
		}
		/// <summary>
		/// Computed once, so later changes to FormOptions.HiRes are not seen. The empty prefix with
		/// Dpi 1 always satisfies fit &gt;= Dpi, so an index is always found.
		/// </summary>
		static int _additionStartIndex = -1;
		private static int GetAdditionStartIndex()
		{
			if (_additionStartIndex >= 0)
				return _additionStartIndex;
			double fit = FormOptions.HiRes ? 2 : 1;// h- коэффициент относительно масштаба шрифта
			for (int i = 0; i < supportedAdditions.Length; i++)
			{
				if (fit >= supportedAdditions[i].Dpi)
				{
					_additionStartIndex = i;
					break;
				}
			}
			return _additionStartIndex;
		}
		#endregion
		public Image GetImage(string key)
		{
			return GetImage(key, false);
		}
		public Image GetImage(string key, bool registerPermanentlyInCache)
		{
			if (mgr == null)
				return null;
			Image img = Get(key, registerPermanentlyInCache) as Image;
			return img;
		}
		public string GetString(string key)
		{
			if (mgr == null)
				return "";
			// Reads the key directly, with no dpi prefixes, no cache and no lock; a missing value
			// yields an empty string.
			object val = mgr.GetObject(key);
			if (val == null)
				return "";
			return val.ToString();
		}
		/// <summary>
		/// Registers the embedded resource under specific name; if the resource was already earlier attached under this name, nothing is done
		/// </summary>
		/// <param name="fullName"></param>
		/// <param name="assembly"></param>
		public static void RegisterEmbedded(string fullName, Assembly assembly)
		{
			// Registration is skipped only when the full name is taken. The name is also stored
			// under its last dot-separated part, for example "App.Res.Icons" as "Icons",
			// overwriting any accessor already under that short name.
			if (embAccessors.ContainsKey(fullName))
				return;
			var res = new ResourceManager(fullName, assembly);
			res.IgnoreCase = true;
			var accessor = new ResourcesManager();
			accessor.mgr = res;
			embAccessors[fullName] = accessor;
			int i = fullName.LastIndexOf('.');
			// A name with no dot or a leading dot gets no short alias; a trailing dot gives an
			// empty part, which is skipped.
			if (i > 0)
			{
				string shortName = fullName.Substring(i + 1);
				if (!string.IsNullOrEmpty(shortName))
				{
					embAccessors[shortName] = accessor;
				}
			}
		}


		public FieldValueCollection Fields
		{
			get
			{
				return new FieldValueCollection();
			}
		}
		public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return null;
		}
		public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return new PropertyInfo[] { };
		}
		/// <summary>
		/// Field reads go through Get, so images are dpi-resolved and cached; SetField stores
		/// nothing.
		/// </summary>
		public object GetField(string fieldName)
		{
			return this.Get(fieldName);
		}
		public void SetField(string fieldName, object value)
		{
			//do nothing
		}
	}
}
