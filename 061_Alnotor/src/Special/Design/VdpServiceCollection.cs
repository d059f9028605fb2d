using System;

using Special.DataServices;

namespace Special.Design
{
	/// <summary>
	/// Represents collection of design infrastructure services.
	/// </summary>
	public class VdpServiceCollection : ServiceCollection, Special.DataServices.IServiceProvider
	{
		/// <summary>
		/// Initializes a new instance of the class ServiceCollection with empty collection of services.
		/// </summary>
		public VdpServiceCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the class ServiceCollection with specific service provider.
		/// </summary>
		/// <param name="serviceProvider">Service provier that is used by the new collection.</param>
		public VdpServiceCollection( Special.DataServices.IServiceProvider serviceProvider ): base( serviceProvider )
		{
		}

		#region Public Methods
		/// <summary>
		/// Adds a new visual designer provider to the collection.
		/// </summary>
		/// <param name="visualProvider">Visual designer provider.</param>
		public void Add(IVisualDesignerProvider visualProvider)
		{
			// The provider is registered under its component type, which is the key the indexers
			// look up.
			if ( visualProvider == null )
			{
				throw new ArgumentNullException( "visualProvider" );
			}

			Services.Add( visualProvider, visualProvider.ComponentType );
		}

		/// <summary>
		/// Removes a visual designer provider from the collection.
		/// </summary>
		/// <param name="visualProvider">Visual designer provider to remove.</param>
		public void Remove(IVisualDesignerProvider visualProvider)
		{
			if ( visualProvider == null )
			{
				throw new ArgumentNullException( "visualProvider" );
			}

			Services.Remove( visualProvider );
		}
		#endregion

		#region Properities

		/// <summary>
		/// Gets a visual designer provider for object with specific type.
		/// </summary>
		public IVisualDesignerProvider this[ Type componentType ]
		{
			get
			{
				return Services[ componentType ] as IVisualDesignerProvider;
			}
		}

		/// <summary>
		/// Gets a visual designer provider for specific object.
		/// </summary>
		public IVisualDesignerProvider this[ object component ]
		{
			get
			{
				return Services[ component ] as IVisualDesignerProvider;
			}
		}
		#endregion

		#region IServiceProvider Members
		/// <summary>
		/// Looks up by the target type, the same key Add uses.
		/// </summary>
		object Special.DataServices.IServiceProvider.GetServiceFor( Type targetType )
		{
			return Services[ targetType ];
		}

		/// <summary>
		/// An exact type match is preferred; only when none exists is the first assignable service,
		/// in collection order, returned. Null is returned when nothing matches.
		/// </summary>
		object Special.DataServices.IServiceProvider.GetService( Type serviceType )
		{
			foreach ( object service in Services )
			{
				if ( service.GetType() == serviceType )
				{
					return service;
				}
			}

			foreach ( object service in Services )
			{
				if ( serviceType.IsAssignableFrom( service.GetType() ) )
				{
					return service;
				}
			}

			return null;
		}
		#endregion

	}
}
