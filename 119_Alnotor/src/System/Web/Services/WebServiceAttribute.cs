/*
 * Class-level attribute carrying a service's XML namespace, name and description; HttpCallContext
 * reads Namespace to set the response element's namespace. Description and Name return an empty
 * string when unset. Namespace starts at DefaultNamespace and returns whatever is assigned,
 * including null.
 */
using System;
using System.ComponentModel;

namespace System.Web.Services
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class WebServiceAttribute : Attribute
	{
		public const string DefaultNamespace = "http://tempuri.org/";

		private string ns = DefaultNamespace;
		private string description;
		private string name;

		public string Description
		{
			get
			{
				if (description != null)
				{
					return description;
				}
				return string.Empty;
			}
			set
			{
				description = value;
			}
		}

		public string Name
		{
			get
			{
				if (name != null)
				{
					return name;
				}
				return string.Empty;
			}
			set
			{
				name = value;
			}
		}

		public string Namespace
		{
			get
			{
				return ns;
			}
			set
			{
				ns = value;
			}
		}
	}
}
