using Android.Content;

namespace Alnotor.IntegrationsLib.iData
{
    /// <summary>
    /// Integration for iData 25 models without keyboards
    /// </summary>
    public class iData25NoKeysMobileComputer : iData25MobileComputer
    {
        /// <summary>
        /// Constructs new iData25NoKeysMobileComputer instance
        /// </summary>
        /// <param name="context">Context that is used to initialize the device hardware API</param>
        public iData25NoKeysMobileComputer( Context context ) : base( context )
        {
            
        }
        /// <summary>
        /// Gets a value indicating whether the device is equipped with a qwerty keyboard
        /// </summary>
        public override bool HasKeyboard
        {
            // Only the key capabilities change; scanning, Bluetooth, disposal and name handling
            // are all inherited unchanged.
            get { return false; }
        }
        /// <returns>false iData25 does not have arrow keys. Use KeyboardInput instead to get key events</returns>
        public override bool HasArrows
        {
            // Callers that branch on this flag should take key events through KeyboardInput rather
            // than expecting dedicated arrow keys.
            get { return false; }
        }
        /// <returns>false iData25 does not have numeric keyboard. Use KeyboardInput instead to get key events</returns>
        public override bool HasNumericKeyboard
        {
            get { return false; }
        }
            
    }
}
