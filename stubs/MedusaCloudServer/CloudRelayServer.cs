// Stand-in for the cloud relay service that Alnotor.Connectivity.MedusaCloud.CloudService (003) talks to.
// The real service is outside and cannot be had here; this one serves the same paths on loopback and keeps
// its state in memory: registered servers and their devices, uploaded public-key packages, and files
// relayed from devices to the server (FromDevice) and from the server to devices (ToDevice).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MedusaCloudServer
{
	public class CloudRelayServer : IDisposable
	{
		class Device
		{
			public string DeviceId;
			public string Status = "Registering";
		}

		class Account
		{
			public string ServerDeviceId;
			public string ClientToken;
			public string ServerToken;
			public readonly Dictionary<string, Device> Devices = new Dictionary<string, Device>();
			public readonly Dictionary<string, byte[]> PublicKeys = new Dictionary<string, byte[]>();
			// deviceId -> file name -> (content, upload time)
			public readonly Dictionary<string, Dictionary<string, Tuple<byte[], DateTime>>> FromDevice =
				new Dictionary<string, Dictionary<string, Tuple<byte[], DateTime>>>();
			public readonly Dictionary<string, Dictionary<string, Tuple<byte[], DateTime>>> ToDevice =
				new Dictionary<string, Dictionary<string, Tuple<byte[], DateTime>>>();
			public readonly Dictionary<string, string> RegisterData = new Dictionary<string, string>();
		}

		class HttpError : Exception
		{
			public readonly int Status;
			public HttpError(int status, string message) : base(message) { Status = status; }
		}

		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		readonly object sync = new object();
		Thread thread;

		public string Prefix { get; }

		/// <param name="prefix">for example http://127.0.0.1:8765/</param>
		public CloudRelayServer(string prefix)
		{
			Prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
			listener.Prefixes.Add(Prefix);
		}

		public void Start()
		{
			listener.Start();
			thread = new Thread(Loop) { IsBackground = true, Name = "CloudRelayServer" };
			thread.Start();
		}

		public void Dispose()
		{
			try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			var resp = ctx.Response;
			try
			{
				byte[] body;
				string type;
				lock (sync)
					body = Dispatch(ctx.Request, out type);
				resp.StatusCode = 200;
				resp.ContentType = type;
				resp.ContentLength64 = body.Length;
				resp.OutputStream.Write(body, 0, body.Length);
			}
			catch (Exception e)
			{
				var status = e is HttpError h ? h.Status : 500;
				var text = Encoding.UTF8.GetBytes(e.Message);
				resp.StatusCode = status;
				resp.ContentType = "text/plain; charset=utf-8";
				resp.ContentLength64 = text.Length;
				resp.OutputStream.Write(text, 0, text.Length);
			}
			finally
			{
				try { resp.Close(); } catch (Exception) { }
			}
		}

		static byte[] Json(object o, out string type)
		{
			type = "application/json; charset=utf-8";
			return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o));
		}

		static byte[] Text(string s, out string type)
		{
			type = "text/plain; charset=utf-8";
			return Encoding.UTF8.GetBytes(s);
		}

		static byte[] ReadAll(Stream s)
		{
			using (var ms = new MemoryStream())
			{
				s.CopyTo(ms);
				return ms.ToArray();
			}
		}

		/// <summary>The one file part of a multipart/form-data body.</summary>
		static byte[] FilePart(HttpListenerRequest req)
		{
			var body = ReadAll(req.InputStream);
			var ct = req.ContentType ?? "";
			var i = ct.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (i < 0)
				return body;
			var boundary = Encoding.ASCII.GetBytes("\r\n--" + ct.Substring(i + 9).Trim('"'));
			var headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0);
			if (headerEnd < 0)
				throw new HttpError(400, "multipart part has no header");
			var start = headerEnd + 4;
			var end = IndexOf(body, boundary, start);
			if (end < 0)
				throw new HttpError(400, "multipart body has no closing boundary");
			var part = new byte[end - start];
			Array.Copy(body, start, part, 0, part.Length);
			return part;
		}

		static int IndexOf(byte[] data, byte[] pattern, int from)
		{
			for (var i = from; i <= data.Length - pattern.Length; i++)
			{
				var j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j]) j++;
				if (j == pattern.Length) return i;
			}
			return -1;
		}

		/// <summary>"Token" header: the client token, and "@server token" on admin calls.</summary>
		Account Authorize(HttpListenerRequest req, bool admin)
		{
			var token = req.Headers["Token"];
			if (string.IsNullOrEmpty(token))
				throw new HttpError(401, "Token header is missing");
			var parts = token.Split(new[] { '@' }, 2);
			if (!accounts.TryGetValue(parts[0], out var account))
				throw new HttpError(401, "Unknown token");
			if (admin && (parts.Length < 2 || parts[1] != account.ServerToken))
				throw new HttpError(403, "Server token required");
			return account;
		}

		static void CheckDevice(Account a, string deviceId)
		{
			if (deviceId == a.ServerDeviceId)
				return;
			if (!a.Devices.TryGetValue(deviceId, out var d))
				throw new HttpError(404, "Device " + deviceId + " is not registered");
			if (d.Status == "Registering")
				throw new HttpError(403, "Device " + deviceId + " is not confirmed");
		}

		static object DeviceJson(Device d) => new { DeviceId = d.DeviceId, IsNew = d.Status == "Registering", Status = d.Status };

		static List<object> FileList(Dictionary<string, Dictionary<string, Tuple<byte[], DateTime>>> box, string deviceId)
		{
			if (!box.TryGetValue(deviceId, out var files))
				return new List<object>();
			return files.Select(f => (object)new { fileName = f.Key, hash = Hash(f.Value.Item1), date = f.Value.Item2 }).ToList();
		}

		static string Hash(byte[] data)
		{
			using (var md5 = System.Security.Cryptography.MD5.Create())
				return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
		}

		static void Put(Dictionary<string, Dictionary<string, Tuple<byte[], DateTime>>> box, string deviceId, string name, byte[] data)
		{
			if (!box.TryGetValue(deviceId, out var files))
				box[deviceId] = files = new Dictionary<string, Tuple<byte[], DateTime>>();
			files[name] = Tuple.Create(data, DateTime.Now);
		}

		static byte[] Get(Dictionary<string, Dictionary<string, Tuple<byte[], DateTime>>> box, string deviceId, string name)
		{
			if (box.TryGetValue(deviceId, out var files) && files.TryGetValue(name, out var f))
				return f.Item1;
			throw new HttpError(404, "No file " + name + " for device " + deviceId);
		}

		static void Remove(Dictionary<string, Dictionary<string, Tuple<byte[], DateTime>>> box, string deviceId, string name)
		{
			if (!box.TryGetValue(deviceId, out var files) || !files.Remove(name))
				throw new HttpError(404, "No file " + name + " for device " + deviceId);
			if (files.Count == 0)
				box.Remove(deviceId);
		}

		byte[] Dispatch(HttpListenerRequest req, out string type)
		{
			var method = req.HttpMethod.ToUpperInvariant();
			var path = Uri.UnescapeDataString(req.Url.AbsolutePath.Substring(new Uri(Prefix).AbsolutePath.Length));
			var seg = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			var head = seg.Length > 0 ? seg[0] : "";

			if (head == "ping")
				return Json("pong", out type);

			if (head == "Register" && seg.Length == 2 && seg[1] == "server" && method == "POST")
			{
				var info = JObject.Parse(Encoding.UTF8.GetString(ReadAll(req.InputStream)));
				var a = new Account
				{
					ServerDeviceId = (string)info["DeviceId"],
					ClientToken = Guid.NewGuid().ToString("N"),
					ServerToken = Guid.NewGuid().ToString("N"),
				};
				accounts[a.ClientToken] = a;
				return Json(new { ClientToken = a.ClientToken, DeviceId = a.ServerDeviceId, ServerToken = a.ServerToken }, out type);
			}

			if (head == "Register" && seg.Length >= 2 && seg[1] == "clients")
			{
				if (seg.Length == 2 && method == "GET")
				{
					var a = Authorize(req, false);
					return Json(a.Devices.Values.Where(d => d.Status == "Registering").Select(DeviceJson).ToList(), out type);
				}
				if (seg.Length == 2 && method == "POST")
				{
					var a = Authorize(req, false);
					var info = JObject.Parse(Encoding.UTF8.GetString(ReadAll(req.InputStream)));
					var id = (string)info["DeviceId"];
					if (string.IsNullOrEmpty(id))
						throw new HttpError(400, "DeviceId is required");
					a.Devices[id] = new Device { DeviceId = id };
					return Text("", out type);
				}
				if (seg.Length == 3 && method == "GET")
				{
					var a = Authorize(req, false);
					if (!a.Devices.TryGetValue(seg[2], out var d))
						throw new HttpError(404, "Device " + seg[2] + " is not registered");
					return Json(DeviceJson(d), out type);
				}
				if (seg.Length == 3 && method == "DELETE")
				{
					var a = Authorize(req, true);
					if (!a.Devices.Remove(seg[2]))
						throw new HttpError(404, "Device " + seg[2] + " is not registered");
					a.PublicKeys.Remove(seg[2]);
					a.FromDevice.Remove(seg[2]);
					a.ToDevice.Remove(seg[2]);
					return Text("", out type);
				}
				if (seg.Length == 4 && seg[3] == "confirm" && method == "POST")
				{
					var a = Authorize(req, true);
					if (!a.Devices.TryGetValue(seg[2], out var d))
						throw new HttpError(404, "Device " + seg[2] + " is not registered");
					d.Status = "Ready";
					return Text("", out type);
				}
			}

			if (head == "PublicKey" && seg.Length == 2)
			{
				var a = Authorize(req, false);
				CheckDevice(a, seg[1]);
				switch (method)
				{
					case "POST":
						a.PublicKeys[seg[1]] = FilePart(req);
						return Text("", out type);
					case "GET":
						if (!a.PublicKeys.TryGetValue(seg[1], out var key))
							throw new HttpError(404, "No public key for device " + seg[1]);
						type = "application/octet-stream";
						return key;
					case "DELETE":
						a.PublicKeys.Remove(seg[1]);
						return Text("", out type);
				}
			}

			if (head == "FromDevice" || head == "ToDevice")
			{
				var a = Authorize(req, false);
				var box = head == "FromDevice" ? a.FromDevice : a.ToDevice;
				if (seg.Length == 1 && method == "GET")
					return Json(box.Keys.Where(a.Devices.ContainsKey).Select(id => DeviceJson(a.Devices[id])).ToList(), out type);
				if (seg.Length == 2 && method == "GET")
					return Json(FileList(box, seg[1]), out type);
				if (seg.Length == 3)
				{
					CheckDevice(a, seg[1]);
					switch (method)
					{
						case "POST":
							Put(box, seg[1], seg[2], FilePart(req));
							return Text("", out type);
						case "GET":
							type = "application/octet-stream";
							return Get(box, seg[1], seg[2]);
						case "DELETE":
							Remove(box, seg[1], seg[2]);
							return Text("", out type);
					}
				}
			}

			if (head == "BarcodeRegisterData" && seg.Length == 2)
			{
				switch (method)
				{
					case "GET":
					{
						var a = Authorize(req, false);
						if (!a.RegisterData.TryGetValue(seg[1], out var data))
							throw new HttpError(404, "No register data " + seg[1]);
						return Text(data, out type);
					}
					case "PUT":
					{
						var a = Authorize(req, true);
						var info = JObject.Parse(Encoding.UTF8.GetString(ReadAll(req.InputStream)));
						a.RegisterData[seg[1]] = (string)info["Data"];
						return Json(true, out type);
					}
					case "DELETE":
					{
						var a = Authorize(req, true);
						return Json(a.RegisterData.Remove(seg[1]), out type);
					}
				}
			}

			throw new HttpError(404, "No such resource: " + method + " " + path);
		}
	}
}
