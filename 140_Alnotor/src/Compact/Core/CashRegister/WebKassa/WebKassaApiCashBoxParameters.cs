/*
 * Carries the unique, registration and identity numbers of a cash box as private fields behind
 * read/write properties, with no validation.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaApiCashBoxParameters
	{
		private string UniqueNumber;
		private string RegistrationNumber;
		private string IdentityNumber;

		public string UniqueNumberValue { get { return UniqueNumber; } set { UniqueNumber = value; } }
		public string RegistrationNumberValue { get { return RegistrationNumber; } set { RegistrationNumber = value; } }
		public string IdentityNumberValue { get { return IdentityNumber; } set { IdentityNumber = value; } }
	}
}
