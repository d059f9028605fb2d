/*
 * Turns a file name into one without forbidden characters, using either the platform's
 * invalid-name list or a fixed list. Each forbidden character becomes "_", and then "_" plus the
 * hex form of MD5.Digest of the original name is appended, so different names that clean up to the
 * same text stay distinct. A name without forbidden characters is returned unchanged; "a:b"
 * becomes "a_b_" plus the digest.
 */
using System;
using System.Text;
using System.IO;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Класс-конвертатор имени файла в допустимое Окошками или CF.
	/// </summary>
	public class FileNameNormalizer
	{
		public static string NormalizeFileNameString(string fileName)
		{
			char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
			return NormalizeFileNameStringInternal(fileName, invalidChars);
		}

		public static string NormalizeCFFileNameString(string fileName)
		{
			char[] invalidChars = new char[] { '*', '|', '\\', ':', '"', '<', '>', '?', '/' };
			return NormalizeFileNameStringInternal(fileName, invalidChars);
		}

		static string NormalizeFileNameStringInternal(string fileName, char[] invalidChars)
		{
			if (invalidChars!=null && invalidChars.Length!=0)
			{
				if (fileName.IndexOfAny(invalidChars) >= 0)
				{
					StringBuilder converted = new StringBuilder();

					foreach (char ch in fileName)
					{
						if (Array.IndexOf<char>(invalidChars, ch) >= 0)
							converted.Append("_");
						else
							converted.Append(ch);
					}

					// для уникальности
					converted.Append("_");
					string md5 = String.Format("{0:X8}", MD5.Digest(fileName));
					converted.Append(md5);
					
					return converted.ToString();
				}
			}
			return fileName;
		}
	}
}
