/*
 * Extends RoutedUICommand with an image. The URI given at construction becomes a BitmapImage on
 * the first read of ImageSource and is cached, unless an image was set directly. Without a URI the
 * image stays null.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Alnotor.Windows.Input
{
	/// <summary>
	/// Extended routed command with image uri.
	/// </summary>
	public class RoutedUICommandEx : RoutedUICommand
	{
		public RoutedUICommandEx(string text, string name, Type ownerType, string imageUri = null)
			: base(text, name, ownerType)
		{
			this.imageUri = imageUri;
		}

		private string imageUri;
		private ImageSource imageSource;

		public ImageSource ImageSource
		{
			get
			{
				if (imageSource == null)
					if (imageUri != null)
						imageSource = new BitmapImage(new Uri(imageUri));
				return imageSource;
			}
			set { this.imageSource = value; }
		}

		public RoutedUICommandEx()
			: base()
		{
		}
	}
}
