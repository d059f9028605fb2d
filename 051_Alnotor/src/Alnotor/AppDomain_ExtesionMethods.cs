/*
 * Finds a type by name in an app domain's loaded assemblies, returning the first match or null.
 */
using System;
using System.Reflection;

namespace Alnotor
{
	public static class AppDomain_ExtesionMethods
	{
		public static Type GetType(this AppDomain appDomain, string typeName)
		{
			foreach (Assembly assembly in appDomain.GetAssemblies())
			{
				Type res = assembly.GetType(typeName);
				if (res != null)
					return res;
			}
			return null;
		}
	}
}
