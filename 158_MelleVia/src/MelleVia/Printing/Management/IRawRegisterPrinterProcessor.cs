using System;
using System.Collections.Generic;

namespace MelleVia.Printing.Management
{
	/// <summary>
	/// Описывает сигнатуру методов встраиваемого модуля для регистрации плоужки печати для Jallaza.
	/// </summary>
	public interface IRawRegisterPrinterProcessor
	{
		/// <summary>
		/// Results carry the Win32 error code for the caller to describe, instead of throwing.
		/// </summary>
		RawPrinterApiResult Register_Clrpprf();
		RawPrinterApiResult Unregister_Clrpprf();
		/// <summary>
		/// Names of the print processors currently registered in Windows.
		/// </summary>
		List<string> GetRegisteredPrintProcessors();
	}

	/// <summary>
	/// Результат обращения к прямому API.
	/// </summary>
	public struct RawPrinterApiResult
	{
		/// <summary>
		/// Результат логический: успешно\не успешно.
		/// </summary>
		public bool Result;

		/// <summary>
		/// Код ошибки.
		/// </summary>
		public Int32 LastWin32Error;
	}
}
