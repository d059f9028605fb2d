/*
 * Holds the settings for a Taxcom EDO connector as public properties over private fields. Each
 * field starts with a built-in default and changes only through its setter. The action and
 * interface members do no work and return empty text, null or fixed flags, so callers can only
 * read the stored settings.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using Alnotor.Warehouse;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.Connectivity;
using System.Security.Cryptography.X509Certificates;

namespace Alnotor.Connectivity
{
	/// <summary>
	/// Keeps this type out of COM type export.
	/// </summary>
	[ComVisible(false)]
	public class TaxcomEDOConnector : IConnector
	{
		bool _isInitialized = false;

		#region Taxcom params
		/// <summary>
		/// These defaults stay in effect until a setter replaces them; nothing here checks the path
		/// or URL.
		/// </summary>
		string _vendorId = "VENDOR_ID_PLACEHOLDER";
		string _edoId = "EDO_ID_PLACEHOLDER";
		string _certPath = @"c:\temp\certificate.cer";
		string _serviceUrl = @"https://api-invoice.taxcom.ru/v1.3/";

		[Description("Идентификатор.")]
		public string Id
		{
			get { return id; }
			set { id = value; }
		}
		private string id;

		public string VendorId
		{
			get { return this._vendorId; }
			set { this._vendorId = value; }
		}

		public string EDOId
		{
			get { return this._edoId; }
			set { this._edoId = value; }
		}

		public string CertPath
		{
			get { return this._certPath; }
			set { this._certPath = value; }
		}

		public string ServiceUrl
		{
			get { return this._serviceUrl; }
			set { this._serviceUrl = value; }
		}

		private bool enabled;

		/// <summary>
		/// Hidden from property grids, so Enabled is not offered for editing there.
		/// </summary>
		[Browsable(false)]
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}


		private int timeout = 0;

		[Description("Тайм-аут в миллисекундах, 0 - тайм-аут не используется")]
		public int Timeout
		{
			get { return timeout; }
			set { timeout = value; }
		}

		private TimeoutBehavaior timeoutBehavaior = Alnotor.Connectivity.TimeoutBehavaior.ThrowException;

		/// <summary>
		/// The editor and converter are named by assembly-qualified strings, so the design assembly
		/// is resolved only at design time and needs no compile-time reference.
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
		public TimeoutBehavaior TimeoutBehavaior
		{
			get { return timeoutBehavaior; }
			set { timeoutBehavaior = value; }
		}
		
		#endregion
		#region Action method properties and handlers
		public string GetDisplayTextForAction(InvokeMethodAction action)
		{
			return "";
		}

		public Type GetResultType(InvokeMethodAction action)
		{
			return null;
		}

		// 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing.
		void IConnectivityBase.Initialize() { }
		/// <summary>
		/// Always reports true, so callers treat the connector as ready whether or not Initialize
		/// was called.
		/// </summary>
		bool IConnectivityBase.Initialized { get { return true; } }
		void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
		object IConnector.InvokeMethod(string methodName, object[] args) { return null; }
		bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
		/// <summary>
		/// Returns false, and this class itself applies neither Timeout nor TimeoutBehavaior.
		/// </summary>
		bool IConnector.IsSelfTimeoutBehavior { get { return false; } }
		#endregion
	}
}
