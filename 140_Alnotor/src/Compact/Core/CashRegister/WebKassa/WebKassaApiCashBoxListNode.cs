/*
 * Holds one cash box entry from a WebKassa list: its numbers, name, description, offline flag,
 * status and shift, kept in private fields behind read/write properties.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaApiCashBoxListNode
	{
		private string UniqueNumber;
		private string RegistrationNumber;
		private string IdentificationNumber;
		private string Name;
		private string Description;
		private bool IsOffline;
		/// <summary>
		/// Stored as a raw int. CurrentStatusValue casts it to StatusCode and back without a range
		/// check, so an unknown code shows up as an undefined enum value.
		/// </summary>
		private int CurrentStatus;
		private int Shift;

		public string UniqueNumberValue { get { return UniqueNumber; } set { UniqueNumber = value; } }
		public string RegistrationNumberValue { get { return RegistrationNumber; } set { RegistrationNumber = value; } }
		public string IdentificationNumberValue { get { return IdentificationNumber; } set { IdentificationNumber = value; } }
		public string NameValue { get { return Name; } set { Name = value; } }
		public string DescriptionValue { get { return Description; } set { Description = value; } }
		public bool IsOfflineValue { get { return IsOffline; } set { IsOffline = value; } }
		public StatusCode CurrentStatusValue { get { return (StatusCode)CurrentStatus; } set { CurrentStatus = (int)value; } }
		/// <summary>
		/// An unset shift reads as 0, the int default.
		/// </summary>
		public int ShiftValue { get { return Shift; } set { Shift = value; } }
	}
}
