/*
 * Provides EC key handling and AES-256-CBC encryption for files, byte arrays and zip archives. EC
 * private keys are generated as PEM text, public keys are extracted from that PEM, and ECDH
 * between a public and a private key gives a field-sized secret that, for a 256-bit curve, is 32
 * bytes, the AES-256 key length the other methods expect. Every encryption and decryption uses the
 * static IV, so both sides must share it. Zip methods stream: folder files go through a zip writer
 * into the cipher, and decryption reverses this entry by entry, checking that each entry path
 * stays inside the output folder.
 */
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using System.Collections.Generic;
using System.IO;
using System;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using Org.BouncyCastle.Crypto.Parameters;

namespace Alnotor.Connectivity.MedusaCloud.Security
{
	public static class SecurityHelper
	{
		/// <summary>
		/// Every encrypt and decrypt method here uses this same array as the CBC IV, so data
		/// encrypted by one method decrypts with another only while both see the same contents.
		/// </summary>
		public static byte[] IV = new byte[16];

		#region Nested Types

		/// <summary>
		/// Write-mode wrapper that on dispose writes the final padded block if it is still pending,
		/// then calls the base with false so the wrapped, caller-owned stream is left open for the
		/// caller.
		/// </summary>
		private class NotClosingCryptoStream : CryptoStream
		{
			public NotClosingCryptoStream(Stream stream, ICryptoTransform transform, CryptoStreamMode mode)
				: base(stream, transform, mode)
			{
			}

			protected override void Dispose(bool disposing)
			{
				if (!this.HasFlushedFinalBlock)
					this.FlushFinalBlock();
				base.Dispose(false);
			}
		}

		#endregion

		#region Keys, PEM

		public static void ECCGenKey(string privKeyFile, int key_size)
		{
			using (var fs = File.OpenWrite(privKeyFile))
			using (var writer = new StreamWriter(fs, System.Text.Encoding.ASCII))
				ECCGenKeyInternal(writer, key_size);
		}

		/// <returns>key PEM string</returns>
		public static string ECCGenKey(int keySize)
		{
			using (var sr = new StringWriter())
			{
				ECCGenKeyInternal(sr, keySize);
				return sr.ToString();
			}
		}

		/// <summary>
		/// key_size picks a default named curve, e.g. 256 gives a 256-bit curve, and sizes with no
		/// default curve are rejected by the generator. Only the private key is written; PemReader
		/// reads this PEM back as a key pair, which ExportPublic and LoadPEMFile cast to.
		/// </summary>
		static void ECCGenKeyInternal(TextWriter writer, int key_size)
		{
			var gen = new ECKeyPairGenerator();
			gen.Init(new KeyGenerationParameters(new SecureRandom(), key_size));
			var keypair = gen.GenerateKeyPair();

			var pemWriter = new PemWriter(writer);
			pemWriter.WriteObject(keypair.Private);
			// Pushes buffered PEM text to the target before the caller reads it back or closes it.
			pemWriter.Writer.Flush();
		}

		public static void ExportPublic(string privKeyFile, string pubKeyFile)
		{
			using (var inStream = File.OpenRead(privKeyFile))
			using (var outStream = File.OpenWrite(pubKeyFile))
			using (var reader = new StreamReader(inStream, System.Text.Encoding.ASCII))
			using (var writer = new StreamWriter(outStream, System.Text.Encoding.ASCII))
				ExportPublic(reader, writer);
		}

		/// <returns>public key PEM string</returns>
		public static string ExportPublic(string keyStr)
		{
			using (var reader = new StringReader(keyStr))
			using (var writer = new StringWriter())
			{
				ExportPublic(reader, writer);
				return writer.ToString();
			}
		}

