using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// An expandable node of a SOAP message that carries a <see cref="Name"/>,
    /// an <see cref="XmlNamespace"/> and a <see cref="Value"/>.
    /// </summary>
    [Guid("F655C31C-E029-4633-89D8-BBC4DD3C2276")]
    [ProgId("Alnotor.Warehouse.SoapMessageNode")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SoapMessageNode : Expandable
    {
        /// <summary>
        /// Initializes a new instance of the SoapMessageNode class.
        /// </summary>
        public SoapMessageNode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the SoapMessageNode class.
        /// </summary>
        /// <param name="name">The name property.</param>
        public SoapMessageNode(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the SoapMessageNode class.
        /// </summary>
        /// <param name="name">The name property.</param>
        /// <param name="value">The value property.</param>
        public SoapMessageNode(string name, object value)
            : this(name)
        {
            // A nested node becomes a named field instead of Value, and Value stays null.
            if (value is SoapMessageNode)
            {
                var inner = value as SoapMessageNode;

                // A nested node needs a name, because that name becomes the field key.
                if (String.IsNullOrEmpty(inner.Name))
                {
                    throw new ArgumentException("Inner SoapMessageNode Name cannot be null or empty.");
                }
                // The early return leaves Value unset for nested nodes.
                SetField(inner.Name, inner);
                return;
            }

            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the SoapMessageNode class.
        /// </summary>
        /// <param name="name">The name property.</param>
        /// <param name="xmlNamespace">The XmlNamespace property.</param>
        /// <param name="value">The value property.</param>
        public SoapMessageNode(string name, string xmlNamespace, object value)
            : this(name, value)
        {
            XmlNamespace = xmlNamespace;
        }

        /// <summary>
        /// Gets or sets the name property.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the XmlNamespace property.
        /// </summary>
        public string XmlNamespace { get; set; }

        /// <summary>
        /// Gets or sets the value property.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Sets the field and updates the Name if necessary.
        /// </summary>
        /// <param name="fieldName">The name of the field to set.</param>
        /// <param name="value">The value of the field.</param>
        public override void SetField(string fieldName, object value)
        {
            // Ensure that the property name passed in matches the name of the SoapMessageNode
            if (value is SoapMessageNode)
            {
                var innerNode = value as SoapMessageNode;
                // The field key wins: a nested node stored under another key is renamed to that
                // key, which changes the caller's node object.
                if (innerNode.Name != fieldName)
                {
                    innerNode.Name = fieldName;
                }
            }

            base.SetField(fieldName, value);
        }
    }
}
