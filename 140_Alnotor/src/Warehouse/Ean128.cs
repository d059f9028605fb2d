using System;
using System.Globalization;
using System.Collections;

namespace Alnotor.Warehouse

{
	/// <summary>
	/// Вспомогательный класс для работы с EAN-128 штрих-кодами
	/// В данной реализации разбирается только то, что можно сделать на общепродуктовых компактах
	/// В том числе реализованы полезные функции извлечения стандартной информации
	/// </summary>
	public class Ean128
	{
		/// <summary>
		/// Проверяет, содержит ли этот баркод указанный ИД
		/// </summary>
		/// <param name="ai">ИД для поиска</param>
		public bool Contains(Ean128AI ai)
		{
			return this.entries.Contains(ai);
		}

		/// <summary>
		/// Проверяет, содержит ли этот баркод указанный ИД
		/// </summary>
		/// <param name="ai">ИД для поиска в строковом формате [напр. "AI02" или "(01)" для аи-01]</param>
		public bool Contains(string ai)
		{
			return this.Contains(Ean128.AIFromString(ai));
		}

		/// <summary>
		/// Получает значение по ИД
		/// </summary>
		/// <param name="ai">ИД для поиска</param>
		public string GetValue(Ean128AI ai)
		{
			object result = this.entries[ai];
			if (result == null) return null;
			return ((Entry)result).Value;
		}

		/// <summary>
		/// Получает значение по ИД
		/// </summary>
		/// <param name="ai">ИД для поиска в строковом формате [напр. "AI02" или "(01)" для аи-01]</param>
		public string GetValue(string ai)
		{
			return this.GetValue(Ean128.AIFromString(ai));
		}

