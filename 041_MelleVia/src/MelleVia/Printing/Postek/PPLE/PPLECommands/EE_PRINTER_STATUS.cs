/*
 * PPLE command type whose parameterless constructor sets Name to "^ee". The other constructor
 * takes both name and source string from the caller.
 */
namespace MelleVia.Printing.Postek.PPLE.PPLECommands
{
    /// <summary>
    /// Выдает состояние принтера.
    /// </summary>
    public class EE_PRINTER_STATUS : Printing.PPLE.PPLECommand
    {
        public EE_PRINTER_STATUS()
            : base()
        {
            this.Name = "^ee";
        }

        public EE_PRINTER_STATUS(string name, string sourceString)
        {
            this.Name = name;
            this.SourceString = sourceString;
        }
    }
}
