namespace Alnotor.Compact.Core.DataModels
{
    using System.Xml.Serialization;

    // Written from its caller (MDLPDocumentState reads the registry's answer to a sent document; the schema's class is
    // in no part): the operation's result and comment, and the errors by the object they concern.
    public class result {

        public string operation_result { get; set; }

        public string operation_comment { get; set; }

        [XmlElement("errors")]
        public resultErrors[] errors { get; set; }
    }

    public class resultErrors {

        public string error_code { get; set; }

        public string error_desc { get; set; }

        public string object_id { get; set; }
    }
}
