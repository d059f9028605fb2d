/*
 * A read-mode CryptoStream that, on its first Dispose only, reads and discards whatever decrypted
 * data is still unread before the base dispose runs. SecurityHelper.DecryptZipStream wraps zip
 * decryption in it so data the zip reader leaves behind is consumed first.
 */
using System.IO;
using System.Security.Cryptography;

namespace Alnotor.Connectivity.MedusaCloud.Security
{
	public class CryptoStreamWithoutDisposeFlushing : CryptoStream
	{
		private bool _alreadyDisposed = false;

		public CryptoStreamWithoutDisposeFlushing(Stream stream, ICryptoTransform transform, CryptoStreamMode mode)
			: base(stream, transform, mode) { }

		protected override void Dispose(bool disposing)
		{
			if (!_alreadyDisposed)
				ReadTail();

			_alreadyDisposed = true;
			base.Dispose(disposing);
		}

		//у нас в конце могут лежать 8 байтов с остатком длины, которые в нашей логике не нужны и это позволит словить ошибку FlushFinalBlock 
		private void ReadTail()
		{
			var tail = new byte[1024]; //считыаем блоками по 1024 байта (должно быть кратно длине блока, 16 байт)
			while (true)
			{
				var len = this.Read(tail, 0, tail.Length);
				if (len <= 0)
					break;

			}
		}
	}
}
