/*
 * Checks one configured action for errors and returns them as a ConfigErrorCollection. GetErrors
 * fills it in three stages: key jump targets of visual actions, checks for the action's concrete
 * type, then a reflection pass over public properties marked with an EditorAttribute. Jump targets
 * from key jumps, question buttons and action-reference properties are all resolved by
 * IsValidActionName. It looks among the validated action's siblings and moves outward through
 * parent groups for each "up:" prefix. Field names are matched against the public properties of
 * document classes and against a DocumentType's columns or fields. A static XmlDocument of string
 * templates, loaded from a localized resource, is shared by all instances once loaded.
 */
using System;
using Alnotor.Warehouse;
using System.Xml;
using Alnotor.DataCollection;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using Alnotor.Intellisense;

namespace Alnotor.Warehouse.Design
{
    class ActionValidator : IValidator
    {
        /// <summary>
        /// Passed with the activity to CustomFieldsProvider when template nodes are extended.
        /// </summary>
        EnvironmentHost host;

        /// <summary>
        /// Supplies the top-level action list used when the validated action has no parent group.
        /// When it is a DocumentType, it also supplies the columns and fields that field names are
        /// checked against.
        /// </summary>
        IActivity activity;

        /// <summary>
        /// Looked up by name only for print actions that have no printer set.
        /// </summary>
        LabelTemplateCollection labels;
        Action action;

        /// <summary>
        /// The docType argument is stored as the activity; nothing is checked until GetErrors is
        /// called.
        /// </summary>
        public ActionValidator(EnvironmentHost host, IActivity docType, LabelTemplateCollection labels, Action action)
        {
            this.host = host;
            this.activity = docType;
            this.labels = labels;
            this.action = action;
        }

