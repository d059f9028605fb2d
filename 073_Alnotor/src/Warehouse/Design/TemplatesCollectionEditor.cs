/*
 * Edits a list of template strings as multiline text, one template per line, in a StringEditorForm
 * backed by the template intellisense resource. On OK the same list is cleared and refilled with
 * trimmed, non-empty lines. The owning action is then reported to the editor host through the
 * EditorPropertiesWrapper. That wrapper is the context instance, or it is found by walking the
 * provider's parent chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Alnotor.Warehouse.Design
{
	class TemplatesCollectionEditor : EditorBase
	{
		public TemplatesCollectionEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Walks Parent links from the provider, checking each parent's Value for an
		/// EditorPropertiesWrapper. It stops at the first match or at a null Parent, and returns
		/// null in that case. Every object visited must expose both properties, public or
		/// non-public.
		/// </summary>
		internal static EditorPropertiesWrapper GetWrapper(IServiceProvider provider)
		{
			EditorPropertiesWrapper wrapper = null;
			object element = provider;
			
			while (wrapper == null)
			{
				object parentElement = element.GetType().GetProperty(@"Parent", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(element, null);
				if (parentElement == null)
					break;
				element = parentElement;
				wrapper = parentElement.GetType().GetProperty(@"Value", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(parentElement, null) as EditorPropertiesWrapper;
				if (wrapper != null)
					break;
			}
			
			return wrapper;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (value == null)
				return value;
			if (!(value is IList))
				return value;
			
			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc != null)
			{
				var args = value as IList;
				string text = "";
				// Each item is cast to string, so the list must hold only strings.
				foreach (string s in args)
				{
					if (text != "")
						text += "\r\n";
					text += s;
				}

				IActivity doc;
        		EnvironmentHost host;
        		GetDocTypeAndHost(edSvc, context, out doc, out host);
                var frm = new StringEditorForm(true, doc, @"Alnotor.Warehouse.Com.Design.Intellisense.StringTemplates.xml", host);
                frm.RemoveFigures = false;
                frm.ListEditing = true;
				frm.HeaderLabelText = MultiLang.TR.Translate(@"BLI6gg-2061", @"Entering templates one per line:");
                frm.EditText = text;

				EditorPropertiesWrapper wrapper;
				Action action = null;
				// The wrapper is taken directly when the grid is showing it, and otherwise
				// searched for up the provider chain.
				wrapper = context.Instance as EditorPropertiesWrapper;
				if (wrapper == null)
				{
					wrapper = GetWrapper(provider);
				}
				if (wrapper != null)
				{
					action = wrapper.Component as Action;
				}

				if (edSvc.ShowDialog(frm) == DialogResult.OK)
				{
					// Strips '\r' so both CRLF and LF split on '\n'. For example, "a\r\n\r\n b "
					// yields just "a" and "b", because blank and whitespace-only lines are
					// dropped.
					string[] ss = frm.EditText.Replace("\r", "").Split('\n');
					args.Clear();
					foreach(var s in ss)
					{
						if (string.IsNullOrEmpty(s))
							continue;
						string ts = s.Trim();
						if (ts == "")
							continue;
						args.Add(ts);
					}

					// Without a wrapper the list is still changed in place, but no change
					// notification is sent.
					if (wrapper != null)
					{
						wrapper.EditorHost.NotifyChanged(action);
					}
					return args;
				}
			}
			return base.EditValue(context, provider, value);
		}
	}
}
