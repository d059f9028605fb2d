/*
 * Provides two modal list editors built on CollectionEditorForm. ListEditor edits any IList and
 * returns the list the form produces. It also notifies the host of its property wrapper and offers
 * OnDialogOk to subclasses. When the grid target is not a wrapper, GetWrapper looks for one by
 * reflection. ListToStringEditor edits a string as lines: it splits the string for the form and
 * joins the result back.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections;

using System.Security.Permissions;
using System.Reflection;

using Alnotor.DataCollection;
using Special.CommonClasses;
using Special.Design;
using Alnotor.LabelDesigner;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Design
{
    internal class ListEditor : System.Drawing.Design.UITypeEditor
    {

        public ListEditor()
            : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Climbs the provider chain through each object's Parent property and checks each parent's
        /// Value property, both read by reflection whether public or not. It stops at the first
        /// EditorPropertiesWrapper, or returns null once Parent is null.
        /// </summary>
        internal static EditorPropertiesWrapper GetWrapper(IServiceProvider provider)
        {
            EditorPropertiesWrapper wrapper = null;
            object prov = provider;
            while (wrapper == null)
            {
                var parent = prov.GetType().GetProperty("Parent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(prov, null);
                if (parent == null)
                    break;
                prov = parent;
                object ptyDesc = parent.GetType().GetProperty("Value", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(parent, null);
                wrapper = ptyDesc as EditorPropertiesWrapper;
            }
            return wrapper;
        }

        /// <summary>
        /// Does nothing here; overrides act on the accepted list and must allow the wrapper to be
        /// null.
        /// </summary>
        protected virtual void OnDialogOk(IList result, ITypeDescriptorContext context, ComponentPropertiesWrapper wrapper)
        {
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Only IList values are edited; null and other types come back unchanged.
            if (value == null || !(value is IList))
                return value;

            IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (svc != null)
            {
                //генератор списка:
                IList list = value as IList;
                var form = new CollectionEditorForm();
                form.SetList(list);

                ComponentPropertiesWrapper wrapper = context.Instance as ComponentPropertiesWrapper;

                Action activity = null;
                // When the grid target is not a wrapper, one is searched for up the provider
                // chain.
                if (wrapper == null)
                    wrapper = GetWrapper(provider);
                if (wrapper != null)
                {
                    activity = wrapper.Component as Action;

                }
                if (svc.ShowDialog(form) == DialogResult.OK)
                {
                    //notify changed!
                    if (wrapper != null)
                    {
                        // An editor wrapper reports its Action to the editor host, and an
                        // environment wrapper reports its own component to the environment host.
                        // Any other wrapper sends no notice, and notice is sent before the form's
                        // list is read.
                        if (wrapper is EditorPropertiesWrapper)
                        {
                            var editWrapper = wrapper as EditorPropertiesWrapper;
                            editWrapper.EditorHost.NotifyChanged(activity);
                        }
                        else
                            if (wrapper is EnvPropertiesWrapper)
                        {
                            var envWrapper = wrapper as EnvPropertiesWrapper;
                            envWrapper.EnvHost.NotifyChanged(envWrapper.Component);
                        }
                    }

                    IList newList = form.GetList();
                    OnDialogOk(newList, context, wrapper);
                    // The form's list, not the incoming one, becomes the new property value.
                    return newList;
                }
            }
            // Reached on cancel or when there is no editor service, so the original value is kept.
            return base.EditValue(context, provider, value);
        }


    }


    internal class ListToStringEditor : UITypeEditor
    {

        public ListToStringEditor()
            : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null string is edited as empty; values that are not strings return without a
            // dialog.
            if (value == null) value = "";
            if (!(value is string)) return value;

            IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;
            Action activity = null;
            if (wrapper != null)
            {
                activity = wrapper.Component as Action;
            }


            if (svc != null)
            {
                //генератор списка:
                string valuess = value as string;
                ArrayList list = null;
                // An empty string becomes an empty list, because splitting it would give one empty
                // item.
                if (valuess == "")
                    list = new ArrayList();
                else
                {
                    // Each line becomes one item, so a, newline, b gives the two items a and b.
                    string[] values = valuess.Split('\n');
                    list = new ArrayList(values);
                }
                CollectionEditorForm form = new CollectionEditorForm();
                form.SetList(list);

                if (svc.ShowDialog(form) == DialogResult.OK)
                {

                    IList resultList = form.GetList();
                    string result = "";
                    foreach (string r in resultList)
                    {
                        // A separator is added only once result is non-empty, so leading empty
                        // items vanish: an empty item then x joins to just x, while a blank item
                        // between a and b survives as a blank line.
                        if (result != "")
                            result += "\n";
                        result += r;
                    }

                    // Only an editor wrapper on the grid target is notified; the provider chain is
                    // not searched here.
                    if (wrapper != null)
                        wrapper.EditorHost.NotifyChanged(activity);

                    return result;
                }
            }
            return base.EditValue(context, provider, value);
        }

    }



}
