/*
 * Defines two classifications for an identified object. ObjectIdentityRootType gives its broad
 * category, such as product, container, location or library item, and ObjectIdentitySubType gives
 * a finer usage class. Each member carries an ObjectIdentityDescription attribute with a Russian
 * label. Nothing in these enums ties a subtype to a particular root type.
 */
using MelleVia.DecodingHelpers;
using MelleVia.BinaryCoding;

namespace MelleVia
{
    /// <summary>
    /// Root categories run from 1 to 11 with no gaps, and Unknown is -1 rather than 0. As a result,
    /// default(ObjectIdentityRootType), which is 0, matches no named member.
    /// </summary>
    public enum ObjectIdentityRootType
    {
        [ObjectIdentityDescription("Неизвестно")]
        Unknown = -1,

        [ObjectIdentityDescription("Товар")]
        Product = 1,

        [ObjectIdentityDescription("Контейнер")]
        Container = 2,

        [ObjectIdentityDescription("Местопложение")]
        Location = 3,

        [ObjectIdentityDescription("Возвращаемая единица, тара")]
        ReturnableAsset = 4,

        [ObjectIdentityDescription("Еидинца имущества")]
        IndividualAsset = 5,

        [ObjectIdentityDescription("Сертификат, карат")]
        ServiceRelation = 6,

        [ObjectIdentityDescription("Тип документа")]
        DocumentType = 7,

        [ObjectIdentityDescription("Обобщенный идентификатор")]
        CommonIdentifier = 8,

        [ObjectIdentityDescription("Имущество министерства обороны США")]
        USAMilitaryAsset = 9,

        [ObjectIdentityDescription("Библиотечный объект")]
        LibraryItem = 10,

        [ObjectIdentityDescription("Авиабагаж")]
        Baggage = 11,
    }
 
    /// <summary>
    /// Subtypes are numbered 0 to 40 without gaps, and Unknown is -1, so an unset field of this
    /// type reads as Others (0), not Unknown. Every value is explicit, so a new member must not
    /// renumber existing ones. If it did, stored or exchanged integers would decode to a different
    /// subtype.
    /// </summary>
    public enum ObjectIdentitySubType
    {
        [ObjectIdentityDescription("Неизвестно")]
        Unknown = -1,

        [ObjectIdentityDescription("Остальное")]
        Others = 0,

        [ObjectIdentityDescription("Товар для продажи на кассе")]
        PointOfSaleTradeItem = 1,

        [ObjectIdentityDescription("Товар для транспортировки")]
        FullCaseForTransport = 2,

        /// <summary>
        /// Reserved1 and Reserved2 share the same label, so the label alone cannot tell them apart;
        /// compare the enum values instead.
        /// </summary>
        [ObjectIdentityDescription("Зарезервировано")]
        Reserved1 = 3,

        [ObjectIdentityDescription("Упаковка для траспортировки")]
        PackTradeItemGrouping = 4,

        [ObjectIdentityDescription("Зарезервировано")]
        Reserved2 = 5,

        [ObjectIdentityDescription("Контейнер/Паллета")]
        UnitLoad = 6,

        [ObjectIdentityDescription("Составная часть объекта")]
        UnitInsideTradeItem = 7,

        /// <summary>
        /// From 8 upward, members come in groups named Group_Detail. The _Unspecified member's
        /// label marks any item of the group, and _FutureUse marks the group's reserved value.
        /// </summary>
        [ObjectIdentityDescription("Для продажи, любой")]
        AcquisitionItem_Unspecified = 8,

        [ObjectIdentityDescription("Для автоматизированной продажи, любой")]
        AcquisitionItem_AutomatedProcess = 9,

        [ObjectIdentityDescription("Для ручной продажи")]
        AcquisitionItem_ManualProcess = 10,

        [ObjectIdentityDescription("Для продажи (зарезервированно)")]
        AcquisitionItem_FutureUse = 11,

        [ObjectIdentityDescription("Для выдачи на руки, любой")]
        ItemForCirculation_Unspecified = 12,

