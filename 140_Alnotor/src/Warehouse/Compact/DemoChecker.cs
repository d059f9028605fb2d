using System.Drawing;
using System.IO;
using Alnotor.CompactForms;
using Alnotor.DataCollection.Xml;
using Alnotor.Parsing;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Prepares label values for printing: demo watermarking and XML serialization.
	/// </summary>
	public class DemoChecker
	{
		/// <summary>
		/// Converts Bitmap to Picture
		/// </summary>
		public static void CheckIfBitmap(ref object fObj)
		{
			// A Bitmap is copied and saved as JPEG bytes into a Picture. The copy is disposed, and
			// the caller's Bitmap is left as it is.
			if (fObj is Bitmap)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					byte[] buffer;
					using (Bitmap pict = new Bitmap((Bitmap) fObj))
					{
						pict.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
					}
					buffer = stream.ToArray();
					fObj = new Picture(buffer);
				}
			}
		}

		private static void SerializeObjects(object[] values, XmlSerializer serializer)
		{
			for (int i = 0; i < values.Length; i++)
			{
				var valObj = values[i];
				// Value types and strings are left as they are, and every other value is replaced
				// by its serialized form. A null element is left as it is.
				if (valObj != null && !valObj.GetType().IsValueType && !(valObj.GetType() == typeof(string)))
				{
					CheckIfBitmap(ref valObj);
					values[i] = serializer.Serialize(valObj);
				}
			}
		}

		/// <summary>
		/// Transforms the values to demo form when demo mode is on,
		/// and serializes all non-value types except strings, converting bitmaps to pictures first
		/// </summary>
		/// <param name="values">Values to check on demo.</param>
		/// <param name="serializer">XmlSerializer to serialize with</param>
		public static void CheckDemoAndSerialize(object[] values, XmlSerializer serializer)
		{
			// Demo transformation runs first, so the serialized data holds the watermarked values.
			CheckDemo(values);
			SerializeObjects(values, serializer);
		}

		/// <summary>
		/// Transforms the values to demo form when demo mode is on
		/// </summary>
		/// <param name="values">Values to check on demo.</param>
		public static void CheckDemo(object[] values)
		{
			// Does nothing unless demo mode is on. The values are changed in place.
			if (!Formatter.IsDemoAnyway) return;
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = Formatter.TransformToDemo(values[i]);
			}
		}

		public static void CheckDemo(InvokeArgs result, string[] keys)
		{
			if (!Formatter.IsDemoAnyway) return;
			foreach (var key in keys)
			{
				result[key] = Formatter.TransformToDemo(result[key]);
			}
		}
	}
}
