/*
 * Converts warehouse documents to and from JSON by reflection. Serialize walks a document's public
 * properties and its expandable fields into a JObject, recursing into lists and nested objects
 * with a depth budget of ten. Deserialize parses text and maps each JSON key onto a Document or
 * DocumentItem through GetKey: first a declared property, then the type's metadata, then the raw
 * key. It fills the expected and current line collections, replaces any stored copy with the same
 * id, persists the document with its products and returns a new description. Both directions also
 * change shared application state: the active session, the global demo flag and the current user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alnotor.DataCollection.Xml;
using Alnotor.Platform.Metadata;
using Alnotor.Udm;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Utils;
using CodeBetter.Json;
using Newtonsoft.Json.Linq;
using FieldInfo = Alnotor.Platform.Metadata.FieldInfo;

namespace Alnotor.Warehouse.Compact.Infrastructure.Serialization.JsonFormat
{
    public class JsonParser
    {
        #region Json Format

        /// <summary>
        /// Returns an empty string for a null document and also for any failure during the walk,
        /// after logging it, so the result alone does not tell the two cases apart.
        /// </summary>
        public static string Serialize(Document doc)
        {
            try
            {
                if (doc == null)
                {
                    return "";
                }

                var rootObject = new JObject();
                var entity = doc;
                // A type name that cannot be found yields null, and reading Columns on the next
                // line then throws, which ends in the logged empty-string path.
                var type = Environment.DocumentTypes.FindByName(doc.DocumentTypeName);
                var lineFiledCollection = type.Columns;
                // The active session is pointed at this document and its type before any property
                // getter is read by the walk below.
                ActionSession.ActiveSession.SetDocument(doc);
                ActionSession.ActiveSession.DocumentType = doc.DocumentType;
                // Depth budget: the root is walked at 10 and each list element or nested object
                // one level lower; a level reached at 0 writes nothing, so objects ten levels
                // below the root come out as empty {}.
                ProcessObject(rootObject, entity, 10);
                return Newtonsoft.Json.JsonConvert.SerializeObject(rootObject);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Json serialization error"), ex);
                return "";
            }
        }

        /// <summary>
        /// Turns each non-null element into its own JObject; null elements are skipped, so the
        /// array can be shorter than the list.
        /// </summary>
        private static JArray ProcessLines(IList collection, int innerCount)
        {
            var jarray = new JArray();
            foreach (var child in collection)
            {
                if (child != null)
                {
                    var rootObject = new JObject();
                    // Each child is processed with one less than the collection's depth.
                    ProcessObject(rootObject, child, innerCount - 1);
                    jarray.Add(rootObject);
                }
            }
            return jarray;
        }

        /// <summary>
        /// Writes each public instance property under a camel-cased key. Lists become arrays and
        /// settable values are written directly. Values Json.NET cannot wrap fall to the catch and
        /// are walked as nested objects one level deeper.
        /// </summary>
        private static void ProcessObject(JContainer rootObject, object entity, int innerCount)
        {
            if (entity == null || innerCount <= 0) return;
            foreach (var property in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // An Expandable's Fields collection is not written as a property; its entries
                // become separate keys through ProcessExpandable at the end.
                if (property.Name == "Fields" && entity is Expandable)
                {
                    continue;
                }
                // Properties marked with the Ignore serialization type are left out of the JSON as
                // well.
                var attr = Attribute.GetCustomAttribute(property, typeof(XmlSerializableAttribute)) as XmlSerializableAttribute;
                if (attr != null && attr.SerializationType == XmlSerializationType.Ignore)
                {
                    continue;
                }

                try
                {
                    object obj = property.GetValue(entity);
                    if (obj is IList)
                    {
                        rootObject.Add(new JProperty(property.Name.ToCamelCase(), ProcessLines(obj as IList, innerCount)));
                    }
                    else if (property.GetSetMethod() != null || property.GetSetMethod(true) != null)
                    {
                        // Building a JProperty from an object that Json.NET has no token type for
                        // throws, and that sends such values to the catch below.
                        rootObject.Add(new JProperty(property.Name.ToCamelCase(), obj));
                    }
                }
                catch (Exception e)
                {
                    // The getter is read a second time; if it throws again or the nested walk
                    // fails, the property is simply omitted.
                    try
                    {
                        var rootSubObject = new JObject();
                        ProcessObject(rootSubObject, property.GetValue(entity), innerCount - 1);
                        rootObject.Add(new JProperty(property.Name.ToCamelCase(), rootSubObject));
                    }
					catch { } // Object type wrong don't write.
                } 
            }

            // Dynamic fields are added after the reflected properties. A field whose camel-cased
            // name matches a property already written makes JObject.Add throw in both attempts,
            // and the outer catch in ProcessExpandable then drops that field.
            if (entity is Expandable)
            {
                ProcessExpandable(rootObject, entity as Expandable, innerCount);
            }
        }

        /// <summary>
        /// The key comes from the metadata's Uni when field metadata exists, otherwise from the
        /// Translit helper applied to the raw field name. Values follow the same list, scalar and
        /// nested-object rules as ProcessObject.
        /// </summary>
        private static void ProcessExpandable(JContainer rootObject, Expandable entity, int innerCount)
        {
            foreach (var fieldValue in entity.Fields)
            {
                try
                {
                    var fieldInfo = entity.GetAssociatedFieldInfo(fieldValue.FieldName);
                    var fName = "";
                    if (fieldInfo != null)
                    {
                        fName = fieldInfo.Uni.ToCamelCase();
                    }
                    else
                    {
                        fName = Translit.ToCamelCaseEngName(fieldValue.FieldName);
                    }
                    try
                    {
                        // Lists stay at the caller's depth, while the nested-object fallback in
                        // the catch goes one level deeper.
                        if (fieldValue.Value is IList)
                        {
                            rootObject.Add(new JProperty(fName, ProcessLines(fieldValue.Value as IList, innerCount)));
                        }
                        else
                        {
                            rootObject.Add(new JProperty(fName, fieldValue.Value));
                        }
                    }
                    catch
                    {
                        var rootSubObject = new JObject();
                        ProcessObject(rootSubObject, fieldValue.Value, innerCount - 1);
                        rootObject.Add(new JProperty(fName, rootSubObject));
                    } 
                }
                catch { }
            } 
        }

        /// <summary>
        /// Problems with single properties are logged and skipped. Unparsable text, a missing
        /// documenttypename, and storage or product failures propagate to the caller.
        /// </summary>
        public static DocumentDescription Deserialize(string docString)
        {
            var loadedDoc = new Document();

            // JObject.Parse throws when the trimmed text is not a JSON object.
            var jsonDe = JObject.Parse(ClearJsonString(docString));

            bool isModified = false;
            try
            {
                // modified is optional; a missing key, or a value that cannot convert to bool,
                // leaves it false.
                var modifiedVal = jsonDe.GetValue("modified", StringComparison.OrdinalIgnoreCase);
                if (modifiedVal != null)
                {
                    isModified = modifiedVal.Value<bool>();
                }
            }
            catch
            {
                isModified = false;
            }
            
            var docTypeNameVal = jsonDe.GetValue("documenttypename", StringComparison.OrdinalIgnoreCase);
            if (docTypeNameVal == null)
            {
                throw new Exception(LR.Get("Json parsing error: The documenttypename field is not specified"));
            }
            var docTypeName = docTypeNameVal.Value<string>();

            var docType = Environment.DocumentTypes.FindByName(docTypeName);
            // When the type name is not registered, no JSON values are copied into the document,
            // yet the user, license and storage steps below still run.
            if (docType != null)
            {
                foreach (var child in jsonDe)
                {
                    try
                    {
                        // Both item arrays are matched case-insensitively and skipped here;
                        // ProcessChildren handles them after all other keys.
                        if ("declareditems".Equals(child.Key, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        if ("currentItems".Equals(child.Key, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        // Each remaining top-level key, including modified, documenttypename and
                        // username, goes through GetKey against Document's properties and the
                        // type's header fields.
                        GetKey(loadedDoc, new JProperty(child.Key, child.Value), 
                            typeof (Document), docType.Fields, docType);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex);
                    }
                }                
                // declareditems fills ExpectedLines and currentItems fills ActualLines, and both
                // are matched against the type's column metadata.
                ProcessChildren(jsonDe, loadedDoc.ExpectedLines, docType, "declareditems");
                ProcessChildren(jsonDe, loadedDoc.ActualLines, docType, "currentItems");
            }

            var userNameVal = jsonDe.GetValue("username", StringComparison.OrdinalIgnoreCase);
            var userName = userNameVal == null ? "" : userNameVal.Value<string>();
            // GetUserId also replaces MainApp.CurrentUser when a non-empty username is given, so
            // an import changes the current user.
            loadedDoc.UserId = GetUserId(userName);

            // check doc in list for update
            var docDescription = DocumentStorage.GetDescriptions(loadedDoc.DocumentTypeName).FindById(loadedDoc.Id);
            // A stored description with the same id under this type is removed first, so a
            // re-imported document replaces its old copy instead of appearing twice.
            if (docDescription != null)
            {
                DocumentStorage.RemoveDocument(docDescription);
            }

			// An unknown type counts as demo here.
			CheckForLicense(loadedDoc, docType);

            // Assigned after all keys are copied, so the modified value read at the top overrides
            // whatever GetKey set from the same key.
            loadedDoc.Modified = isModified;
            var docDesc = new DocumentDescription(loadedDoc);

            // The serialized document is persisted before its description is registered, and
            // products are extracted only after that.
            DocumentStorage.Persist(DataExchanging.Serializer.Serialize(loadedDoc), docDesc);
            DocumentStorage.AddDescription(docDesc);
            var products = DocumentProductsHelper.ProcessDocumentProducts(loadedDoc, true, Warehouse.Environment.ProductSchema);
            // Products go to this document's own products directory, and only when at least one
            // was found.
            if (products != null && products.Count > 0)
                ProductLocalSaver.PersistProducts(products, DocumentProductsHelper.GetDocumentProductsDir(loadedDoc.Id));
            docDesc.NotOpenedYet = true;
            return docDesc;
        }
        
        /// <summary>
        /// Drops any text before the first { and after the last }. Example: data={"a":1}; becomes
        /// {"a":1}. With no } at all, LastIndexOf gives -1 and the result is empty, so the parse
        /// that follows fails.
        /// </summary>
        private static string ClearJsonString(string json)
        {
            var docString = json;
            var removeIndex = json.IndexOf("{");
            if (removeIndex > 0)
            {
                docString = docString.Substring(removeIndex);
            }
            removeIndex = docString.LastIndexOf("}");
            docString = docString.Substring(0, removeIndex + 1);
            return docString;
        }

        /// <summary>
        /// A missing array leaves the collection unchanged. Each array element becomes a new
        /// DocumentItem, which is added even when none of its keys could be applied; a scalar
        /// element has no properties and gives an empty item.
        /// </summary>
        private static void ProcessChildren(JObject jsonDe, DocumentItemCollection collection, DocumentType docType, string arrayName)
        {
            var arrayValues = jsonDe.GetValue(arrayName, StringComparison.OrdinalIgnoreCase);
            if (arrayValues != null)
            {
                var dItemsChildren = arrayValues.Children();

                foreach (var prod in dItemsChildren)
                {
                    var docItem = new DocumentItem();
                    foreach (var field in prod)
                    {
                        try
                        {
                            // A token that is not a property makes this cast throw; the catch logs
                            // it and moves on to the next token.
                            var propertyField = (JProperty)field;
                            if (field != null)
                            {
                                GetKey(docItem, propertyField, 
                                    typeof (DocumentItem), docType.Columns, docType);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Write(ex);
                        }
                    }
                    collection.Add(docItem);
                }
            }
        }

        /// <summary>
        /// Used for list elements that are not IExpandable. The JSON key is matched
        /// case-insensitively to a public property and the converted value is assigned through its
        /// setter. Unknown keys, get-only properties and failed conversions are ignored without
        /// logging.
        /// </summary>
        private static void ReflectSet(object entity, JProperty field, Type type, DocumentType docType)
        {
            var key = field.Name;

            if (String.IsNullOrEmpty(key))
            {
                return;
            }

            // Find field using reflection and ignoring case
            var property = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => String.Equals(x.Name, key, StringComparison.OrdinalIgnoreCase));
            object value = null;
            if (property != null)
            {
                var interfaces = property.PropertyType.GetInterfaces();
                if (interfaces.Any(t => t == typeof(IList)))
                {
                    // List properties are filled in place through their getter; when the getter
                    // returns null, nothing is added.
                    processReflectArray(property.GetValue(entity) as IList, field, docType, entity);
                    return;
                }

                if (property.GetSetMethod() == null && property.GetSetMethod(true) == null)
                {
                    return;
                }

                try
                {
                    value = field.ToObject(property.PropertyType);
                    // Set value to field
                    property.SetValue(entity, value);
                }
                catch
                {
                    return;
                }
            }           
        }

        /// <summary>
        /// The element type is the parameter type of the list's Add method. The property's value is
        /// taken, and each token directly inside it becomes one new element, built with the
        /// parameterless constructor, whose own JSON properties are applied before it is added.
        /// Example: "lines": [{"a":1},{"a":2}] adds two elements.
        /// </summary>
        private static void processReflectArray(IList list, JProperty field, DocumentType docType, object parent)
        {
            if (list != null && field.HasValues)
            {
                var addMethod = list.GetType().GetMethod("Add");
                if (addMethod != null && addMethod.GetParameters().Length != 0)
                {
                    var parameter = addMethod.GetParameters().FirstOrDefault();
                    if (parameter != null)
                    {
                        var type = parameter.ParameterType;
                        // {"referenceItems": {
                        // "referenceItem":
                        var fChild = field.Children().FirstOrDefault();
                        if (fChild != null)
                        {
                            foreach (var rItem in fChild)
                            {
                                var referenceItem = Activator.CreateInstance(type);
                                var items = rItem.Children();
                                foreach (var item in items)
                                {
                                    var itemProp = (JProperty)item;
                                    if (item != null)
                                    {
                                        try
                                        {
                                            // IExpandable elements go through GetKey. Field
                                            // definitions are used only when the parent is a
                                            // DocumentTable with matching table metadata;
                                            // otherwise unknown keys are stored as their string
                                            // text.
                                            if (type.GetInterfaces().Any(t => t == typeof(IExpandable)))
                                            {
                                                FieldInfoCollection<TableRowFieldInfo> fields = null;
                                                if (parent is DocumentTable)
                                                {
                                                    var docTable = parent as DocumentTable;
                                                    var docTableInfo = docType.Tables.FindByName(docTable.Name);
                                                    if (docTableInfo != null)
                                                    {
                                                        fields = docTableInfo.Fields;
                                                    }
                                                }
                                                GetKey(referenceItem as IExpandable, itemProp, 
                                                    type, fields, docType);
                                            }
                                            else
                                            {
                                                ReflectSet(referenceItem, itemProp, type, docType);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Write(ex);
                                        }
                                    }
                                }
                                try
                                {
                                    // An element that Add rejects is dropped without logging.
                                    addMethod.Invoke(list, new object[] { referenceItem });
                                }
                                catch { } // for invalid data
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolution order: first a public property of type, matched case-insensitively. Next, a
        /// metadata entry whose Uni or FieldName equals the key; the value is converted to its
        /// native type and stored under FieldName. Last, the raw key with the value's string text.
        /// Example: "qty": 5 with a field whose Uni is Qty and FieldName is Quantity becomes
        /// SetField("Quantity", 5 as the native type), while an unmatched "note": "x" becomes
        /// SetField("note", "x").
        /// </summary>
        private static void GetKey<T>(IExpandable entity, JProperty field, 
            Type type, FieldInfoCollection<T> fields, DocumentType docType) where T : FieldInfo
        {
            var key = field.Name;
            if (String.IsNullOrEmpty(key))
            {
                return;
            }

            // Find field using reflection and ignoring case
            PropertyInfo property = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => String.Equals(x.Name, key, StringComparison.OrdinalIgnoreCase));
            string name = key;
            object value = null;
            if (property == null)
            {
                value = field.Value.ToString();
                if (fields != null)
                {
                    foreach (FieldInfo fInfo in fields)
                    {
                        if (key.Equals(fInfo.Uni, StringComparison.OrdinalIgnoreCase) || key.Equals(fInfo.FieldName, StringComparison.OrdinalIgnoreCase))
                        {
                            name = fInfo.FieldName;
                            try
                            {
                                value = field.ToObject(fInfo.FieldNativeType);
                            }
                            catch
                            {
                                // A matching field whose value will not convert is skipped
                                // entirely rather than stored as text.
                                return;
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                var interfaces = property.PropertyType.GetInterfaces();
                if (interfaces.Any(t => t == typeof(IList)))
                {
                    // List properties are filled in place, the same way as in ReflectSet.
                    processReflectArray(property.GetValue(entity) as IList, field, docType, entity);
                    return;
                }

                if (property.GetSetMethod() == null && property.GetSetMethod(true) == null)
                {
                    return;
                }

                try
                {
                    value = field.ToObject(property.PropertyType);
                }
                catch
                {
                    return;
                }
                // Even for a declared property, the value is written through SetField under the
                // property's exact name, not through its setter; the setter check above only
                // decides whether the key is accepted.
                name = property.Name;
            }

            // A JSON null that converts to null is not stored.
            if (value == null || String.IsNullOrEmpty(name))
            {
                return;
            }

            // Set value to field
            entity.SetField(name, value);
        }

		/// <summary>
		/// Formatter.IsDemo is global and is only ever set to true here, never cleared.
		/// </summary>
		private static void CheckForLicense(Document loadedDoc, DocumentType docType)
		{
			var loadedDocIsDemo = docType == null || docType.IsDemoByLicense;

			if (loadedDocIsDemo)
			{
				Formatter.IsDemo = loadedDocIsDemo;
			}
		}

		/// <summary>
		/// A non-empty userName replaces MainApp.CurrentUser. It keeps the previous Id, or uses the
		/// name when there was no user. The group comes from the current user, then the first
		/// environment group, then the name itself. Example: no current user, no groups and
		/// userName op1 give Id op1 and GroupId op1.
		/// </summary>
		private static string GetUserId(string userName)
        {
            if (!String.IsNullOrEmpty(userName))
            {

                var userGroupId = MainApp.CurrentUser == null ? null : MainApp.CurrentUser.GroupId;

                if (userGroupId == null && Environment.Groups.Count > 0)
                {
                    userGroupId = Environment.Groups[0].Id;
                }
                else if (userGroupId == null)
                {
                    userGroupId = userName;
                }

                MainApp.CurrentUser = new User
                {
                    Name = userName,
                    Id = MainApp.CurrentUser == null ? userName : MainApp.CurrentUser.Id,
                    GroupId = userGroupId
                };
            }

            // With no current user, the first environment user's Id is returned; if that list is
            // empty or unavailable, the result is an empty string.
            try
            {
                return MainApp.CurrentUser != null ? MainApp.CurrentUser.Id : Environment.Users[0].Id;
            }
            catch
            {
                return "";
            }
        }

#endregion Json format
    }
}
