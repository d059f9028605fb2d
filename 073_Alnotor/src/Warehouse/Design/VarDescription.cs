/*
 * Holds one variable's name, description and type for listing the variables of an action.
 */
using Alnotor.Warehouse;
using System;

namespace Alnotor.Warehouse.Design
{
	/// <summary>Variable description</summary>
	public struct VarDescription
	{
		/// <summary>Name</summary>
		public string Name;
		/// <summary>Type information</summary>
		public string Type;
		/// <summary>Description</summary>
		public string Description;
		/// <summary>Constructor</summary>
		public VarDescription(string name, string description = "", string type = "")
		{
			// Trim needs a name that is not null.
			Name = name.Trim();
			Description = description;
			Type = type;
		}
		/// <summary>
		/// Joins the parts with spaces, so Bc, scanned and String give Bc scanned String.
		/// </summary>
		public override string ToString()
		{
			return String.Format("{0} {1} {2}", Name, Description, Type);
		}
	}
}
