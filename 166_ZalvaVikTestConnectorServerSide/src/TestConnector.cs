/*
 * Serves a server-side connector that answers two named calls with documents built in memory, not
 * read from any store. The host sets Id, Enabled, Timeout and the timeout behaviour through plain
 * properties and calls Initialize, which only raises the initialized flag. Requests arrive through
 * InvokeMethod, which picks a branch by method name and builds a fresh result on every call,
 * stamped with the current time. The constructor prepares an XML serializer whose type provider
 * knows the warehouse Environment type.
 */
using System;

using Alnotor.Connectivity;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;
using System.Xml.Serialization;
using System.Xml;

namespace ZalvaVik_TestConnector_ServerSide
{
    ///<Metadata>
    ///<Id Value="f13e6819-1902-4ba5-9907-b019b2aa6042"/>
    ///<Name Value="My test server connector on ZalvaVik module"/>
    ///<Description Value="Probig metadata parsing ant testing connector"/>
    ///<Platform Value="All"/>
    ///<Environment Value="Server"/>
    ///</Metadata>
    public class TestConnector : IConnector
    {
        public TestConnector()
        {
			xmls = new Alnotor.DataCollection.Xml.XmlSerializer();
			xmls.TypeProvider.Add(typeof(Alnotor.Warehouse.Environment));
        }

        private Alnotor.DataCollection.Xml.XmlSerializer xmls;
        private String id;

        public String Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        private int myStringParam1;
        /// <Metadata>
        /// <DefaultValue Value = "АБРАКАДАБРА"/>
        /// <Description Value = "Just some string parametr. Anyway you can set it in MOS Configutor"/>
        /// </Metadata>
        public int MyStringParam1
        {
            get
            {
                return myStringParam1;
            }
            set
            {
                this.myStringParam1 = value;
            }
        }

        public void Initialize()
        {
            // Only sets the flag: Enabled is not checked and nothing is reset, so repeated calls
            // leave the same state.
            this.initialized = true;
        }

        private bool initialized = false;

        public bool Initialized
        {
            get
            {
                return this.initialized;
            }
        }

        private bool enabled;
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }

        //какие методы у нашего коннектора
        public object InvokeMethod(string methodName, object[] args)
        {

            // Names are matched exactly and case-sensitively. Args are positional, and `as string`
            // turns a non-string argument into null, while an array shorter than expected throws
            // IndexOutOfRangeException.
            if (methodName == "GetDocuments")
            {
                var userId = args[0] as string;
                var documentTypeName1 = args[1] as string;

                var documents = new DocumentDescriptionCollection();
                //просто генерим ид
                var dd = new DocumentDescription() {Id = Guid.NewGuid().ToString(), DocumentTypeName = documentTypeName1};
                // The name carries inline markup and the call time, so a type "Invoice" gives a
                // name ending in "Invoice от" plus DateTime.Now, and two calls at different times
                // differ.
                dd.Name = $"!!! <red>Мой новый</red> документ {documentTypeName1} от {DateTime.Now}";
                // Every generated document reports warehouse "1".
                dd.WarehouseId = "1";
                dd.CreateDate = DateTime.Now;
                documents.Add(dd);
                return documents;
            }
            else if (methodName == "GetDocument")
            {
                // Expects three args: user id, document id and type name. The returned document
                // echoes the requested id, so any id, including one from GetDocuments, gets a
                // matching document.
                var userId = args[0] as string;
                var documentId1 = args[1] as string;
                var documentTypeName1 = args[2] as string;
                
                var document = new Document();
                document.Id = documentId1;
                document.DocumentTypeName = documentTypeName1;
                document.Name = $"!!! <red>УРА</red>, мой новый документ {documentTypeName1} от {DateTime.Now}";
                document.UserId = userId;
                document.WarehouseId = "1";
                document.CreateDate = DateTime.Now;
                return document;
            }
            // Any other method name, including null, falls through to here.
            return null;
        }

        private int timeout;
        public int Timeout
        {
            get
            {
                return this.timeout;
            }
            set
            {
                this.timeout = value;
            }
        }

        /// <summary>
        /// default() gives the type's zero value until the host assigns one.
        /// </summary>
        private TimeoutBehavaior timeoutBehavaior = default(TimeoutBehavaior);
        public TimeoutBehavaior TimeoutBehavaior
        {
            get
            {
                return this.timeoutBehavaior;
            }
            set
            {
                this.timeoutBehavaior = value;
            }
        }

        // The members the server's IConnector added since this sample was written: no licence limitation, no device
        // information in the arguments, the host's timeout, no text or result type of its own for the designer.
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        /// <summary>
        /// Explicit implementation makes these members reachable only through the interface, not
        /// through a TestConnector reference.
        /// </summary>
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }
        string IConnector.GetDisplayTextForAction(InvokeMethodAction action) { return ""; }
        Type IConnector.GetResultType(InvokeMethodAction action) { return null; }

    }
}
