using Newtonsoft.Json;
using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel
{
    /// <summary>
    /// Тип агрегации
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<AggregationType>))]
    public enum AggregationType
    {
        /// <summary>
        /// UNKNOWN is 0, the value of an unset field.
        /// </summary>
        UNKNOWN,
        /// <summary>
        /// Упаковка
        /// </summary>
        AGGREGATION
    };

    /// <summary>
    /// Статус КМ
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<CISStatus>))]
    public enum CISStatus
    {
        /// <summary>
        /// This status list includes WRITTEN_OFF, which moves RETIRED and DISAGGREGATION one place
        /// later than in General.GeneralModel.CISStatus.
        /// </summary>
        UNKNOWN,
        EMITTED,
        APPLIED,
        /// <summary>
        /// Введен в оборот
        /// </summary>
        INTRODUCED,
        /// <summary>
        /// Списан
        /// </summary>
        WRITTEN_OFF,
        /// <summary>
        /// Погашен
        /// </summary>
        RETIRED,
        /// <summary>
        /// Расформирование
        /// </summary>
        DISAGGREGATION
    };

    /// <summary>
    /// Тип марки - способ нанесения КМ
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<CISType>))]
    public enum CISType
    {
        /// <summary>
        /// Same members and order as General.GeneralModel.CISType, so the numbers line up today.
        /// </summary>
        UNKNOWN,
        /// <summary>
        /// КИЗ нанесен кодер
        /// </summary>
        PRINTABLE,
        /// <summary>
        /// КИЗ нанесен этикеткой
        /// </summary>
        GLUEABLE,
        /// <summary>
        /// КИЗ нанесен на голограмму клеймо
        /// </summary>
        MOUNTABLE,
        /// <summary>
        /// КИЗ Нанесен кодер
        /// </summary>
        PRINTED,
        /// <summary>
        /// КИЗ Нанесен этикеткой
        /// </summary>
        GLUED,
        /// <summary>
        /// КИЗ нанесен на голограмму клеймо
        /// </summary>
        MOUNTED
    };

    /// <summary>
    /// Причина отмены КМ
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<CancellationReason>))]
    public enum CancellationReason
    {
        /// <summary>
        /// UNKNOWN is 0; the real reasons start at 1.
        /// </summary>
        UNKNOWN,
        KM_SPOILED,
        KM_LOST,
        CONFORMITY_DECLARATION,
        KM_DESTROYED
    };

    /// <summary>
    /// Документ подтверждения соответствия
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<CertificateDocument>))]
    public enum CertificateDocument
    {
        /// <summary>
        /// Both short and long spellings are kept as separate values, so either text from the
        /// service maps to a member.
        /// </summary>
        UNKNOWN,
        CONFORMITY_CERT,
        CONFORMITY_DECLAR,
        CONFORMITY_CERTIFICATE,
        CONFORMITY_DECLARATION
    };


    /// <summary>
    /// Параметр фильтрации ответа по сгенерированному кода маркировки - агрегированному или не агрегированному
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<CisAggregationStateType>))]
    public enum CisAggregationStateType
    {
        UNKNOWN,
        PACKED,
        NOT_PACKED,
        ANY
    };

    /// <summary>
    /// No UNKNOWN member, so an unset value is EQ (0). The request keeps the field nullable so that
    /// it can be left out.
    /// </summary>
    public enum CisMatchMode
    {
        /// <summary>
        /// Для поиска будет использоваться сравнение по полному совпадению значения
        /// </summary>
        EQ,
        /// <summary>
        /// Для поиска будет использоваться ключ LIKE
        /// </summary>
        LIKE,
        /// <summary>
        /// Для поиска будет использоваться ключ START_WITH
        /// </summary>
        Start_with
    }
}
