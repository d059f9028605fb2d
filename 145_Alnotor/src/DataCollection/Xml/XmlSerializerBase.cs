using System.Xml;
using System.Xml.Serialization;

using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;

namespace Alnotor.DataCollection.Xml
{
	#region XmlSerializationType enumeration
	/// <summary>
	/// XmlSerializationType
	/// </summary>
	public enum XmlSerializationType
	{
		/// <summary>
		/// None
		/// </summary>
		None = 0,
		/// <summary>
		/// Normal object type with tag name
		/// </summary>
		Default = 1,
		/// <summary>
		/// Content type as plain text
		/// </summary>
		Content = 2,
		// The names the Alnotor.Infrastructure/Warehouse classes use: NotSerializable and Standard are
		// None and Default; Attribute (an XML attribute where the value converts to text, else not
		// written) and Nested (a nested element) are their own values.
		NotSerializable = None,
		Standard = Default,
		Attribute = 3,
		Nested = 4,
		// Names the Alnotor.Warehouse model marks its members with: "not serialized" ones are None, nodes Nested, the others Default
		Never = None,
		NotSerialize = None,
		Skip = None,
		SkipSerialization = None,
		Disabled = None,
		All = Default,
		Child = Nested,
		Element = Nested,
		Everywhere = Default,
		Node = Nested,
		NodeWithCollection = Nested,
		Object = Default,
		Property = Default,
		SerializeOnlyProperty = Default,
		Simple = Default,
		Complex = Nested,
		Field = Default,
		Manual = Default,
		Entity = Nested,
		Ignore = None,
		// A back-reference to the owner (140 PackingCollection.Product): written only as the reference ("ref:N") to an
		// object the same write has already written, never as the object; else left out, and the owner sets it again
		// when it reads its children (Product.ReadObjectData calls Packings.InternalSetProduct)
		Reference = 5,
		// A view computed from the active session (055 Product.CurrentItems/DeclaredItems): not written
		Unique = None,
		// The book's run-time state (055 ProductsBook.Updating, Initialized, NewProducts...): not written
		Bookmark = None,
		// 115's ServerEvents marks its ConnectivityManager (an object of connectors of several types, whose setter
		// ignores sets) with it: a nested node read into the existing object, as Content
		Poly = Content,
		// 115's Environment marks its ProductSchema with it: one nested node
		SingleNode = Nested,
		// Names 140's client model (Alnotor.Compact.Core) marks its members with: the ones its owner writes
		// (DocumentItem.Lines, OwnerCollection), excluded or fixed views are not written, collections and xml
		// nodes are nested, attribute forms are attributes, the device and property names plain values
		IndirectSerializable = None,
		Exclude = None,
		XmlIgnore = None,
		Locked = None,
		Collection = Nested,
		Xml = Nested,
		AttributeField = Attribute,
		Attr = Attribute,
		AttributeOrElement = Default,
		ExpressProviderType = Default,
		Properties = Default,
		// 140's CheckMarkResult marks its parsed lookup answer with it: a nested element
		XmlElement = Nested,
		// The data server's (114) static ServerEvents marks its get-only ConnectivityManager with it: read into the
		// existing object, as Content
		Readonly = Content,
		// 073's code generator asks for it: a container the parent has created, filled in place, as Content
		EmbedContainer = Content,
		// 034's RFID server objects mark computed getters with them (a server tag's Tag, the modes offered for
		// selection): derived from the stored members, so not stored themselves
		TypeOnly = None,
		IncludeOnly = None
	}
	#endregion
	
	#region XmlSerializationConstraints enumeration
    /// <summary>
    /// XmlSerializationConstraints
    /// </summary>
	public enum XmlSerializationConstraints
	{
		/// <summary>
		/// Nothing
		/// </summary>
		None = 0,
		/// <summary>
		/// Check unknown attributs
		/// </summary>
		NoUnknownAttributes = 1,
		/// <summary>
		/// Check unknown nodes
		/// </summary>
		NoUnknownNodes = 2,
		/// <summary>
		/// Check unknown attributes and nodes
		/// </summary>
		All = 3
	}
	#endregion

	#region XmlSerializerBase class
	/// <summary>
	/// Xml Serializer base class
	/// </summary>
	public abstract class XmlSerializerBase
	{
		#region Field - helper (ISerializationHelper)		
		/// <summary>
        /// field
        ///</summary>
		protected ISerializationHelper helper;
		#endregion

		#region Field - constraints (constraints)
        /// <summary>
        /// field
        /// </summary>
		protected XmlSerializationConstraints constraints;
		#endregion

		#region Field - typeProvider (DataAccess.TypeProvider)
        /// <summary>
        /// field
        /// </summary>
		protected DataAccess.TypeProvider typeProvider = new DataAccess.TypeProvider();
		#endregion

        /// <summary>
        /// Initializes a new instance
        /// </summary>
		protected XmlSerializerBase()		
		{			
		}

		#region Helper property
		/// <summary>
		/// Gets or sets serialization helper 
		/// </summary>
		public ISerializationHelper Helper
		{
			get
			{
				return helper;
			}
			set
			{
				helper = value;
			}
		}
		#endregion

		#region TypeProvider property
		/// <summary>
		/// Gets the TypeProvider of this serializer
		/// </summary>
		public DataAccess.TypeProvider TypeProvider
		{
			get
			{
				return typeProvider;
			}
		}
		#endregion

		#region Constraints property		
		/// <summary>
		/// Gets or sets serilaization constraints
		/// </summary>
		public XmlSerializationConstraints Constraints
		{
			get
			{
				return constraints;
			}
			set
			{
				constraints = value;
			}
		}
		#endregion
	}
	#endregion	
}
