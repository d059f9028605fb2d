/*
 * Holds the connection settings for a 1C Enterprise 8.1 link as plain properties that a designer
 * property grid can edit, and presents them through the IConnector contract. The settings are only
 * stored and returned; nothing here opens a connection or uses them. Every interface operation is
 * a no-op that returns null, false or an empty string.
 */
using System;
using System.Runtime.InteropServices;

using Alnotor.Warehouse.Design;

namespace Alnotor.Connectivity.OneC.V77
{
    /// <summary>
    /// ComVisible(false) hides the type from COM, so the Guid and ProgId are not used for COM
    /// registration unless that attribute changes.
    /// </summary>
    [Guid("D1133513-239A-41cc-9992-C59249C4F559")]
    [ProgId("Alnotor.Warehouse.OneC_81_Connector")]
    [ComVisible(false)]
    [DisplayTypeName("1C Предприятие версия 8.1")]
    public class OneC_81_Connector : IConnector
    {
        #region Members and Constructor
        /// <summary>
        /// Backing fields for the properties below; strings stay null until a caller sets them, and
        /// no value is checked.
        /// </summary>
        string id;
        bool enabled;
        string path;
        string user;
        string password;
        string server;
        string database;

        private string connectionString = "";

        public OneC_81_Connector()
        {
        }
        #endregion

        /// <summary>
        /// Browsable(false) keeps this out of the property grid. It reports true whatever the
        /// settings hold, since there is no setup step to wait for.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Initialized
        {
            get
            {
                return true;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string ConnectionString
        {
            // Returns the field, which starts empty and is not assigned anywhere in this class, so
            // callers always get an empty string here.
            get { return this.connectionString; }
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
        /// The password is kept as plain text in the field; how the grid shows or edits it is left
        /// to the type converter named on the next attribute.
        /// </summary>
        [System.ComponentModel.Description("Пароль.")]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.PasswordConverter, Alnotor.ZalvaVik.Design")]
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

        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing
        // (nor any text or result type of its own for the designer).
        void IConnectivityBase.Initialize() { }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        object IConnector.InvokeMethod(string methodName, object[] args) { return null; }
        /// <summary>
        /// Both flags are false, so callers should not pass device info in arguments or expect this
        /// connector to handle its own timeouts.
        /// </summary>
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }
        /// <summary>
        /// These auto-properties keep whatever a caller sets, but nothing in this class reads them.
        /// </summary>
        int IConnector.Timeout { get; set; }
        TimeoutBehavaior IConnector.TimeoutBehavaior { get; set; }
        string IConnector.GetDisplayTextForAction(Warehouse.InvokeMethodAction action) { return ""; }
        Type IConnector.GetResultType(Warehouse.InvokeMethodAction action) { return null; }
    }
}
