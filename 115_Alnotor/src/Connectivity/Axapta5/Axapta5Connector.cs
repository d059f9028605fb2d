/*
 * Stores seven connection settings (user name, domain, password, company, language, object server
 * and configuration name) on a ConnectorTypical-derived connector that does no work of its own.
 * Each setting is a plain get/set over a private field with no checks. The connector reports
 * itself initialized at all times, and its action queries answer empty text and a null type.
 */
using System;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Connectivity.Axapta5
{
    [ComVisible(false)]
    public class Axapta5Connector : ConnectorTypical
    {
        /// <summary>
        /// Each field starts null and takes whatever is assigned, so an unset setting reads back as
        /// null rather than empty.
        /// </summary>
        private string userName;
        private string domain;
        private string password;
        private string company;
        private string language;
        private string objectServer;
        private string configurationName;

        /// <summary>
        /// Ignores the action: the same empty text comes back for every one.
        /// </summary>
        public override string GetDisplayTextForAction(Warehouse.InvokeMethodAction action)
        {
            return "";
        }
        /// <summary>
        /// Null for every action, so no result type is declared.
        /// </summary>
        public override Type GetResultType(Warehouse.InvokeMethodAction action)
        {
            return null;
        }
        [System.ComponentModel.Browsable(false)]
        public override bool Initialized
        {
            get { return true; }
        }
        // 082's ConnectorBase members: a settings entry has nothing to start, and a call to it returns nothing.
        public override void Initialize() { }
        public override void Deinitialize() { }
        public override object InvokeMethod(string methodName, object[] args) { return null; }
        /// <summary>
        /// BLL99w-661 and BLL99w-663 are the same keys and texts that the 1C connectors use for
        /// their user name and password.
        /// </summary>
        [ml_Description("BLL99w-661", "User name.")]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        [ml_Description("BLL99w-662", "The domain in which the user is registered.")]
        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }
        [ml_Description("BLL99w-663", "Password.")]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        [ml_Description("BLL99w-664", "Company.")]
        public string Company
        {
            get { return company; }
            set { company = value; }
        }
        [ml_Description("BLL99w-665", "Language.")]
        public string Language
        {
            get { return language; }
            set { language = value; }
        }
        [ml_Description("BLL99w-666", "Object Server.")]
        public string ObjectServer
        {
            get { return objectServer; }
            set { objectServer = value; }
        }
        [ml_Description("BLL99w-667", "Name of the configuration.")]
        public string ConfigurationName
        {
            get { return configurationName; }
            set { configurationName = value; }
        }
    }
}
