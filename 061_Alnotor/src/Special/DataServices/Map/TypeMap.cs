using System;
using System.Collections;

namespace Special.DataServices.Map
{
	/// <summary>
	/// ServiceCollection's services, each under the type it serves. A type, or a component's type, finds the
	/// service of the nearest base type that has one, else the parent provider's. Enumerates the services in the
	/// order they were added. Written from ServiceCollection's callers.
	/// </summary>
	public class TypeMap : IEnumerable
	{
		private ArrayList services = new ArrayList();
		private Hashtable byType = new Hashtable();
		private IServiceProvider parent;

		public TypeMap(IServiceProvider parent)
		{
			this.parent = parent;
		}

		public void Add(object service, Type targetType)
		{
			services.Add(service);
			byType[targetType] = service;
		}

		public void Remove(object service)
		{
			services.Remove(service);
			foreach (object key in new ArrayList(byType.Keys))
				if (byType[key] == service)
					byType.Remove(key);
		}

		public object this[Type targetType]
		{
			get
			{
				for (Type t = targetType; t != null; t = t.BaseType)
					if (byType.Contains(t))
						return byType[t];
				return parent == null ? null : parent.GetServiceFor(targetType);
			}
		}

		public object this[object component]
		{
			get { return this[component.GetType()]; }
		}

		public IEnumerator GetEnumerator()
		{
			return services.GetEnumerator();
		}
	}
}
