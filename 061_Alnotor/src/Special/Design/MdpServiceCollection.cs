using System;
using Special.DataServices;

namespace Special.Design
{
	/// <summary>
	/// Represents a collection of model providers.
	/// </summary>
	public class MdpServiceCollection : ServiceCollection, Special.DataServices.IServiceProvider
	{
        /// <summary>
        /// Initializes a new instance of the MdpServiceCollection class.
        /// </summary>
        public MdpServiceCollection()
        {
        }
        /// <summary>
        /// Initializes a new instance of the MdpServiceCollection class using service provider.
        /// </summary>
        public MdpServiceCollection(Special.DataServices.IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        /// <summary>
        /// Adds model provider to collection.
        /// </summary>
		/// <param name="modelProvider">model provider to add</param>
		public void Add(IModelDesignerProvider modelProvider)
		{
			if (modelProvider == null)
				throw new System.ArgumentNullException("modelProvider");
			
			// Registered under the provider's ComponentType.
			Services.Add(modelProvider, modelProvider.ComponentType);
		}
		
		/// <summary>
		/// Removes model provider from collection.
		/// </summary>
		/// <param name="modelProvider">model provider to remove</param>
		public void Remove(IModelDesignerProvider modelProvider)
		{
			if (modelProvider == null)
				throw new System.ArgumentNullException("modelProvider");
			
			Services.Remove(modelProvider);
		}
		
		/// <summary>
		/// Gets model provider by component type.
		/// </summary>
		/// <param name="componentType">the type of component</param>
		/// <returns>model provider for component type</returns>
		public IModelDesignerProvider this[Type componentType]
		{
			get { return Services[componentType] as IModelDesignerProvider; }
		}
		/// <summary>
		/// Gets model provider by component object.
		/// </summary>
		/// <param name="component">the component object</param>
		/// <returns>model provider for component</returns>
		public IModelDesignerProvider this[object component]
		{
			// Looks up the provider by the component instance rather than by a type.
			get { return Services[component] as IModelDesignerProvider; }
		}
		
		object Special.DataServices.IServiceProvider.GetServiceFor(System.Type targetType)
		{
			return Services[targetType];
		}
		object Special.DataServices.IServiceProvider.GetService(System.Type serviceType)
		{
			// The first pass looks for an exact type match and so takes priority. The second pass
			// accepts the first assignable type found.
			foreach (object val in Services)
				if (val.GetType() == serviceType)
					return val;
			foreach (object val in Services)
                    if (serviceType.IsAssignableFrom(val.GetType()))
					return val;
			return null;
		}
	}
}
