/*
 * Abstract base for reflection-style property descriptions bound to one owner object, which must
 * be non-null and is exposed as PropertyOwner.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Special.Design
{
	public abstract class DesignProperty: PropertyInfo
	{
		private object propertyOwner;

		public DesignProperty (object propertyOwner)
		{
			if (propertyOwner == null)
				throw new ArgumentNullException ("propertyOwner");

			this.propertyOwner = propertyOwner;
		}

		public object PropertyOwner
		{
			get { return propertyOwner; }
		}
	}
}
