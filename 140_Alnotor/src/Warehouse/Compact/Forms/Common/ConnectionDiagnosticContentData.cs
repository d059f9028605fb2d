/*
 * Holds what a connection diagnostic screen shows for one state: a status string per key of type
 * T, an instruction message and color, an error code, button text and color, and whether the error
 * was expected.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Forms.Common
{
    public struct ConnectionDiagnosticContentData<T>
    {
        public ConnectionDiagnosticContentData(Dictionary<T, string> statuses)
            :this()
        {
            Statuses = statuses;
        }

        public Dictionary<T, string> Statuses { get; set; }
        public string InstructionMessage { get; set; }
        public string InstructionHexColor { get; set; }
        public string ErrorCode { get; set; }
        public string ButtonText { get; set; }
        public string ButtonHexColor { get; set; }
        public bool IsExpectedError { get; set; }
    }
}
