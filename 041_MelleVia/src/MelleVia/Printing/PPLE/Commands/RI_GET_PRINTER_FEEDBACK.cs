/*
 * Builds an RI command from a feedback switch, a data category and a FEEDBACK_PORT, each written
 * as its enum number.
 */
using System.Collections.Generic;

namespace MelleVia.Printing.PPLE.Commands
{
    public class RI_GET_PRINTER_FEEDBACK : PPLECommand
    {
        public enum FEEDBACK_STATE_SWITCH
        {
            Close = 0,
            Open = 1
        }
        public enum CATEGORY_OF_FEEDBACK_DATA
        {
            TID = 0,
            EPC = 1,
            TIP_PLUS_EPC = 2,
            USER = 3,
            TID_PLUS_USER = 4,
            RESERVED = 5,
            TIDD_PLUS_RESERVED = 6
        }



        public RI_GET_PRINTER_FEEDBACK()
        {
            Name = "RI";
        }

        /// <summary>
        /// The chained this() sets Name to "RI" first; the given name then replaces it.
        /// </summary>
        public RI_GET_PRINTER_FEEDBACK(string name, string sourceString) : this()
        {
            Name = name;
            SourceString = sourceString;
        }

        public RI_GET_PRINTER_FEEDBACK(FEEDBACK_STATE_SWITCH feedbcakSwitch, CATEGORY_OF_FEEDBACK_DATA categoryOfFeedbackData, FEEDBACK_PORT feedbackPort) : this()
        {
            // Three parameters in fixed order switch, category, port; e.g. Open with TID_PLUS_USER
            // gives "1" then "4", followed by the port's number.
            StringParameters.AddRange(new string[] { ((int)feedbcakSwitch).ToString(),
                                                             ((int)categoryOfFeedbackData).ToString(),
                                                             ((int)feedbackPort).ToString() 
            });
        }
    }
}
