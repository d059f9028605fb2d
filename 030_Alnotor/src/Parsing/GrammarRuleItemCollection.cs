using System;
using System.Collections.ObjectModel;

namespace Alnotor.Parsing
{
	/// <summary>
	/// Stores a collection of <see cref="GrammarRuleItem"/> objects.
	/// </summary>
	public class GrammarRuleItemCollection : Collection<GrammarRuleItem>
	{
		GrammarRuleItem owner;

		internal GrammarRuleItemCollection ( GrammarRuleItem owner )
		{
			this.owner = owner;
		}

		/// <summary>
		/// Inserts an element into the <see cref="System.Collections.ObjectModel.Collection{T}"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">A <see cref="GrammarRuleItem"/> object to insert.</param>
		protected override void InsertItem ( int index, GrammarRuleItem item )
		{
			// Every added item gets the owner as its Parent. A collection built with a null owner
			// leaves Parent untouched.
			if ( this . owner != null )
				item . Parent = this . owner;

			base . InsertItem ( index, item );
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="index">The zero-based index of the element to replace.</param>
		/// <param name="item">A <see cref="GrammarRuleItem"/> object to set.</param>
		protected override void SetItem ( int index, GrammarRuleItem item )
		{
			// Replacement always throws. A set through the base would bypass InsertItem, so the
			// new item would not get its Parent.
			throw new NotSupportedException ();
		}

		/// <summary>
		/// Gets an element on a specified index.
		/// </summary>
		public new GrammarRuleItem this [ int index ]
		{
			get { return base[index]; }
		}
	}
}
