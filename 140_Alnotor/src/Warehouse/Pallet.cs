/*
 * Pallet identifies a pallet by its barcode. Setting a barcode that contains "(" also tries to
 * parse it as EAN-128, and that parsed value backs the "EAN128" field, SelectedProduct and
 * writable defined fields tied to an application identifier. Read-only defined fields are instead
 * computed by evaluating the field's template with the pallet bound as both "Item" and "this".
 * PalletCollection holds only Pallet objects, rejects replacing items by index, and serializes as
 * an item array plus a count.
 */
using System;
using System.Collections;

using System.Runtime.InteropServices;
using Alnotor.DataCollection;

using Alnotor.DataCollection.Xml;

using System.Runtime.Serialization;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Палетка
	/// </summary>
	[Intellisense (true)]
	[EntityType (EntityTypeCode.Element)]
	[EntityBind ("Alnotor.Warehouse.Pallet")]
	[LocalizedName ("Pallet", "")]
	[Guid ("48fc4a1d-5d8c-4472-bb94-aadc10c47373")]
	public class Pallet : Expandable
	{
		#region Constructors and construction

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public Pallet ()
		{
		}

		/// <summary>
		/// Restores only the barcode, and it sets the field directly, so no EAN-128 parse runs and
		/// the parsed value stays null until Barcode is assigned again.
		/// </summary>
		private Pallet (SerializationInfo info, StreamingContext context)
		{
			Hashtable fields = new Hashtable ();

			SerializationInfoEnumerator enumerator = info.GetEnumerator ();
			while (enumerator.MoveNext ()) {
				SerializationEntry entry = enumerator.Current;
				fields.Add (entry.Name, entry.Value);
			}

			if (fields.Contains ("barcode")) {
				barcode = Convertion.Convert (fields ["barcode"], typeof(string)) as string;
			}
		}
		#endregion

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public FieldInfoCollection DefinedFields {
			get;
			set;
		}

		private string barcode = null;
		private Ean128 _ean128 = null;

		/// <summary>
		/// Created once and exposed without a setter; callers change its contents, not the
		/// collection instance.
		/// </summary>
		private StringCollection classificatorIds = new StringCollection ();

		/// <summary> The ids of the pallet's classificators (ClassificatorCondition). </summary>
		public StringCollection ClassificatorIds {
			get { return classificatorIds; }
		}

		[LocalizedName ("Barcode", "")]
		[Primary]
		public string Barcode {
			get {
				return barcode;
			}
			set {
				if (barcode != value) {
					// The old parse is dropped first so a stale EAN-128 value never survives a
					// barcode change; a code without "(" or one that fails to parse leaves it
					// null.
					_ean128 = null;
					barcode = value;
					if (barcode != null && Barcode.IndexOf ("(") >= 0) {
						try {
							_ean128 = Ean128.Parse (barcode);
						} catch {
						}
					}
					OnBarcodeChanged ();
				}
			}
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public override string ToString ()
		{
			return barcode;
		}

		public Alnotor.Warehouse.PackedProduct SelectedProduct {
			get {
				// Only the compact EAN-128 variant carries a selected product; any other case
				// gives null.
				if (_ean128 != null && _ean128 is Ean128Compact) {
					return (_ean128 as Ean128Compact).SelectedProduct;
				}
				return null;
			}
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public override object GetField (string fieldName)
		{
			// The name "EAN128" is matched without regard to case and returns the parsed barcode,
			// which may be null.
			if (String.Equals (fieldName, "EAN128", StringComparison.OrdinalIgnoreCase))
				return _ean128;
			object baseGetfield = base.GetField (fieldName);
			if (baseGetfield != null) {
				return baseGetfield;
			}
			// Defined fields are consulted only when the base lookup returned null; a field that
			// is not defined falls back to the base lookup again.
			if (DefinedFields != null) {
				FieldInfo fi = DefinedFields.FindByFieldName (fieldName);
				if (fi != null) {
					return GetDefinedFieldValue (fi);
				}
			}
			return base.GetField (fieldName);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public override FieldGroup GetAssociatedFieldGroup (string groupName)
		{
			if (DefinedFields != null) {
				FieldGroup fGroup = GetFieldGroup (groupName, DefinedFields);
				if (fGroup != null)
					return fGroup;
			}
			return base.GetAssociatedFieldGroup (groupName);
		}

		private object GetDefinedFieldValue (FieldInfo fi)
		{
			// A writable defined field takes its value from the parsed barcode by its application
			// identifier, and an identifier of -1 or a missing parse gives null.
			if (!fi.ReadOnly) {
				if (fi.EanAI == -1)
					return null;
				if (_ean128 == null)
					return null;
				return _ean128.GetValue (fi.EanAI);
			} else {
				// Both variable names are bound to this pallet so a template can refer to it
				// either way.
				ActionSessionTempEx tmp = new ActionSessionTempEx (ActionSession.ActiveSession, null, null, new string[]{ "Item", "this" });
				tmp.SetVariableValue ("Item", this);
				tmp.SetVariableValue ("this", this);
				return tmp.EvaluateFieldInfoTemplateToPrimitiveValue (fi);
			}
		}

		protected virtual void OnBarcodeChanged ()
		{
		}
	}

	/// <summary>
	/// Коллекция обьектов класса <see cref="Warehouse.Pallet"/>.
	/// </summary>
	[EntityType (EntityTypeCode.Collection)]
	[LocalizedName ("Pallet[]", "")]
	public class PalletCollection : CollectionBase, ISerializable
	{
		#region ctor
		public PalletCollection ()
		{
		}

		public PalletCollection (System.Collections.ICollection collection)
		{
			// Every element is validated before any is added, so one invalid element leaves the
			// new collection empty.
			if (collection == null)
				throw new ArgumentNullException ("collection");

			foreach (object o in collection) {
				OnValidate (o);
			}
			InnerList.AddRange (collection);
		}
		#endregion

		#region serialization
		private PalletCollection (SerializationInfo info, StreamingContext context)
		{
			// The list is rebuilt from the whole stored array and set straight into
			// CollectionBase's non-public "list" field, which bypasses OnValidate.
			Array arr = info.GetValue ("_items", typeof(object)) as Array;
			int cnt = (int) Convertion.Convert (info.GetValue ("_count", typeof(string)), typeof(int));

			System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField ("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			fi.SetValue (this, new ArrayList (arr));
		}

		void ISerializable.GetObjectData (SerializationInfo info, StreamingContext context)
		{
			// Writes the items and count under the names the deserializing constructor reads.
			info.AddValue ("_items", InnerList.ToArray ());
			info.AddValue ("_count", InnerList.Count);
		}
		#endregion

		protected override void OnValidate (object element)
		{
			// Subclasses of Pallet are accepted; null or any other type throws ArgumentException
			// with a message naming the rejected element.
			if ((element == null) || (!typeof(Pallet).IsAssignableFrom (element.GetType ())))
				throw new ArgumentException (this.GetType ().ToString () + " cannot contain '" +
					(element == null ? "<null>" : element.ToString ()) + "'. It can only contain objects of " + typeof(Pallet).FullName + " type");

			base.OnValidate (element);
		}

		protected override void OnSet (int index, object oldValue, object newValue)
		{
			// Replacing an item by index is not supported, so an IList set throws; the public
			// indexer is get-only.
			throw new NotSupportedException ();
		}

		public int Add (Pallet pallet)
		{
			return List.Add (pallet);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public int IndexOf (Pallet pallet)
		{
			return List.IndexOf (pallet);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public bool Contains (Pallet pallet)
		{
			return List.Contains (pallet);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public void Remove (Pallet pallet)
		{
			List.Remove (pallet);
		}

		public Pallet this[int index] {
			get {
				return List [index] as Pallet;
			}
		}

		/// <summary>
		/// Ищет и возвращает <see cref="Alnotor.Warehouse.Pallet"/> по его штрихкоду <param name="barcode"/>.
		/// </summary>
		/// <returns><see cref="Alnotor.Warehouse.Pallet"/>, если найден, иначе <value>null</value>.</returns>
		public Pallet FindByBarcode (string barcode)
		{
			// Linear scan that returns the first pallet whose barcode is equal as a string, or
			// null; a null argument matches a pallet whose barcode is null.
			if (Count == 0)
				return null;

			foreach (Pallet p in this) {
				if (p.Barcode == barcode) {
					return p;
				}
			}

			return null;
		}
	}
}
