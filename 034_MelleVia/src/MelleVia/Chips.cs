namespace MelleVia
{
    /// <summary>
    /// Класс, содержащий список чипов
    /// </summary>
    public class Chips
    {
        /// <summary>
        /// Holds the scanned chips; stays null until a caller assigns an array.
        /// </summary>
        public RfidChipModel[] ListOfChips { get; set; }
    }
}
