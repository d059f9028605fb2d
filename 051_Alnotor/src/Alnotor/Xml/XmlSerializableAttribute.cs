using System;

namespace Alnotor.Xml {
	/// <summary>
	/// Marks object, event or property to exclude/include serialization
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Event)]
	public class XmlSerializableAttribute : Attribute {
		private XmlSerializationType type;
		/// <summary>
		/// Stays false unless the property is set; no constructor sets it.
		/// </summary>
		private bool suppressStringConvertion;

		/// <summary>
		/// Initializes a new instance of XmlSerializableAttribute class
		/// </summary>
		public XmlSerializableAttribute() : this(XmlSerializationType.Default) {
		}

		/// <summary>
		/// Initializes a new instance of XmlSerializableAttribute class
		/// </summary>
		public XmlSerializableAttribute(bool serializable) : this(serializable ? XmlSerializationType.Default : XmlSerializationType.DoNotSerialize) {
		}

		/// <summary>
		/// Initializes a new instance of XmlSerializableAttribute class
		/// </summary>
		public XmlSerializableAttribute(XmlSerializationType type) {
			this.type = type;
		}

		/// <summary>
		/// Type of object serialization
		/// </summary>
		public XmlSerializationType SerializationType {
			get {
				return type;
			}
		}

		/// <summary>
		/// Suppresses string conversion
		/// </summary>
		public bool SuppressStringConvertion {
			get {
				return suppressStringConvertion;
			}
			set {
				suppressStringConvertion = value;
			}
		}
	}
}
