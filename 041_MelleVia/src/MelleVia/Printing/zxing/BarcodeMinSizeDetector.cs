using MelleVia;
using ZXing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
namespace MelleVia.Printing.zxing
{
	/// <summary>
	/// Детектор ШК с минимально-допустимой высотой "полос" 
	/// </summary>
	public class BarcodeMinSizeDetector
	{
		/// <summary>
		/// Минмиальная высота ШК (полос) в пикселах.
		/// </summary>
		public const byte MIN_BARCODE_HEIGHT = 3;
		/// <summary>
		/// Подтверждает результаты распознавания ШК.
		/// </summary>
		/// <param name="image">Картинка.</param>
		/// <param name="results">Исходные результаты распознавания.</param>
		/// <param name="logger">Логгер.</param>
		/// <param name="n">Минимальное высота</param>
		/// <returns>Результаты распознавания ШК, которые прошли проверку.</returns>
		public static Result[] GetAcknowledgeResults(Bitmap image, Result[] results, ILogger logger, byte n = MIN_BARCODE_HEIGHT)
		{
			// Null input returns null rather than an empty array, so callers must check for both.
			if (results == null)
			{
				return null;
			}
			List<Result> acknowledge_results = new List<Result>();
			foreach (Result r in results)
			{
				if (AcknowledgeResult(r, image, logger, n))
				{
					acknowledge_results.Add(r);
				}
			}
			results = acknowledge_results.ToArray();
			return results;
		}
		/// <summary>
		/// ПОдтверждает достоверность результата распознавания штрих-кода. 
		/// </summary>
		/// <param name="r">Результат распознавания.</param>
		/// <param name="image">Картинка, на которой происходило распознавание.</param>
		/// <param name="logger">Логгер.</param>
		/// <param name="n">Минимальное высота</param>
		/// <returns>true - штрих-код распознан верно; false - результат распознавания ложен. </returns>
		public static bool AcknowledgeResult(Result r, Bitmap image, ILogger logger, byte n = MIN_BARCODE_HEIGHT)
		{
			if (r == null || image == null)
			{
				// A missing result or image counts as confirmed; only a completed check can reject
				// a barcode.
				return true;
			}
			bool logic_result;
			if (TryCheck(r, image, out logic_result, logger, n))
			{
				return logic_result;
			}
			else
			{
				// When the check cannot be performed (non-1D format, too few points,
				// non-horizontal line, error) the result is kept.
				return true;
			}
		}
		/// <summary>
		/// Проверяет высоту полос одномерного ШК.
		/// </summary>
		/// <param name="r">Подтверждаемый результат распознавания.</param>
		/// <param name="image">Проверяемая картинка.</param>
		/// <param name="result">Возвращаемый результат, true - если ШК прошел проверку, false - если ШК не верный.</param>
		/// <param name="logger">Логгер.</param>
		/// <param name="n">Минимальное высота</param>
		/// <returns>true - проверка выполнена; false - проверка не выполнена.</returns>
		public static bool TryCheck(Result r, Bitmap image, out bool result, ILogger logger, byte n = MIN_BARCODE_HEIGHT)
		{
			result = false;
			try
			{
				if (!ZxingHelper.Is_1D(r.BarcodeFormat))
				{
					return false;
				}
				// проверка только для одномерных кодов
				if (r.ResultPoints.Count() > 1)
				{
					int x0 = (int)r.ResultPoints[0].X;
					int y0 = (int)r.ResultPoints[0].Y;
					int x1 = (int)r.ResultPoints[1].X;
					int y1 = (int)r.ResultPoints[1].Y;

					using (var copyImage = ZxingHelper.CreateRotateBitmap(r, image))
					{

					// Only a horizontal scan line is verified; for any other orientation the check
					// is reported as not performed.
					if (y0 == y1)
					{// в горизонтальном направлении
						int start_x = Math.Min(x0, x1);
						int end_x = Math.Max(x0, x1);

						// The template is the pixel row between the two result points, both ends
						// included; e.g. x 10..14 gives 5 colours.
						var template = GetPixelsHorizontal(copyImage, start_x, end_x, y0);
						if (template.Length > 0)
						{// есть пикселы для фильтрации на соответствие.
							// The template row itself counts as one, so with n = 3 two more
							// matching rows are needed.
							int count = 1;
							int i = y0 + 1;
							bool f = true;
							// Rows below the template are compared first; on the first mismatch
							// the scan switches to rows above, and the second mismatch ends it.
							while (count < n)
							{
								if (f)
								{
									if (CheckForwardHorizontal(copyImage, start_x, end_x, template, i))
									{
										count++;
										i++;
									}
									else
									{
										i = y0 - 1;
										f = false;
									}

								}
								else
								{
									if (CheckBackHorizontal(copyImage, start_x, end_x, template, i))
									{
										count++;
										i--;
									}
									else
									{
										break;
									}
								}
							}
							// With n at 0 or 1 the loop does not run and the barcode passes on the
							// template row alone.
							result = count >= n;
							// The using block disposes the rotated copy on this path as well.
							return true;
						}
					}

					}
				}
			}
			catch (Exception e)
			{
				if (logger != null)
				{
					logger.Write("Ошибка при проверке ШК по высоте", e);
				}
			}
			return false;
		}
		/// <summary>
		/// Определяет эквивалентны ли шаблон и исходная последовательность пикселов.
		/// </summary>
		/// <param name="source">Исходный массив пикселов.</param>
		/// <param name="template">Массив пикселов для соответствия.</param>
		/// <returns>true - последовательности равны, false - нет.</returns>
		public static bool Equivalent(Color[] source, Color[] template)
		{
			if (source == null || template == null)
			{
				return false;
			}
			// The source may be longer than the template; only the template's length is compared,
			// and an empty template always matches.
			if (source.Length < template.Length)
			{
				return false;
			}
			for (int i = 0; i < template.Length; i++)
			{
				// Colour equality is exact, so any anti-aliasing or noise between rows causes a
				// mismatch.
				if (template[i] != source[i])
				{
					return false;
				}
			}
			return true;
		}
		private static bool CheckForwardHorizontal(Bitmap image, int start_x, int end_x, Color[] etalon, int forward_y)
		{
			// Rows past the bottom edge count as a mismatch instead of throwing.
			if (forward_y < image.Height)
			{
				Color[] current = GetPixelsHorizontal(image, start_x, end_x, forward_y);
				return Equivalent(current, etalon);
			}
			return false;
		}
		private static bool CheckBackHorizontal(Bitmap image, int start_x, int end_x, Color[] etalon, int back_y)
		{
			if (back_y >= 0)
			{
				Color[] current = GetPixelsHorizontal(image, start_x, end_x, back_y);
				return Equivalent(current, etalon);
			}
			return false;
		}

