using System;
using System.ComponentModel.Design;
using System.Collections;

namespace Special.Design
{
	/// <summary>
	/// Represents maintainer and organizer of journal. Contains list of
	/// pages and aggregates ModelProviders and ViewProviders collections.
	/// </summary>
    public class DesignApplication : IServiceContainer
    {
        private DesignPageCollection designPages = new DesignPageCollection();
        private MdpServiceCollection modelProviders = new MdpServiceCollection();
        private VdpServiceCollection visualProviders = new VdpServiceCollection();

        private Hashtable typeToService = new Hashtable();

        /// <summary>
        /// Initializes a new instance of the DesignApplication class.
        /// </summary>
        public DesignApplication()
		{
		}

        public DesignPageCollection DesignPages
        {
            get { return designPages; }
        }
		public MdpServiceCollection ModelProviders
		{
			get { return modelProviders; }
		}
		public VdpServiceCollection VisualProviders
		{
			get { return visualProviders; }
		}

    	/// <summary>
    	/// Gets service instance by it's type
    	/// </summary>
    	/// <param name="serviceType">System.Type instance that represents wanted service type</param>
    	public object GetService(Type serviceType)
		{
			// An entry may hold either a ready service instance or a creator callback. A callback
			// is called again on every request, and its result is never cached.
			object result = typeToService[serviceType];
			ServiceCreatorCallback callback = result as ServiceCreatorCallback;
			
			if (callback != null)
				return callback(this, serviceType);
			else
				return result;
		}

        #region IServiceContainer methods implementation
		/// <summary>
		/// The promote flag is ignored, because this container has no parent to forward to.
		/// </summary>
		void IServiceContainer.RemoveService(Type serviceType, bool promote)
		{
			typeToService.Remove(serviceType);
		}
        public void RemoveService(Type serviceType)
        {
            typeToService.Remove(serviceType);
        }

		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
		{
			typeToService[serviceType] = callback;
		}
		/// <summary>
		/// This overload does not register the callback, so a later GetService for this type
		/// returns null.
		/// </summary>
		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback)
		{
		}

		void IServiceContainer.AddService(Type serviceType, object serviceInstance, bool promote)
		{
			typeToService[serviceType] = serviceInstance;
		}
		public void AddService(Type serviceType, object serviceInstance)
		{
			typeToService[serviceType] = serviceInstance;
		}
        #endregion
		
		#region Aggregate methods

		/// <summary>
		/// Registers one component throw two designers and a provider for designers and component.
		/// </summary>
		/// <param name="componentType">Type of component</param>
		/// <param name="modelDesignerType">Type of Model Designer</param>
		/// <param name="visualDesignerType">Type of Visual designer</param>
		public void AddDesignerProviders(Type componentType, Type modelDesignerType, Type visualDesignerType)
		{
			// All three types are checked before anything is added, so a null argument leaves both
			// provider collections unchanged.
			if (componentType == null)
				throw new ArgumentNullException("componentType");
			if (modelDesignerType == null)
				throw new ArgumentNullException("modelDesignerType");
			if (visualDesignerType == null)
				throw new ArgumentNullException("visualDesignerType");

            // The model provider constructor validates the designer type. If it throws, the visual
            // provider is not added either.
            modelProviders.Add(new ModelDesignerProvider(componentType, modelDesignerType));
            visualProviders.Add(new VisualDesignerProvider(componentType, visualDesignerType));
        }
        #endregion

    }

}
