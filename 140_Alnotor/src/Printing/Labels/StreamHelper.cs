/*
 * Copies one stream into another in 81920-byte chunks, starting at the current position, until
 * Read returns 0, then flushes the destination.
 */
using System;
using System.Linq;
using System.IO;

namespace Alnotor.Printing.Labels
{
	public static class StreamHelper
	{
		/// <summary>
		/// Copy from Framework 4 implementation
		/// </summary>
		public static void CopyTo(this Stream self, Stream destination)
		{
			const int bufferSize = 81920;
			var buffer = new Byte[bufferSize];

			int bytesCopied;
			while ((bytesCopied = self.Read(buffer, 0, buffer.Length)) != 0)
			{
				destination.Write(buffer, 0, bytesCopied);
			}
			destination.Flush();
		}
	}
}
