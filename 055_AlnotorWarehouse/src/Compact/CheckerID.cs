/*
 * Records ids in a set and throws ArgumentException when the same id repeats, whether given
 * directly or as an Action's Id.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{	
	public class CheckerID
	{
        private HashSet<string> hashSet = new HashSet<string>();

		public void Add(string id)
		{
            if (!hashSet.Add(id))
            {
                throw new ArgumentException();
            }
		}

        public void Add(Action action)
        {
            Add(action.Id);           
        }
	}
}
