/*
 * Tells whether a WPF key types a printable character by looking it up in a static table that is
 * filled once. The table holds the main keyboard's digit row, its letter rows and their Oem
 * punctuation keys, the numpad digits with Divide and Multiply, and Space. Only whether a key is
 * present matters, because every stored value is true and no value is ever read.
 */
using System.Windows.Input;
using System.Collections.Generic;

namespace Alnotor.StockTaking
{
	/// <summary>
	/// Предоставляет информацию о клавишах клавиатуры
	/// </summary>
	public static class Keys
	{
		/// <summary>
		/// Таблица клавиш печатающих символ
		/// </summary>
		private static Dictionary<Key, bool> charKeys;

		/// <summary>
		/// Runs once before the class is first used, so the table is complete before any IsCharKey
		/// call. Each key must appear only once, because Dictionary.Add throws on a duplicate.
		/// </summary>
		static Keys()
		{
			charKeys = new Dictionary<Key, bool>();

			charKeys.Add(Key.Oem3, true);
			charKeys.Add(Key.D1, true);
			charKeys.Add(Key.D2, true);
			charKeys.Add(Key.D3, true);
			charKeys.Add(Key.D4, true);
			charKeys.Add(Key.D5, true);
			charKeys.Add(Key.D6, true);
			charKeys.Add(Key.D7, true);
			charKeys.Add(Key.D8, true);
			charKeys.Add(Key.D9, true);
			charKeys.Add(Key.D0, true);
			charKeys.Add(Key.OemMinus, true);
			charKeys.Add(Key.OemPlus, true);

			charKeys.Add(Key.Q, true);
			charKeys.Add(Key.W, true);
			charKeys.Add(Key.E, true);
			charKeys.Add(Key.R, true);
			charKeys.Add(Key.T, true);
			charKeys.Add(Key.Y, true);
			charKeys.Add(Key.U, true);
			charKeys.Add(Key.I, true);
			charKeys.Add(Key.O, true);
			charKeys.Add(Key.P, true);
			charKeys.Add(Key.Oem4, true);
			charKeys.Add(Key.Oem6, true);
			charKeys.Add(Key.Oem5, true);

			charKeys.Add(Key.A, true);
			charKeys.Add(Key.S, true);
			charKeys.Add(Key.D, true);
			charKeys.Add(Key.F, true);
			charKeys.Add(Key.G, true);
			charKeys.Add(Key.H, true);
			charKeys.Add(Key.J, true);
			charKeys.Add(Key.K, true);
			charKeys.Add(Key.L, true);
			charKeys.Add(Key.Oem1, true);
			charKeys.Add(Key.Oem7, true);

			charKeys.Add(Key.Z, true);
			charKeys.Add(Key.X, true);
			charKeys.Add(Key.C, true);
			charKeys.Add(Key.V, true);
			charKeys.Add(Key.B, true);
			charKeys.Add(Key.N, true);
			charKeys.Add(Key.M, true);
			charKeys.Add(Key.OemComma, true);
			charKeys.Add(Key.OemPeriod, true);
			charKeys.Add(Key.Oem2, true);

			// The numpad Subtract, Add and Decimal keys are not added, so IsCharKey returns false
			// for them.
			charKeys.Add(Key.Divide, true);
			charKeys.Add(Key.Multiply, true);
			charKeys.Add(Key.NumPad0, true);
			charKeys.Add(Key.NumPad1, true);
			charKeys.Add(Key.NumPad2, true);
			charKeys.Add(Key.NumPad3, true);
			charKeys.Add(Key.NumPad4, true);
			charKeys.Add(Key.NumPad5, true);
			charKeys.Add(Key.NumPad6, true);
			charKeys.Add(Key.NumPad7, true);
			charKeys.Add(Key.NumPad8, true);
			charKeys.Add(Key.NumPad9, true);
			charKeys.Add(Key.Space, true);
		}

		/// <summary>
		/// Возвращает true, если клавиша печатающая символ
		/// </summary>
		/// <param name="key">Клавиша</param>
		public static bool IsCharKey(Key key)
		{
			// For example, Key.A returns true, while Key.Enter or Key.F1 return false because they
			// were never added.
			return charKeys.ContainsKey(key);
		}
	}
}
