/*
 * Prepares value arrays for sending: CheckDemo passes each value through Formatter.TransformToDemo
 * when Formatter.IsDemoAnyway is set, and SerializeObjects then replaces reference-type values
 * with serializer output, turning any Bitmap into a JPEG Picture first.
 */
using Alnotor.DataCollection.Xml;
using System.Drawing;
using System.IO;
using System.Linq;
using Alnotor.Compact;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	public class DemoChecker
	{
		/// <summary>
		/// A copy of the bitmap is saved as JPEG and disposed; the original is only replaced in
		/// fObj by a Picture holding the bytes.
		/// </summary>
		public static void CheckIfBitmap(ref object fObj)
		{
			if (fObj is Bitmap)
			{
				byte[] result = null;
				using (MemoryStream stream = new MemoryStream())
				{
					using (Bitmap bf = new Bitmap((Bitmap)fObj))
					{
						bf.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
					}
					result = stream.ToArray();
				}
				fObj = new Picture(result);
			}
		}

		private static void SerializeObjects(object[] values, XmlSerializer serializer)
		{
			for (int i = 0; i < values.Length; i++)
			{
				var v = values[i];
				// Nulls, value types and strings stay as they are; every other object is replaced
				// in place by its serialized form.
				if (v != null && !v.GetType().IsValueType && v.GetType() != typeof(string))
				{
					CheckIfBitmap(ref v);
					values[i] = serializer.Serialize(v);
				}
			}
		}

		public static void CheckDemoAndSerialize(object[] values, XmlSerializer serializer)
		{
			// The demo transform runs first, so it sees the original objects rather than
			// serialized ones.
			CheckDemo(values);
			SerializeObjects(values, serializer);
		}

		public static void CheckDemo(object[] values)
		{
			if(!Formatter.IsDemoAnyway)
			    return;
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = Formatter.TransformToDemo(values[i]);
			}
		}

		public static void CheckDemo(InvokeArgs result, string[] keys)
		{
			if(!Formatter.IsDemoAnyway)
			    return;
			for (int i = 0; i < keys.Length; i++)
			{
				result[keys[i]] = Formatter.TransformToDemo(result[keys[i]]);
			}
		}
	}
}
