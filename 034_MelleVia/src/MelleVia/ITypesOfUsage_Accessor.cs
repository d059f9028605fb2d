/*
 * Exposes TypeOfUsage values to COM clients as read-only properties, one region per category, with
 * names that follow Category_Value. Every category except NoInformation offers an _Unspecified and
 * a _FutureUse value, and NoInformation is a single bare value. No member carries a DispId, so
 * dispatch ids are assigned at export from member order, and inserting or reordering properties
 * can shift them for late-bound callers.
 */
using System;
using System.Runtime.InteropServices;
using MelleVia;
using MelleVia.ISO;

namespace MelleVia
{
    /// <summary>
    /// Abstract interface to all possible usage items
    /// </summary>
    [Guid("C29CDA3B-1EE3-491a-8F01-678C991DC4DB")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITypesOfUsage_Accessor
    {
        #region TypeOfUsage.AcquisitionItem items
        TypeOfUsage AcquisitionItem_AutomatedProcess { get; }
        TypeOfUsage acquisitionItem_FutureUse { get; }
        TypeOfUsage AcquisitionItem_ManualProcess { get; }
        TypeOfUsage AcquisitionItem_Unspecified { get; }
        #endregion


        #region TypeOfUsage.DiscardedItem items
        TypeOfUsage DiscardedItem_ForDisposal { get; }
        TypeOfUsage DiscardedItem_ForSale { get; }
        TypeOfUsage DiscardedItem_FutureUse { get; }
        TypeOfUsage DiscardedItem_Sold { get; }
        TypeOfUsage DiscardedItem_Unspecified { get; }
        #endregion


        #region TypeOfUsage.ForLocalUse items
        /// <summary>
        /// ForLocalUse and ForLocalUse2 are separate categories, and each has only the two generic
        /// values with no specific subtype.
        /// </summary>
        TypeOfUsage ForLocalUse_FutureUse { get; }
        TypeOfUsage ForLocalUse_Unspecified { get; }
        #endregion


        #region TypeOfUsage.ForLocalUse2 items
        TypeOfUsage ForLocalUse2_FutureUse { get; }
        TypeOfUsage ForLocalUse2_Unspecified { get; }
        #endregion


        #region TypeOfUsage.ForFutureUse items
        TypeOfUsage ForFutureUse_FutureUse { get; }
        TypeOfUsage ForFutureUse_Unspecified { get; }
        #endregion


        #region TypeOfUsage.ItemForCirculation items
        TypeOfUsage ItemForCirculation_ForAutomaticSorting { get; }
        TypeOfUsage ItemForCirculation_FutureUse { get; }
        TypeOfUsage ItemForCirculation_NotForAutomaticSorting { get; }
        TypeOfUsage ItemForCirculation_Unspecified { get; }
        #endregion


        #region TypeOfUsage.ItemNotForCirculation property Getters
        /// <summary>
        /// Only ItemForCirculation tells automatic sorting from manual sorting;
        /// ItemNotForCirculation has just the two generic values.
        /// </summary>
        TypeOfUsage ItemNotForCirculation_FutureUse { get; }
        TypeOfUsage ItemNotForCirculation_Unspecified { get; }
        #endregion


        #region TypeOfUsage.LibraryEquipment property Getters
        TypeOfUsage LibraryEquipment_FutureUse { get; }
        TypeOfUsage LibraryEquipment_OverheadProjector { get; }
        TypeOfUsage LibraryEquipment_PersonalComputer { get; }
        TypeOfUsage LibraryEquipment_Unspecified { get; }
        TypeOfUsage LibraryEquipment_VideoProjector { get; }
        TypeOfUsage LibraryEquipment_Whiteboard { get; }
        #endregion


        #region TypeOfUsage.NoInformation property Getters
        TypeOfUsage NoInformation { get; }
        #endregion


        #region TypeOfUsage.PatronCard items
        /// <summary>
        /// PatronCard is split by age group (Adult, Young, Child), in addition to the two generic
        /// values.
        /// </summary>
        TypeOfUsage PatronCard_Adult { get; }
        TypeOfUsage PatronCard_Child { get; }
        TypeOfUsage PatronCard_FutureUse { get; }
        TypeOfUsage PatronCard_Unspecified { get; }
        TypeOfUsage PatronCard_Young { get; }
        #endregion
    }
}
