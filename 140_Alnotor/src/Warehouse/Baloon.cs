/*
 * Static entry point for pop-up messages and errors that forwards to Alnotor.CompactForms.Baloon.
 * Most overloads show nothing when Environment.UseBaloons is false or the text is null or empty.
 * ShowBaloonAnyway and the ShowErrorAnyway overloads skip the UseBaloons test. Overloads that take
 * an ActionSession first store the text under "Message" or "ErrorMessage" and blank the other key,
 * then delegate to the matching overload without a session. Every ShowError and ShowErrorAnyway
 * overload plays the error sound, even when nothing ends up displayed.
 */
using System;
using System.Windows.Forms;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using System.Windows;
using Alnotor.Warehouse.Compact;
using System.Drawing;

namespace Alnotor.Warehouse{
	/// <summary>
	/// Класс предназначен для вывода сообщений на экран
	/// </summary>
	public class Baloon
	{
		/// <summary>
		/// It goes through ShowBaloon(string), so it is still suppressed when UseBaloons is false
		/// or the text is empty.
		/// </summary>
		public static void ShowAnyway(string text)
		{
			ShowBaloon(text);
		}

		/// <summary>
		/// Отображает baloon с текстом text, цветом текста foreColor, цветом фона backColor и временем показа showTime в миллисекундах. По истечении времени показа окно скрывается
		/// </summary>
		/// <param name="text">Текст</param>
		/// <param name="showTime">Время отображения окна, мсек</param>
		/// <param name="backColor">Цвет фона</param>
		/// <param name="foreColor">Цвет текста</param>
		public static void ShowBaloon(string text, int showTime, Color backColor, Color foreColor, ActionSession session)
		{
			// The session keys are written before the UseBaloons test, so the session records the
			// message even when no pop-up appears.
			if (session != null)
			{
				session["ErrorMessage"] = "";
				session["Message"] = text;
			}
			ShowBaloon(text,showTime, backColor, foreColor);
		}
		public static void ShowBaloon(TextBlock tb, int showTime, Color backColor, Color foreColor, ActionSession session)
		{
			if (session != null)
			{
				session["ErrorMessage"] = "";
				session["Message"] = tb.ToFormattedString();
			}
			ShowBaloon(tb, showTime, backColor, foreColor);
		}
		public static void ShowBaloon(TextBlock tb)
		{
			// TextBlock overloads judge emptiness by ToFormattedString(), so a block that formats
			// to an empty string shows nothing.
			if (!Alnotor.Warehouse.Environment.UseBaloons || tb == null || string.IsNullOrEmpty(tb.ToFormattedString()))
				return;
			Alnotor.CompactForms.Baloon.ShowBaloon(tb);
		}
		public static void ShowBaloon(TextBlock tb, ActionSession session)
		{
			if (session != null)
			{
				session["ErrorMessage"] = "";
				session["Message"] = tb.ToFormattedString();
			}
			ShowBaloon(tb);
		}
		public static void ShowBaloonAnyway(TextBlock tb, int showTime, Color backColor, Color foreColor)
		{
			// No UseBaloons test here, so this shows whenever the block is non-null and its
			// formatted text is non-empty.
			if (tb == null || string.IsNullOrEmpty(tb.ToFormattedString()))
				return;
			Alnotor.CompactForms.Baloon.ShowBaloon(tb, showTime, backColor, foreColor);
		}
		public static void ShowBaloon(TextBlock tb, int showTime, Color backColor, Color foreColor)
		{
			if (!Alnotor.Warehouse.Environment.UseBaloons || tb == null || string.IsNullOrEmpty(tb.ToFormattedString()))
				return;
			Alnotor.CompactForms.Baloon.ShowBaloon(tb, showTime, backColor, foreColor);
		}
		/// <summary>
		/// Отображает baloon с текстом text, цветами и временем показа по умолчанию. По истечении времени показа окно скрывается
		/// </summary>
		/// <param name="text">Текст</param>
		public static void ShowBaloon(string text)
		{
			if (!Alnotor.Warehouse.Environment.UseBaloons || string.IsNullOrEmpty(text)) return;

			Alnotor.CompactForms.Baloon.ShowBaloon(text);
		}
		public static void ShowBaloon(string text, ActionSession session)
		{
			if (session != null)
			{
				session["ErrorMessage"] = "";
				session["Message"] = text;
			}
			ShowBaloon(text);

		}
		public static void ShowBaloon(string text, int showTime, Color backColor, Color foreColor)
		{
			if (!Alnotor.Warehouse.Environment.UseBaloons || string.IsNullOrEmpty(text)) return;

			Alnotor.CompactForms.Baloon.ShowBaloon(text, showTime, backColor, foreColor);
		}

