/*
 * Records validation results on a warehouse document in two fields: a state that only rises in
 * severity and a message that gathers distinct texts.
 */
using Alnotor.Warehouse;
using System;
using System.Linq;

namespace SmartsExchange
{
    /// <summary>
    /// Simple document validator.
    /// </summary>
    public class SimpleDocumentValidator
    {
        /// <summary>
        /// Values are ordered by severity, and SetState compares them as integers.
        /// </summary>
        public enum DocumentValidationState
        {
            OK = 0,
            Warning = 1,
            Error = 2,
            Critical = 3
        }

        public const string MessageFieldNmae = "DocumentValidationMessage";
        public const string StateFieldName = "DocumentValidationState";

        public virtual void CheckDocument(Document doc)
        {

        }
        /// <summary>
        /// Each call can only raise the stored state, and its message is added alongside earlier
        /// ones.
        /// </summary>
        public virtual void InvalidDocument(Document doc, string message, DocumentValidationState state)
        {
            SetState(doc, state);
            SetMessage(doc, message);
        }

        /// <summary>
        /// Appends with "; " unless the stored text already contains the message as a substring, so
        /// adding "disk" after "disk full" changes nothing.
        /// </summary>
        private static void SetMessage(Document doc, string message)
        {
            var field = (string)doc.GetField(MessageFieldNmae);
            if (field == null)
                doc.SetField(MessageFieldNmae, message);
            else {
                if (!field.Contains(message)) {
                    doc.SetField(MessageFieldNmae, field + "; " + message);
                }
            }
        }

        /// <summary>
        /// Keeps the larger of the stored and new states, and a missing field counts as OK. Stored
        /// Warning (1) plus Error gives 2, and a later Warning leaves it at 2.
        /// </summary>
        private static void SetState(Document doc, DocumentValidationState state)
        {
            int currState = 0;
            var state_val = doc.GetField(StateFieldName);
            if (state_val != null)
                currState = (int)state_val;
            if ((int)state > currState)
                currState = (int)state;
            doc.SetField(StateFieldName, (int)currState);
        }
    }
}
