/*
 * Shows a drop-down list in the property grid for picking another component of the design page as
 * a property value. The candidates are the page's components whose type equals or derives from the
 * property type, listed under their designer names, plus a "no choice" entry that maps to null. A
 * click on the list closes the drop-down through the editor service stored by EditValue. The
 * chosen name is then mapped back to its component through a name table.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Alnotor.GlyphDesigner;

namespace Special.Design
{
	public class ComponentSelectionEditor: UITypeEditor
	{
        /// <summary>
        /// Localized label for the null entry; the same string is compared on return to detect that
        /// nothing was chosen.
        /// </summary>
        string NoSelection = MultiLang.TR.Translate("BNLYOw-130", "No choice"); 
			
		public ComponentSelectionEditor()
		{
			
		}

		public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
		{
			// Only descriptors of the Special.Design type carry the DesignPage the list needs;
			// other properties get no drop-down button.
			if (context.PropertyDescriptor is Special.Design.PropertyDescriptor)
			{
				return UITypeEditorEditStyle.DropDown;
			}

			return UITypeEditorEditStyle.None;
		}

                
		/// <summary>
		/// Stored by EditValue so the click handler can close the drop-down; it holds the service
		/// from the latest call.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;
		
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
			
			if (edSvc != null)
			{
				try
				{
					// For any other descriptor type pd2 is null, the next member access throws,
					// and the catch sends control to the base editor.
					Special.Design.PropertyDescriptor pd2 = context.PropertyDescriptor as Special.Design.PropertyDescriptor;

					DesignPage page = pd2.DesignPage;
					if (page == null)
					{
						// Without a page there is nothing to list, and null is returned as the new
						// value.
						return null;
					}

					ListBox selectionControl = new ListBox();

					selectionControl.Items.Add(NoSelection);
					selectionControl.Height = 150;
					selectionControl.Click += new EventHandler(selectionControl_Click);
					selectionControl.BorderStyle = BorderStyle.None;

					Hashtable names = new Hashtable();

					string selectedName = NoSelection;
					
					if (value != null)
					{
  						// The current value's designer name becomes the initial selection; a value
  						// with no designer keeps the no-choice entry selected.
  						IModelDesigner designer = page.ComponentService.Models[value];
						if (designer != null)
						{
							selectedName = designer.Name;
						}
					}

					foreach (object component in page.ComponentService.Components)
					{
						// Matches the exact type or a subclass; IsSubclassOf is false for
						// interfaces, so a component that only implements an interface property
						// type is not offered.
						if (component.GetType () == pd2.PropertyType 	||
							component.GetType().IsSubclassOf (pd2.PropertyType))
						{
							string name = page.ComponentService.Models [component].Name;
							// Name-to-component table used after the drop-down closes; a repeated
							// name is listed twice but maps to the last component.
							names [name] = component;
							selectionControl.Items.Add (name);
						}
					}
					

					selectionControl.SelectedItem = selectedName;
					
					// Blocks until the drop-down is closed, by the click handler or by the user
					// dismissing it.
					edSvc.DropDownControl (selectionControl);

					string newSelectedName = selectionControl.SelectedItem as string;
					if (newSelectedName == this.NoSelection)
						return null;

					// If nothing is selected, the null key makes the Hashtable lookup throw, and
					// the catch below leads to the base editor's result.
					return names [newSelectedName];
				}
				catch
				{
				}
			}

			// Reached without an editor service or after any exception; the base UITypeEditor
			// returns the value unchanged.
			return base.EditValue(context, provider, value);
		}

		private void selectionControl_Click(object sender, EventArgs e)
		{
			if (edSvc != null)
			{
				edSvc.CloseDropDown ();
			}
		}

	}
}
