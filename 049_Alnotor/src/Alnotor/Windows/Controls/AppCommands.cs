/*
 * Declares shared routed commands and maps commands to icons, captions and tooltips. Commands of
 * type RoutedUICommandEx carry their own image. Some standard ApplicationCommands and
 * NavigationCommands.Refresh get images and texts from fixed pack URIs and strings in the lookup
 * methods. Other routed commands fall back to their own Text, and the tooltip helper appends their
 * key gestures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Alnotor.Windows.Input;

namespace Alnotor.Windows.Controls
{
	public static class AppCommands
	{
		/// <summary>
		/// Registered as an attached bool property owned by FocusManager rather than this class;
		/// the field is assigned in the static constructor and is not readonly.
		/// </summary>
		public static DependencyProperty PrefferedFocus;
		static AppCommands()
		{
			PrefferedFocus =
				DependencyProperty.RegisterAttached(
					"PrefferedFocus", typeof(bool), typeof(FocusManager));
			// Static field initializers run before the static constructor body, so FindNext
			// already exists when F3 is added to its gestures.
			FindNext.InputGestures.Add(new KeyGesture(Key.F3));
		}

		public readonly static RoutedUICommandEx LoadFromExcelCommand = new RoutedUICommandEx(
			"Из Excel", "LoadFromExcel", typeof(Application), "pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/excel.png");
		public readonly static RoutedUICommandEx SaveToExcelCommand = new RoutedUICommandEx(
			"В Excel", "SaveToExcel", typeof(Application), "pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/excel-export.png");
		public readonly static RoutedUICommandEx FindNext = new RoutedUICommandEx(
			"Искать дальше", "FindNext", typeof(Application), "pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-find.png");
		public readonly static RoutedUICommand OK = new RoutedUICommand(
			"ОК", "OK", typeof(Application));
		public readonly static RoutedUICommand Cancel = new RoutedUICommand(
			"Отменить", "Cancel", typeof(Application));
		public readonly static RoutedUICommand SaveCloseWindow = new RoutedUICommand(
			"ОК", "SaveCloseWindow", typeof(Application));
		public readonly static RoutedUICommand CancelWindow = new RoutedUICommand(
			"Отмена", "CancelWindow", typeof(Application));
		public readonly static RoutedUICommand OpenSelection = new RoutedUICommand(
			"Открыть для выбора", "OpenSelection", typeof(Application));
		/// <summary>
		/// Declared as RoutedUICommand but built as RoutedUICommandEx, so GetCommandImageSource
		/// still finds its icon through the type test.
		/// </summary>
		public readonly static RoutedUICommand NewChild = new RoutedUICommandEx("Добавить вложенный", "NewChild", typeof(Application), "pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-newchild.png");

		public static System.Windows.Media.ImageSource GetCommandImageSource(ICommand command)
		{
			if (command == null) 
				return null;
			// This test comes before the equality checks, so any extended command returns its own
			// image, which is null if it was built without a URI.
			if (command is RoutedUICommandEx)
				return (command as RoutedUICommandEx).ImageSource;
			// Each match builds a new BitmapImage on every call; standard commands not listed
			// here, such as Undo, yield null.
			if (command == ApplicationCommands.Cut)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-cut.png", UriKind.Absolute));
			if (command == ApplicationCommands.Copy)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-copy.png", UriKind.Absolute));
			if (command == ApplicationCommands.Paste)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-paste.png", UriKind.Absolute));
			if (command == ApplicationCommands.Save)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-save.png", UriKind.Absolute));
			if (command == ApplicationCommands.Find)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-find.png", UriKind.Absolute));
			if (command == ApplicationCommands.Print)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-print.png", UriKind.Absolute));
			if (command == ApplicationCommands.PrintPreview)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-print-preview.png", UriKind.Absolute));
			if (command == NavigationCommands.Refresh)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-refresh.png", UriKind.Absolute));
			if (command == ApplicationCommands.New)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-new.png", UriKind.Absolute));
			if (command == ApplicationCommands.Delete)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-delete.png", UriKind.Absolute));
			if (command == ApplicationCommands.Help)
				return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Windows.Controls;Component/Icons/knownimage-hlp.png", UriKind.Absolute));
			return null;
		}

		public static string GetCommandText(ICommand command)
		{
			if (command == null)
				return "(none)";
			// These four standard commands get fixed texts. Any other RoutedUICommand, including
			// the AppCommands entries, returns its own Text, and a plain ICommand gives "(none)".
			if (command == NavigationCommands.Refresh)
				return "Обновить";
			if (command == ApplicationCommands.New)
				return "Добавить";
			if (command == ApplicationCommands.Delete)
				return "Удалить";
			if (command == ApplicationCommands.Help)
				return "Помощь";
			if (command is RoutedUICommand)
				return (command as RoutedUICommand).Text;
			return "(none)";
		}

		internal static object GetCommandToolTip(ICommand command)
		{
			if (command == null) return "(none)";
			if (command == ApplicationCommands.Cut) return "Вырезать";
			if (command == ApplicationCommands.Copy) return "Копировать";
			if (command == ApplicationCommands.Paste) return "Вставить";
			if (command == ApplicationCommands.Save) return "Сохранить";
			if (command == ApplicationCommands.Print) return "Печать";
			if (command == ApplicationCommands.PrintPreview) return "Предпросмотр";
			if (command == ApplicationCommands.Help) return "Помощь";
			// For a routed command not matched above, such as FindNext, the tooltip is its text, a
			// space, then its key gesture display strings joined by ", ". With no key gestures it
			// ends in a trailing space.
			if (command is RoutedUICommand)
			{
				var r = command as RoutedUICommand;
				return string.Format("{0} {1}", r.Text, FormatInputGestures(r.InputGestures));
			}
			return "(none)";
		}

		internal static string FormatInputGestures(InputGestureCollection gestures)
		{
			// Only KeyGesture items contribute; other gesture kinds are skipped, and an empty
			// collection yields an empty string.
			var items = new List<string>();
			foreach (var item in gestures)
				if (item is KeyGesture)
					items.Add((item as KeyGesture).DisplayString);
			return string.Join(", ", items);
		}
	}
}
