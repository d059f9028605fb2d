using System.Collections.Generic;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Lets a connector take part in deciding whether an exchange with the information base is
    /// needed. It adjusts the book upload result and fills the lists of tables to exchange through
    /// the ref parameters.
    /// </summary>
    public interface IConnectorExchanger
    {
        #region Info about events

        /// <summary>
        /// Данное событие запрашивает у коннектора информацию при проверке необходимости обмена с ИБ
        /// </summary>
        /// <param name="invokeArgs">Входные аргументы</param>
        /// <param name="invokeResult">Информация для коррекции списка выгрузки</param>
        /// <param name="deviceInfo">Параметры устройства</param>
        void NeedExchangeBooks(InvokeArgs invokeArgs, InvokeResult invokeResult, DeviceInfo deviceInfo);

        /// <summary>
        /// Данное событие запрашивает у коннектора информацию при проверке необходимости обмена с ИБ
        /// </summary>
        /// <param name="tableInfo">Тут будут заполнены все поля кроме признаков обмена</param>
        /// <param name="deviceInfo">Параметры устройства</param>
        /// <param name="strClientVersion">Версия клиента</param>
        /// <param name="forExchange">Таблицы обмена как сейчас</param>
        /// <param name="forExchangeSQL">Таблицы обмена как было (необязательный параметр)</param>
        /// <param name="fIsCheck">Проверка обновления (необязательный параметр; по умолчанию значение false)</param>
        /// <returns>Необходим ли обмен</returns>
        bool NeedExchangeTables(DocumentTableInfo tableInfo, DeviceInfo deviceInfo, string strClientVersion,
            ref List<string> forExchange, ref List<string> forExchangeSQL, bool fIsCheck);

        #endregion
    }
}
