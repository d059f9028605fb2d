extern alias client;
using System;
using System.IO;
using client::Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.EDO.MDLP;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 140's EDO (Alnotor.Compact.Android): the MDLP registry's receipt for a sent document (a documents root with its
    /// result) is kept by the feedback processor with the document's state and each item's error, in the database's
    /// MDLP.DocumentStates.xml, and a new processor (the next start) reads them back.
    /// </summary>
    public class AndroidEdoTests
    {
        [Fact]
        public void MdlpReceipt_IsKeptWithItsItemErrors_AndReadBack() { ClientDomain.Get<Runner>().MdlpReceipt_IsKeptWithItsItemErrors_AndReadBack(); }

        /// <summary>A reply whose root item is no result (here a kiz_info) keeps the document with an unknown state.</summary>
        [Fact]
        public void MdlpReplyWithoutAResult_IsKeptAsUnknown_AndReadBack() { ClientDomain.Get<Runner>().MdlpReplyWithoutAResult_IsKeptAsUnknown_AndReadBack(); }

        public class Runner : MarshalByRefObject
        {
            const string processorType = "Alnotor.Warehouse.Compact.EDO.MDLP.MDLPFeedbackProcessor, Alnotor.Compact.Android";

            public void MdlpReplyWithoutAResult_IsKeptAsUnknown_AndReadBack()
            {
                string folder = Path.Combine(Path.GetTempPath(), "AndroidEdoTests_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                PathConfiguration.DatabaseConfigurationPath = folder;
                try
                {
                    Type type = Type.GetType(processorType, true);
                    type.GetMethod("ProcessDocumentFeedback").Invoke(Activator.CreateInstance(type), new object[] { "doc-2", "<documents version=\"1.35\"><kiz_info /></documents>" });

                    var restarted = (MDLPDocumentsStorage)type.GetProperty("DocumentsById").GetValue(Activator.CreateInstance(type));
                    Assert.Equal("UNKNOWN", restarted.Documents["doc-2"].State);
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }

            public void MdlpReceipt_IsKeptWithItsItemErrors_AndReadBack()
            {
                string folder = Path.Combine(Path.GetTempPath(), "AndroidEdoTests_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                PathConfiguration.DatabaseConfigurationPath = folder;
                try
                {
                    Type type = Type.GetType(processorType, true);
                    type.GetMethod("ProcessDocumentFeedback").Invoke(Activator.CreateInstance(type), new object[] { "doc-1", "<documents version=\"1.35\"><result><operation_result>Rejected</operation_result>" +
                        "<errors><error_code>4</error_code><error_desc>SGTIN not found</error_desc><object_id>046070000001</object_id></errors>" +
                        "</result></documents>" });
                    Assert.True(File.Exists(Path.Combine(folder, "MDLP.DocumentStates.xml")));

                    var restarted = (MDLPDocumentsStorage)type.GetProperty("DocumentsById").GetValue(Activator.CreateInstance(type));
                    MDLPDocumentStateInfo state = restarted.Documents["doc-1"];
                    Assert.Equal("Rejected", state.State);
                    Assert.Equal("SGTIN not found", state.StateDescr);
                    Assert.Equal("4: SGTIN not found", state.Items["046070000001"].State);
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