		private static bool CheckForwardVertical(Bitmap image, int start_y, int end_y, Color[] etalon, int forward_x)
		{
			if (forward_x < image.Width)
			{
				Color[] current = GetPixelsVertical(image, start_y, end_y, forward_x);
				return Equivalent(current, etalon);
			}
			return false;
		}
		private static bool CheckBackVertical(Bitmap image, int start_y, int end_y, Color[] etalon, int back_x)
		{
			if (back_x >= 0)
			{
				Color[] current = GetPixelsVertical(image, start_y, end_y, back_x);
				return Equivalent(current, etalon);
			}
			return false;
		}

		private static Color[] GetPixelsHorizontal(Bitmap image, int start_x, int end_x, int y0)
		{
			List<Color> result = new List<Color>();
			// Both ends are inclusive; an x outside the bitmap makes GetPixel throw, which the
			// caller catches and logs.
			for (int i = start_x; i <= end_x; i++)
			{
				Color current = image.GetPixel(i, y0);
				result.Add(current);
			}
			return result.ToArray();
		}

		private static Color[] GetPixelsVertical(Bitmap image, int start_y, int end_y, int x0)
		{
			List<Color> result = new List<Color>();
			for (int i = start_y; i <= end_y; i++)
			{
				Color current = image.GetPixel(x0, i);
				result.Add(current);
			}
			return result.ToArray();
		}
	}
}
