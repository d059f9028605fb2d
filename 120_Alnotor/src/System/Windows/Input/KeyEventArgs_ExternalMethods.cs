/*
 * Reports whether a key event matches a gesture given directly or a gesture of any given command.
 * The first match returns true, empty input returns false, and gestures other than KeyGesture
 * never match.
 */
namespace System.Windows.Input
{
	static class KeyEventArgs_ExternalMethods
	{
		public static bool CarryInputGestures(this KeyEventArgs e, params RoutedCommand[] commands)
		{
			foreach (var cmd in commands)
				if (e.CarryInputGestures(cmd.InputGestures))
					return true;
			return false;
		}
		public static bool CarryInputGestures(this KeyEventArgs e, InputGestureCollection gestures)
		{
			foreach (InputGesture gesture in gestures)
				if (e.CarryInputGesture(gesture))
					return true;
			return false;
		}
		public static bool CarryInputGestures(this KeyEventArgs e, params InputGesture[] gestures)
		{
			foreach (var gesture in gestures)
				if (e.CarryInputGesture(gesture))
					return true;
			return false;
		}
		public static bool CarryInputGesture(this KeyEventArgs e, InputGesture gesture)
		{
			var keyGesture = gesture as KeyGesture;
			if (keyGesture == null)
				return false;
			// Modifiers come from the current keyboard state, not from the event, and must equal
			// the gesture's modifiers exactly, so Ctrl+Shift+S does not match a Ctrl+S gesture.
			return keyGesture.Key == e.Key && Keyboard.Modifiers == keyGesture.Modifiers;
		}
	}
}
