using System;	

namespace Alnotor.Collections
{
	/// <summary>
	/// Помошник для получения хэш-сумм для различных объектов.
	/// Алгоритм, не гарантированно совпадает с тем, который будет возвращать штатный GetHashCode.
	/// Поэтому при сериализации, сохраняем хэш-сумму.
	/// Пример: _nHash = Alnotor.Collections.Hash.Get(_objCargoType);
	/// </summary>
	public static class Hash
	{
		/// <summary>
		/// Получает хэш-сумму объекта.
		/// </summary>
		/// <param name="objObject">Произвольный объект.</param>
		/// <returns>Хэш-сумма для объекта.</returns>
		public static uint Get(Object objObject)
		{
			// Null and an object whose GetHashCode gives 0 both map to 0.
			if (objObject == null)
			{
				return 0;
			}

			// The cast keeps the bits, so a negative hash such as -1 becomes 4294967295.
			return (uint) objObject.GetHashCode();
		}
		/// <summary>
		/// Получает хэш-сумму объекта.
		/// </summary>
		/// <param name="p">Указатель, разметка памяти, например struct</param>
		/// <param name="nSize">Длина буфера в байтах</param>
		/// <returns>Хэш-сумма для объекта.</returns>
		public static uint Get(IntPtr p, int nSize)
		{
			return FNV1a.Get(p, nSize);
		}
		/// <summary>
		/// Получает хэш-сумму объекта.
		/// </summary>
		/// <param name="str">Произвольная строка.</param>
		/// <returns>Хэш-сумма для объекта.</returns>
		public static uint Get(string str)
		{
			// Null and "" both give 0. Other strings use string.GetHashCode, which can differ
			// between runtimes and processes, so a saved value may not match one computed later.
			if (String.IsNullOrEmpty(str))
			{
				return 0;
			}

			return (uint) str.GetHashCode();
		}

		/// <summary>
		/// Получает хэш-сумму объекта.
		/// </summary>
		/// <param name="bBuffer">Буфер, массив байтов</param>
		/// <returns>Хэш-сумма для объекта.</returns>
		public static uint Get(byte[] bBuffer)
		{
			return FNV1a.Get(bBuffer);
		}
	}
}
