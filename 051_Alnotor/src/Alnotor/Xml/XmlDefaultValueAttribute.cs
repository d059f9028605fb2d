/*
 * Property attribute that carries a default value, stored exactly as given and exposed read-only
 * through DefaultValue.
 */
using System;

namespace Alnotor.Xml
{
	[AttributeUsage(AttributeTargets.Property)]
	public class XmlDefaultValueAttribute : Attribute
	{
		private object defaultValue;

		public XmlDefaultValueAttribute(object defaultValue)
		{
			this.defaultValue = defaultValue;
		}

		public object DefaultValue
		{
			get { return defaultValue; }
		}
	}
}
