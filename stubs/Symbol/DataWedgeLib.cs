// Stand-in for DataWedgeLib, the COM interop of Symbol's DataWedge keyboard-wedge service: DataWedge is not installed
// here, so its COM class is not registered and creating it fails as it would (REGDB_E_CLASSNOTREG). Only the members
// the Symbol driver's scanner (081) calls.
using System.Runtime.InteropServices;

namespace DataWedgeLib
{
    public interface DataWedgeAPI
    {
        int status { get; }
        void Stop();
    }

    public class DataWedgeAPIClass : DataWedgeAPI
    {
        public DataWedgeAPIClass()
        {
            throw new COMException("Class not registered", unchecked((int)0x80040154));
        }

        public int status { get { return 0; } }

        public void Stop()
        {
        }
    }
}
