/*
 * Holds a GS1 exchange task extended with an identifier, a task kind, a result file path and GTIN
 * and KIZ values, plus slots for KIZ collections, production info and track info. The internal
 * constructor and WriteObjectData are a matched pair that read and write ten XML attributes under
 * the same names. The collections, ProductionInfo and WithKizTrackInfo are not among those
 * attributes, so they are not carried through a write and read.
 */
using System;
using System.Text;
using MelleVia.KIZ.DB;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using System.Runtime.InteropServices;
using MelleVia.KIZ.IO;

namespace CydaLix
{
    [ComVisible(false)]
    public class ExchangeTaskWithGuid : GS1ExchangeTask, IXmlSelfSerializable
    {
        public ExchangeTaskWithGuid() : base()
        {
            // A new task starts with no task kind. The deserializing constructor does not chain to
            // this one, so there the kind comes only from the exchangeTaskType attribute.
            this.ExchangeTaskType = TaskType.None;
        }

        public string Guid { get; set; }

        public string ResultFilePath { get; set; }

        public TaskType ExchangeTaskType { get; set; }

        public string Gtin { get; set; }

        public string Kiz { get; set; }

        public bool WithKizTrackInfo { get; set; }

        public KIZFromGISMCollection AllKizes { get; set; }

        public StockedUnmarkedKIZFromGISMCollection StockedUnmarkedKizes { get; set; }

        public StockedMarkedKIZFromGISMCollection StockedMarkedKizes { get; set; }

		public ProductionInfoFromGISM ProductionInfo { get; set; }

        public KIZTrackInfoCollection KIZTrackInfo { get; set; }

        /// <summary>
        /// Rebuilds a task from attributes read through the formatter. The enum and date values are
        /// parsed back from text by the target type passed to Convertion.
        /// </summary>
        internal ExchangeTaskWithGuid(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            this.Guid = formater.ReadAttribute(schema, "guid", false);
            base.Type = (GS1ExchangeTask.Types)Convertion.ConvertEnumFromString(formater.ReadAttribute(schema, "type", false), typeof(GS1ExchangeTask.Types));
            this.ExchangeTaskType = (TaskType)Convertion.ConvertEnumFromString(formater.ReadAttribute(schema, "exchangeTaskType", false), typeof(TaskType));
            base.Status = (GS1ExchangeTask.Statuses)Convertion.ConvertEnumFromString(formater.ReadAttribute(schema, "status", false), typeof(GS1ExchangeTask.Statuses));
            base.FileName = formater.ReadAttribute(schema, "fileName", false);
            this.ResultFilePath = formater.ReadAttribute(schema, "resultFilePath", false);
            base.CreationTime = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "creationTime", false), typeof(DateTime));
            // Convert.ToBoolean accepts "True" or "False" in any case and gives false for null.
            // Any other text throws a FormatException.
            base.Canceled = Convert.ToBoolean(formater.ReadAttribute(schema, "canceled", false));
            this.Gtin = formater.ReadAttribute(schema, "gtin", false);
            this.Kiz = formater.ReadAttribute(schema, "kiz", false);
        }

        /// <summary>
        /// These attribute names must stay in step with the ones read in the internal constructor.
        /// A new persisted field has to be added in both places.
        /// </summary>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "guid", this.Guid, false);
            formater.WriteAttribute(schema, "type", this.Type, false);
            formater.WriteAttribute(schema, "exchangeTaskType", this.ExchangeTaskType, false);
            formater.WriteAttribute(schema, "status", this.Status, false);
            formater.WriteAttribute(schema, "fileName", this.FileName, false);
            formater.WriteAttribute(schema, "resultFilePath", this.ResultFilePath, false);
            formater.WriteAttribute(schema, "creationTime", this.CreationTime, false);
            formater.WriteAttribute(schema, "canceled", this.Canceled, false);
            formater.WriteAttribute(schema, "gtin", this.Gtin, false);
            formater.WriteAttribute(schema, "kiz", this.Kiz, false);
        }
    }

}