		/// <summary>
		/// The input must be private key PEM, read as a key pair; PEM holding only a public key
		/// would fail the cast.
		/// </summary>
		static void ExportPublic(TextReader inPrivKeyStream, TextWriter outPubKeyStream)
		{
			PemReader pemReader = new PemReader(inPrivKeyStream);
			AsymmetricCipherKeyPair keyPair = (AsymmetricCipherKeyPair)pemReader.ReadObject();

			PemWriter pemWriter = new PemWriter(outPubKeyStream);
			pemWriter.WriteObject(keyPair.Public);
			pemWriter.Writer.Flush();
		}

		public static byte[] ECCAgreement(string pubKeyFile, string privKeyFile)
		{
			using (var pubKeyStream = File.OpenRead(pubKeyFile))
			using (var pubKeyReader = new StreamReader(pubKeyStream))
			using (var privKeyStream = File.OpenRead(privKeyFile))
			using (var privKeyReader = new StreamReader(privKeyStream))
				return ECCAgreement(pubKeyReader, privKeyReader);
		}

		public static byte[] ECCAgreementFromText(string pubKey, string privKey)
		{
			using (var pubKeyReader = new StringReader(pubKey))
			using (var privKeyReader = new StringReader(privKey))
				return ECCAgreement(pubKeyReader, privKeyReader);
		}

		/// <summary>
		/// The public reader must hold a bare public key and the private reader a key pair, both on
		/// the same curve for ECDH to succeed.
		/// </summary>
		static byte[] ECCAgreement(TextReader pubKeyStream, TextReader privKeyStream)
		{
			Org.BouncyCastle.Crypto.Parameters.ECKeyParameters pubKey = LoadPEMFile<Org.BouncyCastle.Crypto.Parameters.ECKeyParameters>(pubKeyStream, false);
			Org.BouncyCastle.Crypto.Parameters.ECKeyParameters privKey = LoadPEMFile<Org.BouncyCastle.Crypto.Parameters.ECKeyParameters>(privKeyStream, true);

			var agree = AgreementUtilities.GetBasicAgreement("ECDH");
			agree.Init(privKey);

			var secret = agree.CalculateAgreement(pubKey);
			// Padded to the field size: a secret with a leading zero byte would give a 31-byte AES-256 key.
			return Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray(agree.GetFieldSize(), secret);
		}

		/// <summary>
		/// isPriv chooses between PEM holding a key pair, whose private half is returned, and PEM
		/// holding one public key; a T that does not match throws InvalidCastException.
		/// </summary>
		private static T LoadPEMFile<T>(TextReader textReader, bool isPriv) where T : AsymmetricKeyParameter
		{
			PemReader pemReader = new PemReader(textReader);

			if (isPriv)
			{
				AsymmetricCipherKeyPair keyPair = (AsymmetricCipherKeyPair)pemReader.ReadObject();
				return (T)keyPair.Private;
			}
			else
			{
				return (T)pemReader.ReadObject();
			}
		}

		#endregion

		#region Encoding files

		/// <summary>
		/// Encrypts inFile into outFile, created or overwritten, 16 bytes at a time with the
		/// default PKCS7 padding, so a 20-byte input gives 32 bytes of output and an empty input
		/// gives 16.
		/// </summary>
		public static void EncryptFile(string inFile, string outFile, byte[] key)
		{
			using (var aes = new AesManaged())
			{
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Mode = CipherMode.CBC;
				aes.Key = key;
				aes.IV = IV;

				using (var enc = aes.CreateEncryptor())
				using (var fsOut = new FileStream(outFile, FileMode.Create))
				{
					using (CryptoStream cs = new CryptoStream(fsOut, enc, CryptoStreamMode.Write))
					{
						int b = 0;
						int totalBytes = 0;
						var blockSizeBytes = aes.BlockSize / 8;
						var block = new byte[blockSizeBytes];
						var inByteIndex = 0;

						using (FileStream fsIn = new FileStream(inFile, FileMode.Open))
						{
							// The last Read returns 0, so the loop ends after one zero-byte write,
							// which adds nothing to the output.
							do
							{
								b = fsIn.Read(block, 0, blockSizeBytes);
								totalBytes += b;
								cs.Write(block, 0, b);
								inByteIndex += blockSizeBytes;
							}
							while (b > 0);

							fsIn.Close();
						}

						// Writes the padded last block; without it the output would lack its final
						// 16 bytes and fail to decrypt.
						cs.FlushFinalBlock();
						cs.Close();
					}
					fsOut.Close();
				}
			}
		}

