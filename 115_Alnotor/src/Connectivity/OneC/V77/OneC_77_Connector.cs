/*
 * Holds the settings for connecting to 1C:Enterprise 7.7: the database folder, user, password, the
 * connection object name and a limit on concurrent asynchronous calls. It does no work itself.
 * Initialized is always true, start, stop and invoke do nothing, and its action queries answer
 * empty text and a null type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Connectivity.OneC.V77
{
    [ml_DisplayTypeName("BLL-Xg-693", "1C Enterprise version 7.7")]
    [ComVisible(false)]
    public class OneC_77_Connector : ConnectorTypical
    {
        private string path;
        private string user;
        private string password;
        /// <summary>
        /// ConnectionString has no setter and nothing in this class assigns the field, so it reads
        /// back its initial value.
        /// </summary>
        private string connectionString = "";
        private int _nMaxConcurrentInvokes;
        /// <summary>
        /// The initial value comes from TR.Translate at construction; the setter below replaces it
        /// only with a non-empty name.
        /// </summary>
        private string v77ObjectName = TR.Translate("BLL-Xg-695", "V77.Application");

        [Browsable(false)]
        public override bool Initialized { get { return true; } }
        // 082's ConnectorBase members: a settings entry has nothing to start, and a call to it returns nothing.
        public override void Initialize() { }
        public override void Deinitialize() { }
        public override object InvokeMethod(string methodName, object[] args) { return null; }

        [Browsable(false)]
        public string ConnectionString { get { return connectionString; } }

        [ml_Description("BLL-Xg-694", "The path to the database folder.")]
        public string Path // path to database folder
        {
            get { return path; }
            set { path = value; }
        }
        [ml_Description("BLL99w-661", "User name.")]
        public string User // user name
        {
            get { return user; }
            set { user = value; }
        }
        [ml_Description("BLL99w-663", "Password.")]
        [TypeConverter("Alnotor.Warehouse.Design.PasswordConverter, Alnotor.ZalvaVik.Design")]
        public string Password // password
        {
            get { return password; }
            set { password = value; }
        }
        [ml_Description("BLL-Xg-696", "Connection object.")]
        [Editor("Alnotor.Warehouse.Design.OneC_77ApplicationTypeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.OneC_77ApplicationTypeConverter , Alnotor.ZalvaVik.Design")]        
        public string V77ObjectName
        {
            get { return v77ObjectName; }
            // A null or empty value is ignored and the previous name is kept. Otherwise every '_'
            // becomes '.', so "V77_Application" is stored as "V77.Application".
            set { if (!String.IsNullOrEmpty(value)) { v77ObjectName = value.Replace('_', '.'); } }
        }
        /// <summary>
        /// 0 means no limit, per the description; nothing here sets the field, so a new instance
        /// starts at 0.
        /// </summary>
        [ml_Description("BLL-Xg-697", "The maximum number of simultaneous asynchronous calls. 0 - no restrictions")]
        public int MaxConcurrentInvokes
        {
            get { return this._nMaxConcurrentInvokes; }
            set { this._nMaxConcurrentInvokes = value; }
        }
        public override string GetDisplayTextForAction(Warehouse.InvokeMethodAction action)
        {
            return "";
        }
        public override Type GetResultType(Warehouse.InvokeMethodAction action)
        {
            return null;
        }
    }
}
