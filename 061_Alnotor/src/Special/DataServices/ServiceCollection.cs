using System;

namespace Special.DataServices
{
	/// <summary>
	/// The base of the designer provider collections (MdpServiceCollection, VdpServiceCollection): its Services map
	/// each service to the type it serves, and a collection made over another provider (ComponentService's over the
	/// application's) finds that provider's services too. Written from its callers.
	/// </summary>
	public class ServiceCollection
	{
		private Map.TypeMap services;

		public ServiceCollection() : this(null)
		{
		}

		public ServiceCollection(IServiceProvider serviceProvider)
		{
			services = new Map.TypeMap(serviceProvider);
		}

		protected Map.TypeMap Services
		{
			get { return services; }
		}

		public bool ContainsFor(Type targetType)
		{
			return services[targetType] != null;
		}
	}
}
