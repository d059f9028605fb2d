/*
 * Holds one command's id, fixed at construction, and a list of tag data exposed directly as IList.
 * Callers add results by adding to TagsData.
 */
namespace MelleVia.LLRP
{
    using System.Collections.Generic;

    /// <summary>
    /// Результаты выполнения команды.
    /// </summary>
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
            get { return this.commandId; }
        }

        public IList<TagData> TagsData
        {
            get { return this.tagsData; }
        }
    }
}
