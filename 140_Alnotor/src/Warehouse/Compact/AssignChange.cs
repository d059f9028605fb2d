/*
 * Records one value assignment to a document, one of its item lines, or a table row, so that it
 * can be replayed with Apply and undone with Rollback. The constructor turns the destination
 * object into a kind string and an index, and stores the path, the new value and the state before
 * the change. Apply and Rollback first try to resolve the destination through
 * GetDocumentDestination. If that returns null, they treat the kind as a table name. Otherwise
 * they write through a public property when one matches the path, or through the document type's
 * field definitions. The XML constructor and WriteObjectData round-trip the index, path, kind,
 * time, user and assigned value.
 */
namespace Alnotor.Warehouse.Compact
{
    using System;
    using System.Data;
    using Alnotor.DataCollection;
    using Alnotor.DataCollection.Xml;
    using System.Reflection;

    /// <summary>
    /// Change to assign a value.
    /// </summary>
    public class AssignChange : Change, IXmlSelfSerializable
    {
        /// <summary>
        /// Value written by Apply. It is serialized as the SourceValue node only when non-null.
        /// </summary>
        private object sourceValue;

        /// <summary>
        /// Row position within the destination list. It stays -1 when the destination is not an
        /// item line or a table row, and GetDocumentDestination throws for item kinds with a
        /// negative index.
        /// </summary>
        private int destinationIndex = -1;

        /// <summary>
        /// Property name or field name. SetFieldValueInternal replaces it with the matched
        /// definition's FieldName, so the instance keeps the canonical name for later calls and
        /// serialization.
        /// </summary>
        private string destinationPath = "";

        /// <summary>
        /// "Document", "DeclaredItems", "CurrentItems", or a table name. Apply and Rollback treat
        /// any other value as a table name.
        /// </summary>
        private string destinationType = "";

        /// <summary>
        /// Value read through Expandable.GetField at construction. Rollback writes it back.
        /// </summary>
        private object _oldValue;

        /// <summary>
        /// True when the path was not present on the destination at construction. Rollback then
        /// removes the field instead of only restoring a value.
        /// </summary>
        private bool _needRemoveFromFields;

        /// <summary>
        /// Creates a change to assign the value
        /// </summary>
        /// <param name="destinationObject">The object to which the change is assigned.</param>
        /// <param name="path">The path to the property to which the change is assigned (for example, "Fields.WHS_Bin")</param>
        /// <param name="source">Assigned value</param>
        public AssignChange(object destinationObject, string path, object source) : this (destinationObject, path, source, null)
        {
        }

        /// <summary>
        /// Creates a change to assign the value
        /// </summary>
        /// <param name="destinationObject">The object to which the change is assigned.</param>
        /// <param name="path">The path to the property to which the change is assigned (for example, "Fields.WHS_Bin")</param>
        /// <param name="source">Assigned value</param>
        public AssignChange(object destinationObject, string path, object source, object destObject2)
        {
            // Kinds are checked in order. A DocumentItem that is neither declared nor current
            // leaves the kind and index at their defaults.
            if (destinationObject is Document)
            {
                this.destinationType = "Document";
            }
            else if (destinationObject is DocumentItem docItem)
            {
                if (docItem.IsDeclaredItem)
                {
                    this.destinationType = "DeclaredItems";
                    // The position is taken in docItem.Lines and later used as an index into
                    // document.DeclaredItems or document.CurrentItems.
                    this.destinationIndex = docItem.Lines.IndexOf(docItem);
                }
                else if (docItem.IsCurrentItem)
                {
                    this.destinationType = "CurrentItems";
                    this.destinationIndex = docItem.Lines.IndexOf(docItem);
                }
            }
            else if (destinationObject is Row && destObject2 is DocumentTable documentTable)
            {
                // The table name becomes the kind, so Apply can locate the table again with
                // Tables.FindByName.
                this.destinationType = documentTable.Name;
                this.destinationIndex = documentTable.Rows.IndexOf(destinationObject as Row);
            }
            this.sourceValue = source;
            this.destinationPath = path;

            // The current state is captured here, so the change must be created before the
            // destination is modified for Rollback to restore the prior value.
            if (destinationObject is Expandable exp)
            {
                this._needRemoveFromFields = !exp.Contains(this.destinationPath);
                this._oldValue = exp.GetField(this.destinationPath);
            }
        }

