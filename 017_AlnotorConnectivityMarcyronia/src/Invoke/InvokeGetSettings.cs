/*
 * Reports the connector's current settings and state flags as result properties. It reads no
 * arguments and copies static values from MarcyroniaConnector at call time. Every call gives a
 * fresh snapshot, and later changes to the connector show up only on the next call. Demo is fixed
 * rather than read from the connector, and SUZAuthConnectionUrl reuses another connector value.
 */
using System;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПолучитьНастройки")]
    class InvokeGetSettings : InvokeCommon
    {
        /// <summary>
        /// Taken directly from the connector's EmitOnlyRequestedCIS flag.
        /// </summary>
        [InvokeProperty(Name = "EmitOnlyRequestedCIS", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "")]
        public bool EmitOnlyRequestedCIS { get; set; }

        /// <summary>
        /// This count and the day count below are integer results copied as they stand, with no
        /// range check in this method.
        /// </summary>
        [InvokeProperty(Name = "CISAutoEmissionDocCount", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного заказа")]
        public int CISAutoEmissionDocCount { get; set; }

        [InvokeProperty(Name = "CISAutoEmissionDayCount", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного заказа")]
        public int CISAutoEmissionDayCount { get; set; }

        /// <summary>
        /// The string results, such as this one, INN, ContactPerson and ContractNumber, pass
        /// through whatever the connector holds, including null.
        /// </summary>
        [InvokeProperty(Name = "DeliveryAddress", Required = false,
              PropertyType = InvokePropertyType.Result,
              Discription = "Идентификатор созданного заказа")]
        public string DeliveryAddress { get; set; }

        [InvokeProperty(Name = "INN", Required = false,
              PropertyType = InvokePropertyType.Result,
              Discription = "Идентификатор созданного заказа")]
        public string INN { get; set; }

        [InvokeProperty(Name = "ContactPerson", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного заказа")]
        public string ContactPerson { get; set; }

        /// <summary>
        /// This is nullable, so a connector with no contract date reports null rather than a
        /// default date.
        /// </summary>
        [InvokeProperty(Name = "ContractDate", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного заказа")]
        public DateTime? ContractDate { get; set; }

        [InvokeProperty(Name = "ContractNumber", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного заказа")]
        public string ContractNumber { get; set; }

        /// <summary>
        /// An integer copied unchanged from the connector; this method does not apply or convert
        /// any unit.
        /// </summary>
        [InvokeProperty(Name = "SUZEmissionRequestTimeout", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного заказа")]
        public int SUZEmissionRequestTimeout { get; set; }

        /// <summary>
        /// Both this URL and SUZAuthConnectionUrl are filled from the same connector property in
        /// InvokeInternal.
        /// </summary>
        [InvokeProperty(Name = "SUZConnectionUrl", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного заказа")]
        public string SUZConnectionUrl { get; set; }

        [InvokeProperty(Name = "SUZOmsId", Required = false,
             PropertyType = InvokePropertyType.Result,
             Discription = "Идентификатор созданного заказа")]
        public string SUZOmsId { get; set; }

        [InvokeProperty(Name = "ISMPConnectionUrl", Required = false,
          PropertyType = InvokePropertyType.Result,
          Discription = "Идентификатор созданного заказа")]
        public string ISMPConnectionUrl { get; set; }

        /// <summary>
        /// Only the thumbprint string is returned, never certificate contents.
        /// </summary>
        [InvokeProperty(Name = "ISMPCertificateThumb", Required = false,
           PropertyType = InvokePropertyType.Result,
           Discription = "Идентификатор созданного заказа")]
        public string ISMPCertificateThumb { get; set; }

        /// <summary>
        /// Copied from the connector's Emulator flag.
        /// </summary>
        [InvokeProperty(Name = "Emulator", Required = false,
          PropertyType = InvokePropertyType.Result,
          Discription = "Идентификатор созданного заказа")]
        public bool Emulator { get; set; }

        /// <summary>
        /// Initialized and Enabled are copied independently, so a caller should check both rather
        /// than infer one from the other.
        /// </summary>
        [InvokeProperty(Name = "Initialized", Required = false,
          PropertyType = InvokePropertyType.Result,
          Discription = "Идентификатор созданного заказа")]
        public bool Initialized { get; set; }

        [InvokeProperty(Name = "Enabled", Required = false,
          PropertyType = InvokePropertyType.Result,
          Discription = "Идентификатор созданного заказа")]
        public bool Enabled { get; set; }

        [InvokeProperty(Name = "SUZAuthConnectionUrl", Required = false,
          PropertyType = InvokePropertyType.Result,
          Discription = "Идентификатор созданного заказа")]
        public string SUZAuthConnectionUrl { get; set; }

        [InvokeProperty(Name = "SUZConnectionId", Required = false,
          PropertyType = InvokePropertyType.Result,
          Discription = "Идентификатор созданного заказа")]
        public string SUZConnectionId { get; set; }

        /// <summary>
        /// Unlike the other results, this does not come from the connector.
        /// </summary>
        [InvokeProperty(Name = "Demo", Required = false,
          PropertyType = InvokePropertyType.Result,
          Discription = "Идентификатор созданного заказа")]
        public bool Demo { get; set; }

        /// <summary>
        /// The assignments do not depend on each other, so their order does not matter. Each one
        /// reads the connector's current static value.
        /// </summary>
        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            EmitOnlyRequestedCIS = MarcyroniaConnector.EmitOnlyRequestedCIS;
            CISAutoEmissionDocCount = MarcyroniaConnector.CISAutoEmissionDocCount;
            CISAutoEmissionDayCount = MarcyroniaConnector.CISAutoEmissionDayCount;
            DeliveryAddress = MarcyroniaConnector.DeliveryAddress;
            INN = MarcyroniaConnector.INN;
            ContactPerson = MarcyroniaConnector.ContactPerson;
            ContractDate = MarcyroniaConnector.ContractDate;
            ContractNumber = MarcyroniaConnector.ContractNumber;
            SUZEmissionRequestTimeout = MarcyroniaConnector.SUZEmissionRequestTimeout;
            SUZConnectionUrl = MarcyroniaConnector.SUZConnectionUrl;
            SUZOmsId = MarcyroniaConnector.SUZOmsId;
            ISMPConnectionUrl = MarcyroniaConnector.ISMPConnectionUrl;
            ISMPCertificateThumb = MarcyroniaConnector.ISMPCertificateThumb;
            Emulator = MarcyroniaConnector.Emulator;
            // Demo is set to false on every call, whatever the connector's state.
            Demo = false;
            Initialized = MarcyroniaConnector.Initialized;
            Enabled = MarcyroniaConnector.Enabled;
            // SUZAuthConnectionUrl takes its value from MarcyroniaConnector.SUZConnectionUrl, so
            // both results carry the same value.
            SUZAuthConnectionUrl = MarcyroniaConnector.SUZConnectionUrl;
            // Copied as it stands from the connector's SUZConnectionId.
            SUZConnectionId = MarcyroniaConnector.SUZConnectionId;
        }
    }
}
