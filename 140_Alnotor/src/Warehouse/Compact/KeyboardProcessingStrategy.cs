/*
 * Wraps a delegate, which turns one key event into a sequence of key events, in an
 * IHasKeyboardProcessingStrategy. Callers can then pass key-remapping logic as a lambda instead of
 * writing a class.
 */
using System.Collections.Generic;
using Android.Views;

namespace Alnotor.Warehouse.Compact
{
	/// <summary> Стратегии обработки событий клавиатуры </summary>
	public static class KeyboardProcessingStrategy
	{
		/// <summary> Создает новую стратегию обработки клавиатурных событий </summary>
		public static IHasKeyboardProcessingStrategy Create(System.Func<KeyEvent, IEnumerable<KeyEvent>> strategy)
		{
			// The delegate is not checked here. A null delegate fails only when GetActualEvents
			// invokes it.
			return new KeyboardProcessingStrategyImplementation(strategy);
		}

		private class KeyboardProcessingStrategyImplementation : IHasKeyboardProcessingStrategy
		{
			private readonly System.Func<KeyEvent, IEnumerable<KeyEvent>> strategy;

			public KeyboardProcessingStrategyImplementation(System.Func<KeyEvent, IEnumerable<KeyEvent>> strategy)
			{
				this.strategy = strategy;
			}

			public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
			{
				// The delegate's sequence is returned unchanged, with no filtering or copying.
				return strategy(inputEvent);
			}
		}
	}
}
