/*
 * Serializable record of one application identifier's rules (key, FncReqired flag, Regex pattern,
 * content length bounds, AddLength, description), which SqliteProvider fills from one table row.
 */
using System;

namespace Alnotor.Barcoding
{
    [Serializable]
    public class AiTagInfo
    {
        public string Key { get; set; }
        public bool FncReqired { get; set; }
        public string Regex { get; set; }
        public int ContentMinLength { get; set; }
        public int ContentMaxLength { get; set; }
        public int AddLength { get; set; }
        public string Description { get; set; }
    }
}