        /// <summary>
        /// Effect the change.
        /// </summary>
        public override void Apply(Document document)
        {
            // Null means the kind is neither the document nor an item list, so the remaining case
            // is a named table.
            var destination = this.GetDocumentDestination(document);
            if (destination == null)
            {
                var table = document.Tables.FindByName(this.destinationType);
                if (table == null)
                {
                    throw new Exception(string.Format(LR.Get("AssignChange table not found {0}"), this.destinationType));
                }

                this.ApplyForTable(table);
                return;
            }

            // Reflection matches a public property by exact name. When none matches, the value
            // goes into the typed field collection.
            var destProp = destination.GetType().GetProperty(this.destinationPath);
            if (destProp != null)
            {
                // The stored value is converted to the property's declared type before assignment.
                destProp.SetValue(destination, Convertion.Convert(this.sourceValue, destProp.PropertyType));
            }
            else
            {
                SetFieldValueInternal(document, destination, this.sourceValue, false);
            }
        }

        /// <summary>
        /// Undo changes.
        /// </summary>
        public override void Rollback(Document document)
        {
            var destination = this.GetDocumentDestination(document);
            if (destination == null)
            {
                var table = document.Tables.FindByName(this.destinationType);
                if (table == null)
                {
                    throw new Exception(string.Format(LR.Get("AssignChange table not found {0}"), this.destinationType));
                }

                this.RollbackForTable(table);
                return;
            }

            // Rollback mirrors Apply's resolution order, so the same member that Apply wrote is
            // restored.
            var destProp = destination.GetType().GetProperty(this.destinationPath);
            if (destProp != null)
            {
                destProp.SetValue(destination, Convertion.Convert(this._oldValue, destProp.PropertyType));
                if (this._needRemoveFromFields && this._oldValue == null)
                {
                    destProp.SetValue(destination, null);
                }
            }
            else
            {
                // The removal flag is passed so that a field which did not exist before the change
                // is removed after its value is written.
                SetFieldValueInternal(document, destination, this._oldValue, this._needRemoveFromFields);
            }
        }

        /// <summary>
        /// Sets a field of arbitrary type.
        /// </summary>
        private void SetFieldValueInternal(Document document, object destination, object value, bool needRemove)
        {
            var fieldType = typeof(object);
            FieldValueCollection fieldsCollection = null;
            // The document type supplies the field definitions and native types used for
            // conversion. An unknown type name aborts the write.
            var docType = Alnotor.Warehouse.Environment.DocumentTypes.FindByName(document.DocumentTypeName);
            if (docType == null)
            {
                throw new Exception(string.Format(LR.Get("Document type '{0}'not found"), document.DocumentTypeName));
            }

            // Document-level fields are looked up in docType.Fields, and item fields in
            // docType.Columns.
            if (destination is Document)
            {
                var field = docType.Fields.FindByFieldName(this.destinationPath);
                if (field == null)
                {
                    throw new MissingFieldException(string.Format(LR.Get(@"When writing a value along the path ' {0}', the field '{1} ' was not found."), "", destination.GetType().FullName + "." + this.destinationPath));
                }

                this.destinationPath = field.FieldName;
                fieldsCollection = document.Fields;
                fieldType = field.FieldNativeType;
            }
            else if (destination is DocumentItem)
            {
                var field = docType.Columns.FindByFieldName(this.destinationPath);
                if (field == null)
                {
                    throw new MissingFieldException(string.Format(LR.Get(@"When writing a value along the path ' {0}', the field '{1} ' was not found."), "", destination.GetType().FullName + "." + this.destinationPath));
                }

                this.destinationPath = field.FieldName;
                fieldsCollection = (destination as DocumentItem).Fields;
                fieldType = field.FieldNativeType;
            }

            // A destination that is neither a Document nor a DocumentItem has no field collection,
            // so the write fails here.
            if (fieldsCollection == null)
            {
                throw new MissingMemberException(string.Format(LR.Get(@"When writing a value along the path ' {0}', the property '{1} ' was not found."), "", destination.GetType().FullName + "." + this.destinationPath));
            }

            // The existing entry is looked up before writing, which decides between Add and the
            // indexer.
            var fv = fieldsCollection.FindByFieldName(this.destinationPath);
            // A null native type stores the value unconverted.
            if (fieldType == null)
            {
                if (fv == null)
                {
                    fieldsCollection.Add(this.destinationPath, value);
                }
                else
                {
                    fieldsCollection[this.destinationPath] = value;
                }
            }
            else if (fv == null)
            {
                fieldsCollection.Add(this.destinationPath, Convertion.Convert(value, fieldType));
            }
            else
            {
                fieldsCollection[this.destinationPath] = Convertion.Convert(value, fieldType);
            }

            if (needRemove)
            {
                fieldsCollection.Remove(fv);
            }
        }

