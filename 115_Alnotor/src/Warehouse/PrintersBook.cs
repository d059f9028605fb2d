#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

#endregion

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Stores a collection of printer.
	/// This is a singleton class (only one instance can exist)
	/// <seealso cref="Printer"/>
	/// <seealso cref="PrinterCollection"/>
	/// </summary>
	[EntityBindAttribute("Alnotor.Warehouse.PrintersBook")]
    [Guid("48ea48e0-7d61-4c8e-a7cc-c0f1cad9c416")]
    [ProgId("Alnotor.Warehouse.PrintersBook")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintersBook : BusinessObject
	{
		#region [ Constructors ]

		/// <summary>
		/// Stores a collection of printers.
		/// This is a singleton class (only one instance can exist)
		/// <seealso cref="Printer"/>
		/// <seealso cref="PrinterCollection"/>
		/// </summary>
		public PrintersBook()
		{
			#region [ Integration with legacy data readers ]

			// The assembly must be registered before a reader is obtained so the serialization
			// layer can resolve the types in this file.
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(PrintersBook).Assembly))
				SerializationContext.RegisteredAssemblies.Add(typeof(PrintersBook).Assembly);

			// The reader is bound to the singleton key used again by Persist; both must stay the
			// same string.
			this.dataReader = (ISerializationReader)SerializationContext.GetReader("Alnotor.Warehouse.PrintersBook");

			#endregion	
		}

        public void Persist()
        {
            // Writes the whole book, printers and mappings together, under one singleton key.
            this.dataReader.WriteSingletonData("Alnotor.Warehouse.PrintersBook", typeof(PrintersBook));
        }

        /// <summary>
        /// The reader belongs to this process and is kept out of the serialized data.
        /// </summary>
        [NonSerialized]
        private Alnotor.DataCollection.DataAccess.ISerializationReader dataReader;

		#endregion

		#region [ Properties ]

		/// <summary>
		/// The collections are created eagerly and exposed without setters, so callers edit them in
		/// place and they are never null.
		/// </summary>
		private PrinterCollection printers = new PrinterCollection();

		/// <summary>
		/// Gets the collection containing the these printers.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.PrinterCollection()")]
		public PrinterCollection Printers
		{
			get { return this.printers; }
		}


		private PrinterMappingCollection printerMappings = new PrinterMappingCollection();

		/// <summary>
		/// Gets the collection containing the these printerMappings.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.PrinterMappingCollection()")]
		public PrinterMappingCollection PrinterMappings
		{
			get { return this.printerMappings; }
		}

		private string version = "";

        public string Version
		{
			get { return this.version; }
			set { this.version = value; }
		}

		/// <summary>
		/// Gives the book a fresh random version string; equal strings mean the same saved state,
		/// with no ordering between versions.
		/// </summary>
		public void UpdateVersion()
		{
			this.version = Guid.NewGuid().ToString();
		}

		#endregion
	}
}
