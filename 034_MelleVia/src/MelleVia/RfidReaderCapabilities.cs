namespace MelleVia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Аппаратные возможности считывателя.
    /// </summary>
    [ComVisible(true)]
    [Guid("B3B214C7-EBE0-4bd2-8650-B883C1DBF73A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RfidReaderCapabilities : MarshalByRefObject, IRfidReaderCapabilities
    {
        /// <summary>
        /// Возвращает информацию об антеннах считывателя.
        /// </summary>
        public RfidAntennaInfoCollection Antennas
        {
            get { return antennas; }
        }
        
        /// <summary>
        /// Возвращает информацию об GPO портах считывателя.
        /// </summary>
        public virtual RfidGPOInfoCollection GPO
        {
            get { return _gpo; }
        }

        /// <summary>
        /// Возвращает информацию об GPI портах считывателя.
        /// </summary>
        public virtual RfidGPIInfoCollection GPI
        {
            get { return _gpi; }
        }

        private RfidAntennaInfoCollection antennas = new RfidAntennaInfoCollection();
        private RfidGPOInfoCollection _gpo = new RfidGPOInfoCollection();
        private RfidGPIInfoCollection _gpi = new RfidGPIInfoCollection();
    }
}
