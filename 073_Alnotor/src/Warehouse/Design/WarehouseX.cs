/*
 * Supplies property-grid design support for warehouse document types and actions. Each designer
 * wraps one component, and its FilterProperties removes raw descriptors by name and adds
 * EnvPropertyDescriptor entries bound to the designer's own properties. Those properties translate
 * between friendly values and the component's underlying boolean flags, parallel key/value lists
 * or Escape key jumps. VisualActionDesigner also keeps the host's node tree in step as it adds or
 * removes key jumps. Two editors complete the picture: one lists the cancel directions available
 * to an action, and one rebuilds barcode template nodes after a list edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Alnotor.Warehouse;
using Special.Design;
using System.Windows.Forms.Design;
using Alnotor.Diagnostics;
using System.Xml.Schema;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Designer for a DocumentType that hides its three creation flags and offers two enum-valued
    /// properties computed from them instead.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class DocumentTypeDesigner : IDesigner
    {
        /// <summary>
        /// The wrapped document type; every property below reads and writes its flags directly, so
        /// grid edits land on the component itself.
        /// </summary>
        DocumentType docType;

        //--------------------//

        public DocumentTypeDesigner(DocumentType docType,
            EnvironmentHost host)
        {
            this.docType = docType;
        }

        public object Component
        {
            get
            {
                return docType;
            }
        }

        /// <summary>
        /// Maps the single AutoCreateNewDocument flag: true reads as AutoCreate and false as
        /// ShowForm.
        /// </summary>
        [TypeConverter(typeof(StringEnumConverter))]
        public ShowNewDocumentCreationFormMode ShowNewDocumentCreationFormMode
        {
            get
            {
                if (docType.AutoCreateNewDocument) return ShowNewDocumentCreationFormMode.AutoCreate;
                else return ShowNewDocumentCreationFormMode.ShowForm;
            }
            // Any value other than AutoCreate clears the flag, so ShowForm and any other enum
            // member both give false.
            set
            {
                if (value == ShowNewDocumentCreationFormMode.AutoCreate) docType.AutoCreateNewDocument = true;
                else docType.AutoCreateNewDocument = false;
            }
        }

        [TypeConverter(typeof(StringEnumConverter))]
        public NewDocumentCreationMode NewDocumentCreationMode
        {
            // When both flags are true, AutoStartNewDocumentCreation takes precedence, so the grid
            // shows ShowNewDocumentFormAlways; when only the empty-list flag is set, it shows
            // ShowNewDocumentFormIfEmptyList.
            get
            {
                if (!docType.AutoStartNewDocumentCreation && !docType.AutoStartNewDocumentCreationForEmptyList)
                    return NewDocumentCreationMode.No;

                if (docType.AutoStartNewDocumentCreation) 
                    return NewDocumentCreationMode.ShowNewDocumentFormAlways;

                if (docType.AutoStartNewDocumentCreationForEmptyList) 
                    return NewDocumentCreationMode.ShowNewDocumentFormIfEmptyList;

                return NewDocumentCreationMode.No;
            }
            // Each recognised value writes both flags, so at most one is true afterwards. A value
            // outside the three handled members leaves both flags as they were.
            set
            {
                if (value == NewDocumentCreationMode.No)
                {
                    docType.AutoStartNewDocumentCreation = false;
                    docType.AutoStartNewDocumentCreationForEmptyList = false;
                }
                else if (value == NewDocumentCreationMode.ShowNewDocumentFormAlways)
                {
                    docType.AutoStartNewDocumentCreation = true;
                    docType.AutoStartNewDocumentCreationForEmptyList = false;
                }
                else if (value == NewDocumentCreationMode.ShowNewDocumentFormIfEmptyList)
                {
                    docType.AutoStartNewDocumentCreation = false;
                    docType.AutoStartNewDocumentCreationForEmptyList = true;
                }
            }
        }

        /// <summary>
        /// Raw flags are removed so that only the combined enum views remain editable. Each lookup
        /// is null-checked because the incoming collection may not contain that name.
        /// </summary>
        public void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            // old and unsupported properties
            System.ComponentModel.PropertyDescriptor pd = properties["AutoCreateNewDocument"];
            if (pd != null) properties.Remove(pd);

            // old and unsupported properties
            pd = properties["AutoStartNewDocumentCreation"];
            if (pd != null) properties.Remove(pd);
            pd = properties["AutoStartNewDocumentCreationForEmptyList"];
            if (pd != null) properties.Remove(pd);

            // hide the FilePath property
            pd = properties.Find("FilePath", true);
            if (pd != null) properties.Remove(pd);

            // add Auto creation combo box
            pd = new EnvPropertyDescriptor(
                null, this,
                "NewDocumentCreationMode", MultiLang.TR.Translate("BLIXsA-1808", "Auto-creation of a document"),
                new Attribute[] {
                    new TypeConverterAttribute("Alnotor.Warehouse.Design.StringEnumConverter, Alnotor.ZalvaVik.Design"),
                });
            // Both added descriptors target this designer, so the grid reads and writes the two
            // enum properties above rather than DocumentType. Their converter is named by an
            // assembly-qualified string instead of a Type.
            properties.Add(pd);
            pd = new EnvPropertyDescriptor(
                null, this,
                "ShowNewDocumentCreationFormMode", MultiLang.TR.Translate("BLIXuA-1809", "New document creation mode"),
                new Attribute[] {
                    new TypeConverterAttribute("Alnotor.Warehouse.Design.StringEnumConverter, Alnotor.ZalvaVik.Design"),
                });
            properties.Add(pd);
        }
    }

    /// <summary>
    /// Represents a list of parameters needed to invoke a method
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class InvokeAllParams
    {
        /// <summary>
        /// Gets or sets the editor form type.
        /// </summary>
        /// <value>The editor form type.</value>
        public Type EditorFormType { get; set; }

        /// <summary>
        /// The setter turns null into an empty string, so ClassName never returns null.
        /// </summary>
        string className = "";
        /// <summary>
        /// Gets or sets the name of the class.
        /// </summary>
        /// <value>The name of the class.</value>
        public string ClassName
        {
            get
            {
                return className;
            }
            set
            {
                className = (value == null) ? "" : value;
            }
        }

        /// <summary>
        /// Same null-to-empty rule as ClassName, so MethodName is never null.
        /// </summary>
        string methodName = "";
        /// <summary>
        /// Gets or sets the name of the method.
        /// </summary>
        /// <value>The name of the method.</value>
        public string MethodName
        {
            get
            {
                return methodName;
            }
            set
            {
                methodName = (value == null) ? "" : value;
            }
        }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public InvokeParameterCollection Parameters { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Returns a fixed marker whatever the class, method or parameters hold.
            return "--->";
        }
    }

    /// <summary>
    /// Designer for an OperationAction. It presents the action's parallel InKeys/InValues and
    /// OutKeys/OutValues lists as key/value entry collections.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class OperationActionDesigner : ActionDesignerBase
    {
        #region Ctor

        public OperationActionDesigner(OperationAction action,
            EnvironmentHost host)
            : base(action, host)
        {
        }

        #endregion Ctor

        #region Properties

        public OperationAction Action
        {
            get
            {
                return Component as OperationAction;
            }
        }

        /// <summary>
        /// Builds a new collection on every read by pairing keys and values by index, up to the
        /// shorter list. For example, 3 keys and 2 values give 2 entries, and the third key is not
        /// shown. Changing the returned collection does not touch the action until it is assigned
        /// back.
        /// </summary>
        public StringEntryCollection Params
        {
            get
            {
                var r = new StringEntryCollection();
                int sz = Math.Min(Action.InValues.Count, Action.InKeys.Count);
                for (int i = 0; i < sz; i++)
                    r.Add(new StringEntry(Action.InKeys[i],Action.InValues[i]));
                return r;
            }
            // Both lists are cleared before anything else, so assigning null leaves the action
            // with no inputs. Entries are appended in order, which keeps each key at the same
            // index as its value.
            set
            {
                try
                {
                    Action.InKeys.Clear();
                    Action.InValues.Clear();
                    if (value == null) return;
                    foreach (var entry in value)
                    {
                        Action.InKeys.Add(entry.Key);
                        Action.InValues.Add(entry.Value);
                    }
                }
                catch (Exception e)
                {
                    // If an exception occurs part-way, it is logged and shown, and the lists keep
                    // only the entries added before the failure.
                    Log.Write(e);
                    MessageBox.Show(
                        String.Format(MultiLang.TR.Translate("BLIXyA-1810", "Failed to fill the button collection. Error: {0}."),
                        e.Message), "", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Same index-pairing and truncation as Params, applied to the output lists.
        /// </summary>
        public StringEntryCollection Returns
        {
            get
            {
                var r = new StringEntryCollection();
                int sz = Math.Min(Action.OutValues.Count, Action.OutKeys.Count);
                for (int i = 0; i < sz; i++)
                    r.Add(new StringEntry(Action.OutKeys[i], Action.OutValues[i]));
                return r;
            }
            // Same clear-then-append rule as the Params setter; null leaves no outputs.
            set
            {
                try
                {
                    Action.OutKeys.Clear();
                    Action.OutValues.Clear();
                    if (value == null) return;
                    foreach (var entry in value)
                    {
                        Action.OutKeys.Add(entry.Key);
                        Action.OutValues.Add(entry.Value);
                    }
                }
                catch (Exception e)
                {
                    Log.Write(e);
                    MessageBox.Show(
                        String.Format(MultiLang.TR.Translate("BLIXyA-1810", "Failed to fill the button collection. Error: {0}."),
                        e.Message), "", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        #endregion Properties

        #region Functions

        /// <summary>
        /// IsAsync and OnAsyncDirection are hidden unless the host is in advanced edit mode. The
        /// four raw list properties are always removed and replaced by the paired Params and
        /// Returns views.
        /// </summary>
        public override void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            base.FilterProperties(properties);

            System.ComponentModel.PropertyDescriptor pd;
            if (!Host.AdvancedEditMode)
            {
                pd = properties["IsAsync"];
                if (pd != null) properties.Remove(pd);

                pd = properties["OnAsyncDirection"];
                if (pd != null) properties.Remove(pd);
            }

            pd = properties["InKeys"];
            if (pd != null) properties.Remove(pd);
            pd = properties["InValues"];
            if (pd != null) properties.Remove(pd);
            pd = properties["OutKeys"];
            if (pd != null) properties.Remove(pd);
            pd = properties["OutValues"];
            if (pd != null) properties.Remove(pd);

            // Binds the grid entry to this designer's Params property, with a dedicated editor for
            // the input pairs and a collection converter for display.
            EnvPropertyDescriptor barcodes = new EnvPropertyDescriptor(
                this, "Params", "Params",
                new Attribute[] {
                    new EditorAttribute(typeof(ParamsOperationActionEditor), typeof(System.Drawing.Design.UITypeEditor)),
                    new TypeConverterAttribute(typeof(CollectionTypeConverter))});
            properties.Add(barcodes);

            // Same arrangement for the output pairs through the Returns property.
            barcodes = new EnvPropertyDescriptor(this, "Returns", "Returns",
                new Attribute[] {
                    new EditorAttribute(typeof(ReturnsOperationActionEditor), typeof(System.Drawing.Design.UITypeEditor)),
                    new TypeConverterAttribute(typeof(CollectionTypeConverter))});
            properties.Add(barcodes);
        }

        #endregion Functions
    }

    /// <summary>
    /// Designer for a yes/no question action that removes most visual settings. Because the base
    /// call first swaps in the CancelType descriptor, removing "CancelType" afterwards drops
    /// whatever entry of that name remains.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class QuestionYesNoActionDesigner : VisualActionDesigner
    {
        #region Ctor

        public QuestionYesNoActionDesigner(QuestionYesNoAction action,
            EnvironmentHost host)
            : base(action, host)
        {
        }

        #endregion Ctor

        #region Properties
        public QuestionYesNoAction Action
        {
            get
            {
                return Component as QuestionYesNoAction;
            }
        }
        #endregion Properties

        #region Functions

        public override void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            base.FilterProperties(properties);
            System.ComponentModel.PropertyDescriptor pd = properties["Fullscreen"];
            if (pd != null) properties.Remove(pd);
            pd = properties["FullscreenValue"];
            if (pd != null) properties.Remove(pd);
            pd = properties["HeaderText"];
            if (pd != null) properties.Remove(pd);
            pd = properties["BackgroundImage"];
            if (pd != null) properties.Remove(pd);
            pd = properties["AutoCloseDirection"];
            if (pd != null) properties.Remove(pd);
            pd = properties["AutoCloseTime"];
            if (pd != null) properties.Remove(pd);
            pd = properties["CancelType"];
            if (pd != null) properties.Remove(pd);

        }
        #endregion Functions
    }

    /// <summary>
    /// Designer for visual actions that represents cancellation as a KeyToAction bound to the
    /// Escape key in KeyJumps, rather than through VisualAction.CancelType.
    /// </summary>
    internal class VisualActionDesigner : ActionDesignerBase
    {
        #region Ctor

        public VisualActionDesigner(Action action,
            EnvironmentHost host)
            : base(action, host)
        {
        }

        #endregion Ctor

        #region Properties

        public VisualAction VisualAction
        {
            get
            {
                return Component as VisualAction;
            }
        }

        public string CancelType
        {
            // Reading has a side effect: if the action has an object manager, it is linked to its
            // node first. The result is the Escape jump's target, or the translated "No" when
            // there is no Escape jump.
            get
            {
                ObjectManager om = Host.DocumentTypesHost.GetManager(VisualAction) as ObjectManager;
                if (om != null)
                    Host.DocumentTypesHost.LinkAction(VisualAction, om.ObjectNode);

                KeyToAction kj = VisualAction.KeyJumps.FindByKey(Keys.Escape);
                if (kj != null) return kj.Action;
                else return MultiLang.TR.Translate("BLIKXw-8", "No");
            }
            set
            {
                // The translated "No" is the sentinel for no cancel action, so the comparison
                // depends on the current language's text.
                if (value == MultiLang.TR.Translate("BLIKXw-8", "No"))
                {
                    KeyToAction kj = VisualAction.KeyJumps.FindByKey(Keys.Escape);
                    if (kj != null)
                    {
                        // A jump with no barcode exists only for Escape, so it is removed together
                        // with its tree node.
                        if (string.IsNullOrEmpty(kj.Barcode))
                        {
                            VisualAction.KeyJumps.Remove(kj);
                            ObjectManager om = Host.DocumentTypesHost.GetManager(kj) as ObjectManager;
                            if (om != null)
                                Host.DocumentTypesHost.RemoveNode(om);
                        }
                        else
                        {
                            // A jump that also has a barcode is kept for that barcode; only its
                            // key is cleared to Keys.None.
                            kj.Key = Keys.None;
                            Host.UpdateView(kj);
                        }
                    }
                }
                else
                {
                    // Reuses an existing Escape jump, or creates one and adds it both to KeyJumps
                    // and, through a KeyJumpManager, under the action's node when that node has a
                    // manager.
                    KeyToAction kj = VisualAction.KeyJumps.FindByKey(Keys.Escape);
                    if (kj == null)
                    {
                        kj = new KeyToAction();
                        kj.Key = Keys.Escape;
                        VisualAction.KeyJumps.Add(kj);

                        KeyJumpManager kjm = new KeyJumpManager(kj, Host.DocumentTypesHost);
                        ObjectManager om = Host.DocumentTypesHost.GetManager(VisualAction) as ObjectManager;
                        if (om != null)
                            Host.DocumentTypesHost.AddNode(kjm, om.ObjectNode);
                    }
                    // The chosen direction is stored on the jump, and the view is refreshed so the
                    // tree shows the new target.
                    kj.Action = value;
                    Host.UpdateView(kj);
                }
                // The enum is reset to None after every assignment, so only the key jump carries
                // the cancel choice.
                VisualAction.CancelType = Alnotor.Warehouse.CancelType.None;
            }
        }
        #endregion Properties

        #region Functions

        /// <summary>
        /// Replaces the component's CancelType with a descriptor bound to this designer's string
        /// property. Its editor lists directions and its converter handles action references.
        /// </summary>
        public override void FilterProperties(PropertyDescriptorCollectionEx properties)
        {
            base.FilterProperties(properties);
            System.ComponentModel.PropertyDescriptor pd = properties["CancelType"];

            if (pd != null) properties.Remove(pd);
            EnvPropertyDescriptor cancelType = new EnvPropertyDescriptor(
                this, "CancelType", "CancelType",
                new Attribute[] {
                    new EditorAttribute(typeof(CancelTypeActionReferenceEditor), typeof(System.Drawing.Design.UITypeEditor)),
                    new TypeConverterAttribute(typeof(ActionReferenceTypeConverter))});
            properties.Add(cancelType);
        }
        #endregion Functions
    }

    /// <summary>
    /// Supplies the list of directions available to the action whose cancel target is being edited.
    /// </summary>
    internal class CancelTypeActionReferenceEditor : ActionReferenceEditor
    {
        public CancelTypeActionReferenceEditor()
            : base()
        { }

        /// <summary>
        /// Resolves the action and its DocumentTypesHost from the kind of wrapper being edited. If
        /// neither wrapper kind applies, or no action is found, it falls back to the base list with
        /// a null filter.
        /// </summary>
        protected override object[] GetListValues(string filter = null)
        {
            Action action = null;
            DocumentTypesHost dth = null;
            if (EditingObject is EditorPropertiesWrapper)
            {
                EditorPropertiesWrapper epw = EditingObject as EditorPropertiesWrapper;
                dth = epw.EditorHost;
                action = null;
                if (epw.Component is KeyToAction)
                {
                    // When the edited component is the key jump itself, the owning action comes
                    // from the ActionManager tagged on its view's parent node. That view must
                    // therefore exist in the editor host.
                    var view = epw.EditorHost.GetView(epw.Component);
                    var parent = view.ParentNode;
                    ActionManager am = parent.Tag as ActionManager;
                    if (am != null)
                        action = am.Action;
                }
                else
                    action = epw.Component as Action;
            }
            else if (EditingObject is EnvPropertiesWrapper)
            {
                EnvPropertiesWrapper epw = EditingObject as EnvPropertiesWrapper;
                // In the environment grid, the action is whatever object is currently selected in
                // the document types host.
                action = epw.EnvHost.DocumentTypesHost.SelectedObject as Action;
                dth = epw.EnvHost.DocumentTypesHost;
            }

            if (action != null)
            {
                string[] values = dth.GetAvaibleDirections(action);
                // The string array is returned as object[] through array covariance, without
                // copying.
                object[] retValues = values;
                return retValues;
            }
            return base.GetListValues(null);
        }
    }

    /// <summary>
    /// List editor for a product schema's barcode templates. Templates are linked through the host
    /// before editing, and their node subtree is rebuilt after the dialog is accepted.
    /// </summary>
    internal class BarcodeTemplatesEditor : ListEditor
    {
        public BarcodeTemplatesEditor()
            : base()
        {

        }
        /// <summary>
        /// Runs only when the host and the ProductSchema can both be taken from the wrapper. The
        /// CommonTemplates node's children are cleared and recreated recursively so the tree
        /// matches the edited list.
        /// </summary>
        protected override void OnDialogOk(System.Collections.IList result, ITypeDescriptorContext context, Special.Design.ComponentPropertiesWrapper wrapper)
        {
            EnvironmentHost host = null;
            ProductSchema schema = null;
            if (wrapper is EditorPropertiesWrapper)
            {
                EditorPropertiesWrapper epw = wrapper as EditorPropertiesWrapper;
                schema = epw.Component as ProductSchema;
                host = epw.EditorHost.EnvironmentHost;
            }
            else if (wrapper is EnvPropertiesWrapper)
            {
                EnvPropertiesWrapper epw = wrapper as EnvPropertiesWrapper;
                schema = epw.Component as ProductSchema;
                host = epw.EnvHost;
            }
            if (host != null && schema != null)
            {
                ObjectManager om = host.GetManager(schema.CommonTemplates) as ObjectManager;
                if (om != null)
                {
                    om.ObjectNode.Nodes.Clear();
                    host.RecursiveCreateObjectManagers(om, false);
                }
            }
        }
        /// <summary>
        /// For either wrapper kind, LinkProductSchemaBarcodeTemplates runs before the base editor
        /// opens. Other instance types skip linking and go straight to the base editor.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object instance = context.Instance;
            EnvironmentHost host = null;
            if (instance is EditorPropertiesWrapper)
            {
                EditorPropertiesWrapper epw = instance as EditorPropertiesWrapper;
                host = epw.EditorHost.EnvironmentHost;
            }
            else if (instance is EnvPropertiesWrapper)
            {
                EnvPropertiesWrapper epw = instance as EnvPropertiesWrapper;
                host = epw.EnvHost;
            }
            if (host != null)
            {
                host.LinkProductSchemaBarcodeTemplates();
            }
            return base.EditValue(context, provider, value);
        }
    }
}
