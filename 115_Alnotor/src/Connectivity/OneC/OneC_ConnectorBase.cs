/*
 * An abstract IConnector that only stores connection settings (path, user, password, server,
 * database, id, enabled flag, timeout and timeout behaviour) as plain get/set properties for
 * editing in a property grid. None of the operations touch those settings. Initialized is always
 * true, ConnectionString is always empty, display text is empty, result type and invocation give
 * null, and the capability flags are false.
 */
using System;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.OneC
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class OneC_ConnectorBase : IConnector
	{
        #region #private data#
		string id;
		bool enabled;
		string path;
		string user;
		string password;
		string server;
		string database;
        /// <summary>
        /// Zero by default. The value is only stored and returned here; nothing in this class reads
        /// it.
        /// </summary>
        int timeout = 0;
        /// <summary>
        /// Defaults to ThrowException. Like the timeout, it is only held for the property grid and
        /// never acted on in this class.
        /// </summary>
        TimeoutBehavaior timeoutBehavaior = Alnotor.Connectivity.TimeoutBehavaior.ThrowException;
        /// <summary>
        /// Starts empty and no member of this class assigns it, so ConnectionString always returns
        /// "".
        /// </summary>
        string connectionString = "";
        #endregion

        #region #ctor's#
        public OneC_ConnectorBase()
		{
		}
        #endregion //Ctors

        #region IConnector implementation

        [System.ComponentModel.Browsable(false)]
        public bool Initialized
        {
            // Reports true whatever the settings are, because there is no connection state to set
            // up.
            get { return true; }
        }

        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// The converter and editor are named by assembly-qualified string, so this assembly needs
        /// no compile-time reference to the design assembly.
        /// </summary>
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public TimeoutBehavaior TimeoutBehavaior
        {
            get { return timeoutBehavaior; }
            set { timeoutBehavaior = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string ConnectionString
        {
            get { return connectionString; }
        }

        [System.ComponentModel.Description("Идентификатор.")]
		public string Id
		{
			get { return id; }
			set { id = value; }
		}

        [System.ComponentModel.Browsable(false)]
        public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
		
		[System.ComponentModel.Description("Путь к папке с базой данных.")]
		public string Path
		{
			get { return path; }
			set { path = value; }
		}

		[System.ComponentModel.Description("Имя пользователя.")]
		public string User
		{
			get { return user; }
			set { user = value; }
		}

		/// <summary>
		/// Only the designer's display goes through PasswordConverter; the field itself holds the
		/// string exactly as assigned.
		/// </summary>
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.PasswordConverter, Alnotor.ZalvaVik.Design")]
		[System.ComponentModel.Description("Пароль.")]
		public string Password
		{
 			get { return password; }
			set { password = value; }
		}
		
		[System.ComponentModel.Description("Сервер.")]
		public string Server
		{
			get { return server; }
			set { server = value; }
		}

		[System.ComponentModel.Description("База данных.")]
		public string Database
		{
			get { return database; }
			set { database = value; }
		}

        /// <summary>
        /// Returns "" for every action, null included.
        /// </summary>
        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            return "";
        }

        /// <summary>
        /// Gives null for every action, so callers get no result type from this connector.
        /// </summary>
        public Type GetResultType(InvokeMethodAction action)
        {
            return null;
        }

        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing.
        void IConnectivityBase.Initialize() { }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        /// <summary>
        /// Ignores the method name and arguments and always returns null.
        /// </summary>
        object IConnector.InvokeMethod(string methodName, object[] args) { return null; }
        /// <summary>
        /// Both capability flags are fixed at false.
        /// </summary>
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }

        #endregion
    }
}
