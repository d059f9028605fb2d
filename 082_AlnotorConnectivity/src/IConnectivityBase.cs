using Alnotor.Licensing;
using System.Collections.Generic;


#region License System

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Base contract of every connector. Initialize is called once after loading and before any
    /// other member. Enabled is better changed through ConnectorManagerBase.ActiveConnector,
    /// because direct writes from several threads may conflict. CheckLicenseLimitations has to be
    /// called explicitly.
    /// </summary>
    public interface IConnectivityBase
    {
        /// <summary>
        /// Идентификатор коннектора.
        /// В случае TypeConnector - это Guid.
        /// В случае TypeConector.External не задано
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Параметр, который показывает, используется ли коннектор.
        /// По умолчанию = false.
        /// </summary>
        /// <remarks>
        /// Для задания этого параметра есть поддержка в <see cref="ConnectorManagerBase"/>
        /// через свойство <see cref="ConnectorManagerBase.ActiveConnector"/>. 
        /// Рекомендуется <b>использовать</b> задание свойства Enabled на <see cref="ConnectorManagerBase.ActiveConnector"/>.
        /// К прямому обращению следует относиться внимательно в связи с 
        /// потенциальной возможностью многопоточных конфликтов.</remarks>
        bool Enabled { get; set; }

        /// <summary>
        /// Метод производит разовую инициализацию, вызывается после загрузки коннектора
        /// перед первым вызовом любого другого метода. 
        /// </summary>
        /// <remarks>
        /// Для инициализации объекта фабрики, наследник должен обязательно вызывать эту 
        /// функцию, предварительно проинициализировав объект, 
        /// который будет в дальнейшем возвращаться методами CreateConnector
        /// (его свойство Initialized должно возвращать true).
        /// </remarks>
        void Initialize();

        /// <summary>
        /// Параметр, который показывает, был проинициализирован коннектор или нет.
        /// </summary>
        bool Initialized { get; }

        /// <summary>
        /// Проверка вызывается явно, как правило при описании класса ExchangerManager'а на .net 2.0
        /// </summary>
        /// <param name="supportedSystems">Тут и описывается ограничение коннектора</param>
        void CheckLicenseLimitations(List<LicenseExternalSystem> supportedSystems);

    }
}
#endregion
