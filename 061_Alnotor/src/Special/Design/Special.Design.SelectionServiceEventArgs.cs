/*
 * Carries the components of a selection event in an array that is never null or empty, so
 * Component, its first element, always exists.
 */
using System;

namespace Special.Design
{
	public class SelectionServiceEventArgs
	{
		object[] components;

		public SelectionServiceEventArgs( object component )
		{
			if( component == null )
				throw new ArgumentNullException("component");

			this.components = new object[] { component };
		}

		public SelectionServiceEventArgs( object[] components )
		{
			if( components == null )
				throw new ArgumentNullException("components");
			if( components.Length == 0 )
				throw new ArgumentException("Array cannot be empty.", "components");

			// The caller's array is kept, not copied.
			this.components = components;
		}

		public object Component
		{
			get 
			{
				return components[0];
			}
		}

		public object[] Components
		{
			get
			{
				return components;
			}
		}
	}
}
