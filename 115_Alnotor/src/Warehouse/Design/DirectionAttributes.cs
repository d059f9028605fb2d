using System;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// A direction property of an action that the step does not take while it is empty (115's ScanAction; the
	/// designer's ActionManager reads it as the direction's DontWorkIfEmpty). Written from its users.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class DefaultEmptyDirectionAttribute : Attribute
	{
	}

	/// <summary>
	/// The place of a direction among its action's directions in the designer (lower first; ActionDirection.Priority).
	/// Written from its users.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class DirectionPriorityAttribute : Attribute
	{
		public DirectionPriorityAttribute(int priority)
		{
			Priority = priority;
		}

		public int Priority { get; private set; }
	}
}
