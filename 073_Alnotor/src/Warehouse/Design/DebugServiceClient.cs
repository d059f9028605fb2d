/*
 * Implements a SOAP client for the debug service that either calls the service directly or holds
 * each call in an in-memory queue for a remote side to pick up. The file also holds the service
 * class and the data types passed between the two sides. When DirectInvoke is true, each method
 * goes straight through SoapHttpClientProtocol's Invoke or BeginInvoke. Otherwise the call becomes
 * an InvokeInfo with a new GUID id and is queued, and DequeueInvoke later hands it out; whoever
 * runs it returns a WebInvokeResult through ReceiveInvokation, which stores it by id and wakes
 * waiting threads. Synchronous callers block on the results table for up to InvokeTimeout, while
 * Begin calls register a WebAsyncResult whose callback fires when the matching result arrives.
 * DebugService exposes web methods that forward to a Design.Debugger, converting between XML
 * strings and objects with Design.DataUtil.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Threading;

namespace Alnotor.Warehouse.Design
{
	/// <remarks/>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="DataStorageSoap", Namespace="http://alnotor.ru/DebugService")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(object[]))]
	internal class DebugServiceClient : System.Web.Services.Protocols.SoapHttpClientProtocol 
	{
		/// <summary>
		/// Chooses the path for every call and Begin method: true sends the SOAP request from this
		/// process, false queues it for DequeueInvoke. The End methods for FindByTemplate,
		/// GetSessionValues and GetClientVersion test it again, so it must not change between a
		/// Begin and its End.
		/// </summary>
		bool directInvoke = true;
		/// <summary>
		/// Milliseconds a synchronous queued call waits for its result before GetInvokeResult
		/// throws the timeout WebException; Timeout.Infinite (-1) makes it wait with no limit.
		/// </summary>
		int invokeTimeout = 5000;

		/// <summary>
		/// Pending queued calls in FIFO order; every access happens under a lock on the queue
		/// itself.
		/// </summary>
		Queue invokeQueue = new Queue();
		/// <summary>
		/// Reset when a synchronous queued call starts, and set whenever any result arrives in
		/// ReceiveInvokation.
		/// </summary>
		ManualResetEvent invokeEvent = new ManualResetEvent(false);

		/// <summary>
		/// Results delivered by ReceiveInvokation, keyed by InvokeInfo id. The table is also the
		/// monitor that waiting threads block on. An entry stays until GetInvokeResult or
		/// SafeEndInvoke removes it.
		/// </summary>
		Hashtable results = new Hashtable();
		/// <summary>
		/// WebAsyncResult objects of queued Begin calls that have not yet received a result, keyed
		/// by InvokeInfo id.
		/// </summary>
		Hashtable asyncInvokes = new Hashtable();
		
		/// <remarks/>
		public DebugServiceClient() {
		}

		public bool DirectInvoke
		{
			get	{	return directInvoke;	}
			set	{	directInvoke = value;	}
		}

		public int InvokeTimeout
		{
			get	{	return invokeTimeout;	}
			set	{	invokeTimeout = value;	}
		}

		/// <summary>
		/// Takes the oldest queued call for the remote side to execute, or returns null when
		/// nothing is waiting, so a polling caller must accept null.
		/// </summary>
		public InvokeInfo DequeueInvoke()
		{
			lock (invokeQueue)
			{
				if (invokeQueue.Count == 0)
					return null;

				return invokeQueue.Dequeue() as InvokeInfo;
			}
		}
		
		/// <summary>
		/// Accepts the outcome of a queued call. The result is stored, and PulseAll wakes every
		/// waiter, because several threads may wait for different ids and each one rechecks its
		/// own. If the id belongs to a queued Begin call, its WebAsyncResult is marked completed
		/// and removed from asyncInvokes, then its callback runs on this thread while asyncInvokes
		/// is still locked. A result whose id nobody waits for simply stays in the table.
		/// </summary>
		public void ReceiveInvokation(WebInvokeResult result)
		{
			lock (results)
			{
				// Indexer assignment overwrites, so a second result with the same id replaces the
				// first.
				results[result.Id] = result;
				Monitor.PulseAll(results);
			}
			invokeEvent.Set();

			if (asyncInvokes.ContainsKey(result.Id))
			{
				lock (asyncInvokes)
				{
					WebAsyncResult ar = asyncInvokes[result.Id] as WebAsyncResult;
					ar.SetCompleted();
					asyncInvokes.Remove(result.Id);

					if (ar.Callback != null)
					{
						try
						{
							// The callback delegate is called through reflection on its target,
							// with the WebAsyncResult as the only argument. Any exception it
							// throws arrives wrapped by reflection and is passed to Log.Write, so
							// it never reaches the code that delivered the result.
							ar.Callback.Method.Invoke(ar.Callback.Target, new object[] {ar});
						}
						catch (Exception ex)
						{
							Log.Write(ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes and returns the stored result for id, so each result can be read only once. A
		/// non-empty ExceptionMessage is rethrown as a plain Exception carrying only that text. A
		/// missing entry, as after a timed-out wait, throws WebException with the message Timeout.
		/// </summary>
		private object GetInvokeResult(string id)
		{
			lock (results)
			{
				if (results.Contains(id))
				{
					WebInvokeResult result = results[id] as WebInvokeResult;
					results.Remove(id);

					if ( (result.ExceptionMessage != null) && (result.ExceptionMessage != string.Empty) )
						throw new Exception(result.ExceptionMessage);

					return result.Result;
				}
			}

			throw new System.Net.WebException("Timeout");
		}

		/// <summary>
		/// Blocks until a result for id is in the table or timeout milliseconds have passed,
		/// recomputing the remaining time after each wake-up. Example: with timeout 5000, a wake-up
		/// for another id after 1200 ms leads to a next wait of 3800 ms. Once the elapsed time
		/// reaches 5000 the method returns without the result and leaves GetInvokeResult to report
		/// the timeout.
		/// </summary>
		private void WaitForResult(string id, int timeout)
		{
			int start = System.Environment.TickCount;
			lock (results)
			{
				// A loop rather than a single wait, because PulseAll also wakes this thread for
				// other ids and Monitor.Wait also returns when its time runs out.
				while (!results.Contains(id))
				{
					int wait = timeout;
					if (timeout != Timeout.Infinite)
					{
						// The remaining budget is the original timeout minus the time elapsed
						// since this method started, not since the last wake-up.
						wait = timeout - (System.Environment.TickCount - start);
						if (wait <= 0)
							return;
					}
					// Monitor.Wait releases the lock on results while blocked, which lets
					// ReceiveInvokation store the result and pulse. With Timeout.Infinite it waits
					// until pulsed.
					Monitor.Wait(results, wait);
				}
			}
		}

		/// <summary>
		/// Synchronous queued call: it queues a new InvokeInfo, blocks for up to invokeTimeout,
		/// then returns the stored result or throws through GetInvokeResult. The result can only be
		/// delivered by another thread, so a call made on the thread that services the queue waits
		/// out the whole timeout.
		/// </summary>
		private object EnqueueInvoke(string methodName, object[] args)
		{
			InvokeInfo invokeInfo = new InvokeInfo(methodName, args);
			lock(invokeQueue)
			{
				invokeQueue.Enqueue(invokeInfo);
			}

			invokeEvent.Reset();
			WaitForResult(invokeInfo.Id, invokeTimeout);

			return GetInvokeResult(invokeInfo.Id);
		}

		/// <summary>
		/// Asynchronous queued call: it queues the InvokeInfo and returns a WebAsyncResult
		/// registered under the same id, so ReceiveInvokation can complete it and run the callback.
		/// It does not wait; the matching End method reads the result later.
		/// </summary>
		private IAsyncResult AsyncEnqueueInvoke(string methodName, object[] args, AsyncCallback callback, object asyncState)
		{
			InvokeInfo invokeInfo = new InvokeInfo(methodName, args);
			lock(invokeQueue)
			{
				invokeQueue.Enqueue(invokeInfo);
			}

			WebAsyncResult ia = new WebAsyncResult(invokeInfo, asyncState, callback);
			
			lock(asyncInvokes)
			{
				asyncInvokes[invokeInfo.Id] = ia;
			}

			return ia;
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/CheckConnection", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool CheckConnection()
		{
			if (directInvoke)
			{
				// Invoke finds the client method by the name given and sends the SOAP action from
				// its SoapDocumentMethod attribute. The returned array holds the return value at
				// index 0.
				object[] results = this.Invoke("CheckConnection", new object[0]);
				return ((bool)(Convert.ToBoolean(results[0])));
			}
			else
			{
				// The queued result is unboxed directly, so the remote side must return a bool.
				return (bool)EnqueueInvoke("CheckConnection", new object[0]);
			}
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/SetDebugDocument", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void SetDebugDocument(string debugDocumentXml)
		{
			if (directInvoke)
				this.Invoke("SetDebugDocument", new object[] {
					debugDocumentXml});
			else
				EnqueueInvoke("SetDebugDocument", new object[] {
					debugDocumentXml});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginSetDebugDocument(string debugDocumentXml, System.AsyncCallback callback, object asyncState)
		{
			if (directInvoke)
				return this.BeginInvoke("SetDebugDocument", new object[] {
					debugDocumentXml}, callback, asyncState);
			else
				return AsyncEnqueueInvoke("SetDebugDocument", new object[] {
					debugDocumentXml}, callback, asyncState);
		}
		
		/// <summary>
		/// Finishes a Begin call whose result is not needed. For a queued call it only discards any
		/// stored result and does not wait, so a result that arrives later stays in the table. For
		/// a direct call it calls EndInvoke, and any exception, such as a SOAP fault, is logged
		/// with faultMessage instead of being thrown.
		/// </summary>
		private void SafeEndInvoke(IAsyncResult asyncResult, string faultMessage)
		{
			if (asyncResult is WebAsyncResult)
			{
				WebAsyncResult ar = asyncResult as WebAsyncResult;
				lock (results)
				{
					if (results.Contains(ar.InvokeInfo.Id))
						results.Remove(ar.InvokeInfo.Id);
				}
			}
			else
			{
				try 
				{
					this.EndInvoke(asyncResult);
				}
				catch (Exception ex)
				{
					Log.Write("DebugServiceClient:" + faultMessage, ex);
				}
			}
		}

		/// <remarks/>
		public void EndSetDebugDocument(System.IAsyncResult asyncResult) 
		{
			this.SafeEndInvoke(asyncResult, "EndSetDebugDocument");
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/StopDebugging", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void StopDebugging()
		{
			if (directInvoke)
				this.Invoke("StopDebugging", new object[0]);
			else
				EnqueueInvoke("StopDebugging", new object[0]);
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginStopDebugging(System.AsyncCallback callback, object asyncState)
		{
			if (directInvoke)
				return this.BeginInvoke("StopDebugging", new object[0], callback, asyncState);
			else
				return AsyncEnqueueInvoke("StopDebugging", new object[0], callback, asyncState);
		}
		
		/// <remarks/>
		public void EndStopDebugging(System.IAsyncResult asyncResult) 
		{
			this.SafeEndInvoke(asyncResult, "EndStopDebugging");
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/SetChangedCurrentAction", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void SetChangedAction(string actionXml)
		{
			// The name passed to Invoke is the C# method name, which must match this method; the
			// SOAP action actually sent is SetChangedCurrentAction, taken from the attribute.
			if (directInvoke)
				this.Invoke("SetChangedAction", new object[] {
					actionXml});
			else
				EnqueueInvoke("SetChangedAction", new object[] {
					actionXml});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginSetChangedAction(string actionXml, System.AsyncCallback callback, object asyncState)
		{
			if (directInvoke)
				return this.BeginInvoke("SetChangedAction", new object[] {
					actionXml}, callback, asyncState);
			else
				return AsyncEnqueueInvoke("SetChangedAction", new object[] {
					actionXml}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndSetChangedAction(System.IAsyncResult asyncResult) 
		{
			this.SafeEndInvoke(asyncResult, "EndSetChangedAction");
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/UploadDebugDocument", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void UploadDebugDocument(string documentXml)
		{
			if (directInvoke)
				this.Invoke("UploadDebugDocument", new object[] {
					documentXml});
			else
				EnqueueInvoke("UploadDebugDocument", new object[] {
					documentXml});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginUploadDebugDocument(string documentXml, System.AsyncCallback callback, object asyncState)
		{
			if (directInvoke)
				return this.BeginInvoke("UploadDebugDocument", new object[] {
					documentXml}, callback, asyncState);
			else
				return AsyncEnqueueInvoke("UploadDebugDocument", new object[] {
					documentXml}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndUploadDebugDocument(System.IAsyncResult asyncResult) 
		{
			this.SafeEndInvoke(asyncResult, "EndUploadDebugDocument");
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/UploadSession", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void UploadSession(string sessionXml)
		{
			if (directInvoke)
				this.Invoke("UploadSession", new object[] {
					sessionXml});
			else
				EnqueueInvoke("UploadSession", new object[] {
					sessionXml});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginUploadSession(string sessionXml, System.AsyncCallback callback, object asyncState)
		{
			if (directInvoke)
				return this.BeginInvoke("UploadSession", new object[] {
					sessionXml}, callback, asyncState);
			else
				return AsyncEnqueueInvoke("UploadSession", new object[] {
					sessionXml}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndUploadSession(System.IAsyncResult asyncResult) 
		{
			this.SafeEndInvoke(asyncResult, "EndUploadSession");
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/ResetPause", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void ResetPause()
		{
			if (directInvoke)
				this.Invoke("ResetPause", new object[0]);
			else
				EnqueueInvoke("ResetPause", new object[0]);
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginResetPause(System.AsyncCallback callback, object asyncState)
		{
			if (directInvoke)
				return this.BeginInvoke("ResetPause", new object[0], callback, asyncState);
			else
				return AsyncEnqueueInvoke("ResetPause", new object[0], callback, asyncState);
		}
		
		/// <remarks/>
		public void EndResetPause(System.IAsyncResult asyncResult) 
		{
			this.SafeEndInvoke(asyncResult, "EndResetPause");
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/SendKey", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void SendKey(int keyData, bool alt, bool shift, bool cntrl)
		{
			// Arguments are packed in the order keyData, alt, shift, cntrl, matching this method's
			// parameters, which is the order Invoke expects.
			if (directInvoke)
				this.Invoke("SendKey", new object[] {
					keyData,
					alt,
					shift,
					cntrl});
			else
				EnqueueInvoke("SendKey", new object[] {
					keyData,
					alt,
					shift,
					cntrl});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginSendKey(int keyData, bool alt, bool shift, bool cntrl, System.AsyncCallback callback, object asyncState)
		{
			if (directInvoke)
				return this.BeginInvoke("SendKey", new object[] {
					keyData,
					alt,
					shift,
					cntrl}, callback, asyncState);
			else
				return AsyncEnqueueInvoke("SendKey", new object[] {
					keyData,
					alt,
					shift,
					cntrl}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndSendKey(System.IAsyncResult asyncResult) 
		{
			this.SafeEndInvoke(asyncResult, "EndSendKey");
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/SendBarcode", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void SendBarcode(string barcode)
		{
			if (directInvoke)
				this.Invoke("SendBarcode", new object[] {
					barcode});
			else
				EnqueueInvoke("SendBarcode", new object[] {
					barcode});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginSendBarcode(string barcode, System.AsyncCallback callback, object asyncState)
		{
			if (directInvoke)
				return this.BeginInvoke("SendBarcode", new object[] {
					barcode}, callback, asyncState);
			else
				return AsyncEnqueueInvoke("SendBarcode", new object[] {
					barcode}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndSendBarcode(System.IAsyncResult asyncResult) 
		{
			this.SafeEndInvoke(asyncResult, "EndSendBarcode");
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/FindByTemplate", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string FindByTemplate(string template)
		{
			// Both paths use an as cast, so a response value that is not a string becomes null.
			if (directInvoke)
			{
				object[] results = this.Invoke("FindByTemplate", new object[] {
					template});
				return results[0] as string;
			}
			else
			{
				return EnqueueInvoke("FindByTemplate", new object[] {
					template}) as string;
			}
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginFindByTemplate(string template, System.AsyncCallback callback, object asyncState)
		{
			if (directInvoke)
				return this.BeginInvoke("FindByTemplate", new object[] {
					template}, callback, asyncState);
			else
				return AsyncEnqueueInvoke("FindByTemplate", new object[] {
					template}, callback, asyncState);
		}
		
		/// <remarks/>
		public string EndFindByTemplate(System.IAsyncResult asyncResult) 
		{
			// Direct path: EndInvoke errors are logged and null is returned. Queued path: it waits
			// with no time limit for the result, and an ExceptionMessage from the remote side is
			// thrown to the caller rather than logged.
			if (directInvoke)
			{
				try
				{
					object[] results = this.EndInvoke(asyncResult);
					return results[0] as string;
				}
				catch (Exception ex)
				{
					Log.Write("DebugServiceClient:EndFindByTemplate", ex);
					return null;
				}
			}
			else
			{
				// The queued path requires the WebAsyncResult returned by BeginFindByTemplate; any
				// other IAsyncResult makes the as cast yield null.
				InvokeInfo ii = (asyncResult as WebAsyncResult).InvokeInfo;
				WaitForResult(ii.Id, Timeout.Infinite);
				return GetInvokeResult(ii.Id) as string;
			}
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/GetSessionValues", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string GetSessionValues() 
		{
			if (directInvoke)
			{
				object[] results = this.Invoke("GetSessionValues", new object[0]);
				return results[0] as string;
			}
			else
			{
				return EnqueueInvoke("GetSessionValues", new object[0]) as string;
			}
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetSessionValues(System.AsyncCallback callback, object asyncState) 
		{
			if (directInvoke)
				return this.BeginInvoke("GetSessionValues", new object[0], callback, asyncState);
			else
				return AsyncEnqueueInvoke("GetSessionValues", new object[0], callback, asyncState);
		}
		
		/// <remarks/>
		public string EndGetSessionValues(System.IAsyncResult asyncResult) 
		{
			// Same two paths as EndFindByTemplate: logged errors and null when direct, an
			// unlimited wait and a possible rethrow when queued.
			if (directInvoke)
			{
				try
				{
					object[] results = this.EndInvoke(asyncResult);
					return results[0] as string;
				}
				catch (Exception ex)
				{
					Log.Write("DebugServiceClient:EndGetSessionValues", ex);
					return null;
				}
			}
			else
			{
				InvokeInfo ii = (asyncResult as WebAsyncResult).InvokeInfo;
				WaitForResult(ii.Id, Timeout.Infinite);
				return GetInvokeResult(ii.Id) as string;
			}
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/GetClientVersion", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string GetClientVersion()
		{
			if (directInvoke)
			{
				object[] results = this.Invoke("GetClientVersion", new object[0]);
				return results[0] as string;
			}
			else
			{
				return EnqueueInvoke("GetClientVersion", new object[0]) as string;
			}
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetClientVersion(System.AsyncCallback callback, object asyncState) 
		{
			if (directInvoke)
				return this.BeginInvoke("GetClientVersion", new object[0], callback, asyncState);
			else
				return AsyncEnqueueInvoke("GetClientVersion", new object[0], callback, asyncState);
		}
		
		/// <remarks/>
		public string EndGetClientVersion(System.IAsyncResult asyncResult) 
		{
			// Same two paths as EndFindByTemplate: logged errors and null when direct, an
			// unlimited wait and a possible rethrow when queued.
			if (directInvoke)
			{
				try
				{
					object[] results = this.EndInvoke(asyncResult);
					return results[0] as string;
				}
				catch (Exception ex)
				{
					Log.Write("DebugServiceClient:EndGetClientVersion", ex);
					return null;
				}
			}
			else
			{
				InvokeInfo ii = (asyncResult as WebAsyncResult).InvokeInfo;
				WaitForResult(ii.Id, Timeout.Infinite);
				return GetInvokeResult(ii.Id) as string;
			}
		}
	}

	/// <summary>
	/// IAsyncResult for queued Begin calls. CompletedSynchronously is always false and
	/// AsyncWaitHandle is always null, so callers learn of completion through the callback, by
	/// reading IsCompleted, or by calling the End method, which blocks.
	/// </summary>
	internal class WebAsyncResult : IAsyncResult
	{
		private InvokeInfo invokeInfo;
		private AsyncCallback callback;
		private object state;
		/// <summary>
		/// Set only by SetCompleted, which ReceiveInvokation calls before running the callback.
		/// </summary>
		private bool isCompleted = false;

		public WebAsyncResult(InvokeInfo invokeInfo, object state, AsyncCallback callback)
		{
			this.invokeInfo = invokeInfo;
			this.state = state;
			this.callback = callback;
		}

		public InvokeInfo InvokeInfo
		{
			get {return invokeInfo;}
		}

		public AsyncCallback Callback
		{
			get {return callback;}
		}
		
		public object AsyncState
		{
			get {return state;}
		}

		public bool CompletedSynchronously
		{	
			get {return false;}
		}

		public System.Threading.WaitHandle AsyncWaitHandle
		{
			get {return null;}
		}

		public bool IsCompleted
		{
			get {return isCompleted;}
		}

		public void SetCompleted()
		{
			isCompleted = true;
		}
		
	}
}

namespace Alnotor.Warehouse
{
	#region Data

	/// <summary>
	/// One queued call: a string id, the method name and its arguments. The two-argument
	/// constructor assigns a new GUID string as the id, which is the key linking the call to its
	/// WebInvokeResult and WebAsyncResult.
	/// </summary>
	internal class InvokeInfo
	{
		private string id;
		private string methodName;
		private ArrayList argsList = new ArrayList();

		/// <summary>
		/// Leaves id and methodName null; together with the property setters, this lets an instance
		/// be built field by field.
		/// </summary>
		public InvokeInfo() {}

		public InvokeInfo(string id, string methodName, object[] args)
		{
			this.id = id;
			this.methodName = methodName;
			// Arguments are copied into the list, so later changes to the caller's array do not
			// affect it; args must not be null, because AddRange rejects null.
			argsList.AddRange(args);
		}

		public InvokeInfo(string methodName, object[] args) : this(Guid.NewGuid().ToString(), methodName, args) {}

		public string Id
		{
			get {return id;}
			set {id = value;}
		}

		public string MethodName
		{
			get {return methodName;}
			set	{methodName = value;  }
		}

		public ArrayList Args
		{
			get {return argsList;}
		}
	}

	/// <summary>
	/// Outcome of a queued call, sent back by the remote side. Only the exception's message is
	/// kept, not its type or stack. GetInvokeResult treats a null or empty message as success and
	/// returns Result.
	/// </summary>
	internal class WebInvokeResult
	{
		private string id;
		private string methodName;
		private string exceptionMessage;
		private object result;

		public WebInvokeResult() {}

		public WebInvokeResult(string id, string methodName, Exception exception, object result)
		{
			this.id = id;
			this.methodName = methodName;
			// A null exception leaves exceptionMessage null, which marks the result as a success.
			if (exception  != null)
				this.exceptionMessage = exception.Message;
			this.result = result;
		}

		public string Id
		{
			get {return id;}
			set {id = value;}
		}

		public string MethodName
		{
			get {return methodName;}
			set	{methodName = value;  }
		}

		public string ExceptionMessage
		{
			get {return exceptionMessage;}
			set {exceptionMessage = value;}
		}

		public object Result
		{
			get {return result;}
			set {result = value;}
		}
	}
	
	/// <summary>
	/// Web service whose methods each forward to the Design.Debugger given at construction.
	/// Documents, the environment and session values travel as strings converted by
	/// Design.DataUtil. The last two methods let a remote party fetch queued InvokeInfo objects and
	/// return WebInvokeResult objects.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[WebService(Namespace = "http://alnotor.ru/DebugService")]
	internal class DebugService
	{
		Design.Debugger debuger;

		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="debuger">Debuger instance</param>
		public DebugService(Design.Debugger debuger)
		{
			// Null is rejected here, so every web method can use the field without checking it.
			if (debuger == null)
				throw new ArgumentNullException("debuger");
			
			this.debuger = debuger;
		}

		/// <summary>
		/// Проверка соединения
		/// </summary>
		/// <returns>Истина, если соедиенение есть</returns>
		[WebMethod]
		public bool CheckDebugConnection()
		{
			return debuger.CheckDebugConnection();
		}

		[WebMethod]
		public string GetEnvironment()
		{
			// The debugger's current environment is converted to a string with DataUtil and
			// returned as is.
			Environment env = debuger.DebugEnvironment;
			string envStr = Design.DataUtil.SaveObjectToString(env);
			return envStr;
		}

		[WebMethod]
		public string GetDocument()
		{
			Document doc = debuger.DebugDocument;
			string docStr = Design.DataUtil.SaveObjectToString(doc);
			return docStr;
		}

		///<summary>
		/// Подключение удаленного терминала
		///</summary>
		///<param name="terminalDebugServiceUrl">
		///Адрес в формате URI отладочного сервиса терминала. 
		///</param>
		///<remarks>Arguments: terminalDebugService URI</remarks>
		[WebMethod]
		public void Connect(string terminalDebugServiceUrl)
		{
			debuger.Connect(terminalDebugServiceUrl);
		}

		/// <summary>
		/// Запись пересланного сообщения дебаггера
		/// </summary>
		/// <param name="actionId">Идентификатор действия</param>
		/// <param name="message">Сообщение</param>
		[WebMethod]
		public void WriteToLog(string actionId, string message)
		{
			debuger.WriteToLog(actionId, message);
		}

		/// <summary>
		/// Запись пересланного сообщения дебаггера
		/// </summary>
		/// <param name="message">Сообщение</param>
		[WebMethod]
		public void WriteToLog(string message)
		{
			// Forwards to the same debugger method as the two-argument overload, with a null
			// action id.
			debuger.WriteToLog(null, message);
		}

		///<summary>
		/// Дизайнер workflow вызывает метод, когда поток workflow запускается. 
		///</summary>
		///<param name="document">Рабочий поток действия в формате XML</param>
		///<remarks>Arguments: workflow document</remarks>
		[WebMethod]
		public void OnWorkflowStarted(string document)
		{
			// The as cast yields null when the string does not load as a Document, and that null
			// is passed on to the debugger.
			Document doc = Design.DataUtil.LoadObjectFromString(document) as Document;
			debuger.OnWorkflowStarted(doc);
		}
			
		/// <summary>
		/// Set actions session state.
		///</summary>
		///<param name="sessionState">Session's state in XML.</param>
		[WebMethod]
		public void SetActionSessionState(string sessionState)
		{
			debuger.SetActionSessionState(sessionState);
		}

		/// <summary>
		/// Set actions session value.
		///</summary>
		[WebMethod]
		public void SetActionSessionValue(string key, string objStr)
		{
			// The value string is loaded into an object of whatever type DataUtil produces, then
			// stored under key.
			object obj = Design.DataUtil.LoadObjectFromString(objStr);
			debuger.SetActionSessionValue(key, obj);
		}

		///<summary>
		/// Уведомляет отладчик, что начинается следующее действие.
		///</summary>
		///<param name="actionId">Идентификатор действия</param>
		///<remarks>Arguments: action identifier</remarks>
		[WebMethod]
		public void OnBeginAction(string actionId)
		{
			debuger.OnBeginAction(actionId);
		}

		///<summary>
		/// Уведомляет отладчик, что дизайнер workflow идет от одного действия к другому. 
		///</summary>
		///<param name="currentActionId">Текущий идентификатор действия</param>
		///<param name="nextActionId">Идентификатор следующего действия</param>
		///<remarks>Arguments: current action identifier and next action identifier</remarks>
		[WebMethod]
		public void OnFlow(string currentActionId, string nextActionId)
		{
			debuger.OnFlow(currentActionId, nextActionId);
		}

		///<summary>
		/// Уведомляет отладчик, что действие выполнено.
		///</summary>
		///<param name="nextDirection">Направление выполнения workflow со сделанного действия.</param>
		///<param name="currentActionId">Идентификатор текущего сделанного действия.</param>
		///<remarks>Arguments: next direction and current action identifier</remarks>
		[WebMethod]
		public void OnFinishAction(string nextDirection, string currentActionId)
		{
			debuger.OnFinishAction(nextDirection, currentActionId);
		}

		///<summary>
		/// Уведомление отладчика об изменении workflow.
		///</summary>
		///<param name="document">Рабочий поток действия в формате XML</param>
		///<remarks>Arguments: new workflow document</remarks>
		[WebMethod]
		public void OnDocumentChanged(string document)
		{
			// As in OnWorkflowStarted, a string that does not load as a Document reaches the
			// debugger as null.
			Document doc = Design.DataUtil.LoadObjectFromString(document) as Document;
			debuger.OnDocumentChanged(doc);
		}

		/// <summary>
		/// Quit debugging.
		/// </summary>
		[WebMethod]
		public void OnDebuggingStoped()
		{
			debuger.OnDebuggingStoped();
		}

		#region IDebuggerServices Members
		///<summary>
		/// Не обязателен.
		/// Запрос выполнения или паузы действия.
		///</summary>
		///<param name="actionId">Идентификатор действия</param>
		///<returns>true - пауза, либо false - выполнение действия.</returns>
		///<remarks>Arguments: action identifier</remarks>
		[WebMethod]
		public bool IsPause(string actionId)
		{
			// Returns true when the workflow should pause at this action and false when it should
			// run on.
			return debuger.PauseOnAction(actionId);
		}

		/// <summary>
		/// Send key.
		/// </summary>
		/// <param name="key">Значение клавиши.</param>
		/// <param name="alt">Нажатие alt</param>
		/// <param name="shift">Нажатие shift</param>
		/// <param name="cntrl">Нажатие cntrl</param>
		[WebMethod]
		public void SendKey(int key, bool alt, bool shift, bool cntrl)
		{
			// The int is cast to KeysEnum without a range check, so any value is passed through to
			// the debugger.
			Design.KeysEnum keys = (Design.KeysEnum) key;
			Design.KeyData keyData = new Design.KeyData(keys, alt, shift, cntrl);
			debuger.ReceiveKey(keyData);
		}
		#endregion

		#region Invoking

		[WebMethod]
		public string ReceiveInvokation()
		{
			// Whatever the debugger's DequeueInvoke returns, null included, is handed to
			// SaveObjectToString and sent back as a string.
			InvokeInfo invokeInfo = debuger.DequeueInvoke();
			string invokeInfoStr = Design.DataUtil.SaveObjectToString(invokeInfo);
			return invokeInfoStr;
		}

		[WebMethod]
		public void SendInvokationResult(string invokeResultXml)
		{
			// The as cast gives null if the string does not load as a WebInvokeResult; the object,
			// or null, goes to the debugger's ReceiveInvokation.
			WebInvokeResult invokeResult = Design.DataUtil.LoadObjectFromString(invokeResultXml) as WebInvokeResult;
			debuger.ReceiveInvokation(invokeResult);
		}

		#endregion
	}

	#endregion
}
