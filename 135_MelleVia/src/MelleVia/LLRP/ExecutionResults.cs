/*
 * Holds the results of one command: its id, fixed at construction, and a list of per-tag data.
 */
using System.Collections.Generic;

namespace MelleVia.LLRP
{
    public class ExecutionResults
    {
        private string commandId;
        private List<TagData> tagsData = new List<TagData>();

        public ExecutionResults(string commandId)
        {
            this.commandId = commandId;
        }

        public string CommandId
        {
            get { return commandId; }
        }

        /// <summary>
        /// Returns the internal list itself, so results are added through it. The list starts empty
        /// and is never null.
        /// </summary>
        public IList<TagData> TagsData
        {
            get { return tagsData; }
        }
    }
}
