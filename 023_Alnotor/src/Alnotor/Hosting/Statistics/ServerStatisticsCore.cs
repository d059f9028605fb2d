/*
 * Collects call timings per remote IP and per action for hosted service requests, and writes call
 * traces to the hosting log. A caller pairs BeginCall with EndCall. BeginCall starts a stopwatch
 * context once the IP and action filters pass. EndCall stops that context and adds the elapsed
 * milliseconds to a node keyed by IP and action and to a per-action summary node shared by all
 * IPs. It then logs headers, bodies and the summary totals. Both static dictionaries are guarded
 * by the lock on _clients, and each node also locks its own counters.
 */
namespace Alnotor.Hosting.Statistics
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Web;

	/// <summary>
	/// Running totals for one action. Counters change only inside End under _lock; the getters read
	/// fields without taking the lock.
	/// </summary>
	class SoapActionNode
	{
		private string _actionName = null;
		private object _lock = new object();
		/// <summary>
		/// All time fields hold milliseconds, as returned by SoapActionNodeContext.End.
		/// </summary>
		private long _callCount = 0;
		private long _sumTime = 0;
		private long _lastTime = 0;
		private long _maxTime = 0;

		public SoapActionNodeContext Begin()
		{
			SoapActionNodeContext context = new SoapActionNodeContext();
			context.Begin();
			return context;
		}

		/// <summary>
		/// Adds one call's duration and returns a detached snapshot, so the caller can read
		/// consistent totals after the lock is released. Example: after calls of 10 ms and 30 ms,
		/// CallCount is 2, SumTime 40, LastTime 30 and MaxTime 30.
		/// </summary>
		public SoapActionNode End(SoapActionNodeContext context)
		{
			lock (this._lock)
			{
				this._callCount++;
				// The first End on a context stops its stopwatch, and later calls return the same
				// elapsed value. This is why the client node and the summary node record the same
				// duration for one call.
				this._lastTime = context.End();
				this._sumTime += this._lastTime;
				this._maxTime = Math.Max(this._maxTime, this._lastTime);

				SoapActionNode cloneNode = new SoapActionNode();
				this.CopyTo(cloneNode);
				return cloneNode;
			}
		}

		/// <summary>
		/// Only the source's lock is taken, so the target should be a node no other thread uses
		/// yet, such as the fresh clone in End.
		/// </summary>
		public void CopyTo(SoapActionNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			lock (this._lock)
			{
				node._actionName = this._actionName;
				node._callCount = this._callCount;
				node._sumTime = this._sumTime;
				node._lastTime = this._lastTime;
				node._maxTime = this._maxTime;
			}
		}

		public long LastTime
		{
			get { return this._lastTime; }
		}

		public long MaxTime
		{
			get { return this._maxTime; }
		}


		public long CallCount
		{
			get { return this._callCount; }
		}

		public long SumTime
		{
			get { return this._sumTime; }
		}

		public long AvgTime
		{
			get
			{
				if (this.CallCount == 0)
				{
					return 0;
				}
				// Float division is truncated toward zero: SumTime 40 over CallCount 3 gives
				// 13.33, returned as 13.
				return (long)(SumTime / (float)CallCount);
			}
		}

		public string ActionName
		{
			get { return this._actionName; }
			set { this._actionName = value; }
		}
	}
	/// <summary>
	/// Measures the wall time of one call. Begin must run before End; if Begin never ran, End
	/// returns 0.
	/// </summary>
	class SoapActionNodeContext
	{
		private System.Diagnostics.Stopwatch _beginCallTime = new System.Diagnostics.Stopwatch();
		public void Begin()
		{
			this._beginCallTime.Start();
		}

		public long End()
		{
			if (this._beginCallTime.IsRunning)
			{
				this._beginCallTime.Stop();
			}
			return this._beginCallTime.ElapsedMilliseconds;
		}
	}
	static class StatisticsCore
	{
		/// <summary>
		/// Every stream call is counted under this single name, whatever its real action, so all
		/// streams share one node per IP and one summary node.
		/// </summary>
		private const string STREAM_ACTION_NAME = "STREAM";
		//ip/action
		private static Dictionary<string, Dictionary<string, SoapActionNode>> _clients = new Dictionary<string, Dictionary<string, SoapActionNode>>();
		//action
		private static Dictionary<string, SoapActionNode> _fSummary = new Dictionary<string, SoapActionNode>();
		/// <summary>
		/// Request header whose value "gzip" tells BeginCall to unzip the body before logging it.
		/// </summary>
		public const string AlnotorContent_encoding = "AlnotorContent-encoding";
		/// <summary>
		/// Keeps the text after the last '/' and drops one trailing quote: "urn:svc/GetData"
		/// followed by a quote gives GetData. Without any '/', the input is returned unchanged,
		/// quotes included.
		/// </summary>
		public static string GetActionName(string soapAction)
		{
			if (string.IsNullOrEmpty(soapAction))
			{
				return "";
			}
			int pos = soapAction.LastIndexOf('/');
			if (pos < 0)
			{
				return soapAction;
			}
			soapAction = soapAction.Substring(pos + 1);
			if (!string.IsNullOrEmpty(soapAction) && soapAction[soapAction.Length - 1] == '"')
			{
				soapAction = soapAction.Substring(0, soapAction.Length - 1);
			}
			return soapAction;
		}

		public static byte[] Decompress(byte[] inputData)
		{
			if (inputData == null)
				throw new ArgumentNullException("inputData must be non-null");

			// An 80 KB buffer, used both by the BufferedStream and by the copy loop.
			int bufferSize = 4096 * 20;
			using (var compressedMs = new MemoryStream(inputData))
			using (var decompressedMs = new MemoryStream())
			using (var gzs = new BufferedStream(new GZipStream(compressedMs, CompressionMode.Decompress), bufferSize))
			{
				var buffer = new byte[bufferSize];
				int bytesRead;
				// Read returns 0 only at the end of the gzip data, so the loop copies the whole
				// decompressed payload.
				while ((bytesRead = gzs.Read(buffer, 0, buffer.Length)) != 0)
				{
					decompressedMs.Write(buffer, 0, bytesRead);
				}
				return decompressedMs.ToArray();
			}
		}

		/// <summary>
		/// Returns null when message processing is off, the IP or action is empty or filtered, or
		/// no node exists; EndCall ignores a null context, so such calls are neither timed nor
		/// logged. needLogResponseBody is set before the filters run, so it follows the settings
		/// even for filtered calls.
		/// </summary>
		public static SoapActionNodeContext BeginCall(Cassini.Connection_next conn, string remoteip, string actionName, bool isStream, byte[] content, out bool needLogResponseBody)
		{
			SoapActionNodeContext context = null;
			needLogResponseBody = false;
			if (!HostingLog.IsProcessMessage)
			{
				return null;
			}

			ILoggerDebugSettings debugSettings = HostingLog.DebugSettings;
			if (debugSettings != null && debugSettings.LogResponseBody)
			{
				needLogResponseBody = true;
			}
			if (string.IsNullOrEmpty(remoteip) || IsFilterIp(remoteip, debugSettings))
			{
				return null;
			}
			string soapAction = actionName;
			if (string.IsNullOrEmpty(soapAction) || IsFilterAction(soapAction, debugSettings, isStream))
			{
				return null;
			}
			string actionNameForSummary = isStream ? STREAM_ACTION_NAME : soapAction;
			// GetNode may add dictionary entries, and Dictionary is not thread-safe, so the lookup
			// and creation must stay under this lock.
			lock (_clients)
			{
				SoapActionNode clientNode = GetNode(remoteip, actionNameForSummary);
				if (clientNode == null)
				{
					return null;
				}
				context = clientNode.Begin();
			}
			// The trace shows the real action name, even for streams that are counted under the
			// pooled name.
			StringBuilder sbLog = new StringBuilder();
			sbLog.Append(remoteip).Append("|").Append(soapAction).Append(" ").AppendLine("[BEGIN]");
			if (debugSettings != null && debugSettings.LogRequestHeader)
			{
				var request = conn.Context.Request;
				if (request != null)
				{
					for (var i = 0; i < request.Headers.Count; i++)
						sbLog.AppendLine(string.Format("[REQUEST HEADER]: {0} = {1}", request.Headers.GetKey(i), request.Headers.Get(i)));
				}
			}
			if (debugSettings != null && debugSettings.LogRequestBody)
			{
				if ("gzip" == conn.Context.Request.Headers[AlnotorContent_encoding])
				{
					sbLog.AppendLine(string.Format("[REQUEST BODY Zip Size]: {0}", content.Length));
					// Only the local copy is replaced; the caller's byte array keeps the zipped
					// data.
					content = Decompress(content);
					sbLog.AppendLine(string.Format("[REQUEST BODY UnZip Size]: {0}", content.Length));
				}
				string strBody = "[REQUEST BODY]: ";
				// Non-stream bodies under 1,000,000 bytes are logged as UTF-8 text after HTML
				// decoding. Otherwise only the byte count is logged. If decoding fails, the body
				// line keeps only its prefix.
				if (!isStream && content.Length < 1000 * 1000)
				{
					try
					{
						strBody += HttpUtility.HtmlDecode(System.Text.Encoding.UTF8.GetString(content));
					}
					catch { }
				}
				else
				{
					strBody = strBody + content.Length.ToString() + "bytes";
				}
				sbLog.AppendLine(strBody);
			}
			HostingLog.LogCall(sbLog.ToString());
			return context;
		}

		/// <summary>
		/// Re-runs the same filters with the current settings. If the settings change between
		/// BeginCall and EndCall, a started call can end without being counted or logged.
		/// </summary>
		public static void EndCall(Cassini.Connection_next conn, string remoteip, string actionName, bool isStream, ArrayList content, int contentLength, bool zipped, SoapActionNodeContext context)
		{
			if (!HostingLog.IsProcessMessage || context == null)
			{
				return;
			}

			ILoggerDebugSettings debugSettings = HostingLog.DebugSettings;
			if (string.IsNullOrEmpty(remoteip) || IsFilterIp(remoteip, debugSettings))
			{
				return;
			}
			string soapAction = actionName;
			if (string.IsNullOrEmpty(soapAction) || IsFilterAction(soapAction, debugSettings, isStream))
			{
				return;
			}
			SoapActionNode clientSummaryNode = null;
			string actionNameForSummary = isStream ? STREAM_ACTION_NAME : soapAction;
			lock (_clients)
			{
				SoapActionNode clientNode = GetNode(remoteip, actionNameForSummary);
				if (clientNode == null)
				{
					return;
				}
				// The snapshot of the client node is discarded; only the summary snapshot is kept
				// for the totals line.
				clientNode.End(context);

				// Summary totals cover this action across all IPs, which differs from the per-IP
				// node just updated.
				clientSummaryNode = GetSummaryNode(actionNameForSummary);
				if (clientSummaryNode != null)
				{
					clientSummaryNode = clientSummaryNode.End(context);
				}
			}

			StringBuilder sbLog = new StringBuilder();
			sbLog.Append(remoteip).Append("|").Append(soapAction).Append(" ").AppendLine("[END]");
			if (debugSettings != null && debugSettings.LogResponseHeader)
			{
				var response = conn.Context.Response;
				if (response != null)
				{
					for (var i = 0; i < response.Headers.Count; i++)
						sbLog.AppendLine(string.Format("[RESPONSE HEADER]: {0} = {1}", response.Headers.GetKey(i), response.Headers.Get(i)));
				}
			}
			if (debugSettings != null && debugSettings.LogResponseBody)
			{
				string strBody = "[RESPONSE BODY]: ";
				// Each chunk in the list is decoded and appended separately, in list order.
				// Zipped, stream, missing or large bodies fall through to the file dump or the
				// size-only line.
				if (!zipped && content != null && !isStream && contentLength < 1000 * 1000)
				{
					try
					{
						foreach (byte[] buf in content)
						{
							strBody += HttpUtility.HtmlDecode(System.Text.Encoding.UTF8.GetString(buf));
						}
					}
					catch { }
				}
				else if (debugSettings.LogResponseBodyStream)
				{
					// A new GUID name per call keeps files from different calls apart.
					// FileMode.CreateNew fails rather than overwrite an existing file.
					string filePath = Guid.NewGuid().ToString() + ((zipped) ? ".zip" : ".bin");
					try
					{
						string filesFolder = string.Empty;
						filesFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
						filesFolder = Path.Combine(filesFolder, "Alnotor\\Logs\\Files");
						if (!Directory.Exists(filesFolder))
						{
							Directory.CreateDirectory(filesFolder);
						}
						filesFolder = Path.Combine(filesFolder, filePath);
						using (FileStream fill = new FileStream(filesFolder, FileMode.CreateNew))
						{
							foreach (byte[] buf in content)
							{
								fill.Write(buf, 0, buf.Length);
							}
						}
					}
					catch { }
					// File errors are swallowed, so the logged file name may refer to a file that
					// was never written.
					strBody = strBody + ((zipped) ? "zip - " : "") + contentLength.ToString() + " bytes" + ", file: " + filePath;
				}
				else
				{
					strBody = strBody + ((zipped) ? "zip - " : "") + contentLength.ToString() + " bytes";
				}
				sbLog.AppendLine(strBody);
			}
			if (clientSummaryNode != null)
			{
				// Uses the snapshot returned by End, so the five values match each other even
				// while other calls update the shared node.
				sbLog.AppendLine(string.Format("LASTTIME={0} CNT={1} SUM={2} AVG={3} MAXTIME={4}", clientSummaryNode.LastTime, clientSummaryNode.CallCount, clientSummaryNode.SumTime, clientSummaryNode.AvgTime, clientSummaryNode.MaxTime));
			}
			sbLog.AppendLine("----------------------End RESPONSE------------------");
			HostingLog.LogCall(sbLog.ToString());
		}

		/// <summary>
		/// Returns true when the call must be skipped. If any FUNCTION include filter exists, the
		/// action must match at least one of them. After that, any matching FUNCTION exclude filter
		/// also skips the call. A filter whose RegEx is exactly "ActionIsStream" matches every
		/// stream call. An invalid pattern throws inside the try, is ignored and counts as no
		/// match.
		/// </summary>
		private static bool IsFilterAction(string soapAction, ILoggerDebugSettings settings, bool isStream)
		{
			if (settings == null)
			{
				return false;
			}
			if (settings.FilterInclude != null && settings.FilterInclude.Count > 0)
			{
				var actionFilters = settings.FilterInclude.Where(x => x.FilterType == LoggerFilterType.FUNCTION);
				if (actionFilters.Any())
				{
					bool bOk = false;
					foreach (var oneFilter in actionFilters)
					{
						try
						{
							if ((isStream && oneFilter.RegEx == "ActionIsStream") || Regex.IsMatch(soapAction, oneFilter.RegEx))
							{
								bOk = true;
								break;
							}
						}
						catch { }
					}
					if (!bOk)
						return true;
				}
			}
			if (settings.FilterExclude != null && settings.FilterExclude.Count > 0)
			{
				var actionFilters = settings.FilterExclude.Where(x => x.FilterType == LoggerFilterType.FUNCTION);
				if (actionFilters.Any())
				{
					foreach (var oneFilter in actionFilters)
					{
						try
						{
							if ((isStream && oneFilter.RegEx == "ActionIsStream") || Regex.IsMatch(soapAction, oneFilter.RegEx))
							{
								return true;
							}
						}
						catch { }
					}
				}
			}
			return false;
		}

		private static bool IsFilterIp(string remoteip, ILoggerDebugSettings settings)
		{
			if (settings == null)
			{
				return false;
			}

			if (settings.FilterInclude != null && settings.FilterInclude.Count > 0)
			{
				var ipFilters = settings.FilterInclude.Where(x => x.FilterType == LoggerFilterType.IP);
				if (ipFilters.Any())
				{
					bool bOk = false;
					foreach (var oneFilter in ipFilters)
					{
						try
						{
							if (Regex.IsMatch(remoteip, oneFilter.RegEx))
							{
								bOk = true;
								break;
							}
						}
						catch { }
					}
					if (!bOk)
						return true;
				}
			}
			if (settings.FilterExclude != null && settings.FilterExclude.Count > 0)
			{
				var ipFilters = settings.FilterExclude.Where(x => x.FilterType == LoggerFilterType.IP);
				if (ipFilters.Any())
				{
					foreach (var oneFilter in ipFilters)
					{
						try
						{
							if (Regex.IsMatch(remoteip, oneFilter.RegEx))
							{
								return true;
							}
						}
						catch { }
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Get-or-create lookup that never returns null: missing IP and action entries are added on
		/// first use. It must be called under the lock on _clients.
		/// </summary>
		private static SoapActionNode GetNode(string remoteip, string soapAction)
		{
			Dictionary<string, SoapActionNode> actionNodeDictionary = null;
			if (_clients.ContainsKey(remoteip))
			{
				actionNodeDictionary = _clients[remoteip];
			}
			else
			{
				actionNodeDictionary = new Dictionary<string, SoapActionNode>();
				_clients[remoteip] = actionNodeDictionary;
			}

			SoapActionNode actionNode = null;
			if (actionNodeDictionary.ContainsKey(soapAction))
			{
				actionNode = actionNodeDictionary[soapAction];
			}
			else
			{
				actionNode = new SoapActionNode();
				actionNodeDictionary[soapAction] = actionNode;
			}
			return actionNode;
		}

		/// <summary>
		/// Get-or-create summary node keyed only by action, shared by all IPs. It is called under
		/// the lock on _clients as well.
		/// </summary>
		private static SoapActionNode GetSummaryNode(string soapAction)
		{
			SoapActionNode summaryNode = null;
			if (_fSummary.ContainsKey(soapAction))
			{
				summaryNode = _fSummary[soapAction];
			}
			else
			{
				summaryNode = new SoapActionNode();
				_fSummary[soapAction] = summaryNode;
			}
			return summaryNode;
		}
	}
}
