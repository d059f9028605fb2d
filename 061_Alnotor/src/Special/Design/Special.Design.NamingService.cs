/*
 * Hands out and tracks names for design components. A string list records every name in use for
 * quick checks, while a two-way map ties each component to its name; AddName, CreateNewName and
 * RemoveName keep both in step. Generated names are a per-type prefix, taken from Prefixes or from
 * the type name with its first letter lowercased, followed by the first free number.
 */
using System;
using System.Collections.Specialized;

using Special.Collections;

namespace Special.Design
{
	public class NamingService
	{
		private TypeObjectDictionary prefixes = new TypeObjectDictionary();
		private StringCollection names = new StringCollection();
		private Bijection nameToComponent = new Bijection();

		public TypeObjectDictionary Prefixes
		{
			get
			{
				return prefixes;
			}
		}

		public NamingService()
		{
		}

		public bool Contains( string name )
		{
			return names.Contains( name );
		}

		/// <summary>
		/// Records the name without checking whether it is already taken.
		/// </summary>
		public void AddName( object component, string name )
		{
			names.Add( name );
			nameToComponent.Add( component, name );
		}

		public void RemoveName( object component )
		{
			if( !nameToComponent.Contains( component ) )
				return;

			string name = GetName( component );

			nameToComponent.Remove( component );
			names.Remove( name );
		}

		/// <summary>
		/// Returns the component's existing name if it has one. Otherwise it counts up from 1: for
		/// a Button with no registered prefix and button1 taken, button1 is tried, then button2 is
		/// returned and recorded.
		/// </summary>
		public string CreateNewName( object component )
		{
			if( component == null )
				throw new ArgumentNullException("component");

			string existingName = GetName( component );

			if( existingName != null && existingName != string.Empty )
				return existingName;

			string prefix   = GetPrefix(component);
            
			string newName = string.Empty;

			int seed = 1;

			do 
			{
				newName = prefix + seed.ToString();
				seed++;
			}
			while ( names.Contains( newName ) );

			names.Add( newName );
			nameToComponent.Add( component, newName );

			return newName;
		}

		private string GetPrefix( object component )
		{
			System.Type ct   = component.GetType();

			if( prefixes.Contains( ct ) )
				return prefixes[ct].ToString();
			else
			{
				string ct_name =  ct.Name;
				string lower =  ct_name[0].ToString().ToLower();
				string prefix = lower + ct_name.Substring( 1, ct_name.Length - 1 ); 
				return prefix;
			}
		}

		public string GetName( object component )
		{
			return nameToComponent[component] as string;
		}

		public bool ContainsName( string name )
		{
			return names.Contains( name );
		}

		public object GetComponent( string name )
		{
			return nameToComponent[name];
		}

		public bool IsGoodName( string name )
		{
			if( names.Contains( name ) )
				return false;

			return true;
		}
	}
}
