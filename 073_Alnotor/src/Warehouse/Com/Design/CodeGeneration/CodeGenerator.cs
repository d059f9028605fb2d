/*
 * Turns an object graph into C# source text that rebuilds it, using reflection over public
 * instance properties and emitting one assignment or Add call per value. The recursive
 * Generate(builder, obj, varName, withCtor) does the walking. Action collections, document types
 * and operations become separate helper methods. Their text is queued in generatedFunctions and
 * appended after the main code. The entry points reset indexer and the three name lists first, so
 * each run starts its numbering afresh and runs must not overlap on one instance. Operations are
 * not reached through the object graph: GenerateActions records the names that OperationAction
 * instances use, and the Environment-based entry points then look those names up and emit a
 * CreateOperations method for them.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace Alnotor.Warehouse.Com.Design.CodeGeneration
{
    internal class CodeGenerator
    {
        /// <summary>
        /// Running counter that makes temporary variable names unique within one run. Collection
        /// items and actions share it, so the numbers interleave, e.g. var0, action1, var2.
        /// </summary>
        private int indexer;

        /// <summary>
        /// Appends statements that set every eligible property of obj on varName; with withCtor it
        /// first declares the variable through a parameterless constructor. A property with no
        /// XmlSerializable attribute still counts as serializable, and only an explicit
        /// SerializationType of None excludes it. Indent and Breakpoint are skipped in any letter
        /// case. Nulls are written only when generateNulls is set, and nested calls never pass that
        /// flag on. A writable property of a type that no branch handles throws.
        /// </summary>
        public void Generate(StringBuilder builder, object obj, string varName, bool withCtor, bool generateNulls = false)
        {
            var objType = obj.GetType();
            var props = objType.GetProperties(BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance);
            if (withCtor)
            {
                string pref = "";
                // Only ButtonBlock is written with a namespace prefix, e.g.
                // "Alnotor.Warehouse.Compact.ButtonBlock b = new
                // Alnotor.Warehouse.Compact.ButtonBlock();".
                if (objType == typeof(ButtonBlock))
                    pref = "Alnotor.Warehouse.Compact.";
                // For a Foo object named "x" this emits "Foo x = new Foo();" followed by CRLF.
                builder.AppendFormat("{2}{0} {1} = new {2}{0}();\r\n", objType.Name, varName, pref);
            }
            foreach (var prop in props)
            {
                Alnotor.DataCollection.Xml.XmlSerializableAttribute att = null;
                // Inherited attributes are searched too, and only the first one found is used.
                var atts = prop.GetCustomAttributes(typeof(Alnotor.DataCollection.Xml.XmlSerializableAttribute), true);
                if (atts != null && atts.Length > 0)
                    att = atts[0] as Alnotor.DataCollection.Xml.XmlSerializableAttribute;
                if (att == null || att.SerializationType != Alnotor.DataCollection.Xml.XmlSerializationType.None)
                {
                    string propName = prop.Name.ToLowerInvariant();
                    if (propName == "indent" || propName == "breakpoint")
                        continue;
                    var propValue = prop.GetValue(obj, null);
                    // Collections are handled before the CanWrite test, so read-only collection
                    // properties still get their items added. The generated code therefore relies
                    // on the new object already holding an empty collection.
                    if (typeof(ICollection).IsAssignableFrom(prop.PropertyType))
                    {
                        if (prop.PropertyType == typeof(ActionCollection))
                        {
                            // The actions become their own generated method named after the parent
                            // variable, e.g. parent "button3" gives CreateActionsForButton3. That
                            // name is wrapped in new ActionsCreate(...) and assigned, not filled
                            // in place.
                            var name = GenerateActions(propValue as ActionCollection, varName);
                            builder.AppendFormat("{0}.ActionsCreateCall = new ActionsCreate({1});\r\n", varName, name);
                        }
                        else if (prop.PropertyType == typeof(StringCollection))
                        {
                            var col = propValue as StringCollection;
                            foreach (string key in col)
                            {
                                // Each string is added as an escaped C# literal from ToLiteral.
                                builder.AppendFormat("{0}.{1}.Add({2});\r\n", varName, prop.Name, ToLiteral(key));
                            }
                        }
                        else
                        {
                            var col = propValue as ICollection;
                            foreach (object val in col)
                            {
                                // Each item becomes its own variable, built recursively with a
                                // constructor and then added; nested items draw from the same
                                // indexer so their names do not repeat.
                                string tmpVarName = "var" + (indexer++);
                                Generate(builder, val, tmpVarName, true);
                                builder.AppendFormat("{0}.{1}.Add({2});\r\n", varName, prop.Name, tmpVarName);
                            }
                        }
                    }
                    else
                    {
                        // An embedded container is filled in place through "parent.Prop.X = ..."
                        // with no constructor, so the generated code relies on the parent having
                        // created it. It does not go through the CanWrite branch below.
                        if (att != null && att.SerializationType == Alnotor.DataCollection.Xml.XmlSerializationType.EmbedContainer)
                        {
                            builder.AppendLine();
                            string subObjName = varName + "." + prop.Name;
                            if (propValue != null)
                            {
                                Generate(builder, prop.GetValue(obj, null), subObjName, false);
                            }
                            else
                                builder.AppendFormat("//{0} == null\r\n", subObjName);
                            builder.AppendLine();
                        }

                        else if (prop.CanWrite)
                        {
                            if (propValue == null)
                            {
                                if (generateNulls)
                                    builder.AppendFormat("{0}.{1} = null;\r\n", varName, prop.Name);
                            }
                            else if (typeof(FieldInfo).IsAssignableFrom(objType) && propName == "fieldtype")
                                builder.AppendFormat("{0}.{1} = TypeCode.{2};\r\n", varName, prop.Name, propValue);
                            else
                                if (objType == typeof(KeyToAction) && (propName == "key" || propName == "modifiers"))
                                builder.AppendFormat("{0}.{1} = System.Windows.Forms.Keys.{2};\r\n", varName, prop.Name, propValue.ToString().Replace(", ", " | System.Windows.Forms.Keys."));
                            else if (objType == typeof(DocumentQuery) && propName == "documentlines")
                                builder.AppendFormat("{0}.{1} = DocumentLines.{2};\r\n", varName, prop.Name, propValue);
                            else if (propName == "eanai")
                                builder.AppendFormat("{0}.{1} = Ean128AI.{2};\r\n", varName, prop.Name, propValue);
                            else if (prop.PropertyType.IsPrimitive || prop.PropertyType == typeof(string))
                                builder.AppendFormat("{0}.{1} = {2};\r\n", varName, prop.Name, ToLiteral(propValue));
                            else if (prop.PropertyType.IsEnum)
                                builder.AppendFormat("{0}.{1} = {2}.{3};\r\n", varName, prop.Name, prop.PropertyType.Name, propValue.ToString());
                            else if (prop.PropertyType == typeof(Color))
                            {
                                Color val = (Color)propValue;
                                // Empty and Transparent emit nothing, so the rebuilt object keeps
                                // its default colour. Named colours use their name, e.g.
                                // "System.Drawing.Color.Red" or
                                // "System.Drawing.SystemColors.Control"; any other colour uses its
                                // packed ARGB integer.
                                if (val != Color.Empty && val != Color.Transparent)
                                {
                                    if (val.IsNamedColor)
                                        builder.AppendFormat("{0}.{1} = System.Drawing.{3}.{2};\r\n", varName, prop.Name, val.Name, val.IsSystemColor ? "SystemColors" : "Color");
                                    else
                                        builder.AppendFormat("{0}.{1} = System.Drawing.Color.FromArgb({2});\r\n", varName, prop.Name, val.ToArgb());
                                }
                            }
                            else if (prop.PropertyType == typeof(Length))
                            {
                                Length val = (Length)propValue;
                                // The invariant culture keeps a decimal point, so 2.5 is written
                                // as "2.5" and not "2,5" under a culture that uses a decimal
                                // comma.
                                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}.{1} = new Length({2}, LengthUnits.{3});\r\n", varName, prop.Name, val.Value, val.Units.ToString());
                            }
                            else
                            {
                                // Stops generation for any writable property whose type matched
                                // none of the branches above.
                                throw new Exception("err");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints a value through the C# CodeDOM provider, so strings come back quoted and escaped,
        /// e.g. a"b becomes "a\"b", and null becomes null. A new provider is created on every call.
        /// </summary>
        private static string ToLiteral(object input)
        {
            using (var writer = new StringWriter())
            {
                using (var provider = CodeDomProvider.CreateProvider("CSharp"))
                {
                    provider.GenerateCodeFromExpression(new CodePrimitiveExpression(input), writer, null);
                    return writer.ToString();
                }
            }
        }

        /// <summary>
        /// Full text of each helper method made during a run, in creation order. The entry points
        /// append these after the main code.
        /// </summary>
        List<string> generatedFunctions = new List<string>();
        /// <summary>
        /// Lower-cased operation names referenced by OperationAction instances, each listed once;
        /// GenerateActions fills it.
        /// </summary>
        List<string> usedOperationNames = new List<string>();
        /// <summary>
        /// Lower-cased names of operations already emitted, so that each operation is generated
        /// only once per run.
        /// </summary>
        List<string> generatedOperationNames = new List<string>();

        /// <summary>
        /// Builds the full extension source. It reads the ExtTemplate.txt resource under this
        /// class's namespace and writes a CreateDocumentTypes method with one helper per document
        /// type, then the operations their actions use. Finally it replaces %EXTUID% with a new
        /// GUID, %EXTNAME% with env.Name and %GENERATE% with the generated code.
        /// </summary>
        public string Generate(DocumentTypeCollection docTypes, Environment env)
        {
            indexer = 0;
            generatedFunctions.Clear();
            usedOperationNames.Clear();
            generatedOperationNames.Clear();

            string res = "";
            // If the resource is missing, GetManifestResourceStream returns null and the
            // StreamReader constructor throws.
            using (var reader = new StreamReader(this.GetType().Assembly.GetManifestResourceStream(this.GetType().Namespace + "." + "ExtTemplate" + ".txt")))
            {
                res = reader.ReadToEnd();
            }
            int counter = 0;
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("private void CreateDocumentTypes()");
            builder.AppendLine("{");
            builder.AppendLine("documentTypes = new DocumentTypeCollection();");
            foreach (DocumentType dt in docTypes)
            {
                // Variable and helper names follow the counter, e.g. docType0 gives
                // CreateDocType0.
                string varName = "docType" + counter;
                var newTypeName = GenerateDocumentType(dt, varName);
                if (!string.IsNullOrEmpty(newTypeName))
                {
                    builder.AppendFormat("documentTypes.Add({0}());\r\n", newTypeName);
                    counter++;
                }
            }
            builder.AppendLine("}");
            // Operations are resolved only after all document types are generated, because
            // usedOperationNames fills while their actions are emitted. Names that env.Operations
            // does not find are dropped.
            var ops = new OperationCollection();
            foreach (var usedOp in usedOperationNames)
            {
                var op = env.Operations.FindByName(usedOp.ToLowerInvariant());
                if (op != null)
                    ops.Add(op);
            }
            GenerateOperations(ops);
            // Helpers go after the closing brace of CreateDocumentTypes, so the output is a run of
            // sibling methods.
            foreach (var func in generatedFunctions)
            {
                builder.AppendLine(func);
            }

            res = res.Replace("%EXTUID%", System.Guid.NewGuid().ToString());
            res = res.Replace("%EXTNAME%", env.Name);
            res = res.Replace("%GENERATE%", builder.ToString());

            return res;
        }

        /// <summary>
        /// Generates one document type as a CreateDocType method (FirstLetterToUpper("docType")),
        /// followed by its helpers and the operations its actions use. It writes the text to
        /// c:\Temp\qq.cs and returns it.
        /// </summary>
        private string Generate(DocumentType dt, Environment env)
        {
            indexer = 0;
            generatedFunctions.Clear();
            usedOperationNames.Clear();
            generatedOperationNames.Clear();

            StringBuilder builder = new StringBuilder();
            string varName = "docType";
            builder.AppendFormat("private DocumentType Create{0}()", FirstLetterToUpper(varName));
            builder.AppendLine("{");
            Generate(builder, dt, varName, true);
            builder.AppendFormat("return {0};\r\n", varName);
            builder.AppendLine("}");
            builder.AppendLine();
            var ops = new OperationCollection();
            foreach (var usedOp in usedOperationNames)
            {
                var op = env.Operations.FindByName(usedOp.ToLowerInvariant());
                if (op != null)
                    ops.Add(op);
            }
            GenerateOperations(ops);
            foreach (var func in generatedFunctions)
            {
                builder.AppendLine(func);
            }

            using (var file = new StreamWriter(@"c:\Temp\qq.cs"))
            {
                file.WriteLine(builder.ToString());
            }
            return builder.ToString();
        }

        /// <summary>
        /// Wraps one document type in a parameterless method that returns it. The text is queued in
        /// generatedFunctions rather than added to the caller's builder, and the caller emits a
        /// call to the returned name.
        /// </summary>
        private string GenerateDocumentType(DocumentType dt, string docVarName)
        {
            string funcName = "Create" + FirstLetterToUpper(docVarName);
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("private DocumentType {0}()", funcName);
            builder.AppendLine("{");
            Generate(builder, dt, docVarName, true);
            builder.AppendFormat("return {0};\r\n", docVarName);
            builder.AppendLine("}");
            generatedFunctions.Add(builder.ToString());
            return funcName;
        }

        /// <summary>
        /// Emits a static method that builds and returns the action collection, recording each
        /// OperationAction's operation name once, lower-cased, for later lookup. Action methods for
        /// nested collections are queued during the loop, so they come before this one in
        /// generatedFunctions.
        /// </summary>
        public string GenerateActions(ActionCollection coll, string parentName)
        {
            StringBuilder builder = new StringBuilder();
            string funcName = string.Format("CreateActionsFor{0}", FirstLetterToUpper(parentName));
            builder.AppendFormat("private static ActionCollection {0}()\r\n", funcName);
            builder.AppendLine("{");
            builder.AppendLine("ActionCollection actions = new ActionCollection();");
            foreach (Alnotor.Warehouse.Action act in coll)
            {
                var oa = act as OperationAction;
                if (oa != null)
                {
                    var opName = oa.OperationName;
                    var opNameKey = opName.ToLowerInvariant();
                    if (!usedOperationNames.Contains(opNameKey))
                        usedOperationNames.Add(opNameKey);
                }

                // Shares indexer with collection item variables, so numbers are not reused within
                // a run.
                string varName = "action" + indexer++;
                Generate(builder, act, varName, true);
                builder.AppendFormat("actions.Add({0});\r\n", varName);
            }
            builder.AppendLine("return actions;");
            builder.AppendLine("}");
            generatedFunctions.Add(builder.ToString());
            return funcName;
        }

        /// <summary>
        /// Generates code for any single object into a variable named after its lower-cased type
        /// name, followed by any action helpers; operations are not resolved here. When c:\Temp
        /// exists, the result is also written to qq.cs there.
        /// </summary>
        public string Generate(object obj)
        {
            indexer = 0;
            generatedFunctions.Clear();
            usedOperationNames.Clear();
            generatedOperationNames.Clear();
            StringBuilder builder = new StringBuilder();
            var ot = obj.GetType();
            var name = ot.Name.ToLower();
            Generate(builder, obj, name, true);
            foreach (var func in generatedFunctions)
            {
                builder.AppendLine(func);
            }
            if (Directory.Exists(@"c:\Temp"))
            using (var file = new StreamWriter(@"c:\Temp\qq.cs"))
            {
                file.WriteLine(builder.ToString());
            }
            return builder.ToString();
        }

        /// <summary>
        /// Emits a CreateOperations method with one Add call per operation not yet generated; the
        /// method text goes into generatedFunctions. Operation names recorded while these
        /// operations' own actions are generated are not looked up again.
        /// </summary>
        private void GenerateOperations(OperationCollection operations)
        {
            int counter = 0;
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("private void CreateOperations()");
            builder.AppendLine("{");
            builder.AppendLine("operations = new OperationCollection();");
            foreach (Operation op in operations)
            {
                if (!generatedOperationNames.Contains(op.Name.ToLowerInvariant()))
                {
                    string varName = "operation" + counter;
                    // GenerateOperation repeats the duplicate check and returns empty on a repeat,
                    // so the name is tested before use.
                    var newTypeName = GenerateOperation(op, varName);
                    if (!string.IsNullOrEmpty(newTypeName))
                    {
                        builder.AppendFormat("operations.Add({0}());\r\n", newTypeName);
                        counter++;
                    }
                }
            }
            builder.AppendLine("}");
            generatedFunctions.Add(builder.ToString());
        }

        /// <summary>
        /// Records the name before emitting anything, so a second request for the same name returns
        /// string.Empty. Otherwise it queues a CreateOperationN method and returns its name.
        /// </summary>
        private string GenerateOperation(Operation op, string opVarName)
        {
            string opName = (op.Name).ToLowerInvariant();
            if (generatedOperationNames.Contains(opName))
                return string.Empty;
            generatedOperationNames.Add(opName);

            string funcName = "Create" + FirstLetterToUpper(opVarName);
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("private Operation {0}()", funcName);
            builder.AppendLine("{");
            Generate(builder, op, opVarName, true);
            builder.AppendFormat("return {0};\r\n", opVarName);
            builder.AppendLine("}");
            generatedFunctions.Add(builder.ToString());
            return funcName;
        }


        /// <summary>
        /// Upper-cases only the first character, using the current culture, e.g. "docType0" gives
        /// "DocType0". A one-character string is fully upper-cased, an empty string stays empty and
        /// null gives null.
        /// </summary>
        public static string FirstLetterToUpper(string str)
        {
            if (str == null) return null;
            if (str.Length > 1) return Char.ToUpper(str[0]).ToString() + str.Substring(1);
            return str.ToUpper();
        }
    }



}
