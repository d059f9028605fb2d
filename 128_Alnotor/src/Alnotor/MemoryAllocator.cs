using System;
using Alnotor.Compact;

namespace Alnotor
{
	/// <summary>
	/// Выделитель памяти
	/// </summary>
	public class MemoryAllocator
	{
		#region Memory allocation

		/// <summary>
		/// Установка памяти под кучу/хранилище
		/// </summary>
		/// <param name="sizeInMb">Количество мегабайт, выделяемых под хранилище</param>
		/// <returns></returns>
		public static SetSystemMemoryDivisionResult
			SetStorageMemory(double sizeInMb)
		{
			var currentCount = 0u; // Текущее число страниц, выделенных под хранилище
			var currentSize = 0u; // Текущий размер страниц, выделенных под хранилище
			var pageSize = 0u; // Размер страницы, выделенной системы

			// Получим данные о текущем выделении памяти
			NativeMethods.GetSystemMemoryDivision(ref currentCount, ref currentSize, ref pageSize);

			// Количество страниц, требуемое для выделения
			var neededCount = (uint)(sizeInMb*1024*1024/pageSize);

			// Only shrinking the storage needs the volume check; growing it is passed to the
			// system as requested.
			if (currentCount > neededCount)
			{
				var totalBytes = 0ul; // Общий размер памяти
				var freeBytesUser = 0ul; // Свободный размер памяти
				var totalFreeBytes = 0ul; // Свободный размер с учетом памяти в хранилище

				// Получим данные о памяти для папки "\WINDOWS\"
				if (NativeMethods.GetDiskFreeSpaceEx("\\WINDOWS\\", ref totalBytes,
					ref freeBytesUser,
					ref totalFreeBytes))
				{
					// The storage can't hold more pages than the \WINDOWS\ volume's free size
					// (counting storage memory) in pages; one page is left over for cache files.
					var currentCountMax = (uint) (totalFreeBytes/pageSize);
					currentCountMax--; // 1 страницу оставим на кэш файлы

					// If storage holds more pages than that limit, the excess must stay allocated,
					// so the request never shrinks below it. E.g. 100 current, limit 80: at least
					// 20 pages are kept.
					if (currentCount > currentCountMax)
					{
						var minCount = currentCount - currentCountMax;
						if (neededCount < minCount)
							neededCount = minCount;
					}
				}
			}

			// The raw result is cast straight to the enum, so the native codes must match the
			// order Ok, NeedReboot, NeedRebootAndTryAgain, Failed.
			var result = NativeMethods.SetSystemMemoryDivision(neededCount);
			return (SetSystemMemoryDivisionResult)result;
		}

		/// <summary>
		/// Получение доступной памяти
		/// </summary>
		/// <returns></returns>
		public static string GetAvaibleMemory()
		{
			var memorystatus = new NativeMethods.MEMORYSTATUS();
			try
			{
				NativeMethods.GlobalMemoryStatus(ref memorystatus);
			}
			catch (Exception)
			{
			}

			// A failed status query leaves the structure zeroed, so this then reports 0.000.
			var result = memorystatus.dwAvailPhys / 1024.0 / 1024.0;
			return string.Format("{0:0.000}", result);
		}

		/// <summary>
		/// Получить статус памяти.
		/// </summary>
		/// <returns></returns>
		public static NativeMethods.MEMORYSTATUS GetMemoryStatus()
		{
			var memorystatus = new NativeMethods.MEMORYSTATUS();
			try
			{
				NativeMethods.GlobalMemoryStatus(ref memorystatus);
				return memorystatus;
			}
			catch (Exception)
			{
				// Failure yields an all-zero status, which callers treat as no memory available.
				return new NativeMethods.MEMORYSTATUS();
			}
		}

		/// <summary>
		/// Получить количество доступной памяти для данного процесса.
		/// </summary>
		public static int GetProcessAvailableMemoryInKB()
		{
			// Older systems give each process a fixed 32 MB (32768 KB) limit, so availability is
			// that limit minus the process's own usage.
			if (NativeMethods.GetWinCEMajorVersion() >= 6)
			{
				return (int)GetMemoryStatus().dwAvailPhys / 1024;
			}
			else
			{
				// Формат ручека
				return Math.Max(0, 32768 - ProcessMemorySniffer.ZalvaVikMemoryUsage / 1024);
			}
		}

		/// <summary>
		/// Получить занятость памяти для данного процесса в процентах.
		/// </summary>
		public static int GetProcessAvailableMemoryLoad()
		{
			if (NativeMethods.GetWinCEMajorVersion() >= 6)
			{
				var st = GetMemoryStatus();
				// A zero total means the query failed; returning 0 avoids dividing by zero.
				if (st.dwTotalPhys == 0)
					return 0;
				else
					return 100 - (int)(st.dwAvailPhys * 100.0 / st.dwTotalPhys);
			}
			else
			{
				// Формат ручека.
				return (int)(ProcessMemorySniffer.ZalvaVikMemoryUsage * 100.0 / (32768.0 * 1024.0));
			}
		}
		#endregion

		#region Enums

		/// <summary>
		/// Результат выделения памяти
		/// </summary>
		public enum SetSystemMemoryDivisionResult
		{
			/// <summary>
			/// Выделение памяти прошло успешно
			/// </summary>
			Ok,
			/// <summary>
			/// Требуется перезагрузка системы.
			/// </summary>
			NeedReboot,
			/// <summary>
			/// Необходимо перезапустить систему и попробовать снова.
			/// </summary>
			NeedRebootAndTryAgain,
			/// <summary>
			/// Выделение памяти не удалось
			/// </summary>
			Failed
		}
		#endregion
	}
}
