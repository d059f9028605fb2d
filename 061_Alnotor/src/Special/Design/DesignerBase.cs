using System;
using System.ComponentModel;

namespace Special.Design
{
	/// <summary>
	/// Designer base class. Implements IDesigner interface.
	/// Implements Component and DesignPage properties and attaches to design page events.
	/// </summary>
    public class DesignerBase : IDesigner
    {
        private object component;
        private DesignPage designPage;

        private bool initialized = false;

		/// <summary>
		/// Initializes a new instance of the DesignerBase class.
		/// </summary>
		/// <param name="component">Component that the designer belongs to</param>
		/// <param name="designPage"><see cref="Special.Design.DesignPage"/> containing the component</param>
        public DesignerBase(object component, DesignPage designPage)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            if (designPage == null)
                throw new ArgumentNullException("designPage");

            // Runs before any field is set, so an override sees only its argument; Component and
            // DesignPage are still null at that point.
            ValidateComponent(component);

            this.component = component;
            this.designPage = designPage;

            // These subscriptions keep the designer alive as long as the page lives. They are
            // removed only in OnStopDesigning, which runs when this component is removed from the
            // page.
            this.designPage.ComponentRemoved += new ComponentServiceEventHandler(designPage_ComponentRemoved);
            this.designPage.SelectionService.ComponentsSelected += new SelectionServiceEventHandler(SelectionService_ComponentsSelected);
            this.designPage.SelectionService.ComponentsSelectionDropped += new SelectionServiceEventHandler(SelectionService_ComponentsSelectionDropped);
        }
		
		/// <summary>
		/// Invoked from constructor. Overriden versions should check the Component for
		/// proper type.
		/// </summary>
		/// <param name="component">Component to validate</param>
        protected virtual void ValidateComponent(object component)
        {
        }

		public virtual IDesigner GetNestedDesigner(Type designerType)
		{
			return null;
		}
        
		public object Component
        {
            get { return component; }
        }
        public DesignPage DesignPage
        {
            get { return designPage; }
        }

		/// <summary>
		/// Gets a value indicating whether the component is selected.
		/// </summary>
        public bool ComponentSelected
        {
            get
            {
                if (designPage == null)
                    return false;
                return designPage.SelectionService.SelectedComponents.Contains(component);
            }
        }

		/// <summary>
		/// Initializes the designer with the specified component.
		/// </summary>
		public void Initialize()
		{
			// Only the first call runs OnInitialization. If OnInitialization throws, the flag
			// stays false and the next call tries again.
			lock (this)
			{
				if (this.initialized)
					return;
				
				OnInitialization();
				this.initialized = true;
			}
		}
		/// <summary>
		/// Need to overriden in sublasses. Called in Initialize method.
		/// </summary>
		protected virtual void OnInitialization()
		{
		}

		///	<summary>
		/// Adjusts the set of properties the component will expose through a TypeDescriptor.
		/// </summary>
        public virtual void FilterProperties(PropertyDescriptorCollection properties)
        {
        }

        public virtual void AcceptPropertyChange(System.ComponentModel.PropertyDescriptor property, object oldValue)
        {
        }

		/// <summary>
		/// Needs to be overriden in sublcasses.
		/// </summary>
		protected virtual void OnStopDesigning()
		{
			// Overrides must call the base implementation, or the page keeps holding this designer
			// through its events.
			designPage.ComponentRemoved -= new ComponentServiceEventHandler(designPage_ComponentRemoved);
			designPage.SelectionService.ComponentsSelected -= new SelectionServiceEventHandler(SelectionService_ComponentsSelected);
			designPage.SelectionService.ComponentsSelectionDropped -= new SelectionServiceEventHandler(SelectionService_ComponentsSelectionDropped);
		}

		/// <summary>
		/// Attach reaction on selection events.
		/// </summary>
        private void SelectionService_ComponentsSelected(SelectionService service, object sender, SelectionServiceEventArgs e)
        {
            // Reacts only when this designer's component is one of those in the event.
            if (Array.IndexOf(e.Components, component) != -1)
                OnComponentSelected(service);
        }
		/// <summary>
		/// Needs to be overriddend in subclasses.
		/// </summary>
		protected virtual void OnComponentSelected(SelectionService selectionService)
		{
		}

		/// <summary>
		/// Attach reaction on selection events.
		/// </summary>
        private void SelectionService_ComponentsSelectionDropped(SelectionService service, object sender, SelectionServiceEventArgs e)
        {
            if (Array.IndexOf(e.Components, component) != -1)
                OnComponentSelectionDropped(service);
        }
		/// <summary>
		/// Needs to be overriddend in subclasses.
		/// </summary>
		protected virtual void OnComponentSelectionDropped(SelectionService selectionService)
		{
		}

        void designPage_ComponentRemoved(ComponentService service, object sender, ComponentServiceEventArgs e)
        {
            // Compared by reference.
            if (e.DesignBlock.Component == component)
                OnStopDesigning();
        }
	}
}
