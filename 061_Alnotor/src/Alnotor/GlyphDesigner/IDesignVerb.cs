using Special.Drawing;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// Содержит информацию о действии над объектом
	/// </summary>
	public interface IDesignVerb
	{
		/// <summary>
		/// Имя действия (не переводится)
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Группа действия (не переводится) (см. DesignPage.Verbs)
		/// </summary>
		string Group { get;}

		/// <summary>
		/// Текстовое описания действия (переводимое)
		/// </summary>
		string Text { get; }

		/// <summary>
		/// Имя иконки для отображения в меню
		/// </summary>
		string IconName { get; }

		/// <summary>
		/// Включено ли действие
		/// </summary>
		bool Active { get; }
	}
}
