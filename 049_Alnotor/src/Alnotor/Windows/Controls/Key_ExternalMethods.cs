using System;
using System.Windows.Input;

namespace Alnotor.Windows.Controls
{
	public static class Key_ExternalMethods
	{
		//Получить символ по KeyCode клавиши, если клавиша соответствует цифра, буква или знак (';". ...)
		public static char ToChar(this Key key)
		{
			//Цифры
			if ((byte)key >= 034 && (byte)key <= 043) return (char)('0' + ((int)key - (int)Key.D0));
			//Буквы
			if ((byte)key >= 044 && (byte)key <= 069) return (char)('A' + ((int)key - (int)Key.A));
			// Letters always come back uppercase; any key outside the digit and letter ranges
			// throws.
			throw new ArgumentException();
		}

	}
}
