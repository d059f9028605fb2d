/*
 * Counts button clicks for statistics, tagging each record with the wizard page that was current
 * when the record was created.
 */
namespace Alnotor.ZalvaVik.Desktop.Statistics
{
    public class ButtonData : IInfoData
    {
        public ButtonData(int clickCount)
        {
            ClickCount = clickCount;
            // The page is fixed at construction and stays null when no page is current.
            PageName = WizardStatistics.CurrentPage?.PageName;
        }

        public string Value
        {
            get { return $"Button clicked {ClickCount} times"; }
        }

        public int ClickCount { get; set; }
        public string PageName { get; set; }

        /// <summary>
        /// Both operators change this instance and return it, so every reference sees the new
        /// count.
        /// </summary>
        public static ButtonData operator ++(ButtonData buttonData)
        {
            buttonData.ClickCount++;
            return buttonData;
        }

        public static ButtonData operator +(ButtonData buttonData, int clickCount)
        {
            buttonData.ClickCount += clickCount;
            return buttonData;
        }
    }
}