		/// <summary>
		/// In-memory form of EncryptFile; ms.ToArray still works after the crypto stream closes the
		/// MemoryStream, so the full ciphertext, padding included, is returned.
		/// </summary>
		public static byte[] EncryptBytes(byte[] bytes, byte[] key)
		{
			using (var str = new AesManaged())
			{
				str.KeySize = 256;
				str.BlockSize = 128;
				str.Mode = System.Security.Cryptography.CipherMode.CBC;
				using (var encryptor = str.CreateEncryptor(key, IV))
				using (var ms = new MemoryStream())
				using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
				{
					cs.Write(bytes, 0, bytes.Length);
					cs.FlushFinalBlock();
					cs.Close();

					return ms.ToArray();
				}
			}
		}

		/// <summary>
		/// Same encryption into a caller-owned stream, which NotClosingCryptoStream leaves open.
		/// </summary>
		public static void EncryptFile(string inFile, Stream outStream, byte[] key)
		{
			using (var aes = new AesManaged())
			{
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Mode = CipherMode.CBC;
				aes.Key = key;
				aes.IV = IV;

				using (var enc = aes.CreateEncryptor())
				using (NotClosingCryptoStream cs = new NotClosingCryptoStream(outStream, enc, CryptoStreamMode.Write))
				{
					int b = 0;
					int totalBytes = 0;
					var blockSizeBytes = aes.BlockSize / 8;
					var block = new byte[blockSizeBytes];
					var inByteIndex = 0;

					using (FileStream fsIn = new FileStream(inFile, FileMode.Open))
					{
						do
						{
							b = fsIn.Read(block, 0, blockSizeBytes);
							totalBytes += b;
							cs.Write(block, 0, b);
							inByteIndex += blockSizeBytes;
						}
						while (b > 0);

						fsIn.Close();
					}

					cs.FlushFinalBlock();
					// Close runs the overridden Dispose, which skips the already flushed final
					// block and leaves outStream open.
					cs.Close();
				}
			}
		}

		/// <summary>
		/// Zips only the top-level files of folder, since GetFiles does not recurse, and encrypts
		/// the zip while it is written into outputStream, which stays open afterwards.
		/// </summary>
		public static void EncryptZip(string folder, byte[] key, Stream outputStream)
		{
			var aes = new AesManaged();
			aes.KeySize = 256;
			aes.BlockSize = 128;
			aes.Mode = CipherMode.CBC;
			aes.Key = key;
			aes.IV = IV;

			using (var encryptor = aes.CreateEncryptor(key, IV))
			using (NotClosingCryptoStream cryptoStream = new NotClosingCryptoStream(outputStream, encryptor, CryptoStreamMode.Write))
			using (ZipOutputStream zipStream = new ZipOutputStream(cryptoStream))
			{
				// Forces Zip64 headers so entries and archives beyond the classic 4 GB zip limits
				// can be written.
				zipStream.UseZip64 = UseZip64.On;
				// This is a process-wide SharpZipLib setting, so entry names are stored as UTF-8
				// for every zip written or read after this call.
				ZipStrings.UseUnicode = true;

				string[] fileNames = Directory.GetFiles(folder);
				foreach (var file in fileNames)
				{
					string unpackOnlyFileName = Path.GetFileName(file); //файлы в архиве сразу кладем в корень, без иерарси из папок 
					
					var entry = new ZipEntry(unpackOnlyFileName);
					zipStream.PutNextEntry(entry);

					using (FileStream fs = File.OpenRead(file))
					{
						StreamUtils.Copy(fs, zipStream, new byte[4096]);
					}
					zipStream.CloseEntry();

				}
				// Set before the using block disposes zipStream, so finishing the zip does not
				// close cryptoStream; cryptoStream's own dispose then writes the final padded
				// block.
				zipStream.IsStreamOwner = false;    // False stops the Close also Closing the underlying stream.

			}
		}