        /// <summary>
        /// Each call builds a fresh collection, so results never carry over between calls. Key jump
        /// errors are added first and so come before the type-specific ones.
        /// </summary>
        public ConfigErrorCollection GetErrors()
        {
            ConfigErrorCollection errors = new ConfigErrorCollection();
            UnValidKeyJumpsErrors(ref errors);
            if (action is QuestionAction)
            {
                QuestionAction questionAction = action as QuestionAction;
                // Every button direction is resolved like any other jump target, so an empty entry
                // passes because IsValidActionName accepts null and empty names.
                foreach (string button in questionAction.ButtonDirections)
                {
                    if (!IsValidActionName(button))
                    {
                        ConfigError error = new ErrorActionDirection(action, "ButtonDirections", button);
                        errors.Add(error);
                    }
                }
            }
            else if (action is PrintLabelAction)
            {
                PrintLabelAction ptintAction = action as PrintLabelAction;
                if (ptintAction.LabelName == null
                    || ptintAction.LabelName == String.Empty)
                {
                    var error = new ConfigError(ptintAction, MultiLang.
                                                             TR.
                                                             Translate("LC_EmptyLabelName", "Empty label name")
                                                );
                    errors.Add(error);
                }
                else if (String.IsNullOrEmpty(ptintAction.Printer) && labels.FindByName(ptintAction.LabelName) == null)
                {
                    var template = MultiLang.TR.Translate("LC_LabelNameIsNotFound", "{0} label not found");
                    ConfigError error = new ConfigError(ptintAction, String.Format(template, ptintAction.LabelName));
                    errors.Add(error);
                }
            }
            else if (action is FieldEditAction)
            {
                FieldEditAction editAction = action as FieldEditAction;
                if (editAction.FieldName == null || editAction.FieldName == String.Empty)
                {
                    var error = new ConfigError(editAction,  
                                                MultiLang.TR.Translate("LC_FieldNameIsNotSpecified", "Field name not specified")
                                                );
                    errors.Add(error);
                }
                else if (editAction.EditType == FieldEditType.Column.ToString() && !IsValidColumnName(editAction.FieldName))
                {
                    var template = MultiLang.TR.Translate("LC_FieldNameNotFoundAmongTheColumns", "The {0} field was not found among the columns");
                    ConfigError error = new ConfigError(editAction, 
                                              String.Format(template, editAction.FieldName)
                                              );
                    errors.Add(error);
                }
                else if (editAction.EditType == FieldEditType.DocField.ToString() && !IsValidDocFieldName(editAction.FieldName))
                {
                    var template = MultiLang.TR.Translate("LC_FieldNameNotFoundAmongTheFields", "The {0} field was not found among the fields");
                    ConfigError error = new ConfigError(editAction, 
                                              String.Format(template, editAction.FieldName)
                                               );
                    errors.Add(error);
                }
            }
            else if (action is ConditionAction)
            {
                ConditionAction conditionAction = action as ConditionAction;
            }
            else if (action is AssignAction)
            {
                AssignAction assignAction = action as AssignAction;

                string error;
                // Passing false for checkEmpty means a null or empty source is not reported here.
                if (!IsValidAssignTemplate(assignAction.Source, out error, false))
                {
                    var template = MultiLang.TR.Translate("LC_AssignActionSource", "Source: {0}");
                    ConfigError configErr = new ConfigError(assignAction, String.Format(template, error));
                    errors.Add(configErr);
                }
            }

            // ищем все действия для перехода, созданные в редакторе ссылок и проверяем что все ссылки разрешаются
            PropertyInfo[] properties = action.GetType().GetProperties();
            // Only the first EditorAttribute of each property is examined. Its EditorTypeName is
            // compared as an exact string with the names built in the static fields, so an
            // attribute naming the editor in any other form matches neither branch.
            foreach (PropertyInfo prop in properties)
            {
                object[] editorAttribs = prop.GetCustomAttributes(typeof(EditorAttribute), true);
                if (editorAttribs != null
                    && editorAttribs.Length != 0)
                {
                    EditorAttribute editorAttrib = editorAttribs[0] as EditorAttribute;
                    if (editorAttrib.EditorTypeName == actionReferenceEditor_QualifiedName)
                    {
                        // Reading the property can throw; the exception is logged and the loop
                        // goes on, so one failing property does not stop the remaining checks.
                        try
                        {
                            // A non-string value becomes null through the as cast and then passes
                            // as an unset reference.
                            string refValue = prop.GetValue(action, null) as String;
                            if (!IsValidActionName(refValue))
                            {
                                ConfigError error = new ErrorActionDirection(action, prop.Name, refValue);
                                errors.Add(error);
                            }
                        }
                        catch (Exception x)
                        {
                            Log.Write(x);
                        }
                    }
                    else if (editorAttrib.EditorTypeName == stringEditor_QualifiedName
                        || editorAttrib.EditorTypeName == stringEditorTextNotEditable_QualifiedName)
                    {
                        try
                        {
                            string template = prop.GetValue(action, null) as String;
                            string error;
                            // The message shows both the template and the brace error; with the
                            // built-in English texts, "{a" gives "Pattern: {a, Error: Extra '{'".
                            if (!IsValidTemplate(prop.Name, template, out error))
                            {
                                var message = MultiLang.TR.Translate("LC_PatternAndError", "Pattern: {0}, Error: {1}");
                                ConfigError configErr = new ConfigError(action, String.Format(message, template, error));
                                errors.Add(configErr);
                            }
                        }
                        catch (Exception x)
                        {
                            Log.Write(x);
                        }
                    }
                }
            }

            return errors;
        }

        /// <summary>
        /// When checkEmpty is set, a null or empty template fails with the "Empty Template" text.
        /// In every other case the error is empty and the result is true.
        /// </summary>
        bool IsValidAssignTemplate(string template, out string error, bool checkEmpty)
        {
            if (checkEmpty)
            {
                if (template == null || template == string.Empty)
                {
                    error = MultiLang.TR.Translate("LC_EmptyTemplate", "Empty Template");
                    return false;
                }
            }
            error = "";
            return true;
        }

