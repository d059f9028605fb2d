using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using Alnotor.Eaf;

namespace Alnotor.StockTaking
{
	/// <summary>
	/// Политика нумерации, которая используетс для генерации документов в процессе выполнения операций разгрузки и загрузки
	/// </summary>
	public partial class NumerationPolicy : INumerationPolicy
	{
		/// <summary>
		/// Форматирует указанный номер с учетом всех правил (вставка разделителя в конкретные позиции, вставка префиксов и суффиксов). 
		/// </summary>
		/// <param name="number">Число для генерации документа</param>
		/// <returns>Номер документа</returns>
		public string FormatNumber(int number)
		{
			string numberWithZeroes = "";
			// Right-aligns the number in a field DigitsCount wide, then turns the padding spaces
			// into zeroes: with 7 digits, 42 becomes 0000042. Longer numbers are not cut.
			if (DigitsCount > 0) numberWithZeroes = String.Format("{0,"+DigitsCount+":G}", number); else numberWithZeroes = number.ToString();
			numberWithZeroes=numberWithZeroes.Replace(" ","0");
			return String.Format("{0}{1}{2}", Prefix, numberWithZeroes, Postfix); 
		}
		
		/// <summary>
		/// Резервирует номер для генерации документа клиентом
		/// </summary>
		/// <returns>Зарезервированное число для генерации документа. Пример использования: новый номер документа = FormatNumber(ReserveNumber())</returns>
		public int ReserveNumber()
		{
			int maxReserved = 0;
			if (ReservedNumbers.Count() > 0) maxReserved = ReservedNumbers.Max(n => n.Value);
			// The next number follows whichever is higher, the largest reservation or the last
			// confirmed number: reserved 12 and confirmed 10 gives 13.
			int reservedNumber = maxReserved > LastRealNumber ? maxReserved + 1 : LastRealNumber + 1;
			var reservedNumberEntry = ReservedNumbers.Add();
			reservedNumberEntry.Value = reservedNumber;
			this.Commit();
			return reservedNumber;
		}

		/// <summary>
		/// Резервирует группу номеров для генерации массива документов сервером
		/// </summary>
		/// <param name="count">Количество номеров в группе</param>
		/// <returns>Первый номер из группы зарезервированных</returns>
		public int ReserveNumbers(int count)
		{
			int maxReserved = 0;
			if (ReservedNumbers.Count() > 0) maxReserved = ReservedNumbers.Max(n => n.Value);
			int firstReservedNumber = maxReserved > LastRealNumber ? maxReserved + 1 : LastRealNumber + 1;
			// Only the last number of the block is recorded as a reservation: a count of 5
			// starting at 13 records 17.
			int lastReservedNumber = firstReservedNumber + count - 1;
			var reservedNumberEntry = ReservedNumbers.Add();
			reservedNumberEntry.Value = lastReservedNumber;
			this.Commit();
			return firstReservedNumber;
		}

		/// <summary>
		/// Освобождает зарезервированный ранее номер
		/// </summary>
		/// <param name="value">Номер для освобождения</param>
		public void ReleaseNumber(int value)
		{
			// Only the first matching entry is removed. To release a block, pass its last number,
			// because that is the one stored.
			var entry = ReservedNumbers.Cast<Number>().Where(n => n.Value == value).FirstOrDefault();
			if (entry != null)
			{
				ReservedNumbers.Remove(entry);
				entry.Commit();
				this.Commit();
			}
		}

		/// <summary>
		/// Подтверждение использования номера. Номер считается использованным и более не резервируется
		/// </summary>
		/// <param name="value">Номер для подтверждение использования</param>
		public void CommitNumber(int value)
		{
			var entry = ReservedNumbers.Cast<Number>().Where(n => n.Value == value).FirstOrDefault();
			if (entry != null)
			{
				ReservedNumbers.Remove(entry);
				entry.Commit();
			}
			// The confirmed number only moves forward, so an older value leaves it unchanged. It
			// is recorded even when no reservation matched.
			if (LastRealNumber < value) LastRealNumber = value;
			this.Commit();
		}
	}
}
