/*
 * An attribute holding one boolean flag, fixed by its constructor and exposed read-only.
 */
using System;
namespace Alnotor
{
	/// <summary>
	/// The attribute can be applied more than once to any target, each with its own flag.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple=true)]
	public class BrowsableAttribute: Attribute
	{
		private bool browsable;
		public BrowsableAttribute(bool browsable)
		{
			this.browsable = browsable;
		}
		public bool Browsable {get {return browsable;}}		
	}
}
