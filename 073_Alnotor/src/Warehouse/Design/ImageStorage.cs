using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The editor's icons by name: "Удаление" is the resource Alnotor.Warehouse.Com.Design.Icons.Удаление.ico of
	/// this assembly. One image list holds each icon asked for, added on its first request, so the tree, the bars
	/// and the action lists share its indexes.
	/// </summary>
	public class ImageStorage
	{
		const string ResourcePrefix = "Alnotor.Warehouse.Com.Design.Icons.";

		readonly ImageList imageList = new ImageList();
		readonly Dictionary<string, int> indexes = new Dictionary<string, int>();

		public ImageStorage()
		{
			imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.ImageSize = new Size(16, 16);
		}

		public ImageList ImageList
		{
			get { return imageList; }
		}

		/// <summary>
		/// The index of the named icon in ImageList, or -1 where there is no such icon.
		/// </summary>
		public int GetImageIndex(string name)
		{
			if (string.IsNullOrEmpty(name))
				return -1;
			int index;
			if (indexes.TryGetValue(name, out index))
				return index;
			Image image = GetImage(name);
			index = -1;
			if (image != null)
			{
				imageList.Images.Add(name, image);
				index = imageList.Images.Count - 1;
			}
			indexes[name] = index;
			return index;
		}

		/// <summary>
		/// The named icon as a 16x16 bitmap, or null where there is no such icon.
		/// </summary>
		public static Image GetImage(string name)
		{
			using (Stream stream = typeof(ImageStorage).Assembly.GetManifestResourceStream(ResourcePrefix + name + ".ico"))
			{
				if (stream == null)
					return null;
				using (Icon icon = new Icon(stream, 16, 16))
					return icon.ToBitmap();
			}
		}
	}

	/// <summary>
	/// The one icon storage of the editor.
	/// </summary>
	public static class ImagesLookup
	{
		static readonly ImageStorage imageStorage = new ImageStorage();

		public static ImageStorage ImageStorage
		{
			get { return imageStorage; }
		}
	}
}
