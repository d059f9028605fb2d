/*
 * Condition that holds classifier id lists to include and to exclude, a flag for searching in the
 * document, and an object string; it stores these settings and has no evaluation logic.
 */
using System;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("92B2E949-DAEC-4c6d-A58C-39CB09F5857C")]
	[ProgId("Alnotor.Warehouse.ClassificatorCondition")]
	public class ClassificatorCondition : Condition
	{
		/// <summary>
		/// Both id lists start empty and have only getters, so callers add or remove ids on these
		/// same instances.
		/// </summary>
		private StringCollection inclusiveIds = new StringCollection();
		private StringCollection exclusiveIds = new StringCollection();
		private bool searchInDocument = false;
		private string objct = "";

		public StringCollection InclusiveIds 
		{
			get 
			{
				return this.inclusiveIds;
			}
		}

		public StringCollection ExclusiveIds
		{
			get 
			{
				return this.exclusiveIds;
			}
		}

		public bool SearchInDocument
		{
			get { return searchInDocument; }
			set { searchInDocument = value; }
		}

		public string Object 
		{
			get { return objct; }
			set { objct = value; }
		}
	}
}
