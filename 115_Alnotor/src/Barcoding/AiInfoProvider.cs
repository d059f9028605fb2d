/*
 * Base class for AI lookup sources. Its virtual methods give no info (null), an add length of -1
 * and an empty description map, so a subclass overrides only what its source can answer.
 */
using System.Collections.Generic;

namespace Alnotor.Barcoding
{
    public class AiInfoProvider
    {
        public virtual AiTagInfo GetAiInfo(string aipreffix)
        {
            return null;
        }

        public virtual int GetAiAddLength(string aipreffix)
        {
            return -1;
        }

        public virtual Dictionary<string, string> GetAiListDescriptions()
        {
            return new Dictionary<string, string>();
        }
    }
}
