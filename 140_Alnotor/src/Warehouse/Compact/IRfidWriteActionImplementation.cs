using Alnotor.CompactForms;
using Alnotor.DataCollection;
using Alnotor.Diagnostics;
using Alnotor.Infrastructure;
using Image = System.Drawing.Image;

namespace Alnotor.Warehouse.Compact
{
	/// <summary> Интерфейс с описанием шаблона класса реализации <see cref="Activity{T}"/> </summary>
	public interface IRfidWriteActionImplementation
	{
		/// <inheritdoc cref="RfidWriteAction.WelcomeText" />
		 string WelcomeText { get; set; }
		/// <inheritdoc cref="RfidWriteAction.RfidCommand" />
		 string RfidCommand { get; set; }
		/// <inheritdoc cref="RfidWriteAction.PowerValue" />
		 string PowerValue { get; set; }
		/// <inheritdoc cref="RfidWriteAction.PlaySuccessSound"/>
		 bool PlaySuccessSound { get; set; }
		/// <inheritdoc cref="RfidWriteAction.PlayErrorSound"/>
		 bool PlayErrorSound { get; set; }
		/// <inheritdoc cref="RfidWriteAction.OnWriteFailed"/>
		 string OnWriteFailed { get; set; }
		/// <inheritdoc cref="RfidWriteAction.StartImmediately"/>
		 bool StartImmediately { get; set; }
	}
}