		/// <summary>
		/// Reverse of EncryptFile: ciphertext is pushed through a write-mode decryptor into
		/// outFile, and FlushFinalBlock checks and strips the padding, so a wrong key or truncated
		/// input fails there with CryptographicException.
		/// </summary>
		public static void DecryptFile(string inFile, string outFile, byte[] key)
		{
			using (var aes = new AesManaged())
			{
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Mode = CipherMode.CBC;

				using (FileStream fsIn = new FileStream(inFile, FileMode.Open))
				using (var enc = aes.CreateDecryptor(key, IV))
				{
					using (FileStream fsOut = new FileStream(outFile, FileMode.Create))
					{
						int b = 0;
						int totalBytes = 0;
						var blockSizeBytes = aes.BlockSize / 8;
						var block = new byte[blockSizeBytes];

						using (CryptoStream cs = new CryptoStream(fsOut, enc, CryptoStreamMode.Write))
						{
							do
							{
								b = fsIn.Read(block, 0, blockSizeBytes);
								totalBytes += b;
								cs.Write(block, 0, b);
							}
							while (b > 0);

							cs.FlushFinalBlock();

							cs.Close();
						}
						fsOut.Close();
					}
					fsIn.Close();
				}
			}
		}

		/// <summary>
		/// In-memory reverse of EncryptBytes; the result is shorter than the input by the padding
		/// length, 1 to 16 bytes.
		/// </summary>
		public static byte[] DecryptBytes(byte[] bytes, byte[] key)
		{
			using (var aes = new AesManaged())
			{
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Mode = CipherMode.CBC;
				using (var decryptor = aes.CreateDecryptor(key, IV))
				using (var ms = new MemoryStream())
				using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
				{
					cs.Write(bytes, 0, bytes.Length);
					cs.FlushFinalBlock();
					cs.Close();

					return ms.ToArray();
				}
			}
		}

		/// <summary>
		/// Decrypts and unzips inputStream into outFolder and returns each written path in archive
		/// order. Entry names may include folders, which are created as needed; beforeWrite runs
		/// before any existing file is deleted, and afterWrite runs after the file is fully written
		/// and closed.
		/// </summary>
		public static List<string> DecryptZipStream(Stream inputStream, string outFolder, byte[] key, Action<string> beforeWrite = null, Action<string> afterWrite = null)
		{
			List<string> fileNames = new List<string>();
			using (var aes = new AesManaged())
			{
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Mode = CipherMode.CBC;

				using (var cryptoStream = new CryptoStreamWithoutDisposeFlushing(inputStream, aes.CreateDecryptor(key, IV), CryptoStreamMode.Read)) //иногда ругается на FlushFinalBlock (вроде как связано с длиной архива) поэтому нужно избежать этого 
				using (ZipInputStream zipStream = new ZipInputStream(cryptoStream))
				{
					ZipEntry entry = zipStream.GetNextEntry();
					// 16 bytes times 2048 gives a 32768-byte copy buffer per entry.
					int maxBlockSizeBytes = aes.BlockSize / 8 * 2048;
					while (entry != null)
					{
						var outFile = GetEntryPath(outFolder, entry.Name);
						var directory = Path.GetDirectoryName(outFile);
						if (directory.Length > 0) //если есть папка в виде имени файла, то сначала создаем ее 
							Directory.CreateDirectory(directory);

						#region до записи

						if (beforeWrite != null)
							beforeWrite(outFile);

						// File.OpenWrite does not truncate, so deleting first keeps a longer old
						// file from leaving trailing bytes after the new content.
						if (File.Exists(outFile))
							File.Delete(outFile);

						#endregion

						fileNames.Add(outFile);
						using (FileStream fs = File.OpenWrite(outFile))
						{
							int b = 0;
							var blockSizeBytes = aes.BlockSize / 8;
							var block = new byte[maxBlockSizeBytes];
							while (true)
							{
								b = zipStream.Read(block, 0, block.Length);

								if (b <= 0)
									break;

								fs.Write(block, 0, b);
							}
						}

						#region после записи

						if (afterWrite != null)
							afterWrite(outFile);

						#endregion
						entry = zipStream.GetNextEntry();
					}
					// Errors from closing are swallowed, so a failure while finishing the stream
					// after the last entry does not discard the files already extracted.
					try { zipStream.Close(); }
					catch { }

				}
			}
			return fileNames;
		}

