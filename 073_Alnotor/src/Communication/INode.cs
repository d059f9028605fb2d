/*
 * Contract for one link in a doubly linked chain of nodes that transform objects on the way in and
 * on the way out.
 */
using System;

namespace Alnotor.Communication
{
	public interface INode : IEquatable<INode>
	{
		Guid Id { get; }
		object In(object obj);
		object Out(object obj);
		Type InMediumType { get; }
		Type OutMediumType { get; }

		INode Next { get; set; }
		INode Prev { get; set; }
		bool IsTwoWay { get; }
	}
}
