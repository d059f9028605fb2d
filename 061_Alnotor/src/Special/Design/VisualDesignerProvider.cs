using System;
using System.Reflection;

using Special.DataServices;

namespace Special.Design
{

	/// <summary>
	/// Provides a code reflection information about a visual designers.
	/// </summary>
	public class VisualDesignerProvider: IVisualDesignerProvider
	{
		private Type designerType;
		private Type componentType;

		/// <summary>
		/// Initializes a new instance of the VisualDesignerProvider class with specified type of component and visualy designed class.
		/// </summary>
		/// <param name="componentType">Type of the visually designed component.</param>
		/// <param name="designerType">Type of the visually designed class.</param>
		public VisualDesignerProvider( Type componentType, Type designerType )
		{
			if ( componentType == null )
			{
				throw new ArgumentNullException( "componentType" );
			}

			if ( designerType == null )
			{
				throw new ArgumentNullException( "designerType" );
			}

			// The designer type must implement IVisualDesigner so CreateDesigner's cast cannot
			// return null.
			if ( !typeof( IVisualDesigner ).IsAssignableFrom( designerType ) )
			{
				string message = string.Format( DesignServices.Resources.GetString( "value type should be derived from {0} type." ), "Special.Design.IVisualDesigner" );
				throw new ArgumentException( message, "designerType" );
			}

			ConstructorInfo[] info = designerType.GetConstructors();
			bool found = false;
			// Checks for a public two-parameter constructor whose first parameter accepts the
			// component type and whose second accepts a DesignPage, so Activator.CreateInstance in
			// CreateDesigner can find it.
			foreach ( ConstructorInfo constructor in info )
			{
				ParameterInfo[] parametersInfo = constructor.GetParameters();
				if ( 
					( parametersInfo.Length == 2 ) && 
					(parametersInfo[0].ParameterType.IsAssignableFrom( componentType ) ) &&
					( typeof( DesignPage ).IsAssignableFrom( parametersInfo[1].ParameterType ) ) )
				{
					found = true;
					break;
				}
			}

			if ( !found )
			{
				string valueName = string.Format( "{0}({1} component, DesignPage designPage);", designerType.Name, componentType.FullName );
				string message = string.Format( DesignServices.Resources.GetString( "type should contain constructor {0}." ), valueName );
				throw new ArgumentException( message, "designerType" );
			}

			this.componentType = componentType;
			this.designerType = designerType;
		}



		#region IVisualDesignerProvider Members
		/// <summary>
		/// Gets type of the associated designer class.
		/// </summary>
		public Type DesignerType
		{
			get
			{
				return designerType;
			}
		}

		/// <summary>
		/// Gets type of the associated component class.
		/// </summary>
		public Type ComponentType
		{
			get
			{
				return componentType;
			}
		}

		/// <summary>
		/// Creates visual designer for specified component instance.
		/// </summary>
		/// <param name="component">Associated instance of a class that can be visually designed.</param>
		/// <param name="designPage">Associated instance of a page where visually designed instance lies on.</param>
		/// <returns></returns>
		public IVisualDesigner CreateDesigner( object component, DesignPage designPage )
		{
			if ( component == null )
			{
				throw new ArgumentNullException( "component" );
			}

			if ( designPage == null )
			{
				throw new ArgumentNullException( "designPage" );
			}

			// Components of derived types are accepted, matching the assignability check made on
			// the constructor.
			if ( !componentType.IsAssignableFrom( component.GetType() ) )
			{
				string message = string.Format( "value type should be derived from {0} type", componentType );
				throw new ArgumentException( message, "component" );
			}

			return Activator.CreateInstance( designerType, new object[] { component, designPage } ) as IVisualDesigner;
		}
		#endregion
	}

}
