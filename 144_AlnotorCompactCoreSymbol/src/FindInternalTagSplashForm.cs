/*
 * A splash screen holding a single label that tells the user how to start the search for the
 * scanner's built-in tag by pulling, holding and releasing the trigger, or to press Escape to
 * cancel. The text and font are set once in the constructor, and the label's bounds are
 * recalculated each time the form is shown.
 */
using Alnotor.CompactForms;
using System.Windows.Forms;
using Label = Alnotor.CompactForms.Label;

using System.Drawing;

namespace Alnotor.Compact.Core.Symbol
{
    /// <summary>
    /// Слэш с информацией о том, что нужно сделать для запуска поиска внутренней метки
    /// сканера.
    /// </summary>
    class FindInternalTagSplashForm: FormControl
    {
        Label title = new Label();

        public FindInternalTagSplashForm()
        {
            title.Text = LR.Get("<r size=\"16\">Search for the built-in label Motorola MC319Z</r>") +
                         "\n\r\n\r" +
                         LR.Get("<r size=\"12\"><orange>Pull the trigger</orange>, <maroon>hold for 1~5 seconds</maroon>, and then release the trigger.</r>") + "\n\r" +
                         LR.Get("<r size=\"9\">(press Escape to cancel the search)</r>") +
                         "\n\r\n\r";
            // The large font from the current form style applies to the whole label.
            title.Font = FormStyle.CurrentStyle.LargeFont;
            this.Controls.Add(title);
        }

        public override void UpdateOnShow()
        {
            // Keeps a 5-pixel margin on each side, so a 240-pixel working area gives a
            // 230-pixel-wide, 100-pixel-high label.
            title.Bounds = new Rectangle(5, 5, Screen.PrimaryScreen.WorkingArea.Width - 10, 100);
            base.UpdateOnShow();
        }
    }
}