		/// <summary>
		/// File-based variant with a plain CryptoStream, a 64 KB buffer and no callbacks; the input
		/// file stays open until every entry is extracted.
		/// </summary>
		public static List<string> DecryptZipFile(string inFile, string outFolder, byte[] key)
		{
			using (FileStream inputStream = new FileStream(inFile, FileMode.Open))
			{
				List<string> fileNames = new List<string>();
				using (var aes = new AesManaged())
				{
					aes.KeySize = 256;
					aes.BlockSize = 128;
					aes.Mode = CipherMode.CBC;

					using (var cryptoStream = new CryptoStream(inputStream, aes.CreateDecryptor(key, IV), CryptoStreamMode.Read))
					using (ZipInputStream zipStream = new ZipInputStream(cryptoStream))
					{
						ZipEntry entry = zipStream.GetNextEntry();
						int maxBlockSizeBytes = 65536;
						while (entry != null)
						{
							var outFile = GetEntryPath(outFolder, entry.Name);
							var directory = Path.GetDirectoryName(outFile);
							if (directory.Length > 0) //если есть папка в виде имени файла, то сначала создаем ее 
								Directory.CreateDirectory(directory);
							if (File.Exists(outFile))
								File.Delete(outFile);

							fileNames.Add(outFile);
							using (FileStream fs = File.OpenWrite(outFile))
							{
								int b = 0;
								var block = new byte[maxBlockSizeBytes];
								// The final zero-length Read leads to one zero-byte Write before
								// the loop ends.
								do
								{
									b = zipStream.Read(block, 0, block.Length);
									fs.Write(block, 0, b);
								}
								while (b > 0);
							};
							entry = zipStream.GetNextEntry();
						}
						try { zipStream.Close(); }
						catch { }

					}
				}
				return fileNames;
			}

		}

		/// <summary>
		/// Throws InvalidDataException when the resolved entry path leaves outFolder: with
		/// outFolder /data/out, entry ../x resolves to /data/x and is rejected, while sub/x gives
		/// /data/out/sub/x; a rooted entry name also fails the check. A null or empty outFolder
		/// means the current directory. The combined path is returned, not the normalized one.
		/// </summary>
		private static string GetEntryPath(string outFolder, string entryName)
		{
			var outFile = Path.Combine(outFolder, entryName);
			var basePath = Path.GetFullPath(string.IsNullOrEmpty(outFolder) ? "." : outFolder);
			// The trailing separator stops a sibling such as /data/outer from passing the prefix
			// test against /data/out.
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
				basePath += Path.DirectorySeparatorChar;
			var fullPath = Path.GetFullPath(outFile);
			if (!fullPath.StartsWith(basePath, StringComparison.Ordinal))
				throw new InvalidDataException("Zip entry is outside of the target folder: " + entryName);
			return outFile;
		}

		#endregion

	}
}
