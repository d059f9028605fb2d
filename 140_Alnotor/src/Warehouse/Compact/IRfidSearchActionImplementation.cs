#pragma warning disable RedundantUsingDirective 
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using Alnotor.Diagnostics;
using Alnotor.Infrastructure;
using Image = System.Drawing.Image;
#pragma warning restore RedundantUsingDirective 


namespace Alnotor.Warehouse.Compact
{
	/// <summary> Интерфейс с описанием шаблона класса реализации <see cref="RfidSearchActionImplementation"/> </summary>
	public interface IRfidSearchActionImplementation
	{
		/// <inheritdoc cref="RfidSearchAction.WelcomeText" />
		 string WelcomeText { get; set; }
		/// <inheritdoc cref="RfidSearchAction.ScannedTag" />
		 string ScannedTag { get; set; }
		/// <inheritdoc cref="RfidSearchAction.RfidCommand" />
		 string RfidCommand { get; set; }
		/// <inheritdoc cref="RfidSearchAction.PowerValue" />
		 string PowerValue { get; set; }

		 /// <summary>
		 /// Offers the same two key behaviours as the read step, taken from RfidTriggerMode.
		 /// </summary>
		 RfidTriggerMode TriggerMode { get; set; }

		 bool PlayReadTagSignal { get; set; }
		 string BeforeUpdateDirection { get; set; }
	}
}