        /// <summary>
        /// Resolves the kind and index against the given document. Example: kind "DeclaredItems",
        /// index 3 and DeclaredItems.Count of 3 throws, while index 2 returns the third item. Any
        /// kind that is not "Document" or an item list returns null.
        /// </summary>
        private object GetDocumentDestination(Document document)
        {
            object destination = null;
            if (this.destinationType == "Document")
            {
                destination = document;
            }
            else if (this.destinationType == "DeclaredItems" || this.destinationType == "CurrentItems")
            {
                if (this.destinationIndex < 0)
                {
                    throw new Exception(LR.Get("Index of the row when restoring is less than 0"));
                }

                if (this.destinationType == "DeclaredItems")
                {
                    if (this.destinationIndex >= document.DeclaredItems.Count)
                    {
                        throw new Exception(LR.Get("Index of the row when restoring is greater than the number of rows in DeclaredItems"));
                    }

                    destination = document.DeclaredItems[this.destinationIndex];
                }
                else
                {
                    if (this.destinationIndex >= document.CurrentItems.Count)
                    {
                        throw new Exception(LR.Get("Index of the row when restoring is greater than the number of rows in CurrentItems"));
                    }

                    destination = document.CurrentItems[this.destinationIndex];
                }
            }

            return destination;
        }

        /// <summary>
        /// Writes the value into the indexed table row. An out-of-range index is skipped silently;
        /// for example, index 2 with Rows.Count of 2 returns without changes. The range is checked
        /// against dt.Rows, while the row is read from dt.RealRows.
        /// </summary>
        private void ApplyForTable(DocumentTable dt)
        {
            if (this.destinationIndex < 0 || dt.Rows.Count <= this.destinationIndex)
            {
                return;
            }

            // Entries that are not a Row are skipped.
            var row = dt.RealRows[this.destinationIndex] as Row;
            if (row == null)
            {
                return;
            }

            row.SetField(this.destinationPath, this.sourceValue);
        }

        private void RollbackForTable(DocumentTable dt)
        {
            if (this.destinationIndex < 0 || dt.Rows.Count <= this.destinationIndex)
            {
                return;
            }

            var row = dt.RealRows[this.destinationIndex] as Row;
            if (row == null)
            {
                return;
            }

            // The field did not exist before the change, so it is removed rather than set to the
            // captured value.
            if (this._needRemoveFromFields)
            {
                var fv = row.Fields.FindByFieldName(this.destinationPath);
                if (fv != null)
                {
                    row.Fields.Remove(fv);
                }
            }
            else
            {
                row.SetField(this.destinationPath, this._oldValue);
            }
        }

        /// <summary>
        /// Deserialize the object values into the current instance.
        /// </summary>
        /// <param name="schema">schema.</param>
        /// <param name="formater">formatter.</param>
        public AssignChange(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Only the attributes that WriteObjectData emits are read. _oldValue and
            // _needRemoveFromFields keep their defaults of null and false on a deserialized
            // instance.
            this.destinationIndex = Convert.ToInt32(formater.ReadAttribute(schema, "destinationIndex", false));
            this.destinationPath = formater.ReadAttribute(schema, "destinationPath", false);
            this.destinationType = formater.ReadAttribute(schema, "destinationType", false);
            // The time attribute is read as a string and converted to DateTime.
            this.Time = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "time", false), typeof(DateTime));
            this.UserId = formater.ReadAttribute(schema, "userId", false);

            // The SourceValue node may be absent, because the writer omits it when the value is
            // null.
            this.sourceValue = formater.ReadNode(this, schema, "SourceValue", false);
        }

        /// <summary>
        /// Serializes the current instance.
        /// </summary>
        /// <param name="schema">object schema.</param>
        /// <param name="formater">formatter.</param>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Attribute names must match those read by the XML constructor.
            formater.WriteAttribute(schema, "destinationIndex", this.destinationIndex, false);
            formater.WriteAttribute(schema, "destinationPath", this.destinationPath, false);
            formater.WriteAttribute(schema, "destinationType", this.destinationType, false);
            formater.WriteAttribute(schema, "time", this.Time, false);
            formater.WriteAttribute(schema, "userId", this.UserId, false);

            // A null value is not written, and reading it back yields the absent-node result.
            if (this.sourceValue != null)
            {
                formater.WriteNode(schema, "SourceValue", this.sourceValue, true);
            }
        }
    }
}