		/// <summary>
		/// Закрывает baloon
		/// </summary>
		public static void CloseBaloon()
		{
			Alnotor.CompactForms.Baloon.CloseBaloon();
		}
		/// <summary>
		/// Plays the sound and bypasses UseBaloons, passing a fixed delay of 15000 to ShowError;
		/// the sound is heard even when the text is empty.
		/// </summary>
		public static void ShowErrorAnyway(string text)
		{
			AudioPlayer.PlayError();
			if (!string.IsNullOrEmpty(text))
			{
				Alnotor.CompactForms.Baloon.ShowError(text, 15000);
			}
		}
		public static void ShowErrorAnyway(string text, int delay)
		{
			AudioPlayer.PlayError();
			if (!string.IsNullOrEmpty(text))
			{
				Alnotor.CompactForms.Baloon.ShowError(text, delay);
			}
		}
		public static void ShowError(TextBlock tb)
		{
			AudioPlayer.PlayError();
			if (!Alnotor.Warehouse.Environment.UseBaloons || tb == null || string.IsNullOrEmpty(tb.ToFormattedString()))
				return;
			Alnotor.CompactForms.Baloon.ShowError(tb);
		}
		public static void ShowError(TextBlock tb, int delay)
		{
			AudioPlayer.PlayError();
			if (!Alnotor.Warehouse.Environment.UseBaloons || tb == null || string.IsNullOrEmpty(tb.ToFormattedString()))
				return;
			Alnotor.CompactForms.Baloon.ShowError(tb, delay);
		}
		public static void ShowError(TextBlock tb, int showTime, Color backColor, Color foreColor, ActionSession session)
		{
			AudioPlayer.PlayError();

			// tb is checked for null before it is formatted for the session. The display then goes
			// through the colored ShowBaloon overload, so it is still gated by UseBaloons and an
			// empty block.
			if (session != null && tb != null)
			{
				session["Message"] = "";
				session["ErrorMessage"] = tb.ToFormattedString();
			}
			ShowBaloon(tb, showTime, backColor, foreColor);
		}
		public static void ShowError(TextBlock tb, ActionSession session)
		{
			// Plays no sound itself; ShowError(tb) does, so the sound is heard once.
			if (session != null && tb != null)
			{
				session["Message"] = "";
				session["ErrorMessage"] = tb.ToFormattedString();
			}
			ShowError(tb);

		}
		public static void ShowError(string text)
		{
			// The sound comes before the UseBaloons and empty-text test, so it is heard even when
			// no pop-up is shown.
			AudioPlayer.PlayError();
			if (!Alnotor.Warehouse.Environment.UseBaloons || string.IsNullOrEmpty(text)) return;

			Alnotor.CompactForms.Baloon.ShowError(text);
		}
		public static void ShowError(string text, int delay)
		{
			AudioPlayer.PlayError();
			if (!Alnotor.Warehouse.Environment.UseBaloons || string.IsNullOrEmpty(text)) return;
			Alnotor.CompactForms.Baloon.ShowError(text, delay);
		}
		public static void ShowError(string text, int showTime, Color backColor, Color foreColor, ActionSession session)
		{
			// Uses ShowBaloon with the caller's showTime and colors instead of
			// Alnotor.CompactForms.Baloon.ShowError, so the display follows those arguments.
			AudioPlayer.PlayError();

			if (session != null)
			{
				session["Message"] = "";
				session["ErrorMessage"] = text;
			}
			ShowBaloon(text, showTime, backColor, foreColor);
		}
		public static void ShowError(string text, ActionSession session)
		{
			if (session != null)
			{
				session["Message"] = "";
				session["ErrorMessage"] = text;
			}
			ShowError(text);
		}
	}
}
