using System;
using System.Printing;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Объект для представления в прилоежнии типа бумаги
	/// </summary>
	public class PageMediaSizeItem
	{
		/// <summary>
		/// Width and Height are divided by this number to give the figure shown with the "см"
		/// suffix in DisplaySize.
		/// </summary>
		private const double Denominator = 37.79527559052381;

		/// <summary>
		/// Неразличимая погрешность вычислений
		/// </summary>
		private const double Epsilon = 0.01;

		/// <summary>
		/// Заполняет объект по переданному типу стандартной бумаги
		/// </summary>
		/// <param name="ms"></param>
		public PageMediaSizeItem(PageMediaSize ms)
		{
			// Throws if the size has no standard name, since Value is read on a null Nullable.
			MediaSize = ms.PageMediaSizeName.Value;
			Width = (double)ms.Width.Value;
			Height = (double)ms.Height.Value;
		}

		/// <summary>
		/// Тип бумаги
		/// </summary>
		public PageMediaSizeName MediaSize { get; set; }

		/// <summary>
		/// Ширина бумаги
		/// </summary>
		public double Width { get; set; }

		/// <summary>
		/// Высота бумаги
		/// </summary>
		public double Height { get; set; }

		/// <summary>
		/// Название бумаги
		/// </summary>
		public string Name
		{
			get
			{
				switch (this.MediaSize)
				{
					case PageMediaSizeName.ISOA0: return "A0";
					case PageMediaSizeName.ISOA1: return "A1";
					case PageMediaSizeName.ISOA2: return "A2";
					case PageMediaSizeName.ISOA3: return "A3";
					case PageMediaSizeName.ISOA4: return "A4";
					case PageMediaSizeName.ISOA5: return "A5";
					case PageMediaSizeName.ISOA6: return "A6";

					case PageMediaSizeName.ISOB0: return "B0";
					case PageMediaSizeName.ISOB1: return "B1";
					case PageMediaSizeName.ISOB2: return "B2";
					case PageMediaSizeName.ISOB3: return "B3";
					case PageMediaSizeName.ISOB4: return "B4";

					case PageMediaSizeName.ISOB4Envelope: return "B4 конверт";
					case PageMediaSizeName.ISOB5Envelope: return "B5 конверт";

					default:
						break;
				}

				return this.MediaSize.ToString();
			}
		}

		/// <summary>
		/// Строка для показа пользователю
		/// </summary>
		public string DisplaySize
		{
			get
			{
				// The #.## format drops trailing zeros and shows at most two decimals; a zero side
				// prints as an empty string.
				return String.Format("{0:#.##} x {1:#.##} см", Width / Denominator, Height / Denominator);
			}
		}

		/// <summary>
		/// Возвращает истину если бумага конвертируется в эту
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			//Передали стандартный тип бумаги?
			if(obj is PageMediaSize)
			{
				PageMediaSize pageMS = obj as PageMediaSize;

				// Orientation matters: a sheet equals a PageMediaSize only when width matches
				// width and height matches height.
				return IsSameSize(pageMS.Width, this.Width) && IsSameSize(pageMS.Height, this.Height);
			}

			//Передали PageMediaSizeItem?
			if(obj is PageMediaSizeItem)
			{
				PageMediaSizeItem pageMS = obj as PageMediaSizeItem;

				return IsSameSize(pageMS.Width, this.Width) && IsSameSize(pageMS.Height, this.Height);
			}

			// GetHashCode is not overridden, so items that compare equal here may still hash
			// differently in dictionaries and sets.
			return base.Equals(obj);
		}

		/// <summary>
		/// Сравнение двух значений с округлением - одинаковые ли это значения для нас?
		/// </summary>
		/// <param name="s1"></param>
		/// <param name="s2"></param>
		/// <returns></returns>
		public static bool IsSameSize(double? s1, double? s2)
		{
			// Both sizes must be non-null, or reading Value throws; sizes differing by less than
			// 0.01 count as the same.
			return Math.Abs(s1.Value - s2.Value)<Epsilon;
		}
	}
}
