namespace Alnotor.Connectivity.Marcyronia.DB
{
    using System;

    using Alnotor.Marcyronia.General.GeneralModel.CISRequest;

    /// <summary>
    /// Документ для хранения заказа в лоокальной базе данных
    /// </summary>
    public class CISOrderConnectorDocument : CISOrderDocument
    {
        /// <summary>
        /// Дата и время регистрации в ГИСМП
        /// </summary>
        public DateTime? OrderDate { get; set; }

        /// <summary>
        /// ИД устройства на котором был зарегистирован заказ
        /// </summary>
        public string OrderDeviceId { get; set; }
    }
}/* End of class CISOrderConnectorDocument */
