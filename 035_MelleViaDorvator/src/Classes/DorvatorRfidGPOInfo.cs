/*
 * Exposes one reader output as a GPO entry whose enable state is cached locally and pushed to the
 * reader through SetGPO whenever it is set.
 */
using static MelleVia.RfidReader;
namespace MelleVia.Dorvator.Classes
{
    internal class DorvatorRfidGPOInfo : RfidGPOInfo
    {
        private DorvatorRfidInteropReader _dorvatorReader;
        private bool _enabled = false;

        public DorvatorRfidGPOInfo(DorvatorRfidInteropReader reader, int id, int enabled)
        {
            _dorvatorReader = reader;
            this.Id = id;
            _enabled = enabled == 1;
        }

        override public int Id { get; protected set; }
        override public bool Enable
        {
            get { return _enabled; }
            set
            {
                // The device call comes first, so if SetGPO throws, the cached state keeps its old
                // value.
                _dorvatorReader.SetGPO(this.Id, value);
                _enabled = value;
            }
        }
    }
}
