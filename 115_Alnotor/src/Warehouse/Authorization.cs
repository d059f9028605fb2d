using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ICSharpCode.SharpZipLib.Zip;
using MultiLang;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Design;
using Alnotor.DataCollection.Xml;
using Alnotor.Forms;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Данные об авторизации пользователя в системе.
    /// </summary>
    [ComVisible(false)]
    public class Authorization
    {
        private string version = null;
        /// <summary>
        /// Both collections are created here and have no setters, so they are never null.
        /// </summary>
        private UserCollection users = new UserCollection();
        private UserGroupCollection groups = new UserGroupCollection();

        /// <summary>
        /// Данные об авторизации пользователя в системе.
        /// </summary>
        public Authorization()
        {
        }
        
        /// <summary>
        /// Версия, меняется при любых изменениях своих полей и коллекций.
        /// </summary>
        [ReadOnly(true)]
        [Category("Контроль версий")]
        public string Version
        {
            get
            {
                // A null or empty version is replaced with a new GUID on first read and kept
                // afterwards, so reading never returns empty. Setting it to empty makes the next
                // read generate a fresh one.
                if (string.IsNullOrEmpty(version))
                    version = Guid.NewGuid().ToString();
                return version;
            }
            set
            {
                version = value;
            }
        }
        
        /// <summary>
        /// Список имен пользователей.
        /// </summary>
        public UserCollection Users
        {
            get
            {
                return users;
            }
        }

        public UserGroupCollection Groups
        {
            get { return groups; }
        }
    }
}
