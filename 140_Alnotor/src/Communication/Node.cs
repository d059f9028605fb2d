/*
 * Base class for one node in a doubly linked chain of handlers. By default In passes an object
 * forward to Next and Out passes it back to Prev, so a subclass overrides either one to transform
 * data at its own stage. Two nodes are equal when their Id values match.
 */
namespace Alnotor.Communication
{
	using System;

	public abstract class Node : INode, IEquatable<INode>
	{
		public abstract Guid Id
		{
			get;
		}

		protected Type _typeIn;
		public Type InMediumType
		{
			get { return _typeIn; }
		}

		protected Type _typeOut;
		public Type OutMediumType
		{
			get { return _typeOut; }
		}

		private INode _nodeNext;
		public INode Next
		{
			get { return _nodeNext; }
			set { _nodeNext = value; }
		}

		private INode _nodePrev;
		public INode Prev
		{
			get { return _nodePrev; }
			set { _nodePrev = value; }
		}

		public abstract bool IsTwoWay
		{
			get;
		}

		public Node(Type typeIn, Type typeOut)
		{
			_typeIn = typeIn;
			_typeOut = typeOut;
		}

		/// <summary>
		/// Returns whatever the rest of the chain returns, so Next must be assigned before the
		/// first call.
		/// </summary>
		public virtual object In(object obj)
		{
			return Next.In(obj);
		}

		public virtual object Out(object obj)
		{
			return Prev.Out(obj);
		}

		#region IEquatable<INode> Members

		public bool Equals(INode other)
		{
			return this.Id == other.Id;
		}

		#endregion

		public override bool Equals(object obj)
		{
			if (!(obj is INode)) return false;
			INode node = (INode) obj;
			return this.Id == node.Id;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
