/*
 * Holds the full list of pallets as one singleton record that is loaded and saved through a
 * serialization reader bound to a fixed key; Version can be regenerated to mark a change.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.Reflection;

namespace Alnotor.Warehouse
{
/// <summary>
	/// A book of pallets stored as singleton data.
	/// </summary>
    [EntityBind("Alnotor.Warehouse.PalletsBook")]
    [Guid("3226356e-a73d-4564-ab71-cca27404c4fa")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.PalletsBook")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PalletsBook : BusinessObject
	{
        /// <summary>
        /// Marked NonSerialized so the reader itself is not stored with the book's data.
        /// </summary>
        [NonSerialized]
        private ISerializationReader dataReader = null;
        private PalletCollection pallets = new PalletCollection();
        private string version = "";

        /// <summary>
        /// Creates an single PalsBook 
        /// </summary>
        public PalletsBook()
        {
            // Adds this assembly to the registered list only when it is missing, before the reader
            // for the book's key is requested.
            if (!SerializationContext.RegisteredAssemblies.Contains(typeof(PalletsBook).Assembly))
                SerializationContext.RegisteredAssemblies.Add(typeof(PalletsBook).Assembly);
            dataReader = SerializationContext.GetReader("Alnotor.Warehouse.PalletsBook");
        }
        /// <summary>
        /// Save data to source
        /// </summary>
        public void Persist()
        {
            // Writes this object under the same key that was used to obtain the reader in the
            // constructor.
            dataReader.WriteSingletonData("Alnotor.Warehouse.PalletsBook", this);
        }

        [System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.PalletCollection()")]
        public PalletCollection Pallets
        {
            get { return pallets; }
            set { pallets = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public void UpdateVersion()
        {
            // Each call stores a fresh random GUID string, so the version read before a call
            // always differs from the one read after it.
            version = System.Guid.NewGuid().ToString();
        }
    }
}
