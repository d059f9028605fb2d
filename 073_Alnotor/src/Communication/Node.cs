/*
 * Base for every link in a channel chain. Each node declares the medium type it accepts and the
 * one it produces, and holds Next and Prev references that Channel.Create sets. By default it
 * forwards outgoing objects to Next.In and incoming objects to Prev.Out, returning whatever comes
 * back. Equality is by Id, so two instances of the same node class compare equal.
 */
using System;

namespace Alnotor.Communication
{
	#region Node
	public abstract class Node : INode, IEquatable<INode>
	{
		#region members
		protected Type _typeIn;
		protected Type _typeOut;
		private INode _nodeNext;
		private INode _nodePrev;
		#endregion members

		#region CTor
		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="typeIn">Входящий тип объекта</param>
		/// <param name="typeOut">Исходящий тип объекта</param>
		public Node(Type typeIn, Type typeOut)
		{
			_typeIn = typeIn;
			_typeOut = typeOut;
		}
		#endregion CTor

        #region Node's members
        #region Node's members
        public abstract Guid Id
		{
			get;
		}

		public Type InMediumType
		{
			get
			{
				return _typeIn;
			}
		}

		public Type OutMediumType
		{
			get
			{
				return _typeOut;
			}
		}

		public INode Next
		{
			get
			{
				return _nodeNext;
			}
			set
			{
				_nodeNext = value;
			}
		}

		public INode Prev
		{
			get
			{
				return _nodePrev;
			}
			set
			{
				_nodePrev = value;
			}
		}

		public abstract bool IsTwoWay
		{
			get;
		}

		/// <summary>
		/// A node with no Next throws NullReferenceException here, so the last node of a chain
		/// overrides In.
		/// </summary>
		public virtual object In(object obj)
		{
			return Next.In(obj);
		}

		/// <summary>
		/// Likewise, the first node of a chain overrides Out, as Channel does, because its Prev is
		/// null.
		/// </summary>
		public virtual object Out(object obj)
		{
			return Prev.Out(obj);
		}

		#endregion Node's members

		#endregion Node's members

		#region Node members
		public bool Equals(INode other)
		{
			return Id == other.Id;
		}
		#endregion Node members

		#region object members
		public override bool Equals(object obj)
		{
			if (obj is INode == false)
			{
				return false;
			}

			INode other = (INode)obj;
			return (Id == other.Id);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion object members

	}
	#endregion Node
}
