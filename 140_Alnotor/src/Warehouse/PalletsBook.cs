/*
 * PalletsBook keeps the session's pallets in static fields and reads and writes them as singleton
 * data through a serialization reader named "Alnotor.Warehouse.PalletsBook". During document
 * exchange, callers of Pallets get a separate snapshot list. The _serializing flag lets the reader
 * and writer see the main list instead. Update refreshes the snapshot after loading, and Persist
 * makes the snapshot the main list before writing.
 */
using System;
using System.ComponentModel;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// <see cref="Warehouse.Pallet"/> сессии.
	/// </summary>
	[EntityType (EntityTypeCode.SingletonData)]
	[EntityBind ("Alnotor.Warehouse.PalletsBook")]
	[LocalizedName ("PalletsBook", "")]
	public class PalletsBook
	{
		#region ctor and init

		private PalletsBook ()
		{
		}

		[NonSerialized]
		static ISerializationReader dataReader;

		private static ISerializationReader DataReader {
			get {
				// The reader is created again whenever the documents path changes, and the
				// assembly is registered with the serialization context first, once only.
				if (dataReader == null ||
				    ((dataReader as XmlSerializationReader).DocumentsRoot != PathConfiguration.DocumentsPath)) {
					if (!SerializationContext.RegisteredAssemblies.Contains (typeof(PalletsBook).Assembly))
						SerializationContext.RegisteredAssemblies.Add (typeof(PalletsBook).Assembly);
					dataReader = SerializationContext.GetReader ("Alnotor.Warehouse.PalletsBook");
				}
				return PalletsBook.dataReader;
			}
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public static void Deinitialize ()
		{
			// Clears every static value; the next DataReader access creates a fresh reader.
			dataReader = null;
			pallets = new PalletCollection ();
			_retPallets = new PalletCollection ();
			version = "";
		}
		#endregion

		#region Methods

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public static void Persist ()
		{
			lock (DataReader) {
				_serializing = true;
				try {
					// In document exchange, edits made through Pallets live in the snapshot, so it
					// replaces the main list before writing.
					if (MainApp.InDocumentExchange) {
						pallets = _retPallets;
					}
					DataReader.WriteSingletonData ("Alnotor.Warehouse.PalletsBook", typeof(PalletsBook));
				} finally {
					_serializing = false;
				}
			}
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public static void Update ()
		{
			try {
				lock (DataReader) {
					// Set before reading so the Pallets getter returns the main list, not the
					// snapshot, while the data is read.
					_serializing = true;
					DataReader.ReadSingletonData ("Alnotor.Warehouse.PalletsBook", typeof(PalletsBook));
				}
			} catch {
				// On a failed read, the version and list are cleared and the exception is
				// rethrown; the finally block still rebuilds the snapshot in exchange mode.
				version = "";
				PalletsBook.pallets = new PalletCollection ();
				throw;
			} finally {
				_serializing = false;
				if (MainApp.InDocumentExchange) {
					CopyPallets ();
				}
			}
		}

		private static void CopyPallets ()
		{
			// A shallow copy: a new collection holding the same Pallet objects, so adding or
			// removing in the snapshot does not change the main list until Persist.
			_retPallets = new PalletCollection ();
			foreach (Pallet p in pallets) {
				_retPallets.Add (p);
			}
		}
		#endregion
		#region Properties

		[DefaultValue ("code: new Alnotor.Warehouse.PalletCollection()")]
		[LocalizedName ("Pallets", "")]
		public static PalletCollection Pallets {
			get {
				lock (DataReader) {
					// Outside serialization, exchange mode hands out the snapshot; otherwise the
					// main list is returned.
					if (MainApp.InDocumentExchange && !_serializing) {
						return _retPallets;
					}

					return PalletsBook.pallets;
				}
			}
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public static string Version {
			get {
				return version;
			}
			set {
				version = value;
			}
		}

		#endregion

		private static PalletCollection pallets = new PalletCollection ();

		[NonSerialized]
		static bool _serializing = false;

		[NonSerialized]
		static PalletCollection _retPallets = new PalletCollection ();

		private static string version = "";

	}
}