        /// <summary>
        /// Accepts null and empty text; otherwise it counts braces left to right, each '{' raising
        /// the depth and each '}' lowering it, failing at once if the depth would drop below zero.
        /// Nesting is allowed, so "{{a}}" passes. "a}{" fails at the '}' with "Extra '}'", and
        /// "{a}{b" ends at depth 1 and fails with "Extra '{'". Any exception's message becomes the
        /// error.
        /// </summary>
        bool IsValidTemplate(string tempalteProperty, string template, out string error)
        {
            if (template == null || template == string.Empty)
            {
                error = "";
                return true;
            }

            try
            {
                int brFlag = 0;
                int i = 0;
                while (i < template.Length)
                {
                    char ch = template[i];
                    if (ch == '{')
                    {
                        brFlag++;
                    }
                    else if (ch == '}')
                    {
                        if (brFlag == 0)
                        { error = MultiLang.TR.Translate("LC_ExtraBracket", "Extra '}'"); return false; }
                        brFlag--;
                    }

                    i++;
                }

                if (brFlag > 0)
                {
                    error = MultiLang.TR.Translate("LC_ExtraOpenBracket", "Extra '{'");
                    return false;
                }

                if (brFlag < 0)
                {
                    error = MultiLang.TR.Translate("LC_ExtraBracket", "Extra '}'");
                    return false;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
            error = "";
            return true;
        }

        /// <summary>
        /// On first use this loads the shared template document and extends it with custom nodes.
        /// It then resolves the name as a dotted path through that document.
        /// </summary>
        bool IsValidTemplateName(string templateName)
        {
            if (templates == null)
            {
                LoadTemplates();
                AddCustomNodes();
            }
            return FindTemplateNode(templateName) != null;
        }

        /// <summary>
        /// Walks every child of the Templates element recursively. A provider built from this
        /// validator's activity and host fills the nodes that declare a content provider.
        /// </summary>
        void AddCustomNodes()
        {
            CustomFieldsProvider provider = new CustomFieldsProvider(activity, host);
            foreach (XmlNode node in templates["Templates"].ChildNodes)
            {
                AddCustomNode(node, provider);
            }
        }

        void AddCustomNode(XmlNode templateNode, CustomFieldsProvider customProvider)
        {
            // The contentProvider attribute names a provider method, which is invoked with the
            // node before its children are enumerated, so any children the provider adds are
            // visited as well.
            XmlAttribute attrib = templateNode.Attributes["contentProvider"];
            if (attrib != null)
            {
                string methodName = attrib.Value;
                customProvider.InvokeProvider(methodName, templateNode);
            }

            foreach (XmlNode node in templateNode.ChildNodes)
            {
                AddCustomNode(node, customProvider);
            }
        }

        /// <summary>
        /// A name starting with a brace loses its first and last characters. Each dot-separated
        /// part then selects one level, starting from the root's children. For example
        /// "{Doc.Number}" becomes "Doc.Number" and resolves only if a root child named Doc has a
        /// child named Number. The first missing level returns null.
        /// </summary>
        XmlNode FindTemplateNode(string templateName)
        {
            if (templateName.StartsWith("{"))
            {
                templateName = templateName.Substring(1, templateName.Length - 2);
            }

            string[] names = templateName.Split(new char[] { '.' });
            XmlNodeList nodes = templates.DocumentElement.ChildNodes;
            XmlNode node = null;
            for (int i = 0; i < names.Length; i++)
            {
                node = FindNode(names[i], nodes);
                if (node == null)
                {
                    return null;
                }
                nodes = node.ChildNodes;
            }
            return node;
        }

        /// <summary>
        /// Returns the first node whose name attribute matches, comparing braced names with their
        /// braces removed, so a node named "{Doc}" matches "Doc". Nodes without a name attribute
        /// are skipped.
        /// </summary>
        XmlNode FindNode(string templateName, XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                XmlAttribute attrib = node.Attributes["name"];
                if (attrib != null)
                {
                    string nodeName = attrib.Value;
                    if (nodeName.StartsWith("{"))
                    {
                        nodeName = nodeName.Substring(1, nodeName.Length - 2);
                    }

                    if (nodeName == templateName)
                    {
                        return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Any failure to read or parse the resource is logged and then rethrown to the caller.
        /// </summary>
        void LoadTemplates()
        {
            try
            {
                Stream stream = LR.GetManifestResourceStreamLocalized("Alnotor.Warehouse.Com.Design.Intellisense.StringTemplatesBasic.xml", System.Reflection.Assembly.GetExecutingAssembly());
                templates = new XmlDocument();
                templates.Load(stream);
            }
            catch (Exception x)
            {
                Log.Write(x);
                throw x;
            }
        }

        /// <summary>
        /// A name passes if it equals a public property name of DocumentItem or a column field of a
        /// DocumentType activity. For any other kind of activity, every name passes.
        /// </summary>
        bool IsValidColumnName(string fieldName)
        {
            // если имя является именем поля документа
            PropertyInfo[] properties = typeof(DocumentItem).GetProperties();
            foreach (PropertyInfo pinfo in properties)
            {
                if (pinfo.Name == fieldName)
                {
                    return true;
                }
            }

            // или именем колонки в конфиге
            if (activity is DocumentType)
            {
                DocumentType docType = activity as DocumentType;
                return docType.Columns.FindByFieldName(fieldName) != null;
            }
            return true;
        }

        /// <summary>
        /// Same rule as IsValidColumnName, but against the public properties of Document and the
        /// DocumentType's fields.
        /// </summary>
        bool IsValidDocFieldName(string fieldName)
        {
            // если имя является именем поля документа
            PropertyInfo[] properties = typeof(Document).GetProperties();
            foreach (PropertyInfo pinfo in properties)
            {
                if (pinfo.Name == fieldName)
                {
                    return true;
                }
            }

            // или именем колонки в конфиге
            if (activity is DocumentType)
            {
                DocumentType docType = activity as DocumentType;
                return docType.Fields.FindByFieldName(fieldName) != null;
            }
            return true;
        }

        /// <summary>
        /// Resolves the target relative to the action being validated.
        /// </summary>
        bool IsValidActionName(string targetAction)
        {
            return IsValidActionName(targetAction, action);
        }

        /// <summary>
        /// A null or empty target counts as valid. Otherwise the target is looked up among the
        /// given action's siblings: its parent group's actions or, at top level, the activity's
        /// actions. A name found nowhere still passes if it is one of
        /// ActionReferenceEditor.PredefActionNames.
        /// </summary>
        bool IsValidActionName(string targetAction, Action action)
        {
            if (targetAction != null && targetAction != string.Empty)
            {
                ActionCollection actions;
                if (action.ParentGroup != null)
                {
                    actions = action.ParentGroup.Actions;
                }
                else
                {
                    actions = activity.Actions;
                }

                // Each "up:" prefix moves the search one group outward: from an action inside
                // group G, "up:Next" checks "Next" among G's siblings. A bare "up:", or "up:" used
                // at top level, fails.
                if (targetAction.StartsWith("up:"))
                {
                    if (targetAction.Length > 3 && action.ParentGroup != null)
                    {
                        string nextTarget = targetAction.Substring(3, targetAction.Length - 3);
                        return IsValidActionName(nextTarget, action.ParentGroup);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // если действие не найдено
                    if (actions.FindByName(targetAction).Count == 0)
                    {
                        // то нужно проверить не является ли целевое имя действия но одним из зарезервированных действий
                        bool exists = false;
                        foreach (string predefAction in ActionReferenceEditor.PredefActionNames)
                        {
                            if (predefAction == targetAction)
                            {
                                exists = true;
                                break;
                            }
                        }

                        if (!exists)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }



        /// <summary>
        /// Only visual actions have key jumps; each jump target that does not resolve adds an
        /// ErrorActionDirection for KeyJumps. Exceptions are logged and not rethrown, so GetErrors
        /// still runs its other checks.
        /// </summary>
        void UnValidKeyJumpsErrors(ref ConfigErrorCollection errors)
        {
            try
            {
                if (action == null || !(action is VisualAction))
                    return;
                var jumps = (action as VisualAction).KeyJumps;
                foreach (KeyToAction jump in jumps)
                {
                    if (!this.IsValidActionName(jump.Action))
                    {
                        ConfigError error = new ErrorActionDirection(action, "KeyJumps", jump.Action);
                        errors.Add(error);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Shared by all validators and filled on first use by IsValidTemplateName, so the resource
        /// is parsed once per process.
        /// </summary>
        static XmlDocument templates;

        /// <summary>
        /// Each name is the "FullName, AssemblyName" text of an editor type, which an
        /// EditorAttribute's EditorTypeName must equal exactly to be recognized in GetErrors.
        /// </summary>
        static string actionReferenceEditor_QualifiedName = typeof(ActionReferenceEditor).FullName + ", " + typeof(ActionReferenceEditor).Assembly.GetName().Name;
        static string stringEditor_QualifiedName = typeof(StringEditor).FullName + ", " + typeof(StringEditor).Assembly.GetName().Name;
        static string stringEditorTextNotEditable_QualifiedName = typeof(StringEditorTextNotEditable).FullName + ", " + typeof(StringEditorTextNotEditable).Assembly.GetName().Name;


    }
}
