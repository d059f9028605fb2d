/*
 * Model R3 keeps all of R1's connect, reconnect and probe behaviour and changes only the reported
 * model name.
 */
using MelleVia.Dorvator.API;
using MelleVia.Dorvator.Interfaces;

namespace MelleVia.Dorvator.Devices
{
    internal class DorvatorR3 : DorvatorR1, IDorvatorDevice
    {
        public DorvatorR3(string url) : base(url) { }

        public override string Model
        {
            get { return "R3"; } 
        }        
    }
}
