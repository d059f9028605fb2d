using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace MelleVia
{
    /// <summary>
    /// Базовый интерфейс для информации об антенне в RfidRemoteReader
    /// </summary>
    [ComVisibleAttribute(true), 
    GuidAttribute("34F4D070-BFDA-4afa-8F98-63B72D4BBC25"),
    ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class RfidAntennaInfo : MarshalByRefObject, IRfidAntennaInfo
    {
        /// <summary>
        /// Конструкотр антенны
        /// </summary>
        /// <param name="id">Configuration</param>
        /// <param name="enabled">DC Power enabled</param>
        /// <param name="connected">Detection circuit</param>
        /// <param name="gain">It is constant. Reads just for compatiblity</param>
        /// <param name="transmitPower">Transmit power in db</param>
        public RfidAntennaInfo(int id, bool? enabled, bool? connected, decimal gain, decimal transmitPower)
        {
            this.Id = id;
            this.IsEnabled = enabled;
            this.IsConnected = connected;
            this.Gain = gain;
            this.TransmitPower = transmitPower;
        }

        /// <summary>
        /// Configuration
        /// </summary>
        public int Id { get; internal set; }
        /// <summary>
        /// DC Power enabled
        /// </summary>
        public bool? IsEnabled { get; internal set; }
        /// <summary>
        /// Detection circuit
        /// </summary>
        public bool? IsConnected { get; internal set; }
        /// <summary>
        /// It is constant. Reads just for compatiblity
        /// </summary>
        public decimal Gain { get; internal set; }
        /// <summary>
        /// Transmit power in dBm
        /// </summary>
        public decimal TransmitPower { get; internal set; }

        /// <summary>
        /// Transmit power level in dBm
        /// </summary>
        [Obsolete()]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public decimal DeprecatedPowerProperty { get { return this.TransmitPower; } }
        public string AntennaDeprecatedPowerProperty { get { return this.DeprecatedPowerProperty.ToString(); } }

        public string AntennaGainValue { get { return this.Gain.ToString(); } }
        /// <summary>
        /// Unknown connection state (null) is shown as false to COM clients, which cannot use
        /// nullable values.
        /// </summary>
        public bool IsAntennaConnected { get { if (!this.IsConnected.HasValue) return false; return this.IsConnected.Value; } }
        /// <summary>
        /// Unknown enabled state (null) is reported as false.
        /// </summary>
        public bool IsAntennaEnabled { get { if (!this.IsEnabled.HasValue) return false; return this.IsEnabled.Value; } }
        public string AntennaTransmitPower { get { return this.TransmitPower.ToString(); } }
    }

    /// <summary>
    /// Базовый интерфейс для списка информации об антенне в RfidRemoteReader
    /// </summary>
    [ComVisibleAttribute(true),
    GuidAttribute("02620F4F-6CC7-400d-82E2-D9E0B39CAE7F"),
    ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class RfidAntennaInfoCollection : List<RfidAntennaInfo>, IRfidAntennaInfoCollection
    {
    }
}
