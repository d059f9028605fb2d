/*
 * Describes an image taken from a file path that can be marked with a rectangle, cropped, saved,
 * and read out as a bitmap, raw bytes or Base64 text.
 */
using System;
using System.Drawing;
using System.IO;

namespace Alnotor.Compact.Common
{
	public interface IPicture
	{
		string Path
		{
			get;
		}

		[Intellisense(false)]
		IPicture GetPictureWithRectangleCorners(int Left, int Top, int Right, int Bottom);

		[Intellisense(false)]
		IPicture GetPictureWithDrawRectangle(int Left, int Top, int Right, int Bottom);

		[Intellisense(false)]
		IPicture GetCropedPicture(int Left, int Top, int Right, int Bottom);

		Boolean Save(String savePath);

		Byte[] GetBytes();

		String GetBase64Content();

		Boolean LoadData();

		Bitmap GetImage();

		void Save();
	}
}
