/*
 * Extends the CIS order document with an optional order date and the id of the ordering device.
 */
using System;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;

namespace Alnotor.Connectivity.Marcyronia.DB
{
    public class CISOrderConnectorDocument : CISOrderDocument
    {
        public DateTime? OrderDate { get; set; }

        public string OrderDeviceId { get; set; }
    }
}
