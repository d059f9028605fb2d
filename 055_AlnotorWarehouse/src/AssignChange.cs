/*
 * Records the assignment of one value to a named member of a document, of one of its declared or
 * current items, or of a row in one of its tables, and replays it through Apply. The constructor
 * reduces the target to a type tag plus an index, because Apply must find the same target inside
 * the Document it receives. Apply resolves the tag, then assigns through IExpandable.SetField,
 * through a public property matched by case-insensitive name, or through the field collections
 * described by the document type. Table rows go through ApplyForTable instead. The XML constructor
 * and WriteObjectData carry the tag, index, path, time, user and value.
 */
using System;
using System.Text;
using Alnotor.DataCollection.Xml;
using System.Reflection;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	public class AssignChange : Change, IXmlSelfSerializable
	{
		object sourceValue;

		public AssignChange(object destinationObject, string path, object source)
			: this(destinationObject, path, source, null)
		{  }

		/// <summary>
		/// Stays -1 for a Document target and for an item that is neither declared nor current.
		/// </summary>
		int destinationIndex = -1;
		string destinationPath = "";
		/// <summary>
		/// Holds "Document", "DeclaredItems", "CurrentItems" or a table name. Apply tests the three
		/// fixed tags first, so a table with one of those names would be treated as that tag.
		/// </summary>
		string destinationType = "";

		/// <summary>
		/// Создает новое изменение присваивания
		/// </summary>
		/// <param name="destinationObject">Объект, который является целью присваивания: Document, DocumentItem или строка таблицы документа.</param>
		/// <param name="path">Путь, куда производится присваивание</param>
		/// <param name="source">Присваиваемое значение</param>
		public AssignChange(object destinationObject, string path, object source, object destObject2)
		{
			if (destinationObject is Document)
			{
				destinationType = "Document";
			}
			else if (destinationObject is DocumentItem)
			{
				DocumentItem destItem = destinationObject as DocumentItem;

				if (destItem.IsDeclaredItem)
				{
					destinationType = "DeclaredItems";
					// This is the position inside the item's own Lines collection, which Apply
					// reads back from the document's DeclaredItems.
					destinationIndex = destItem.Lines.IndexOf(destItem);
				}
				else if (destItem.IsCurrentItem)
				{
					destinationType = "CurrentItems";
					destinationIndex = destItem.Lines.IndexOf(destItem);
				}
			}
			else if (destinationObject is Row && destObject2 is DocumentTable)
			{
				destinationType = (destObject2 as DocumentTable).Name;
				destinationIndex = (destObject2 as DocumentTable).Rows.IndexOf(destinationObject as Row);
			}

			if (String.IsNullOrEmpty(destinationType))
				Log.Write("AssignChange.ctor. Создание истории изменения с пустым destinationType");

			this.sourceValue = source;
			this.destinationPath = path;
			// Time is stamped here at construction, while the other changes leave it for the
			// caller to set.
			this.Time = DateTime.Now;
		}

		public override void Apply(Document document)
		{
			object destinationObject = null;

			if (destinationType == "Document")
			{
				destinationObject = document;
			}
			else if (destinationType == "DeclaredItems" || destinationType == "CurrentItems")
			{
				// An out-of-range index throws instead of being skipped, so an item count that no
				// longer matches reaches the caller as an exception.
				if (destinationIndex < 0)
					throw new Exception("Индекс строки при восстановлении меньше 0");
				if (destinationType == "DeclaredItems")
				{
					if (destinationIndex >= document.DeclaredItems.Count)
						throw new Exception("Индекс строки при восстановлении больше числе строк в DeclaredItems");

					destinationObject = document.DeclaredItems[destinationIndex];
				}
				else
				{
					if (destinationIndex >= document.CurrentItems.Count)
						throw new Exception("Индекс строки при восстановлении больше числе строк в CurrentItems");

					destinationObject = document.CurrentItems[destinationIndex];
				}
			}
			else
			{
				// An unknown table name falls through with destinationObject still null, which
				// throws below.
				var table = document.Tables.FindByName(destinationType);
				if (table != null)
				{
					ApplyForTable(table);
					return;
				}
			}

			if (destinationObject is IExpandable)
			{
				((IExpandable)destinationObject).SetField(destinationPath, sourceValue);
			}
			else
			{
				if (destinationObject == null)
					throw new InvalidOperationException("AssingChange имеет неопредленный destination.");

				// Public instance or static properties are matched to the path case-insensitively,
				// and the value is converted to the property type.
				var property = destinationObject.GetType().GetProperty(destinationPath, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
				if (property != null)
				{
					property.SetValue(destinationObject, Alnotor.DataCollection.Convertion.Convert(sourceValue, property.PropertyType), null);
				}
				else
				{
					// Falls back to the document type's field descriptions: Fields for the
					// document itself, Columns for an item. The description supplies the native
					// type used for conversion.
					Type fieldNativeType = typeof(object);
					FieldValueCollection destinationFields = null;

					var dtype = Environment.Instance.DocumentTypes.FindByName(document.DocumentTypeName);
					if (dtype == null)
						throw new Exception("Не найден тип " + document.DocumentTypeName);

					if (destinationObject is Document)
					{
						var key = dtype.Fields.FindByFieldName(destinationPath);

						if (key == null)
							throw new MissingFieldException(string.Format("Не найдено описание поля '{0}'.", destinationObject.GetType().FullName + "." + destinationPath));

						destinationFields = document.Fields;
						fieldNativeType = key.FieldNativeType;
					}
					else if (destinationObject is DocumentItem)
					{
						var key = dtype.Columns.FindByFieldName(destinationPath);

						if (key == null)
							throw new MissingFieldException(string.Format("Не найдено описание поля '{0}'.", destinationObject.GetType().FullName + "." + destinationPath));

						destinationFields = (destinationObject as DocumentItem).Fields;
						fieldNativeType = key.FieldNativeType;
					}

					if (destinationFields == null)
						throw new MissingMemberException(string.Format("Не найдено поле '{0}'.", destinationObject.GetType().FullName + "." + destinationPath));

					var field = destinationFields.FindByFieldName(destinationPath);
					// A description with no native type stores the raw value, otherwise the value
					// is converted; in both cases a field that is absent is added rather than set.
					if (fieldNativeType == null)
					{
						if (field == null)
							destinationFields.Add(destinationPath, sourceValue);
						else
							destinationFields[destinationPath] = sourceValue;
					}
					else
					{
						if (field == null)
							destinationFields.Add(destinationPath, Alnotor.DataCollection.Convertion.Convert(sourceValue, fieldNativeType));
						else
							destinationFields[destinationPath] = Alnotor.DataCollection.Convertion.Convert(sourceValue, fieldNativeType);
					}
				}
			}
		}

		/// <summary>
		/// Unlike the item branch, a missing or out-of-range row is ignored without an exception,
		/// and the value goes to SetField with no conversion.
		/// </summary>
		private void ApplyForTable(DocumentTable dt)
		{
			if (destinationIndex < 0 || dt.Rows.Count <= destinationIndex)
				return;

			var dTableRow = dt.Rows[destinationIndex];
			if (dTableRow == null)
				return;

			dTableRow.SetField(destinationPath, sourceValue);
		}

		#region IXmlSelfSerializable Members

		public AssignChange(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Convert here is System.Convert, not the library's Convertion.
			this.destinationIndex = Convert.ToInt32(formater.ReadAttribute(schema, "destinationIndex", false));
			this.destinationPath = formater.ReadAttribute(schema, "destinationPath", false);
			this.destinationType = formater.ReadAttribute(schema, "destinationType", false);
			this.Time = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "time", false), typeof(DateTime));
			this.UserId = formater.ReadAttribute(schema, "userId", false);

			this.sourceValue = formater.ReadNode(this, schema, "SourceValue", false);
		}

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "destinationIndex", this.destinationIndex, false);
			formater.WriteAttribute(schema, "destinationPath", this.destinationPath, false);
			formater.WriteAttribute(schema, "destinationType", this.destinationType, false);
			formater.WriteAttribute(schema, "time", this.Time, false);
			formater.WriteAttribute(schema, "userId", this.UserId, false);

			// A null value writes no SourceValue node.
			if (this.sourceValue != null)
				formater.WriteNode(schema, "SourceValue", this.sourceValue, true);
		}
		#endregion

		public override void Rollback(Document document)
		{
			throw new NotImplementedException();
		}
	}
}
