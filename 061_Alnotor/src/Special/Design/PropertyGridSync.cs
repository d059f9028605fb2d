/*
 * Keeps a PropertyGrid in step with the selection of the active design page and passes edits made
 * in the grid back to the designers. Setting ActiveDesingPage moves the SelectionChanged
 * subscription from the old page to the new one and loads the new page's selected component
 * wrappers into the grid. When a value changes in the grid, each selected object is matched to its
 * design block, and the change is reported with the old value to the block's model and visual
 * designers. Objects without a block are handled as pages or as wrapped glyph pages.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Alnotor.GlyphDesigner;
using Alnotor.Reporting;

namespace Special.Design
{
	public class PropertyGridSync
	{
		PropertyGrid propertyGrid;
		DesignPage activeDesingPage;
		
		
		
		public PropertyGridSync (PropertyGrid propertyGrid)
		{
			if (propertyGrid == null)
				throw new ArgumentNullException ("propertyGrid");

			this.propertyGrid = propertyGrid;
			this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
		}

		public void RefreshProperties ()
		{
			propertyGrid.Refresh ();
		}



		public DesignPage ActiveDesingPage
		{
			get { return activeDesingPage; }
			set
			{
				// Assigning the same page again does nothing, so its handler is never subscribed
				// twice.
				if (activeDesingPage != value)
				{
					OnActiveDesingPageChanging ();
					
					activeDesingPage = value;
					
					OnActiveDesingPageChanged ();
				}
			}
		}

		protected virtual void OnActiveDesingPageChanging ()
		{
			if (activeDesingPage == null)
				return;
			
			// Runs before the field changes, so the handler is removed from the old page.
			activeDesingPage.SelectionService.SelectionChanged -= new EventHandler(SelectionService_SelectionChanged);
		}

		protected virtual void OnActiveDesingPageChanged ()
		{
			if (activeDesingPage == null)
			{
				propertyGrid.SelectedObject = null;
				return;
			}

			// The grid shows wrappers, not the components, so edits go through the wrapper
			// descriptors.
			propertyGrid.SelectedObjects = activeDesingPage.GetSelectedComponentsWrappers ();

			activeDesingPage.SelectionService.SelectionChanged += new EventHandler(SelectionService_SelectionChanged);
		}


		private void propertyGrid_PropertyValueChanged (object s, PropertyValueChangedEventArgs e)
		{
			if (activeDesingPage == null)
				return;

			foreach (object component in propertyGrid.SelectedObjects)
			{
				// Components with no design block give null here; pages and wrappers are handled
				// in that branch.
				DesignBlock db = activeDesingPage.ComponentService.DesignBlocks [component];

				if (db == null)
				{
					if (component is DesignPage)
					{
                        (component as DesignPage).ModelDesigner.AcceptPropertyChange(e.ChangedItem.PropertyDescriptor, e.OldValue);
                    }
                    else
					{
                        if (component is ComponentPropertiesWrapper)
						{
							ComponentPropertiesWrapper p = component as ComponentPropertiesWrapper;

							GlyphDesignerPage gPage = p.Component as GlyphDesignerPage;
							if (gPage != null)
							{
								// A wrapped glyph page is only marked modified; no designer is
								// told about the change.
								gPage.Modified = true;
							}
						}
					}
				}
                else
                {
					db.ModelDesigner.AcceptPropertyChange (e.ChangedItem.PropertyDescriptor, e.OldValue);
					db.VisualDesigner.AcceptPropertyChange (e.ChangedItem.PropertyDescriptor, e.OldValue);
				}
			}
		}

		private void SelectionService_SelectionChanged(object sender, EventArgs e)
		{
			// An empty selection clears the grid instead of loading an empty wrapper array.
			if (activeDesingPage.SelectionService.SelectedComponents.Count == 0)
			{
				propertyGrid.SelectedObject = null;
				return;
			}

			propertyGrid.SelectedObjects = activeDesingPage.GetSelectedComponentsWrappers ();
		}

		/// <summary>
		/// Обновляет свойства
		/// </summary>
		public void RecalckObject ()
		{
			// Reloads the wrappers so the grid picks up changed property lists; an active page
			// must be set, or the call throws.
			propertyGrid.SelectedObjects = activeDesingPage.GetSelectedComponentsWrappers ();
        }
	}
}
