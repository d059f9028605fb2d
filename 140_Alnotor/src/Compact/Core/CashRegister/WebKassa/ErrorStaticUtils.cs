/*
 * Maps each value of the Error enum onto the shared warehouse CashRegisterError enum, so WebKassa
 * failures can be reported in one common set of codes. TranslateError is an extension method, so
 * it is called as err.TranslateError().
 */
using CashRegisterError = Alnotor.Warehouse.CashRegisterError;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public static class ErrorStaticUtils
	{
		public static CashRegisterError TranslateError(this Error err)
		{
			switch (err)
			{
				case Error.InvalidLoginPassword: return CashRegisterError.InvalidLoginPassword;
				case Error.SessionExpired: return CashRegisterError.SessionExpired;
				case Error.NotAuth: return CashRegisterError.NotAuth;
				case Error.AccessToOperationDenied: return CashRegisterError.AccessToOperationDenied;
				case Error.AccessToBoxDenied: return CashRegisterError.AccessToBoxDenied;
				case Error.BoxNotFound: return CashRegisterError.BoxNotFound;
				case Error.BoxIsLocked: return CashRegisterError.BoxIsLocked;
				// The names differ here: NotEnoughToPayout becomes NoMoneyInBox.
				case Error.NotEnoughToPayout: return CashRegisterError.NoMoneyInBox;
				case Error.DataValidationError: return CashRegisterError.DataValidationError;
				case Error.BoxIsNotActivated: return CashRegisterError.BoxIsNotActivated;
				case Error.Shift24: return CashRegisterError.Shift24;
				case Error.ShiftAlreadyClosed: return CashRegisterError.UnableExecuteOperationShiftIsClosed;
				// OpenedShiftNotFound and ShiftNotFound both map to InvalidShiftNumber, so the
				// result cannot tell them apart.
				case Error.OpenedShiftNotFound: return CashRegisterError.InvalidShiftNumber;
				case Error.DuplicatedExternalDocumentNumber: return CashRegisterError.DuplicatedExternalDocumentNumber;
				case Error.ShiftNotFound: return CashRegisterError.InvalidShiftNumber;
				case Error.DatePeriodError: return CashRegisterError.DatePeriodError;
			}
			// Any value without a case, including an out-of-range integer cast to Error, falls
			// through to Unknown instead of throwing.
			return CashRegisterError.Unknown;
		}
	}
}
