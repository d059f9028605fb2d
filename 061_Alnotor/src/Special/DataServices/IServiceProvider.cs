using System;

namespace Special.DataServices
{
	/// <summary>
	/// Finds a service by the type it serves (GetServiceFor) or by its own type (GetService); the designer provider
	/// collections implement it. Written from its callers.
	/// </summary>
	public interface IServiceProvider
	{
		object GetServiceFor(Type targetType);

		object GetService(Type serviceType);
	}
}
