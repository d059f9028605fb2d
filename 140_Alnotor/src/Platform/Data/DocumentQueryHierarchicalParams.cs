using System;

namespace Alnotor.Platform.Data
{
    public class DocumentQueryHierarchicalParams
    {
        /// <summary>
        /// Notion of "LocatedIn" function
        /// </summary>
        public string LocatedInFuncName { get; set; }

        /// <summary>
        /// Real parent id field name (Parent_id). Notion of "LocatedIn" function
        /// </summary>
        public string RealParentIdFieldName { get; set; }

        /// <summary>
        /// Real id field name (id). Notion of "LocatedIn" function
        /// </summary>
        public string RealIdFieldName { get; set; }

        /// <summary>
        /// Random alias for self joined table
        /// </summary>
        public string RandomTableAlias { get; set; }

        /// <summary>
        /// Returns true if filed in order to process query with hierarchical functions
        /// </summary>
        public bool IsFiled()
        {
            // RealIdFieldName and RandomTableAlias are not part of this check; only the function
            // name and the parent id field are required.
            return !string.IsNullOrEmpty(LocatedInFuncName)
                && !string.IsNullOrEmpty(RealParentIdFieldName);
        }

    }
}
