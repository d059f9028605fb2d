#pragma warning disable RedundantUsingDirective 
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using Alnotor.Diagnostics;
using Alnotor.Infrastructure;
using Image = System.Drawing.Image;
#pragma warning restore RedundantUsingDirective 


namespace Alnotor.Warehouse.Compact
{
	/// <summary> Интерфейс с описанием шаблона класса реализации <see cref="Activity{T}"/> </summary>
	public interface IRfidReadActionImplementation 
	{
		/// <inheritdoc cref="RfidReadAction.WelcomeText"/>
		 string WelcomeText { get; set; }
		/// <inheritdoc cref="RfidReadAction.RfidCommand"/>
		 string RfidCommand { get; set; }
		/// <inheritdoc cref="RfidReadAction.ScannedTag"/>
		 string ScannedTag { get; set; }
		/// <inheritdoc cref="RfidReadAction.PowerValue"/>
		 string PowerValue { get; set; }
		/// <inheritdoc cref="RfidReadAction.ScannedTags"/>
		 string ScannedTags { get; set; }
		/// <inheritdoc cref="RfidReadAction.OnTagScanned"/>
		 string OnTagScanned { get; set; }
		/// <inheritdoc cref="RfidReadAction.CleanTagsBeforeNewReading"/>
		 bool CleanTagsBeforeNewReading { get; set; }
		/// <inheritdoc cref="RfidReadAction.UseRepetitiveTagReads"/>
		 bool UseRepetitiveTagReads { get; set; }

		/// <inheritdoc cref="RfidReadAction.StartImmediately" />
		 bool StartImmediately { get; set; }


		/// <inheritdoc cref="RfidReadAction.ListBoxItems" />
		 string ListBoxItems { get; set; }
		/// <inheritdoc cref="RfidReadAction.Columns"/>
		 ItemsColumnCollection Columns { get; set; }
		/// <inheritdoc cref="RfidReadAction.SelectedItem" />
		 string SelectedItem { get; set; }

		 /// <inheritdoc cref="RfidReadAction.PlaySuccessSounds"/>
		 bool PlaySuccessSounds { get; set; }

		 /// <inheritdoc cref="RfidReadAction.PlayFailSounds" />
		 bool PlayFailSounds { get; set; }

		 /// <summary>
		 /// Chooses whether the read key works as hold-to-read or as press-to-start,
		 /// press-again-to-stop. The values are listed in RfidTriggerMode.
		 /// </summary>
		 RfidTriggerMode TriggerMode { get; set; }

		 /// <summary>
		 /// Sets the order of STOP, tag processing and UI update within one scan run, as described
		 /// on each RfidReadMode value.
		 /// </summary>
		 RfidReadMode Mode { get; set; }

		 /// <inheritdoc cref="RfidReadAction.MaxTagsPerReading"/>
		 int MaxTagsPerReading { get; set; }

		 string BeforeUpdateDirection { get; set; }
	}
}
