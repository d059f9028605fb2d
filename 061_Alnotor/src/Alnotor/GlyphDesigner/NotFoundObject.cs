using System;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// Класс предназначен для отображения имени свойства, которое еще не существует
	/// </summary>
	public class NotFoundObject
	{
		private string name = "";

		/// <summary>
		/// Конструктор
		/// </summary>
		public NotFoundObject()
		{
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="name">Имя</param>
		public NotFoundObject(string name)
		{
			// A null argument is stored as given and formats as empty text.
			this.name = name;
		}

		///  <summary>
		///  Возвращает строку, чтобы отобразить в выпадающем списке
		///  </summary>
		/// <returns>Строка для вывода в выпадающий список</returns>
		public override string ToString()
		{
			// The localized format string receives the name as argument zero; an empty name is
			// shown when the parameterless constructor was used.
			return String.Format(LocalizationResources.GetString("GlyphDesigner\\DataBinding\\NotFoundObject.cs:23"),name) ;
		}
	}
}
