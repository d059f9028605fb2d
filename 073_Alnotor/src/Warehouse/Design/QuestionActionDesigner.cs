/*
 * Designer for a QuestionAction. It hides the ButtonTexts, ButtonDirections and original Buttons
 * properties, and adds its own Buttons property, edited with ButtonActionsEditor. That property
 * reads and writes the action's button collection.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;


namespace Alnotor.Warehouse.Design
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class QuestionActionDesigner: VisualActionDesigner
	{
		public QuestionActionDesigner(QuestionAction action, EnvironmentHost host) : base(action, host)
		{
		}

        public QuestionAction Action
		{
            get { return this.Component as QuestionAction; }
		}

        /// <summary>
        /// Collection of buttons, related to actions
        /// </summary>
        public KeyToActionCollection Buttons
		{
            get
            {
                // Returns the action's own collection, not a copy, so the editor can change it in
                // place.
                return this.Action.Buttons;
            }
			set
			{
				// Assignment replaces the whole content: the collection is cleared, then each item
				// is added in order; null leaves it empty.
				Action.Buttons.Clear();
				if (value == null) return;
				foreach (KeyToAction item in value) 
				{
                    Action.Buttons.Add(item);
				}
			}
		}

		public override void FilterProperties(PropertyDescriptorCollectionEx properties)
		{
			base.FilterProperties(properties);

            // The separate text and direction properties are hidden because buttons are edited
            // only through the combined Buttons collection.
            PropertyDescriptor pd0 = properties["ButtonTexts"];
            if (pd0 != null)
            {
                properties.Remove(pd0);
            }
            PropertyDescriptor pd1 = properties["ButtonDirections"];
            if (pd1 != null)
            {
                properties.Remove(pd1);
            }
            // The original Buttons descriptor is removed so that only the one with the custom
            // editor appears.
            PropertyDescriptor pd2 = properties["Buttons"];
            if(pd2!=null)
            {
                properties.Remove(pd2);
            }
            EnvPropertyDescriptor pdNew = new EnvPropertyDescriptor(this, "Buttons", "Buttons", 
                new Attribute[] { new System.ComponentModel.EditorAttribute(typeof(ButtonActionsEditor), typeof(UITypeEditor)),
									  new System.ComponentModel.TypeConverterAttribute(typeof(CollectionTypeConverter)) }); 
            properties.Add(pdNew);
		}
	}
}
