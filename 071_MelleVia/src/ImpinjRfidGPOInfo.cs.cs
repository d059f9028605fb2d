/*
 * Represents one GPO output of an Impinj reader; the Enable setter stores the flag and drives the
 * port through SetGpo, using Id as the port number.
 */
using Impinj.OctaneSdk;

namespace MelleVia
{
    public class ImpinjRfidGPOInfo : RfidGPOInfo
    {
        ImpinjReader _reader;
        bool _enabled;

        public ImpinjRfidGPOInfo(ImpinjReader reader, int nId, bool fEnable)
        {
            _reader = reader;
            Id = nId;
            base.Enable = fEnable;
        }

        public override bool Enable
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
                _reader.SetGpo((ushort)Id, value);
            }
        }
    }
}
