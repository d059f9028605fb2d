/*
 * Describes a client session held by the server: its id, the client address, device data and the
 * id of the server database it came from. It is exposed to COM under a fixed Guid and ProgId with
 * an AutoDual class interface. GetConnector resolves that database through GetServerAppInstance
 * and caches a StorageConnector selected for it. GetServerAppInstance searches the app instances
 * listed by AppsManager for settings that carry the same server id.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Cells.CellSearchCodes;
using Alnotor.Warehouse.Cards;

namespace Alnotor.Warehouse
{
    [Guid("99CCE094-6ADD-486b-9076-236A138F460D")]
    [ProgId("Alnotor.Warehouse.ServerSession")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ServerSession : BusinessObject
    {
        private string id = "";
        private string clientIP = "";
        private DeviceInfo deviceInfo = null;
        /// <summary>
        /// Created by the first successful GetConnector call and reused by later calls.
        /// </summary>
        private StorageConnector connector = null;

        public ServerSession()
        {
        }

        public string Id
        {
            get 
            { 
                return id; 
            }
            set 
            { 
                id = value;
            }
        }

        public string ClientIP
        {
            get 
            { 
                return clientIP; 
            }
            set 
            { 
                clientIP = value;
            }
        }

        public DeviceInfo DeviceInfo
        {
            get 
            { 
                return deviceInfo; 
            }
            set 
            { 
                deviceInfo = value;
            }
        }

        public string ServerAppInstanceId { get; set; }

        public StorageConnector GetConnector()
        {
            // If locating the database throws, the field stays null, so the next call tries again
            // from the start.
            if (connector != null) 
                return connector;

            Alnotor.Infrastructure.AppInstance appInstance = GetServerAppInstance();

            connector = new StorageConnector();
            connector.SelectCurrentApp(appInstance.Id);
            return connector;
        }

        /// <summary>
        /// Находит серверную базу по ServerAppInstanceId и возвращает соответствующий объект AppInstance.
        /// </summary>
        /// <returns>AppInstance серверной базы</returns>
        public Alnotor.Infrastructure.AppInstance GetServerAppInstance()
        {
            // Without a server database id there is nothing to match against, so the lookup fails
            // at once.
            if (string.IsNullOrEmpty(this.ServerAppInstanceId))
                throw new System.Exception(MultiLang.TR.Translate("AZ6rjw-195", "The server session object does not contain information about the server database from which it was received."));

            Alnotor.Infrastructure.AppsManager manager = new Alnotor.Infrastructure.AppsManager();

            Alnotor.Infrastructure.AppInstance res = null;

            // The first instance whose settings report the same ServerAppInstanceId is used; an
            // instance whose settings cannot be read is logged and skipped, and the search
            // continues.
            foreach (Alnotor.Infrastructure.AppInstance app in manager.GetAppInstances(true))
            {
                try
                {
                    if (ServerAppInstanceId == app.GetSettings().ServerAppInstanceId)
                    {
                        res = app;
                        break;
                    }
                }
                catch (System.Exception)
                {
                    Alnotor.Log.Write(string.Format(MultiLang.TR.Translate("AZ6rjg-194", "Error accessing the '{0}' database settings ({1})"), app.Name, app.Id));
                }
            }

            if (res == null)
                throw new System.Exception(string.Format(MultiLang.TR.Translate("AZ6riw-193", "Couldn't find a connection to the server database with ID= '{0}'"), ServerAppInstanceId));

            return res;
        }
        
        /// <summary>
        /// Raises a plain Exception carrying the message that the caller passes in.
        /// </summary>
        public void ThrowException(string message)
        {
            throw new Exception(message);
        }
    }
}
