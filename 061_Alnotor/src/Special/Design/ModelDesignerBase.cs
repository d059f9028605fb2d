using System;
using System.ComponentModel;

namespace Special.Design
{
	/// <summary>
	/// Represents model designer base class.
	/// </summary>
	public class ModelDesignerBase : DesignerBase, IModelDesigner
	{
        //{---------------------------------- Fields ----------------------------------

        private string name = "";

        //{---------------------------------- Constructors ----------------------------

		/// <summary>
		/// Initializes a new instance of the ModelDesignerBase class using supplied
		/// component and designPage.
		/// </summary>
		/// <param name="component">component for the designer</param>
		/// <param name="designPage">design page containing component</param>
        public ModelDesignerBase(object component, DesignPage designPage)
            : base(component, designPage)
        {
            // Runs inside the constructor, so the page's NamingService must already be set when
            // any model designer is created.
            GenerateNewName();
        }

        //{-------------------------- Properties and Events ---------------------------
		
        [MultiLang.ml_Description("BLLtWw-29", "Component name")]
        [MultiLang.ml_DisplayName("BLLtQA-26", "Name")]
        [System.ComponentModel.Category("Common")]
        public virtual string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                    SetName(value);
            }
        }

        public event EventHandler NameChanged;

		/// <summary>
		/// Fires NameChanged event when name is changed.
		/// </summary>
        protected virtual void OnNameChanged()
        {
            if (NameChanged != null)
                NameChanged(this, EventArgs.Empty);
        }

        //{------------------------------ Methods -------------------------------------

        public override void FilterProperties(PropertyDescriptorCollection properties)
        {
            // Each property is rebuilt with a copy of its attribute array, so the copies can be
            // changed without affecting the originals.
            System.ComponentModel.PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(Component);
            foreach (System.ComponentModel.PropertyDescriptor pd in descriptors)
            {
				// clone attribute array
                Attribute[] attributes = new Attribute[pd.Attributes.Count];
                pd.Attributes.CopyTo(attributes, 0);
				
				// add changed property descriptor
        		PropertyDescriptor pd1 = new PropertyDescriptor(Component, pd.Name, attributes);
                properties.Add(pd1);
            }

			// Adds this designer's own Name property next to the component's properties.
			PropertyDescriptor pd2 = PropertyDescriptor.GetPropertyDescriptor(this, "Name");
			properties.Add(pd2);
			
			base.FilterProperties (properties);
        }

		/// <summary>
		/// Sets name to model component.
		/// </summary>
		protected virtual void SetName(string name)
		{
			NamingService namingService = this.DesignPage.NamingService;
			if (namingService == null)
			{
				this.name = name;
				OnNameChanged();
				return;
			}

			// The old name is released only after the new one has passed the check, so a rejected
			// name leaves the registration unchanged.
			if (namingService.IsGoodName(name))
			{
				namingService.RemoveName(Component);
				namingService.AddName(Component, name);
				this.name = name;
				OnNameChanged();
				return;
			}
			
			throw new Exception(string.Format("Name '{0}' cannot be set to component due to invalid format or name duplication reason.", name));
		}
		
		/// <summary>
		/// Generates name for model component.
		/// </summary>
		protected void GenerateNewName()
		{
			NamingService namingService = this.DesignPage.NamingService;
			if (namingService == null)
				throw new Exception("NamingService is not registered in designApp");
			
			name = namingService.CreateNewName(Component);
			OnNameChanged();
		}
	}
}
