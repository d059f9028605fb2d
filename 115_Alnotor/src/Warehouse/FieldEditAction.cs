/*
 * Holds the settings of an on-screen step that edits one field: the prompt, the kind of target,
 * the value type, the symbol size, an optional EAN-128 application identifier, the format, list
 * display options, a query and view columns. Several settings are stored as enums or an int but
 * exposed as strings, which are parsed on set and formatted on get. The class serializes itself.
 * WriteObjectData writes attribute entries and then node entries, and the protected constructor
 * reads them back in the same two passes, with special handling for EanAI and for the read-only
 * Query and Columns.
 */
using System;
using System.Collections.Generic;

using Alnotor.Warehouse.Design;
using MultiLang;
using Alnotor.Barcoding;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.Common;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayGroup("BMG4Wg-830", "Visual"), // graphical
	ml_DisplayTypeName("BMG57g-863", "Field edit"),
	Icon("Action - Редактирование поля")]
	public class FieldEditAction : VisualAction, Alnotor.DataCollection.Xml.IXmlSelfSerializable
	{
		string welcomeText = TR.Translate("AZA1Pw-16", "Enter the value:"); // ML>> AZA1Pw-16, "Enter the value:", Enter the value:
		FieldEditType editType = FieldEditType.DocumentColumn;

		System.TypeCode fieldType = TypeCode.String;
		SymbolSizeType sizeType = SymbolSizeType.Normal;
		string fieldName = "";

		/// <summary>
		/// A value of -1 means no identifier: the getter shows "None", WriteObjectData leaves the
		/// attribute out, and reading keeps this default when the attribute is absent.
		/// </summary>
		int eanAI = -1;
		string format = "";
		bool rememberPreviousValue = false;

		private string viewItems = "";
		string listCaption;

		private bool showList = false;
		private bool showEditBox = true;

		string listItemFormat = "";
		
		/// <summary>
		/// Both collections are created here and exposed read-only. Field initializers also run
		/// before the deserializing constructor's body, so the collections already exist when that
		/// constructor fills them.
		/// </summary>
		DocumentQuery query = new DocumentQuery();

		ItemsColumnCollection columns = new ItemsColumnCollection();
		bool setForBuffer;

		public FieldEditAction()
		{
		}


		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string WelcomeText
		{
			get
			{
				return welcomeText;
			}
			set
			{
				welcomeText = value;
			}
		}

		[Editor("Alnotor.Warehouse.Design.FieldEditTypeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.FieldEditTypeConverter, Alnotor.ZalvaVik.Design")]
		public string EditType
		{
			get
			{
				return editType.ToString();
			}
			set
			{
				// The parse ignores case, so "documentcolumn" works; an unknown name throws and
				// leaves the old value in place.
				editType = (FieldEditType)Enum.Parse(typeof(FieldEditType), value, true);
			}
		}

		[Editor("Alnotor.Warehouse.Design.TypeCodeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FieldType
		{
			get
			{
				return fieldType.ToString();
			}
			set
			{
				fieldType = (TypeCode)Enum.Parse(typeof(TypeCode), value, true);
			}
		}

		[Editor("Alnotor.Warehouse.Design.SymbolSizeTypeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.SymbolSizeTypeConverter, Alnotor.ZalvaVik.Design")]
		public string SizeType
		{
			get
			{
				return sizeType.ToString();
			}
			set
			{
				sizeType = (SymbolSizeType)Enum.Parse(typeof(SymbolSizeType), value, true);
			}
		}

		[Editor("Alnotor.Warehouse.Design.FieldNameEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[PropertyAccessor("Alnotor.Warehouse.Design.NamePropertyAccessor, Alnotor.ZalvaVik.Design")]
		public string FieldName
		{
			get
			{
				return fieldName;
			}
			set
			{
				fieldName = value;
				// The name is normalized at once, so setting "Qty:Int32" leaves FieldName as "Qty"
				// and FieldType as "Int32".
				ConvertToNormalNameType();
			}
		}


		private void ConvertToNormalNameType()
		{
			if (string.IsNullOrEmpty(fieldName))
				return;

			// Only parts[0] and parts[1] are used, so "A:Int32:x" gives the name "A". The type
			// part is parsed with case sensitivity and a failure is swallowed, so "Qty:int32"
			// still trims the name but keeps the previous type.
			string[] parts = fieldName.Split(':');
			if (parts.Length > 1)
			{
				try
				{
					fieldType = (TypeCode)Enum.Parse(typeof(TypeCode), parts[1]);
				}
				catch { }
			}
			
			fieldName = parts[0];
		}

		
		[Editor("Alnotor.Warehouse.Design.Ean128AIEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.Ean128AIConverter, Alnotor.ZalvaVik.Design")]
		public string EanAI
		{
			get
			{
				if (eanAI == -1)
					return "None";

				string aiValue = eanAI.ToString();
				// Codes 0 to 2 are padded to the two-digit form used for the lookup, so 1 becomes
				// "01"; other codes, such as 10, keep their plain digits.
				if (aiValue == "0")
				{
					aiValue = "00";
				}
				else if (aiValue == "1")
				{
					aiValue = "01";
				}
				else if (aiValue == "2")
				{
					aiValue = "02";
				}

				AiTagInfo ai = Ean128.GetAiInfo(aiValue);
				if (ai != null)
				{
					// Three-digit codes starting with 3 get a trailing y, so 310 shows as "AI310y
					// - " followed by the description. When no info is found, the text is just
					// "AI" and the digits.
					if (aiValue.Length == 3 && aiValue.StartsWith("3"))
					{
						return "AI" + aiValue + "y - " + LR.Get(ai.Description);
					}
					else
						return "AI" + aiValue + " - " + LR.Get(ai.Description);
				}
				return "AI" + aiValue;
			}
			set
			{
				try
				{
					// Only integer text is accepted. Anything Int32.Parse rejects, including null,
					// "None" or a display string such as "AI01 - ...", resets the value to -1.
					eanAI = Int32.Parse(value);
				}
				catch (Exception)
				{
					eanAI = -1;
				}
			}
		}


		public string Format
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool RememberPreviousValue
		{
			get
			{
				return rememberPreviousValue;
			}
			set
			{
				rememberPreviousValue = value;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ShowList
		{
			get
			{
				return showList;
			}
			set
			{
				showList = value;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ShowEditBox
		{
			get
			{
				return showEditBox;
			}
			set
			{
				showEditBox = value;
			}
		}

		[Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ViewItems
		{
			get
			{
				return viewItems;
			}
			set
			{
				viewItems = value;
			}
		}

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ListItemFormat
		{
			get
			{
				return listItemFormat;
			}
			set
			{
				listItemFormat = value;
			}
		}

		[Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.SerilizableOnly)]
		public DocumentQuery Query
		{
			get
			{
				return query;
			}
		}

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ListCaption
		{
			get
			{
				return listCaption;
			}
			set
			{
				listCaption = value;
			}
		}

		[Editor("Alnotor.Warehouse.Design.ItemsViewColumnsEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public ItemsColumnCollection Columns
		{
			get
			{
				return columns;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool SetForBuffer
		{
			get
			{
				return setForBuffer;
			}
			set
			{
				setForBuffer = value;
			}
		}

		public void WriteObjectData(DataCollection.Xml.XmlSerializationSchema schema, DataCollection.Xml.XmlSerializationFormatter formater)
		{
			// Every attribute entry is written before any node entry, and the constructor reads
			// them in the same order.
			foreach (var entry in schema.Entries)
			{
				if (entry.TreatAsAttribute)
				{
					if ((eanAI < 0) && (entry.MemberName == "EanAI"))
					{
						continue;
					}
					// EanAI is written as the raw integer string, such as "1", not as its display
					// text, so it can be read back with TryParse. Other attributes are written
					// from the property value.
					formater.WriteAttribute(schema, entry.XmlMemberName, (entry.MemberName == "EanAI") ? (object)eanAI.ToString() : entry.BasedOn.GetValue(this), false);
				}
			}

			foreach (var entry in schema.Entries)
			{
				if (!entry.TreatAsAttribute)
				{
					var val = entry.BasedOn.GetValue(this);
					// The runtime type is recorded only when it differs from the declared member
					// type, as with a subclass instance.
					bool mustwriteType = (val != null && val.GetType() != entry.MemberType);
					formater.WriteNode(schema, entry.XmlMemberName, val, mustwriteType);
				}
			}
		}

		/// <summary>
		/// This is the deserializing constructor. Entries missing from the input keep their
		/// field-initializer defaults.
		/// </summary>
		protected FieldEditAction(DataCollection.Xml.XmlSerializationSchema schema, DataCollection.Xml.XmlSerializationFormatter formater)
		{
			foreach (var entry in schema.Entries)
			{
				if (entry.TreatAsAttribute)
				{
					string strData = formater.ReadAttribute(schema, entry.XmlMemberName, false);

					if (strData != null)
					{
						if (entry.MemberName == "EanAI")
						{
							int val;
							if (Int32.TryParse(strData, out val))
							{
								if (eanAI < -1)
								{
									eanAI = -1;
								}
								eanAI = val;
							}
							else if (String.Equals(strData, "None", StringComparison.OrdinalIgnoreCase))
							{
								// "None", in any letter case, maps back to no identifier.
								eanAI = -1;
							}
							else
							{  // Convert from deserialized enum, used only in old versions
								// Otherwise the text is tried as an Ean128AI enum name and
								// converted to its code. If that also fails, eanAI keeps its
								// current value.
								Ean128AI ai;
								if (Enum.TryParse(strData, out ai))
								{
									eanAI = Ean128.ConvertFromEnum(ai);
								}
							}
						}
						else
						{
							// Other attributes are converted from text to the member type and set
							// through the property, so a FieldName attribute still passes through
							// ConvertToNormalNameType.
							entry.BasedOn.SetValue(this, DataCollection.Convertion.Convert(strData, entry.MemberType));
						}
					}
				}
			}

			foreach (var entry in schema.Entries)
			{
				if (!entry.TreatAsAttribute)
				{
					object val = formater.ReadNode(this, schema, entry.XmlMemberName, false);

					// Writable members are assigned the read value directly; read-only ones are
					// filled below.
					if (entry.BasedOn.CanWrite)
						entry.BasedOn.SetValue(this, val);
					else
					{
						// query is readonly, but in this case we don't need to create new object and set it
						// to old field:
						if (entry.XmlMemberName == "Query" && val is DocumentQuery && val != null)
						{
							query = val as DocumentQuery;
						}
						else if (val is System.Collections.IList)
						{
							// For a read-only list such as Columns, the property is found by its
							// XML name, ignoring case. The existing list is then cleared and
							// refilled, so the instance created by the field initializer is kept.
							var prop = this.GetType().GetProperty(entry.XmlMemberName, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
							
							if (prop != null)
							{
								var loadtestList = prop.GetValue(this, null) as System.Collections.IList;

								if (loadtestList != null)
								{
									if (loadtestList.Count > 0)
										loadtestList.Clear();

									foreach (var o in val as System.Collections.IEnumerable)
									{
										loadtestList.Add(o);
									}
								}
							}
							else
							{
								// If no property matches, the XML name with a lower-cased first
								// letter is tried as a non-public field, so "Columns" becomes
								// "columns", and the read list object is assigned to that field.
								string fieldName = Char.ToLower(entry.XmlMemberName[0]) + entry.XmlMemberName.Substring(1);
								var field = this.GetType().GetField(fieldName, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
								if (field != null)
								{
									field.SetValue(this, val);
								}
							}					
						}
					}
				}
			}
		}


	}
}
