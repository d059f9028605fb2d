/*
 * An action that sets or removes a classifier on a target. It stores a classifier id or a source,
 * kept mutually exclusive by the setters, plus a target string. The four SetFor… booleans have no
 * fields of their own; each getter compares target with a braced key, and each setter with true
 * overwrites target while false does nothing, so at most one reads true. XML reading restores the
 * three strings first and then the flags, and WriteXmlAttributes writes the three strings after
 * the base attributes.
 */
using System;
using Alnotor.Security.Cryptography;
using System.ComponentModel;
using Alnotor.Warehouse.Design;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Установка/Снятие признака (классификатора).
	/// </summary>
	[ProgId("Alnotor.Warehouse.SetClassificatorAction")]
	[ClassInterface(ClassInterfaceType.AutoDual), Guid("D5C3775D-86B3-451d-AAA5-B908ABCBAAB6")]
	[DisplayTypeName("Установка/снятие признака")]
	[Icon("Action - Установка-снятие признака")]
	public class SetClassificatorAction : Action, IXmlSelfSerializable
	{
		string classificatorId;
		string target;
		string source;

		public SetClassificatorAction ()
		{

		}

		/// <summary>
		/// target is read before the flags, so any flag saved as true overwrites it.
		/// Convert.ToBoolean(null) is false, so a missing flag leaves target alone. If several are
		/// true, the last one applied wins, in the order Document, FirstStorage, SecondStorage,
		/// Product.
		/// </summary>
		SetClassificatorAction (XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater)
		{
			classificatorId  = formater.ReadAttribute(schema, "classificatorId", false) as string;
			source    = formater.ReadAttribute(schema, "source", false) as string;
			target    = formater.ReadAttribute(schema, "target", false) as string;

			SetForDocument       = Convert.ToBoolean(formater.ReadAttribute(schema, "setForDocument", false));
			SetForFirstStorage   = Convert.ToBoolean(formater.ReadAttribute(schema, "setForFirstStorage", false));
			SetForSecondStorage  = Convert.ToBoolean(formater.ReadAttribute(schema, "setForSecondStorage", false));
			SetForProduct        = Convert.ToBoolean(formater.ReadAttribute(schema, "setForProduct", false));
		}

		void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Attributes are written before child nodes.
			WriteXmlAttributes(schema, formater);
			WriteXmlNodes(schema, formater);
		}

		protected override void WriteXmlAttributes (XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			base.WriteXmlAttributes(schema, formater);

			// The raw fields are written, so values left empty through the setters appear as null.
			formater.WriteAttribute(schema, "classificatorId", classificatorId, false);
			formater.WriteAttribute(schema, "source", source, false);
			formater.WriteAttribute(schema, "target", target, false);
		}

		[TypeConverter("Alnotor.Warehouse.Design.ClassifierTypeConverter, Alnotor.ZalvaVik.Design")]
		[Editor("Alnotor.Warehouse.Design.SingleClassifierSelector, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClassificatorId
		{
			get
			{
				// A stored null is presented as "".
				return classificatorId == null ? "" : classificatorId;
			}
			set
			{
				// A non-empty id clears source; assigning "" or null leaves source unchanged.
				if (value != null && value.Length > 0)
					source = null;

				// An empty string is stored as null, so the getter's "" and an unset field look
				// the same.
				classificatorId = value == "" ? null : value;
			}
		}

		[Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Target
		{
			get
			{
				return target == null ? "" : target;
			}
			set
			{
				target = value == "" ? null : value;
			}
		}

		[Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Source
		{
			get
			{
				return source == null ? "" : source;
			}
			set
			{
				// Mirrors ClassificatorId: a non-empty source clears classificatorId, so only one
				// of the two is kept.
				if (value != null && value.Length > 0)
					classificatorId = null;

				source = value == "" ? null : value;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        [XmlSerializable(XmlSerializationType.Attribute)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool SetForProduct
		{
			get
			{
				// True only when target equals the SessionKeys.SelectedProduct key wrapped in
				// braces.
				return target == "{" + SessionKeys.SelectedProduct + "}";
			}
			set
			{
				// Assigning false leaves target as it was, so unchecking one flag does not clear
				// the target.
				if (value)
					target = "{" + SessionKeys.SelectedProduct + "}";
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[RefreshProperties(RefreshProperties.Repaint)]
        [XmlSerializable(XmlSerializationType.Attribute)]
		public bool SetForFirstStorage
		{
			get
			{
				return target == "{" + SessionKeys.FirstStorage + "}";
			}
			set
			{
				if (value)
					target = "{" + SessionKeys.FirstStorage + "}";
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[RefreshProperties(RefreshProperties.Repaint)]
        [XmlSerializable(XmlSerializationType.Attribute)]
		public bool SetForSecondStorage
		{
			get
			{
				return target == "{" + SessionKeys.SecondStorage + "}";
			}
			set
			{
				if (value)
					target = "{" + SessionKeys.SecondStorage + "}";
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[RefreshProperties(RefreshProperties.Repaint)]
        [XmlSerializable(XmlSerializationType.Attribute)]
		public bool SetForDocument
		{
			get
			{
				// Uses the literal "{Document}" instead of a SessionKeys member.
				return target == "{Document}";
			}
			set
			{
				if (value)
					target = "{Document}";
			}
		}
	}
}
