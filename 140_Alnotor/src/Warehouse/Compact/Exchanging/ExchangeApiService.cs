/*
 * Calls the server's internal HTTP API for this device: it uploads documents as zip archives with
 * JSON metadata and asks which content files to download. A relative path is resolved against the
 * configured server URL, then InvokeInsisting prepares the request and sends a zipped folder or
 * file through WebRepost, raw JSON bytes, or an empty POST body. It returns either the response
 * stream or a deserialized JSON object. A 301 reply repeats the same call, and a WebException goes
 * through ProcessError, which logs the request with the Authorization header masked and may throw
 * a clearer exception.
 */
using Alnotor.Connectivity.CloudLite;
using Alnotor.Platform.Exchange.ViewModels;
using Alnotor.Security;
using Alnotor.Warehouse.Compact.CloudLite.Model;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Alnotor.Warehouse.Compact.Exchanging
{
	internal class ExchangeApiService
	{
		private readonly IServerUrlProvider serverUrlProvider;

		public ExchangeApiService(IServerUrlProvider serverUrlProvider)
		{
			this.serverUrlProvider = serverUrlProvider;
		}

		private string deviceId;

		/// <summary>
		/// Cached after the first non-empty value; an empty result is fetched again on the next
		/// read.
		/// </summary>
		public string DeviceId
		{
			get
			{
				if(string.IsNullOrEmpty(deviceId))
				{
					deviceId = CommonDevice.GetDeviceId();
				}

				return deviceId;
			}
		}

		/// <summary>
		/// Builds a URL such as FromDevice/{DeviceId}/doc1.zip for fileName "doc1". It passes no
		/// byte data, so InvokeInsisting zips folderOrFile through EncodeFolder and sends it as
		/// multipart with the metadata text. The returned stream is disposed at once, so the
		/// response body is discarded.
		/// </summary>
		public void PostDocument(string fileName, string folderOrFile, string metadata)
		{
			WebHeaderCollection headers;

			string url = "FromDevice/" + DeviceId + "/" + fileName + ".zip";

			using (InvokeInsisting<Stream>(url, "POST", false, null, 0,
				"multipart/form-data", "application/json", folderOrFile, metadata, 0, true, out headers))
			{ }
		}

		/// <summary>
		/// Adds ten fixed document keys and adds the two user keys only when a current user is set.
		/// Each key is added once, so Add never meets a duplicate.
		/// </summary>
		public Dictionary<string, MetadataItemValue> CreateMetadata(Alnotor.Warehouse.DocumentDescription doc)
		{
			Dictionary<string, MetadataItemValue> metadata = new Dictionary<string, MetadataItemValue>();

			metadata.Add("DocumentId", new MetadataItemValue(doc.Id));
			metadata.Add("DocumentName", new MetadataItemValue(doc.Name));
			metadata.Add("DocumentAppointment", new MetadataItemValue(doc.Appointment));
			metadata.Add("DocumentTypeName", new MetadataItemValue(doc.DocumentTypeName));
			metadata.Add("DocumentModified", new MetadataItemValue(doc.Modified));
			metadata.Add("DocumentFinished", new MetadataItemValue(doc.Finished));
			metadata.Add("DocumentLocationId", new MetadataItemValue(doc.LocationId));
			metadata.Add("DocumentBarcode", new MetadataItemValue(doc.Barcode));
			metadata.Add("DocumentDescription", new MetadataItemValue(doc.Description));
			metadata.Add("DocumentDeviceName", new MetadataItemValue(CommonDevice.GetDeviceName()));

			if (MainApp.CurrentUser != null)
			{
				metadata.Add("DocumentUserId", new MetadataItemValue(MainApp.CurrentUser.Id));
				metadata.Add("DocumentUserName", new MetadataItemValue(MainApp.CurrentUser.Name));
			}

			return metadata;
		}

		/// <summary>
		/// The view model is sent as JSON bytes with a JSON content type, so InvokeInsisting takes
		/// its raw-write branch. A null stream gives an empty list, but an empty response body
		/// gives null, because DeserializeFromString returns default for empty text.
		/// </summary>
		public IList<ContentFileInfo> GetFilesInfoToDownloadFromServer(ToDeviceUpdateListViewModel clientInformation, int timeout, out WebHeaderCollection headers)
		{
			headers = null;

			byte[] data = Serialize(clientInformation);
			string url = "ToDevice/" + DeviceId;

			using (var stream = InvokeInsisting<Stream>(url, "POST", false, data, timeout, "application/json", "application/json", string.Empty, string.Empty, 0, false, out headers))
			{
				if (stream == null)
				{
					return new List<ContentFileInfo>();
				}

				return GetObjectFromJsonStream<List<ContentFileInfo>>(stream);
			}
		}

		/// <summary>
		/// Buffers the whole response in memory and decodes it as UTF-8 before deserializing.
		/// </summary>
		private T GetObjectFromJsonStream<T>(Stream jsonStream)
		{
			using (var ms = new MemoryStream())
			{
				jsonStream.CopyTo(ms);

				byte[] data = ms.ToArray();

				string dataString = Encoding.UTF8.GetString(data, 0, data.Length);

				return DeserializeFromString<T>(dataString);
			}
		}

		protected Uri CombineUri(string relativeUri)
		{
			// Any string beginning with "http" is used as-is.
			if (relativeUri.StartsWith("http"))
			{
				return new Uri(relativeUri);
			}
			else
			{
				string serverAddress = serverUrlProvider.GetServerUrl();
				// For example, a server URL ending in /svc/DataStorage.asmx and the relative path
				// /ToDevice/42 give .../svc/api/internal/ToDevice/42. A leading 'z' on the result
				// is dropped.
				var baseUrl = serverAddress.Replace("DataStorage.asmx", "").TrimEnd('/') + "/api/internal/";

				if (!string.IsNullOrEmpty(baseUrl) && baseUrl[0] == 'z')
				{
					baseUrl = baseUrl.Substring(1);
				}

				return new Uri(baseUrl + relativeUri.TrimStart('/'));
			}
		}

		/// <summary>
		/// A timeout of 0 keeps the request's default. The ClientAuth object, when present, acts on
		/// the request before the content type, Accept header and method are set.
		/// </summary>
		private void PrepareRequest(HttpWebRequest webRequest, string method, string accept, bool isAdmin, int timeout, string contentType)
		{
			if (timeout != 0)
				webRequest.Timeout = timeout;

			var wrrh = MainApp.GetOne().ClientAuth;
			if (wrrh != null)
				wrrh.Request(webRequest);

			webRequest.ContentType = contentType;
			webRequest.Accept = accept;

			Log.Write("Invoke ContentType/Accept: " + contentType + "/" + accept);

			webRequest.Method = method;
		}

		/// <summary>
		/// Always logs the request URI and its headers. When the error response has a body, it
		/// appends the body and throws UnauthorizedAccessException for 401 and a wrapping Exception
		/// otherwise. When there is no body, it passes the response to ClientAuth and returns, so
		/// the caller rethrows the original WebException.
		/// </summary>
		private void ProcessError(HttpWebRequest webRequest, System.Net.WebException we)
		{
			Log.Write("Invoke WebException: ", we);

			StringBuilder sb = new StringBuilder();
			sb.Append("Request: ").Append(webRequest.RequestUri).AppendLine();
			foreach (string key in webRequest.Headers.AllKeys)
			{
				// Masks the Authorization value so credentials never reach the log or the
				// exception text.
				string value = string.Equals(key, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : webRequest.Headers.Get(key);
				sb.Append(key).Append(": ").Append(value).AppendLine();
			}

			HttpWebResponse errorResponse = we.Response as HttpWebResponse;

			if (errorResponse != null)
			{
				using (Stream stream = (Stream)errorResponse.GetResponseStream())
				{
					if (stream != Stream.Null)
					{
						using (var sr = new StreamReader(stream))
						{
							sb.Append(sr.ReadToEnd());

							string responseText = sb.ToString();

							Log.Write("Invoke parse WebException: " + responseText);

							if (errorResponse.StatusCode == HttpStatusCode.Unauthorized)
								throw new UnauthorizedAccessException(responseText);

							throw new Exception(responseText, we);
						}
					}
				}

				var wrrh = MainApp.GetOne().ClientAuth;
				if (wrrh != null)
					wrrh.Response(errorResponse);
			}

			Log.Write("Invoke parse WebException: " + sb.ToString(), we);
		}

		//Если file - zip файл, то просто возвращает его
		//Иначе проверяет, может быть это папка, тогда ее копирует в zip
		//Если это файл, то одиночный файл помещает в zip
		private Stream EncodeFolder(string fileOrFolderPath)
		{
			// A path ending in ".zip" is opened as it stands, without zipping. The caller owns
			// every stream returned here; InvokeInsisting disposes it in its finally block.
			if (fileOrFolderPath.EndsWith(".zip"))
				return File.Open(fileOrFolderPath, FileMode.Open);
			else if (File.Exists(fileOrFolderPath))
			{
				Log.Write("Invoke EncodeFile zip: " + fileOrFolderPath);

				Stream mem = new MemoryStream();

				using (ZipOutputStream zipStream = new ZipOutputStream(mem))
				{
					// Zip64 is on so entries and archives larger than the classic 4 GB zip limits
					// can be written.
					zipStream.UseZip64 = UseZip64.On;
					string name = fileOrFolderPath;
					var entry = new ZipEntry(Path.GetFileName(name));
					// Marks the entry name as UTF-8 so non-ASCII file names survive.
					entry.IsUnicodeText = true;
					zipStream.PutNextEntry(entry);

					using (FileStream fs = File.OpenRead(name))
					{
						byte[] buffer = new byte[4096];
						StreamUtils.Copy(fs, zipStream, buffer);
					}

					zipStream.CloseEntry();
					// Clearing IsStreamOwner lets disposing the zip stream finish the archive
					// without closing mem; mem is then rewound so reading starts at the first
					// byte.
					zipStream.IsStreamOwner = false;
				}

				mem.Seek(0, SeekOrigin.Begin);

				return mem;
			}
			else
			{
				Log.Write("Invoke EncodeFolder folder: " + fileOrFolderPath);

				Stream mem = new MemoryStream();

				using (ZipOutputStream zipStream = new ZipOutputStream(mem))
				{
					zipStream.UseZip64 = UseZip64.On;

					// Only files directly in the folder are added, each under its bare name;
					// subfolders are ignored. A missing folder makes Directory.GetFiles throw
					// DirectoryNotFoundException.
					foreach (string filename in Directory.GetFiles(fileOrFolderPath))
					{
						var entry = new ZipEntry(Path.GetFileName(filename));
						entry.IsUnicodeText = true;
						zipStream.PutNextEntry(entry);

						using (FileStream fs = File.OpenRead(filename))
						{
							byte[] buffer = new byte[4096];
							StreamUtils.Copy(fs, zipStream, buffer);
						}

						zipStream.CloseEntry();
					}

					zipStream.IsStreamOwner = false;
				}

				mem.Seek(0, SeekOrigin.Begin);

				return mem;
			}
		}

		/// <summary>
		/// A call sends a body when data or folder is given, and otherwise sends no body, using a
		/// zero length for POST. For T equal to Stream it returns the open response stream, which
		/// the caller must dispose; for other types it reads the body and deserializes it. headers
		/// receives the response headers, except on the GET stream path, where it stays null.
		/// </summary>
		private T InvokeInsisting<T>(string url, string method, bool isAdmin, byte[] data, int timeout, string contentType, string accept, string folder, string metadata, long uploadPartSize, bool raiseOnStartedEvent, out WebHeaderCollection headers)
		{
			headers = null;

			// Repeats the whole call with identical arguments; it is used when the server answers
			// 301.
			Func<KeyValuePair<T, WebHeaderCollection>> invokeInsistingAgain = () =>
			{
				WebHeaderCollection headerIns = null;
				var resultInsisting = InvokeInsisting<T>(url, method, isAdmin, data, timeout, contentType, accept, folder, metadata, uploadPartSize, raiseOnStartedEvent, out headerIns);
				var result = new KeyValuePair<T, WebHeaderCollection>(resultInsisting, headerIns);
				return result;
			};

			Uri fullUrl = CreateFullUriFromRelative(url);

			Log.Write("ExchangeApiService.Invoke: " + fullUrl.ToString());

			HttpWebRequest webRequest = WebRequest.Create(fullUrl) as HttpWebRequest;

			// The cast gives null for a URI whose scheme is not HTTP, and the method then returns
			// default(T) without sending anything.
			if (webRequest == null)
				return default(T);

			PrepareRequest(webRequest, method, accept, isAdmin, timeout, contentType);

			bool isSucceeded = true;

			try
			{
				// Paired with OnFinished in the finally block, so listeners always see a start and
				// an end.
				if (raiseOnStartedEvent)
					DataStorage.OnStarted(string.Format(LR.Get("Calling the {0} method"), fullUrl));

				if (data != null || !string.IsNullOrEmpty(folder))
				{
					Stream requestStream = null;

					try
					{
						HttpWebResponse response = null;

						// A folder upload, or any multipart upload, goes through WebRepost. Byte
						// data is wrapped in a MemoryStream, and metadata is passed as UTF-8 bytes
						// or null along with the part size.
						if (data == null || contentType == "multipart/form-data")
						{
							if (data == null)
								requestStream = EncodeFolder(folder);
							else
							{
								requestStream = new MemoryStream(data);
								requestStream.Position = 0;
							}

							webRequest.KeepAlive = true;

							var r = new WebRepost(webRequest, requestStream, metadata == null ? null : Encoding.UTF8.GetBytes(metadata), uploadPartSize);

							response = (HttpWebResponse)r.WebResponse;
						}
						else
						{
							// The JSON path writes the bytes straight into the request and closes
							// the request stream before asking for the response.
							var requestS = webRequest.GetRequestStream();

							requestS.Write(data, 0, data.Length);
							requestS.Flush();
							requestS.Close();

							response = (HttpWebResponse)webRequest.GetResponse();
						}

						if (response.StatusCode == HttpStatusCode.MovedPermanently)
						{
							var resultRedirect = invokeInsistingAgain();

							headers = resultRedirect.Value;

							return resultRedirect.Key;
						}

						// The request stream is disposed in the finally block below; the response
						// stream is separate and stays open for the caller.
						headers = response.Headers;
#pragma warning disable IL2091 // Target generic argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicMethods' in target method or type. The generic parameter of the source method or type does not have matching annotations.
						return (T)(object)response.GetResponseStream();
#pragma warning restore IL2091
					}
					finally
					{
						if (requestStream != null)
						{
							requestStream.Dispose();
							requestStream = null;
						}
					}
				}

				// Это отдельный случай. 
				// Содержимое запроса нужны только для POST
				// Если его пустой формировать, то получается ошибка

				if ("POST".Equals(method, StringComparison.OrdinalIgnoreCase))
				{
					webRequest.ContentLength = 0;
				}

				// Если возращаемый тип является потоком, то результат возвращается в поток,
				// при этом предоставляется возможность контролировать этот процесс
				if (typeof(T) == typeof(Stream))
				{
					Log.Write("ExchangeApiService.Invoke return stream");

					// В этом варианте мы работаем как клиент стрима,
					// при этом мы четко определяем момент закрытия соединения с сервером
					if ("GET".Equals(method, StringComparison.OrdinalIgnoreCase))
					{
						// For GET, no response is requested here; a WebRangeStream is built on the
						// prepared request.
						return (T)(object)new WebRangeStream(webRequest);
					}
					else
					{
						var response = (HttpWebResponse)webRequest.GetResponse();

						if (response.StatusCode == HttpStatusCode.MovedPermanently)
						{
							var resultRedirect = invokeInsistingAgain();

							headers = resultRedirect.Value;

							return resultRedirect.Key;
						}

						headers = response.Headers;
						return (T)(object)webRequest.GetResponse().GetResponseStream();
					}
				}

				// Тут мы выполняем запрос,
				// и если формат строка, то
				// преабразуем результат в строку
				{
					// Reads the whole body, logs it, and deserializes it; an empty or missing body
					// gives default(T).
					var response = (HttpWebResponse)webRequest.GetResponse();
					if (response.StatusCode == HttpStatusCode.MovedPermanently)
					{
						var resultRedirect = invokeInsistingAgain();

						headers = resultRedirect.Value;

						return resultRedirect.Key;
					}

					headers = response.Headers;
					using (Stream stream = response.GetResponseStream())
					{
						if (stream != null && stream != Stream.Null)
						{
							using (var sr = new StreamReader(stream))
							{
								string content = sr.ReadToEnd();
								Log.Write("ExchangeApiService.Invoke GetResponse: " + content);
								if (!string.IsNullOrEmpty(content))
								{
									return DeserializeFromString<T>(content);
								}
							}
						}
						return default(T);
					}
				}
			}
			catch (System.Net.WebException we)
			{
				// Set before ProcessError so the finally block reports failure. If ProcessError
				// returns without throwing, the original WebException is rethrown with its stack
				// trace.
				isSucceeded = false;

				ProcessError(webRequest, we);

				throw;
			}
			finally
			{
				if (raiseOnStartedEvent)
					DataStorage.OnFinished(string.Format(LR.Get("Calling the {0} method"), fullUrl), isSucceeded);
			}
		}

		/// <summary>
		/// Like InvokeInsisting but takes the body as a Stream and builds the multipart body
		/// itself. It always raises the start and finish events, and on success it hands the
		/// response to ClientAuth.
		/// </summary>
		private T Invoke<T>(string url, string method, bool isAdmin, Stream data, int timeout, string contentType, string accept, string pubKey, string metadata)
		{
			Uri fullUrl = CreateFullUriFromRelative(url);

			Log.Write("ExchangeApiService Invoke: " + fullUrl.ToString());

			HttpWebRequest webRequest = WebRequest.Create(fullUrl) as HttpWebRequest;

			if (webRequest == null)
				return default(T);

			PrepareRequest(webRequest, method, accept, isAdmin, timeout, contentType);

			bool isSucceeded = true;

			try
			{
				DataStorage.OnStarted(string.Format(LR.Get("Calling the {0} method"), fullUrl));

				if (data != null)
				{
					if (contentType == "multipart/form-data")
					{
						// Содержимое multipart запроса уже описывалось в протоколе передачи данных RFC2388 
						// http://www.faqs.org/rfcs/rfc2388.html
						string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
						// The boundary is the current tick count in hex, and the Content-Type
						// header must carry it so the server can split the parts.
						webRequest.KeepAlive = true;
						webRequest.ContentType = "multipart/form-data; boundary=" + boundary;

						using (Stream send = webRequest.GetRequestStream())
						{
							// The file part is named after the last URL segment, so
							// FromDevice/42/doc1.zip sends filename "doc1.zip".
							string[] parts = url.Split('/');
							string name = parts[parts.Length - 1];

							byte[] separator = Encoding.UTF8.GetBytes("--" + boundary + "\r\n");
							send.Write(separator, 0, separator.Length);

							separator = Encoding.UTF8.GetBytes(string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\";\r\nContent-Type: {2}\r\n\r\n", "file", name, "application/octet-stream"));
							send.Write(separator, 0, separator.Length);

							data.CopyTo(send);

							// A metadata part is written only when metadata is not null; the
							// closing boundary ends with "--" in both cases.
							if (metadata != null)
							{
								separator = Encoding.UTF8.GetBytes("\r\n--" + boundary + "\r\n");
								send.Write(separator, 0, separator.Length);

								separator = Encoding.UTF8.GetBytes(string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\";\r\nContent-Type: {2}\r\n\r\n", "metadata", "metadata", "application/octet-stream"));
								send.Write(separator, 0, separator.Length);

								separator = Encoding.UTF8.GetBytes(metadata);
								send.Write(separator, 0, separator.Length);
							}

							separator = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
							send.Write(separator, 0, separator.Length);
						}
					}
					else
					{
						using (Stream sendStream = webRequest.GetRequestStream())
						{
							data.CopyTo(sendStream);
						}
					}
				}
				else
				{
					// Это отдельный случай. 
					// Содержимое запроса нужны только для POST
					// Если его пустой формировать, то получается ошибка

					if ("POST".Equals(method, StringComparison.OrdinalIgnoreCase))
					{
						webRequest.ContentLength = 0;
					}
				}

				// Если возращаемый тип является потоком, то результат возвращается в поток,
				// при этом предоставляется возможность контролировать этот процесс
				if (typeof(T) == typeof(Stream))
				{
					Log.Write("ExchangeApiService Invoke return stream");

					var response = (HttpWebResponse)webRequest.GetResponse();
					if (response.StatusCode == HttpStatusCode.MovedPermanently)
					{
						return Invoke<T>(url, method, isAdmin, data, timeout, contentType, accept, pubKey, metadata);
					}

					// ClientAuth sees the successful response before its stream is handed back.
					var wrrh1 = MainApp.GetOne().ClientAuth;
					if (wrrh1 != null)
						wrrh1.Response(response);

#pragma warning disable IL2091 // Target generic argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicMethods' in target method or type. The generic parameter of the source method or type does not have matching annotations.
					return (T)(object)response.GetResponseStream();
#pragma warning restore IL2091
				}

				// Тут мы выполняем запрос,
				// и если формат строка, то
				// преабразуем результат в строку
				{
					var response = (HttpWebResponse)webRequest.GetResponse();
					if (response.StatusCode == HttpStatusCode.MovedPermanently)
					{
						return Invoke<T>(url, method, isAdmin, data, timeout, contentType, accept, pubKey, metadata);
					}

					using (Stream stream = response.GetResponseStream())
					{
						if (stream != null && stream != Stream.Null)
						{
							using (var sr = new StreamReader(stream))
							{
								string content = sr.ReadToEnd();
								Log.Write("ExchangeApiService Invoke GetResponse: " + content);
								if (!string.IsNullOrEmpty(content))
								{
									return DeserializeFromString<T>(content);
								}
							}
						}

						var wrrh = MainApp.GetOne().ClientAuth;
						if (wrrh != null)
							wrrh.Response(response);

						return default(T);
					}
				}
			}
			catch (System.Net.WebException we)
			{
				isSucceeded = false;

				ProcessError(webRequest, we);

				throw;
			}
			finally
			{
				DataStorage.OnFinished(string.Format(LR.Get("ExchangeApiService Calling the {0} method"), url), isSucceeded);
			}
		}
		/// <summary>
		/// Empty text gives default(T). When T is string, the text is returned unparsed; every
		/// other type goes through Json.NET.
		/// </summary>
		private T DeserializeFromString<T>(string data)
		{
			Log.Write("ExchangeApiService Deserialize:" + data);

			if (string.IsNullOrEmpty(data))
			{
				return default(T);
			}

#pragma warning disable IL2091 // Target generic argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicMethods' in target method or type. The generic parameter of the source method or type does not have matching annotations.
			if (typeof(T) == typeof(string))
#pragma warning restore IL2091
			{
				return (T)(object)data;
			}

			return JsonConvert.DeserializeObject<T>(data);
		}

		/// <summary>
		/// The data is converted to JSON with the settings below and returned as UTF-8 bytes.
		/// </summary>
		private byte[] Serialize<T>(T data)
		{
			string text = SerializeToString<T>(data);

			Log.Write("ExchangeApiService Serialize:" + text);

			return Encoding.UTF8.GetBytes(text);
		}

		private string SerializeToString<T>(T data)
		{
			// Enums are written as names, dates in ISO 8601 form, and null properties are omitted;
			// the output is not indented.
			var jsonSettings = new JsonSerializerSettings
			{
				Converters = new List<JsonConverter>
				{
					new StringEnumConverter(),
					new Newtonsoft.Json.Converters.IsoDateTimeConverter()
				},
				NullValueHandling = NullValueHandling.Ignore
			};

			string result = JsonConvert.SerializeObject(data, Formatting.None, jsonSettings);

			Log.Write("ExchangeApiService SerializeToString:" + result);

			return result;
		}

		protected Uri CreateFullUriFromRelative(string relativeUri)
		{
			if (!string.IsNullOrEmpty(relativeUri))
			{
				if (relativeUri.StartsWith("zhttp://") || relativeUri.StartsWith("zhttps://"))
					return new Uri(relativeUri.Substring(1));

				if (relativeUri.StartsWith("http://") || relativeUri.StartsWith("https://"))
					return new Uri(relativeUri);
			}

			string serverAddress = serverUrlProvider.GetServerUrl();

			// Any other value is appended to the server base as in CombineUri. A null relativeUri
			// reaches TrimStart and throws NullReferenceException.
			var baseUrl = serverAddress.Replace("DataStorage.asmx", "").TrimEnd('/') + "/api/internal/";

			baseUrl = TruncateZPrefixUrl(baseUrl);

			return new Uri(baseUrl + relativeUri.TrimStart('/'));
		}

		private string TruncateZPrefixUrl(string url)
		{
			if (string.IsNullOrEmpty(url))
				return url;

			if (url.StartsWith("zhttp://") || url.StartsWith("zhttps://"))
				return url.Substring(1);

			return url;
		}
	}
}