        [ObjectIdentityDescription("Для выдачи на руки, для автмоатической сортировки")]
        ItemForCirculation_ForAutomaticSorting = 13,

        [ObjectIdentityDescription("Для выдачи на руки, не для автмоатической сортировки")]
        ItemForCirculation_NotForAutomaticSorting = 14,

        [ObjectIdentityDescription("Для выдачи на руки (зарезервированно)")]
        ItemForCirculation_FutureUse = 15,

        [ObjectIdentityDescription("Не для выдачи на руки, любой")]
        ItemNotForCirculation_Unspecified = 16,

        [ObjectIdentityDescription("Не для выдачи на руки (зарезервированно)")]
        ItemNotForCirculation_FutureUse = 17,

        [ObjectIdentityDescription("Для внутреннего использования, любой")]
        ForLocalUse_Unspecified = 18,

        [ObjectIdentityDescription("Для внутреннего использования (зарезервированно)")]
        ForLocalUse_FutureUse = 19,

        /// <summary>
        /// ForLocalUse2 repeats the labels of ForLocalUse, and both ForFutureUse members share one
        /// label. Mapping a label back to a member is therefore ambiguous for these pairs.
        /// </summary>
        [ObjectIdentityDescription("Для внутреннего использования, любой")]
        ForLocalUse2_Unspecified = 20,

        [ObjectIdentityDescription("Для внутреннего использования (зарезервированно)")]
        ForLocalUse2_FutureUse = 21,

        [ObjectIdentityDescription("Не определено (зарезервированно)")]
        ForFutureUse_Unspecified = 22,

        [ObjectIdentityDescription("Не определено (зарезервированно)")]
        ForFutureUse_FutureUse = 23,

        /// <summary>
        /// NoInformation (24) is an ordinary value inside the range, distinct from both Unknown
        /// (-1) and Others (0).
        /// </summary>
        [ObjectIdentityDescription("Информация о типе отсутствует")]
        NoInformation = 24,

        [ObjectIdentityDescription("Списанный объект, любой")]
        DiscardedItem_Unspecified = 25,

        [ObjectIdentityDescription("Списанный объект, подлежит продаже")]
        DiscardedItem_ForSale = 26,

        [ObjectIdentityDescription("Списанный объект, продан")]
        DiscardedItem_Sold = 27,

        [ObjectIdentityDescription("Списанный объект, для утилизации)")]
        DiscardedItem_ForDisposal = 28,

        [ObjectIdentityDescription("Списанный объект (зарезервированно)")]
        DiscardedItem_FutureUse = 29,

        [ObjectIdentityDescription("Читательский билет, любой")]
        PatronCard_Unspecified = 30,

        [ObjectIdentityDescription("Читательский билет, взрослый")]
        PatronCard_Adult = 31,

        [ObjectIdentityDescription("Читательский билет, подростковый")]
        PatronCard_Young = 32,

        [ObjectIdentityDescription("Читательский билет, для ребенка")]
        PatronCard_Child = 33,

        [ObjectIdentityDescription("Читательский билет, зарезервированно")]
        PatronCard_FutureUse = 34,

        /// <summary>
        /// LibraryEquipment uses 35 to 39 for device kinds and 40 for its reserved value. A new
        /// device kind therefore has no free number inside this group.
        /// </summary>
        [ObjectIdentityDescription("Библиотечное оборудование, любое")]
        LibraryEquipment_Unspecified = 35,

        [ObjectIdentityDescription("Библиотечное оборудование, компьютер")]
        LibraryEquipment_PersonalComputer = 36,

        [ObjectIdentityDescription("Библиотечное оборудование, видеопроектор")]
        LibraryEquipment_VideoProjector = 37,

        [ObjectIdentityDescription("Библиотечное оборудование, кинопроектор")]
        LibraryEquipment_OverheadProjector = 38,

        [ObjectIdentityDescription("Библиотечное оборудование, доска")]
        LibraryEquipment_Whiteboard = 39,

        [ObjectIdentityDescription("Библиотечное оборудование (зарезервированно)")]
        LibraryEquipment_FutureUse = 40,
    }
}
