using System;
using System.Reflection;

namespace Special.Design
{
	/// <summary>
	/// Represents default implementation of model designer provider.
	/// </summary>
	public class ModelDesignerProvider : IModelDesignerProvider 
	{
		private Type designerType;
		private Type componentType;

		/// <summary>
		/// Initializes a new instance of the ModelDesignerProvider class
		/// using component and designer types.
		/// Throws exceptions for incorrect designer type and component type.
		/// </summary>
		/// <param name="componentType">type of component to bind designer to</param>
		/// <param name="designerType">type of designer to bind</param>
		public ModelDesignerProvider(Type componentType, Type designerType)
		{
			if (componentType == null)
				throw new ArgumentNullException("componentType");
			if (designerType == null)
				throw new ArgumentNullException("designerType");
			
			// The resource lookup throws if DesignServices.Resources has not been set.
			if (!typeof(IModelDesigner).IsAssignableFrom(designerType))
				throw new ArgumentException(string.Format(DesignServices.Resources.GetString("value type should be derived from {0} type."), typeof(IModelDesigner).FullName), "designerType");
			
			ConstructorInfo[] constructors = designerType.GetConstructors();
			bool constructorFound = false;
			foreach (ConstructorInfo constructor in constructors)
			{
				ParameterInfo[] paramsInfo = constructor.GetParameters();
				// The check is for a constructor taking the component as its first parameter and a
				// DesignPage, or a type DesignPage derives from, as its second. It must match what
				// CreateDesigner passes.
				if (paramsInfo.Length == 2 && paramsInfo[0].ParameterType.IsAssignableFrom(componentType) && typeof(DesignPage).IsAssignableFrom(paramsInfo[1].ParameterType))
				{
					constructorFound = true;
					break;
				}
			}
			if (!constructorFound)
			{
				string constructorPrototype = string.Format("{0}({1} component, DesignPage designPage);", designerType.Name, componentType.FullName);
				throw new ArgumentException(string.Format(DesignServices.Resources.GetString("type should contain constructor {0}."), constructorPrototype), "designerType");
			}

			this.componentType = componentType;
			this.designerType = designerType;
		}

        public Type DesignerType
        {
            get { return designerType; }
        }
        public Type ComponentType
        {
            get { return componentType; }
        }

		/// <summary>
		/// Creates model designer instance using component and design page.
		/// </summary>
		/// <param name="component">component for designer</param>
		/// <param name="designPage">design page containing component</param>
		/// <returns>created designer</returns>
        public IModelDesigner CreateDesigner(object component, DesignPage designPage)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            if (designPage == null)
                throw new ArgumentNullException("designPage");
            if (!componentType.IsAssignableFrom(component.GetType()))
				throw new ArgumentException(string.Format("value type should be derived from {0} type", componentType), "component");
			
            // Returns null if the created instance is not an IModelDesigner.
            return Activator.CreateInstance(designerType, new object[] { component, designPage }) as IModelDesigner;
		}
	}
}
