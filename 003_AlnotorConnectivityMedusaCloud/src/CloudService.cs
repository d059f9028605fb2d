/*
 * Wraps a REST cloud service for server and device registration, public-key exchange, barcode
 * register data and encrypted file transfer to and from devices. Every public call builds a path
 * relative to Url and goes through Invoke, which adds the Token header, writes any body (JSON, raw
 * stream or an encrypted multipart upload) and turns the response into a Stream, a raw string or a
 * JSON-deserialized object. The key-exchange and file-transfer methods pair another side's public
 * key text with this instance's PrivateKey through SecurityHelper, so Url, Token, ServerToken and
 * PrivateKey must be set before those calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Alnotor.Connectivity.MedusaCloud.Cloud.Model;
using Alnotor.Connectivity.MedusaCloud.Security;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;

namespace Alnotor.Connectivity.MedusaCloud
{
    public class CloudService
    {
        /// <summary>
        /// Base address that CombineUri joins to each relative path.
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Sent as the Token header only when non-empty; for admin calls it is followed by "@" and
        /// ServerToken.
        /// </summary>
        public string Token { get; set; }
        public string ServerToken { get; set; }
        /// <summary>
        /// Key text combined with the peer's public key in every SecurityHelper agreement;
        /// GetPublicKey skips decryption and returns null when it is empty.
        /// </summary>
        public string PrivateKey { get; set; }

        /// <summary>
        /// Reports reachability only: any response that does not throw counts as success, and every
        /// exception, including an HTTP error turned into CloudException, yields false.
        /// </summary>
        public bool Ping()
        {
            try
            {
                Invoke<string>("ping", "POST", contentType: "application/json;charset=UTF-8", accept: "application/json");
                return true;
            }
            catch (Exception e)
            {
                Log.Write("CloudService.Ping faild: ", e, Log.LogType.Debug);
                return false;
            }
        }

        /// <summary>
        /// With T as string, Invoke hands back the response body text unchanged, or null for an
        /// empty body.
        /// </summary>
        public string GetRegisterData(string dataId)
        {
            return Invoke<string>("BarcodeRegisterData/" + dataId, "GET", contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        /// <summary>
        /// Wraps regData in a BarcodeData object so the PUT body is its JSON form, with null
        /// members left out by SerializeToString.
        /// </summary>
        public void SetRegisterData(string dataId, string regData)
        {
            var barcodeData = new BarcodeData
            {
                Data = regData
            };

            using (var ms = new MemoryStream(Serialize(barcodeData)))
            {
                Invoke<bool>("BarcodeRegisterData/" + dataId, "PUT", true, ms, contentType: "application/json;charset=UTF-8", accept: "application/json" );
            }
        }

        public void ClearRegisterData(string dataId)
        {
            Invoke<bool>("BarcodeRegisterData/" + dataId, "DELETE", true, contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        /// <summary>
        /// isAdmin is false, so the Token header carries Token alone even when ServerToken is set.
        /// </summary>
        public ServerInfo RegisterServer(ServerRegInfo info)
        {
            using (var ms = new MemoryStream(Serialize(info)))
            {
                return Invoke<ServerInfo>("Register/server", "POST", false, ms, contentType: "application/json;charset=UTF-8", accept: "application/json");
            }
        }

        /// <summary>
        /// Every entry the server returns is flagged IsNew before the list is handed back.
        /// </summary>
        public List<DeviceInfo> GetNewDeviceList()
        {
            var list = Invoke<List<DeviceInfo>>("Register/clients", "GET", false, contentType: "application/json;charset=UTF-8", accept: "application/json");
            foreach (var i in list) i.IsNew = true;
            return list;
        }

        public void UnRegisterClient(string deviceId)
        {
            Invoke<string>("Register/clients/" + deviceId, "DELETE", true, contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        public void RegisterNewClient(DeviceInfo info)
        {
            using (var ms = new MemoryStream(Serialize(info)))
            {
                Invoke<string>("Register/clients/", "POST", false, ms, contentType: "application/json;charset=UTF-8", accept: "application/json");
            }
        }

        /// <summary>
        /// Confirms a pending client with an empty admin POST; Invoke sets ContentLength to 0
        /// because there is no body.
        /// </summary>
        public void RegisterClient(string deviceId)
        {
            Invoke<string>("Register/clients/" + deviceId + "/confirm", "POST", true, contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        public DeviceInfo GetClientInfo(string deviceId)
        {
            return Invoke<DeviceInfo>("Register/clients/" + deviceId, "GET", contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        public void DeletePublicKey(string deviceId)
        {
            Invoke<string>("PublicKey/" + deviceId, "DELETE", contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        /// <summary>
        /// Builds a two-entry zip in memory and posts it as a multipart upload, which GetPublicKey
        /// on the receiving side unpacks by the same entry names.
        /// </summary>
        public void SendPublicKey(string deviceId, KeyInfo key, string serverPub)
        {
            using (var pkg = new MemoryStream())
            {
                using (var output = new ZipOutputStream(pkg))
                {
                    Log.Write("CloudService.SendPublicKey pack pub to pem: " + serverPub, Log.LogType.Debug);
                    // Zip64 is switched on for this package, whatever the size of the two entries.
                    output.UseZip64 = UseZip64.On;
                    var entry1 = new ZipEntry("public.pem");
                    output.PutNextEntry(entry1);

                    var data = Encoding.UTF8.GetBytes(key.PublicKey);
                    output.Write(data, 0, data.Length);
                    output.CloseEntry();

                    Log.Write("CloudService.SendPublicKey Encrypt random_data", Log.LogType.Debug);
                    var entry2 = new ZipEntry("random_data.enc");
                    output.PutNextEntry(entry2);

                    // Pairs the server's public key text with this side's PrivateKey; the result
                    // protects only the session key entry, while the public key goes in as plain
                    // UTF-8.
                    var eccAgreement = SecurityHelper.ECCAgreementFromText(serverPub, PrivateKey);

                    data = SecurityHelper.EncryptBytes(Encoding.UTF8.GetBytes(key.SessionKey), eccAgreement);
                    output.Write(data, 0, data.Length);
                    output.CloseEntry();
                    // Keeps disposal of the zip writer from closing pkg, which is still needed
                    // below; disposing the writer at the end of this block finishes the archive.
                    output.IsStreamOwner = false;
                }
                // Rewinds the finished archive so Invoke copies it from the first byte rather than
                // from the end.
                pkg.Position = 0;

                // Invoke takes the multipart filename from the last path segment, so the uploaded
                // part is named after deviceId.
                var res = Invoke<string>("PublicKey/" + deviceId, "POST", false, pkg, contentType: "multipart/form-data", accept: "application/json");
            }
        }

        /// <summary>
        /// Downloads the zip produced by SendPublicKey, collects the public key text and the
        /// encrypted session key, and decrypts the session key with the sender's public key and
        /// this PrivateKey.
        /// </summary>
        public KeyInfo GetPublicKey(string deviceId)
        {
            using (var s = Invoke<Stream>("PublicKey/" + deviceId, "GET", contentType: "application/json", accept: "application/octet-stream"))
            {
                Log.Write("CloudService.GetPublicKey Decrypt PublicKey: ", Log.LogType.Debug);
                var keyInfo = new KeyInfo();
                using (var unZip = new ZipInputStream(s))
                {
                    ZipEntry entry;
                    while ((entry = unZip.GetNextEntry()) != null)
                    {
                        var name = entry.Name;
                        using (var memStr = new MemoryStream())
                        {
                            // Copies the current entry fully into memory so it can be decoded;
                            // entries with other names are read and then ignored.
                            StreamUtils.Copy(unZip, memStr, new byte[4096]);
                            var data = memStr.ToArray();
                            switch (name)
                            {
                                case "public.pem":
                                    keyInfo.PublicKey = Encoding.UTF8.GetString(data);
                                    Log.Write("CloudService.GetPublicKey PublicKey: " + keyInfo.PublicKey, Log.LogType.Debug);
                                    break;
                                case "random_data.enc":
                                    keyInfo.Enc = data;
                                    break;
                            }
                        }
                    }
                }

                // A session key is returned only when PrivateKey is set and both entries arrived
                // non-empty; in every other case the method falls through to null.
                if (!String.IsNullOrEmpty(PrivateKey) && !String.IsNullOrEmpty(keyInfo.PublicKey) &&
                    keyInfo.Enc != null && keyInfo.Enc.Length > 0)
                {
                    var eccAg = SecurityHelper.ECCAgreementFromText(keyInfo.PublicKey, PrivateKey);
                    var dataStr = SecurityHelper.DecryptBytes(keyInfo.Enc, eccAg);
                    keyInfo.SessionKey = Encoding.UTF8.GetString(dataStr);
                    Log.Write("CloudService.GetPublicKey Decrypt random_data", Log.LogType.Debug);
                    return keyInfo;
                }
            }
            return null;
        }

        public List<DeviceInfo> GetFromDeviceList()
        {
            return Invoke<List<DeviceInfo>>("FromDevice", "GET", false, contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        public List<ContentFileInfo> GetFromDeviceContentList(string deviceId)
        {
            return Invoke<List<ContentFileInfo>>("FromDevice/" + deviceId, "GET", false, contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        /// <summary>
        /// Without publicKey the download is stored as is under folder and the file path is
        /// returned; with publicKey it is decrypted into folder and the folder is returned, or null
        /// when decryption throws.
        /// </summary>
        public string GetFromDeviceContentFile(string deviceId, string fileName, string publicKey, string folder)
        {
            using (var stream = Invoke<Stream>(Path.Combine("FromDevice/" + deviceId, fileName), "GET", false, contentType: "application/json;charset=UTF-8", accept: "application/json"))
            {
                if (string.IsNullOrEmpty(publicKey))
                {
                    var targetPathFile = Path.Combine(folder, fileName);
                    // Rejects names that resolve outside folder before any file is created, so a
                    // name like "../x" throws IOException instead of writing elsewhere.
                    EnsureInsideFolder(folder, targetPathFile);
                    Log.Write("CloudService.GetToDeviceContentFile save file to : " + targetPathFile, Log.LogType.Debug);
                    using (var s = File.Create(targetPathFile))
                    {
                        var buffer = new byte[8192];
                        int bytesRead;
                        // Copies in 8192-byte chunks until Read returns 0, so the response never
                        // has to fit in memory.
                        while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            s.Write(buffer, 0, bytesRead);
                        }
                    }
                    return targetPathFile;
                }

                try
                {
                    var eccAgreement = SecurityHelper.ECCAgreementFromText(publicKey, PrivateKey);
                    // Any failure here, from the agreement or the decryption, is caught below and
                    // logged, and the method then returns null.
                    SecurityHelper.DecryptZipStream(stream, folder, eccAgreement);
                    return folder;

                }
                catch (Exception e)
                {
                    // попался старый файл?
                    Log.Write(
                        "CloudService Не удалось расшифровать файл с сервера, возможно файлы остались от старого подключения: " +
                        folder, e, Log.LogType.Error);
                }
            }
            return null;
        }

        /// <summary>
        /// Throws IOException when targetPath, once made absolute, does not start with folder plus
        /// a trailing separator. Example: folder "/data/out" and target "/data/out/../x" resolve to
        /// "/data/x", which fails; the added separator also keeps "/data/outside/f" from passing as
        /// a match for "/data/out". An empty folder means the current directory, and the comparison
        /// is ordinal, so case counts.
        /// </summary>
        private static void EnsureInsideFolder(string folder, string targetPath)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            var fullTarget = Path.GetFullPath(string.IsNullOrEmpty(folder) ? Path.Combine(basePath, targetPath) : targetPath);
            var prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!fullTarget.StartsWith(prefix, StringComparison.Ordinal))
                throw new IOException("File name points outside of the target folder: " + targetPath);
        }

        public void DeleteFromDeviceContentFile(string deviceId, string fileName)
        {
            Invoke<string>("FromDevice/" + deviceId + "/" + fileName, "DELETE", contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        public void PostFromDeviceContentFile(string deviceId, string folder, string publicKey)
        {
            // Only the first file Directory.GetFiles returns supplies the upload name: its name
            // without extension plus ".zip.enc".
            var fileName = Path.GetFileNameWithoutExtension(Directory.GetFiles(folder).FirstOrDefault());
            // Passing folder makes Invoke encrypt the folder's content straight into the request;
            // the response stream is disposed at once because nothing is read from it.
            using (Invoke<Stream>("FromDevice/" + deviceId + "/" + fileName + ".zip.enc", "POST", false, contentType: "multipart/form-data", accept: "application/json", folder:folder, pubKey: publicKey)){}
        }

        public void PostToDeviceContentFile(string deviceId, string folder, string publicKey, string filename)
        {
            // filename is used as given with ".zip.enc" appended; the folder, or a path ending in
            // ".zip", is encrypted into the upload by Invoke.
            using (Invoke<Stream>("ToDevice/" + deviceId + "/" + filename + ".zip.enc", "POST", false, contentType: "multipart/form-data", accept: "application/json" , folder: folder, pubKey: publicKey)){}
        }

        public void DeleteToDeviceContentFile(string deviceId, string fileName)
        {
            Invoke<string>("ToDevice/" + deviceId + "/" + fileName, "DELETE", false, contentType: "application/json;charset=UTF-8", accept: "application/json");
        }

        /// <summary>
        /// Decrypts the downloaded package into folder, passing beforeWrite and afterWrite through
        /// to SecurityHelper.DecryptZipStream, and returns the list that call gives back. Any
        /// failure is logged and produces an empty list, not null.
        /// </summary>
        public List<string> GetToDeviceContentFile(string deviceId, string fileName, string publicKey, string folder, Action<string> beforeWrite = null, Action<string> afterWrite = null)
        {
            using (var stream = Invoke<Stream>(Path.Combine("ToDevice/" + deviceId, fileName), "GET", false, contentType: "application/json;charset=UTF-8", accept: "application/json"))
            {
                try
                {
                    Log.Write("CloudService.GetToDeviceContentFile decrypt to folder: " + folder, Log.LogType.Debug);
                    var eccAgreement = SecurityHelper.ECCAgreementFromText(publicKey, PrivateKey);
                    return SecurityHelper.DecryptZipStream(stream, folder, eccAgreement, beforeWrite, afterWrite);

                }
                catch (Exception e)
                {
                    // попался старый файл?
                    Log.Write(
                        "CloudService Не удалось расшифровать файл с сервера, возможно файлы остались от старого подключения" +
                        folder, e, Log.LogType.Error);
                    return new List<string>();

                }
            }
        }

        public List<ContentFileInfo> GetToDeviceContentList(string deviceId)
        {
            return Invoke<List<ContentFileInfo>>("ToDevice/" + deviceId, "GET", false, contentType: "application/json;charset=UTF-8", accept: "application/json");
        }


        /// <summary>
        /// Shared HTTP path for every call. When T is Stream the caller receives the open response
        /// stream and must dispose it; otherwise the body is read as text, and an empty body or a
        /// missing stream yields default(T). timeout 0 leaves the request's own default in place.
        /// </summary>
        public T Invoke<T>(string url, string method, bool isAdmin = true, Stream data = null, int timeout = 0,
            string contentType = "application/json;charset=UTF-8", string accept = "application/json", string folder = null, string pubKey = null)
        {
            var fullUrl = CombineUri(url);
            var req = WebRequest.Create(fullUrl) as HttpWebRequest;
            // WebRequest.Create yields a non-HTTP request for other URI schemes; the cast then
            // gives null and the call returns default(T) without sending anything.
            if (req == null) return default(T);
            if (timeout != 0) req.Timeout = timeout;

            Log.Write("CloudService.Invoke: " + fullUrl, Log.LogType.Debug);

            if (!string.IsNullOrEmpty(Token))
            {
                // Admin calls append "@" and ServerToken when it is set: Token "abc" with
                // ServerToken "srv" sends "abc@srv", while isAdmin false or an empty ServerToken
                // sends "abc".
                var token = Token + ((!isAdmin || string.IsNullOrEmpty(ServerToken)) ? "" : "@" + ServerToken);
                Log.Write("CloudService.Invoke Token header set", Log.LogType.Debug);
                req.Headers.Add("Token", token);
            }
            req.ContentType = contentType;
            req.Accept = accept;
            Log.Write("CloudService.Invoke ContentType/Accept: " + contentType + "/" + accept, Log.LogType.Debug);

            req.Method = method;
            try
            {
                // A body is written when a stream is supplied or a folder is given for encryption;
                // a folder is only encrypted on the multipart path.
                if (data != null || !string.IsNullOrEmpty(folder))
                {
                    if (contentType == "multipart/form-data")
                    {
                        // The boundary comes from the current clock ticks in hex, so each upload
                        // gets its own marker.
                        var boundary = "----------" + DateTime.Now.Ticks.ToString("x");
                        req.KeepAlive = true;
                        req.ContentType = "multipart/form-data; boundary=" + boundary;

                        using (var post = req.GetRequestStream())
                        {
                            // The form filename is the last segment of the relative path, e.g.
                            // "ToDevice/d1/pkg.zip.enc" gives "pkg.zip.enc".
                            var fileName = url.Split('/').Last();

                            var bytes = Encoding.UTF8.GetBytes("--" + boundary + "\r\n");
                            post.Write(bytes, 0, bytes.Length);

                            bytes = Encoding.UTF8.GetBytes(String.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\";\r\nContent-Type: {2}\r\n\r\n", "file", fileName, "application/octet-stream"));
                            post.Write(bytes, 0, bytes.Length);


                            if (!string.IsNullOrEmpty(folder))
                            {
                                var eccAgreement = SecurityHelper.ECCAgreementFromText(pubKey, PrivateKey);
                                // A path ending in ".zip" is treated as a single file and
                                // encrypted with EncryptFile; any other folder value goes to
                                // EncryptZip, which writes into the request stream.
                                if (folder.EndsWith(".zip"))
                                {
                                    Log.Write("CloudService.Invoke EncryptFile zip: " + folder, Log.LogType.Debug);
                                    SecurityHelper.EncryptFile(folder, post, eccAgreement);
                                }
                                else
                                {
                                    Log.Write("CloudService.Invoke EncryptZip folder: " + folder, Log.LogType.Debug);
                                    SecurityHelper.EncryptZip(folder, eccAgreement, post);
                                }
                            }
                            else
                            {
                                data.CopyTo(post);
                            }

                            // Closes the one form part and ends the multipart body; the request is
                            // sent when the post stream is disposed.
                            bytes = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                            post.Write(bytes, 0, bytes.Length);
                        }
                    }
                    else
                    {
                        using (var post = req.GetRequestStream())
                        {
                            data.CopyTo(post);
                        }
                    }
                }
                else
                {
                    // A POST with no body gets ContentLength 0 explicitly.
                    if ("POST".Equals(method, StringComparison.OrdinalIgnoreCase)) req.ContentLength = 0;
                }

                if (typeof(T) == typeof(Stream))
                {
                    Log.Write("CloudService.Invoke return stream", Log.LogType.Debug);
                    // Returned without a using block, so the response stays open until the caller
                    // disposes the stream.
                    return (T) (object) req.GetResponse().GetResponseStream();
                }

                using (var stream = req.GetResponse().GetResponseStream())
                {
                    if ((stream != null) && (stream != Stream.Null))
                    {
                        using (var read = new StreamReader(stream))
                        {
                            var data2 = read.ReadToEnd();
                            Log.Write("CloudService.Invoke GetResponse: " + data2, Log.LogType.Debug);
                            if (!string.IsNullOrEmpty(data2)) return DeserializeFromString<T>(data2);
                        }
                    }
                }
            }
            catch (WebException e)
            {
                // Error responses are turned into CloudException carrying the server's body text
                // with the WebException as inner exception; without a response or body the
                // original WebException is thrown again.
                Log.Write("CloudService.Invoke WebException: ", e, Log.LogType.Debug);
                try
                {
                    var webResponse = e.Response as HttpWebResponse; //проверьте, не null ли он
                    if (webResponse != null)
                    {
                        using (var stream = webResponse.GetResponseStream())
                        {
                            if (stream != Stream.Null)
                            {
                                using (var read = new StreamReader(stream))
                                {
                                    var data2 = read.ReadToEnd();
                                    Log.Write("CloudService.Invoke parse WebException: " + data2, Log.LogType.Debug);
                                    throw new CloudException(data2, e);
                                }
                            }
                        }
                    }
                }
                catch (CloudException ex)
                {
                    // Lets the CloudException built above leave the method; the WebException below
                    // is reached only when no response body was available.
                    throw ex;
                }
                throw e;
            }
            return default(T);
        }


        /// <summary>
        /// Trims trailing slashes from Url and leading slashes from the relative part so exactly
        /// one slash joins them: "…/api/" and "/ping" give "…/api/ping".
        /// </summary>
        protected Uri CombineUri(string relativeUri)
        {
            return new Uri(Url.TrimEnd('/') + "/" + relativeUri.TrimStart('/'));
        }

        // serializer

        public T DeserializeFromString<T>(string data)
        {
            // Returns default(T) for empty text; when T is string the text is returned as is, so
            // plain-text bodies never reach the JSON parser.
            Log.Write("Meduza Deserialize:" + data, Log.LogType.Debug);
            if (string.IsNullOrEmpty(data)) return default(T);
            var type = typeof(T);
            if (type == typeof(string)) return (T) (object) data;
            var des = JsonConvert.DeserializeObject<T>(data);
            return des;
        }
        
        /// <summary>
        /// UTF-8 bytes of the JSON produced by SerializeToString, used as request bodies by the
        /// registration and register-data calls.
        /// </summary>
        public byte[] Serialize<T>(T data)
        {
            var str = SerializeToString(data);
            Log.Write("Meduza serialize:" + str, Log.LogType.Debug);
            return Encoding.UTF8.GetBytes(str);
        }

        public string SerializeToString<T>(T data)
        {
            // Writes enums by name rather than number and leaves out null members, so unset
            // optional fields never appear in the JSON.
            var ser = JsonConvert.SerializeObject(data, Formatting.None,
                new JsonSerializerSettings
                {
                    Converters = new List<JsonConverter> {new Newtonsoft.Json.Converters.StringEnumConverter()},
                    NullValueHandling = NullValueHandling.Ignore
                });
            Log.Write("Meduza SerializeToString:" + ser, Log.LogType.Debug);

            return ser;
        }
    }
}
