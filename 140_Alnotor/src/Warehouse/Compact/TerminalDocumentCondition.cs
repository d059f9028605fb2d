/*
 * Fires only for documents not yet saved. It returns true when the session document's Id begins
 * with "new_", false for any other Id, and throws when the Id is null.
 */
using System;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Condition helper. If condition enabled, expression means this.
	/// </summary>
	public class TerminalDocumentCondition : Condition
	{
        /// <summary>
        /// Default constructor.
        /// </summary>
		public TerminalDocumentCondition()
		{
		}

        /// <summary>
        /// Turns reaction ON if document is completely new,
        /// OFF in any another case.
        /// </summary>
        /// <param name="session">
        /// Current session with prepared Document templates.
        /// </param>
        /// <returns>
        /// True if action needs to be done.
        /// </returns>
        public override bool Execute(ActionSession session)
        {
			string docId = session.Document.Id;

			if (docId == null) 
				throw new Exception("Incorrect document Id.");

            // The prefix test is case-sensitive, so an Id starting with "NEW_" gives false.
            if (docId.StartsWith("new_"))
                return true;
            else
                return false;
        }
    }
}
