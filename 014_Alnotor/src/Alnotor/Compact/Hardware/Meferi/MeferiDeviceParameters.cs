/*
 * Holds a model's name and its arrow, keyboard and numeric-keyboard flags, looked up by model in
 * DefaultMeferiMobileComputer.
 */
namespace Alnotor.Compact.Hardware.Meferi
{
    public class MeferiDeviceParameters
    {
        public string DeviceName { get; }
        public bool HasArrows { get; }
        public bool HasKeyboard { get; }
        public bool HasNumericKeyboard { get; }

        /// <summary>
        /// Values are stored as given, in the order name, arrows, keyboard, numeric keyboard.
        /// </summary>
        public MeferiDeviceParameters(string name, bool arrows, bool keyboard, bool numericKeyboard)
        {
            DeviceName = name;
            HasArrows = arrows;
            HasKeyboard = keyboard;
            HasNumericKeyboard = numericKeyboard;
        }
    }
}
