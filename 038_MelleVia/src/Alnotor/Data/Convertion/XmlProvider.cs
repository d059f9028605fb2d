using System.Xml.Serialization;
using Alnotor.ZalvaVik;

namespace Alnotor.Data.Convertion
{
    /// <summary>
    /// Модуль провайдера для формата XML
    /// </summary>
    public class XmlProvider : FileBasedDataProviderBase
    {
        /// <summary>
        /// Создать экземпляр провайдера
        /// </summary>
        public XmlProvider()
        {
        }
    }
}
