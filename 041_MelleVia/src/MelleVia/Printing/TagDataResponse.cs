/*
 * Tag fields from one read reply; any field may be null when its key was absent. ReadTID returns
 * Tid, and WriteEPC checks all three.
 */
namespace MelleVia.Printing
{
    public class TagDataResponse
    {
        public TagDataResponse(string epc, string tid, string pc)
        {
            Epc = epc;
            Tid = tid;
            PC = pc;
        }

        public string Epc { get; private set; }

        public string Tid { get; private set; }

        public string PC { get; private set; }
    }
}
