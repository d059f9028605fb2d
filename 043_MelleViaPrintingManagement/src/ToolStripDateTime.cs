using MelleVia.Printing.Management;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace MelleVia.Printing.Management
{
    /// <summary>
    /// Host of time field for toolstrip
    /// </summary>
    public class ToolStripDateTime : ToolStripControlHost
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ToolStripDateTime()
            : base(new DateTimePicker())
        {
        }

        /// <summary>
        /// Access to host's control
        /// </summary>
        public DateTimePicker DateTimePickerControl
        {
            // The host always wraps the DateTimePicker passed to the base constructor, so this
            // cast only yields null if Control is replaced with another type.
            get { return Control as DateTimePicker; }
        }
    }
}
