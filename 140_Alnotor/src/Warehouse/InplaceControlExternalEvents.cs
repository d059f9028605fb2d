/*
 * Provides one shared event hub. Instance creates the single object on first use, and
 * OnValueEntered raises ValueEntered with the given arguments, doing nothing when no handler is
 * attached.
 */
using Alnotor.CompactForms;

namespace Alnotor.Warehouse
{
	public class InplaceControlExternalEvents : IInplaceControlExternalEvents
	{
		private static InplaceControlExternalEvents _instance;

		protected InplaceControlExternalEvents() { }

		public static InplaceControlExternalEvents Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new InplaceControlExternalEvents();
				}

				return _instance;
			}
		}

		public event ValueEnteredEventHandler ValueEntered;

		public void OnValueEntered(InplaceValueEnteredEventArgs ea)
		{
			if (ValueEntered != null)
			{
				ValueEntered(ea);
			}
		}

		public delegate void ValueEnteredEventHandler(InplaceValueEnteredEventArgs ea);
	}
}
