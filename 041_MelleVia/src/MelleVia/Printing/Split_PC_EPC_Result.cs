/*
 * Outcome of splitting a PC+EPC string. On success PC and Epc are set and Error is null. On
 * failure both are null and Error holds the message that WriteEPC throws.
 */
namespace MelleVia.Printing
{
    public class Split_PC_EPC_Result
    {
        public Split_PC_EPC_Result(string pc, string epc, string error)
        {
            PC = pc;
            Epc = epc;
            Error = error;
        }

        public string PC { get; private set; }
        public string Epc { get; private set; }

        public string Error { get; private set; }
    }
}
