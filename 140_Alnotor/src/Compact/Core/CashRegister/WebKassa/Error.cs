/*
 * Lists error conditions, each with an English text in its SimpleDescription attribute. The
 * numeric values matter: most members get them implicitly by their position in the list.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    #region

    using Common;

    #endregion

    /// <summary>
    /// Unknown is -1 and the listed values start at 1, so default(Error), which is 0, matches no
    /// member.
    /// </summary>
    public enum Error
    {
        [SimpleDescription("Unknown error")]
        Unknown = -1,

        [SimpleDescription("Invalid username/password")]
        InvalidLoginPassword = 1,

        /// <summary>
        /// SessionExpired is implicitly 2, one above InvalidLoginPassword. Later members keep
        /// counting up to ShiftNotFound at 15, so inserting a member shifts every value after it.
        /// </summary>
        [SimpleDescription("The session has expired")]
        SessionExpired,

        [SimpleDescription("The user is not logged in")]
        NotAuth,

        [SimpleDescription("There is no access to the operation")]
        AccessToOperationDenied,

        [SimpleDescription("There is no access to the cash register")]
        AccessToBoxDenied,

        [SimpleDescription("The ticket office was not found")]
        BoxNotFound,

        [SimpleDescription("The ticket office is blocked")]
        BoxIsLocked,

        [SimpleDescription("There is not enough amount to withdraw")]
        NotEnoughToPayout,

        [SimpleDescription("Data validation error")]
        DataValidationError,

        [SimpleDescription("The cash register is not activated")]
        BoxIsNotActivated,

        [SimpleDescription("The shift has exceeded 24 hours")]
        Shift24,

        [SimpleDescription("The shift is already closed")]
        ShiftAlreadyClosed,

        [SimpleDescription("No open shift found")]
        OpenedShiftNotFound,

        [SimpleDescription("Duplicate source system code")]
        DuplicatedExternalDocumentNumber,

        [SimpleDescription("The shift was not found")]
        ShiftNotFound,

        /// <summary>
        /// DatePeriodError is set explicitly to 1011, which leaves a gap after ShiftNotFound (15).
        /// </summary>
        [SimpleDescription("The start date of the period cannot be greater than the end date of the period")]
        DatePeriodError = 1011
    }
}
