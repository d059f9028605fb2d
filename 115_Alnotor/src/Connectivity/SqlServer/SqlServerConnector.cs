/*
 * Holds the settings of a SQL Server connector and describes, for a tree view, how each action
 * looks and what type its call yields. GetDisplayTextForAction builds a label from the action's
 * session variable and its "query" parameter. GetResultType turns the method name, with an
 * optional "stored_" prefix, into a result type. The class attributes name a checking form and a
 * parameter form by string from a design assembly. InvokeMethod returns null.
 */
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Alnotor.Connectivity.SqlServer
{
    [ConnectorCheckingForm("Alnotor.Warehouse.Design.SqlServerConnectorCheckingForm, Alnotor.ZalvaVik.Design")]
    [ConnectorInvokeParams("Alnotor.Warehouse.Design.SqlServerAllParamsForm, Alnotor.ZalvaVik.Design")]
    [ComVisible(false), DisplayTypeName("MsSql server")]
    public class SqlServerConnector : IConnector
    {
        private string id;
        private bool enabled;
        private string msConnectionString;
        private int timeout = 0;
        private TimeoutBehavaior timeoutBehavaior = Alnotor.Connectivity.TimeoutBehavaior.ThrowException;
        private string dataSource = "";
        /// <summary>
        /// Windows authentication is on by default, so the Password property starts out empty and
        /// ignores writes.
        /// </summary>
        bool integratedSecurity = true;
        string userId = "";
        private string password = "";
        string initialCatalog = "";

        public SqlServerConnector() { }

        #region IConnector Members
        [Description("Идентификатор.")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        [Browsable(false)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// Exposed as a string although stored as the enum. Reading returns the enum name, e.g.
        /// "ThrowException". Writing parses case-insensitively, so "throwexception" works, while an
        /// unknown name makes Enum.Parse throw.
        /// </summary>
        public string TimeoutBehavaior
        {
            get { return timeoutBehavaior.ToString(); }
            set { timeoutBehavaior = (TimeoutBehavaior)Enum.Parse(typeof(TimeoutBehavaior), value, true); }
        }
        [Description("Имя сервера.")]
        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }
        [Description("Аутентификация Windows.")]
        public bool IntegratedSecurity
        {
            get { return integratedSecurity; }
            set { integratedSecurity = value; }
        }
        [Description("Имя пользователя.")]
        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        [Description("Пароль.")]
        public string Password
        {
            // While IntegratedSecurity is true, reads return "" and writes are dropped, so set
            // IntegratedSecurity to false before Password. A stored password survives switching
            // back to true and shows again once it is false.
            get { return IntegratedSecurity ? "" : password; }
            set { if (!IntegratedSecurity) password = value; }
        }

        [Description("Каталог.")]
        public string InitialCatalog
        {
            get { return initialCatalog; }
            set { initialCatalog = value; }
        }
        /// <summary>
        /// This connection string is kept apart from DataSource, UserId, Password and
        /// InitialCatalog and is not built from them here.
        /// </summary>
        [Description("Строка подключения к базе ZalvaVik.")]
        public string ZalvaVikConnectionString
        {
            get
            {
                return msConnectionString;
            }
            set
            {
                msConnectionString = value;
            }
        }
        /// <summary>
        /// Получить текст для дерева
        /// </summary>
        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            // With SessionVariable "rows" and a query parameter "SELECT 1" the label is "rows =
            // SELECT 1"; a missing variable shows "?". An empty MethodName appends its note
            // directly before the query text or "???", with no separator.
            var t = string.IsNullOrEmpty(action.SessionVariable) ? "?" : action.SessionVariable;
            t += " = ";
            if (string.IsNullOrEmpty(action.MethodName))
                t += "не определен тип вызова";
            var p = action.Parameters.FindByName("query");
            if (p == null)
                t += "???";
            else
                t += p.Value;
            return t;
        }
        /// <summary>
        /// Получить результат метода
        /// </summary>
        public Type GetResultType(InvokeMethodAction action)
        {
            var method = action.MethodName;
            // MethodName must not be null, since StartsWith is called on it. For "stored_query" an
            // "@return" parameter yields InvokeResult; otherwise the 7-character prefix is removed
            // and "query" decides the type.
            if (action.MethodName.StartsWith("stored_"))
            {
                if (action.Parameters.FindByName("@return") != null)
                    return typeof(InvokeResult);
                method = action.MethodName.Substring(7);
            }
            // The names are matched exactly: "query" gives RowCollection, "scalar" object and
            // "nonquery" int. Any other name, or a different case such as "Query", gives null.
            if (method == "query")
                return typeof(RowCollection);
            if (method == "scalar")
                return typeof(object);
            if (method == "nonquery")
                return typeof(int);
            return null;
        }

        #endregion
    }
}