		/// <summary>
		/// Получает значение по ИД как 32-битное целое число
		/// </summary>
		/// <param name="ai">ИД для поиска</param>
		public int GetInt32Value(Ean128AI ai)
		{
			try
			{
				string s = this.GetValue(ai);
				if (s == null) return 0;
				// Any parse failure, overflow or missing AI gives 0, so a caller cannot tell an
				// absent value from a real zero.
				return int.Parse(s);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Получает значение по ИД как вещественное 64-битное число с плавающей точкой
		/// </summary>
		/// <param name="ai">ИД для поиска</param>
		public double GetDoubleValue(Ean128AI ai)
		{
			try
			{
				string s = this.GetValue(ai);
				if (s == null) return 0;
				return double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Получает значение по ИД как дату
		/// </summary>
		/// <param name="ai">ИД для поиска</param>
		public DateTime GetDateValue(Ean128AI ai)
		{
			try
			{
				string s = this.GetValue(ai);
				if (s == null) return new DateTime();
				// A missing or malformed date gives DateTime.MinValue. A day "00", allowed by GS1,
				// means the last day of the month.
				if (s.Length == 6 && s.EndsWith("00"))
					return DateTime.ParseExact(s.Substring(0, 4), "yyMM", System.Globalization.CultureInfo.InvariantCulture).AddMonths(1).AddDays(-1);
				return DateTime.ParseExact(s, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
			}
			catch
			{
				return new DateTime();
			}
		}

		/// <summary>
		/// SSCC, 14-значный код грузового контейнера, указанный в штриход
		/// </summary>
		public string GTIN
		{
			get
			{
				return this.GetValue(Ean128AI.AI02);
			}
		}

		/// <summary>
		/// SSCC, 14-значный код грузового контейнера, указанный в штриход, без нуля в начале
		/// </summary>
		public string Upc
		{
			get
			{
				return Ean128.UPCfromGTIN(this.GTIN);
			}
		}

		/// <summary>
		/// Количество единиц нетто в транспортной упаковке
		/// </summary>
		public int Qty
		{
			get
			{
				return this.GetInt32Value(Ean128AI.AI37);
			}
		}

		/// <summary>
		/// Вес в килограммах
		/// </summary>
		public double WeightInKg
		{
			get
			{
				return this.GetDoubleValue(Ean128AI.AI330y);
			}
		}

		/// <summary>
		/// Дата производства в формате даты
		/// </summary>
		public DateTime ProductionDate
		{
			get
			{
				return this.GetDateValue(Ean128AI.AI11);
			}
		}

		/// <summary>
		/// Дата производства в строковом формате (YYMMDD)
		/// </summary>
		public string ProductionDateString
		{
			get
			{
				return this.GetValue(Ean128AI.AI11);
			}
		}

		/// <summary>
		/// Дата упаковки в формате даты
		/// </summary>
		public DateTime PackagingDate
		{
			get
			{
				return this.GetDateValue(Ean128AI.AI13);
			}
		}

		/// <summary>
		/// Дата упаковки в строковом формате (YYMMDD)
		/// </summary>
		public string PackagingDateString
		{
			get
			{
				return this.GetValue(Ean128AI.AI13);
			}
		}

		/// <summary>
		/// Разбирает штрих-код в EAN-128 формат
		/// </summary>
		public static Ean128 Parse(string barcode)
		{
			Hashtable split = Ean128.Split(barcode);
			if (split == null || split.Count == 0) return null;
			// A barcode with no "(...)" groups gives null rather than an empty Ean128, so callers
			// must check for null.
			return new Ean128() { entries = split };
		}

		// Разбивает штрих-код на части в соответствии с идами
		private static Hashtable Split(string barcode)
		{
			if (barcode == null || barcode.Length == 0) return null;
			Hashtable result = new Hashtable();

			int i;
			int next = 0;
			while (true)
			{
				// The format expects human-readable AIs in parentheses, for example
				// "(02)05901234123457(37)12". A raw FNC1-separated barcode yields no entries.
				i = barcode.IndexOf("(", next);
				if (i == -1) break;
				next = barcode.IndexOf(")", i);
				if (next == -1) break;
				// Text before the first "(" and a final "(" without a closing ")" are ignored.
				string ai = barcode.Substring(i + 1, next - i - 1);
				string value;
				int newNext = barcode.IndexOf("(", next + 1);
				if (newNext == -1)
					value = barcode.Substring(next + 1);
				else
					value = barcode.Substring(next + 1, newNext - next - 1);
				Ean128AI aival = AIFromString(ai);
				// If an AI repeats, the later value overwrites the earlier one. Unknown AIs are
				// all stored under None with a null value.
				result[aival] = new Entry(aival, GetAIValue(ai, value));
			}

			return result;
		}

		/// <summary>
		/// Получает UPC подобный баркод из сырого gtin
		/// </summary>
		/// <param name="gtin">Сырой EAN-128 gtin код (14 цифр)</param>
		public static string UPCfromGTIN(string gtin)
		{
			if (gtin == null || gtin.Length == 0) return gtin;
			// Only one leading zero is removed: "00012345678905" becomes "0012345678905".
			return gtin.StartsWith("0") ? gtin.Substring(1) : gtin;
		}

		/// <summary>
		/// Вытаскивает из баркода строковое представление gtin кода ящика
		/// </summary>
		/// <param name="barcode">Баркод в EAN-128</param>
		public static string FindGTIN(string barcode)
		{
			// FindGTIN and GetQty work on the raw text rather than Parse, so they apply no AI
			// formatting and throw on a null barcode.
			int i = barcode.IndexOf("(02)");
			if (i == -1) return null;
			int i2 = barcode.IndexOf("(", i + 4);
			if (i2 == -1) i2 = barcode.Length;
			return barcode.Substring(i + 4, i2 - i - 4);
		}

		/// <summary>
		/// Переводит идентификатор из строкового формата в числовой
		/// </summary>
		/// <param name="ai">ИД для разбора [напр. "AI02" или "(01)" для аи-01]</param>
		public static Ean128AI AIFromString(string ai)
		{
			if (ai == null || ai.Length == 0) return Ean128AI.None;
			ai = ai.Trim('(', ')');
			if (ai.StartsWith("AI")) ai = ai.Substring(2);

			// Prefix checks come first because these AIs carry a trailing digit, for example
			// "3302", that the exact comparisons below would not match.
			if (ai.StartsWith("310")) return Ean128AI.AI310y;
			if (ai.StartsWith("311")) return Ean128AI.AI311y;
			if (ai.StartsWith("330")) return Ean128AI.AI330y;
			if (ai.StartsWith("23")) return Ean128AI.AI23x;

			if (ai == "02") return Ean128AI.AI02;
			if (ai == "11") return Ean128AI.AI11;
			if (ai == "13") return Ean128AI.AI13;
			if (ai == "15") return Ean128AI.AI15;
			if (ai == "17") return Ean128AI.AI17;
			if (ai == "20") return Ean128AI.AI20;
			if (ai == "21") return Ean128AI.AI21;
			if (ai == "250") return Ean128AI.AI250;
			if (ai == "37") return Ean128AI.AI37;

			return Ean128AI.None;
		}

		/// <summary>
		/// Конвертирует сырое строковое значение идентификатора в "человеческое"
		/// </summary>
		/// <param name="aiString">ИД для обработки [напр. "AI02" или "(01)" для аи-01]</param>
		/// <param name="rawvalue">Сырое текстовое значение</param>
		public static string GetAIValue(string aiString, string rawvalue)
		{
			Ean128AI aiType = AIFromString(aiString);

			if (aiType == Ean128AI.None) return null;
			aiString = aiString.TrimEnd(')');
			if (rawvalue == null || rawvalue.Length == 0) return rawvalue;

			// This tests whether the AIx flag bit is set in the enum value. AI23x = 185 is odd and
			// so has bit 1 set.
			if ((aiType | Ean128AI.AIx) == aiType)
			{
				string val = aiString.Substring(aiString.Length - 1);
				// The last character of the AI gives the length. For "234" the value is padded
				// with zeros or cut to 4 characters, so "12" becomes "1200".
				int n_digits = int.Parse(val);
				if (rawvalue.Length < n_digits)
					return rawvalue + new string('0', n_digits - rawvalue.Length);
				if (rawvalue.Length > n_digits)
					return rawvalue.Substring(0, n_digits);
				return rawvalue;
			}

			if ((aiType | Ean128AI.AIy) == aiType)
			{
				string val = aiString.Substring(aiString.Length - 1);
				int n_decimals = int.Parse(val);
				// The last AI digit gives the number of decimal places: AI "3302" with value
				// "001250" becomes "0012.50". A value shorter than the digit count throws
				// ArgumentOutOfRangeException.
				return rawvalue.Substring(0, rawvalue.Length - n_decimals) + '.' + rawvalue.Substring(rawvalue.Length - n_decimals, n_decimals);
			}

			return rawvalue;
		}

		/// <summary>
		/// Get the Qty from barcode
		/// </summary>
		/// <param name="barcode">Баркод в EAN-128</param>
		public static int GetQty(string barcode)
		{
			int i = barcode.IndexOf("(37)");
			if (i == -1) return 0;
			int i2 = barcode.IndexOf("(", i + 4);
			if (i2 == -1) i2 = barcode.Length;
			string q = barcode.Substring(i + 4, i2 - i - 4);
			try
			{
				return int.Parse(q);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Класс для хранения констант ид
		/// </summary>
		public class AI
		{
			private AI() { }

			/// <summary>
			/// SSCC, 14-значный код грузового контейнера, указанный в штриход
			/// </summary>
			public static Ean128AI GTIN
			{
				get { return Ean128AI.AI02; }
			}

			/// <summary>
			/// Количество единиц нетто в транспортной упаковке
			/// </summary>
			public static Ean128AI Qty
			{
				get { return Ean128AI.AI37; }
			}

			/// <summary>
			/// Вес в килограммах
			/// </summary>
			public static Ean128AI WeightInKg
			{
				get { return Ean128AI.AI330y; }
			}

			/// <summary>
			/// Дата производства
			/// </summary>
			public static Ean128AI ProductionDate
			{
				get { return Ean128AI.AI11; }
			}

			/// <summary>
			/// Дата упаковки
			/// </summary>
			public static Ean128AI PackagingDate
			{
				get { return Ean128AI.AI13; }
			}
		}

		/// <summary>
		/// Описывает одну запись Ean-128
		/// </summary>
		public struct Entry
		{
			private Ean128AI ai;
			/// <summary>
			/// ИД из записи
			/// </summary>
			public Ean128AI AI { get { return this.ai; } }

			private string value;
			/// <summary>
			/// Текстовое значение по ИД из записи
			/// </summary>
			public string Value { get { return this.value; } }

			/// <summary>
			/// Создает новый экземпляр записи Ean-128
			/// </summary>
			public Entry(Ean128AI ai, string value)
			{
				this.ai = ai;
				this.value = value;
			}
		}

		private Hashtable entries;
		private Ean128() { }
	}

	/// <summary>
	/// Идентификаторы применения EAN-128
	/// </summary>
	public enum Ean128AI : int
	{
		/// <summary> Нет идентификатора </summary>
		None = 0,
		/// <summary> Признак идентификатора с числом цифр в последнем символе </summary>
		AIx = 1,
		/// <summary> Признак идентификатора с числом знаков после запятой в последнем символе </summary>
		AIy = 2,
		/// <summary> (00) </summary>
		AI00 = 8,
		/// <summary> (02) </summary>
		AI02 = 16,
		/// <summary> (11) </summary>
		AI11 = 88,
		/// <summary> (13) </summary>
		AI13 = 104,
		/// <summary> (37) </summary>
		AI37 = 296,
		/// <summary> (10) </summary>
		AI10 = 80,
		/// <summary> (15) </summary>
		AI15 = 120,
		/// <summary> (17) </summary>
		AI17 = 136,
		/// <summary> (20) </summary>
		AI20 = 160,
		/// <summary> (21) </summary>
		AI21 = 168,
		/// <summary> (23x) </summary>
		AI23x = 185,
		/// <summary> (250) </summary>
		AI250 = 2000,
		/// <summary> (310y) </summary>
		AI310y = 2482,
		/// <summary> (330y) </summary>
		AI330y = 2642,
		/// <summary> (311y) </summary>
		AI311y = 2490,
	}
}
