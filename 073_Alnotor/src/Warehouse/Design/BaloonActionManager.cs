/*
 * Shows a balloon action in the designer tree. It builds a one-line caption in two forms, plain
 * and RTF-colorized, each starting with an error or message label chosen by IsError. The action's
 * raw text is offered for text editing. An edited value is written back to the action before the
 * base class handles the change.
 */
using System;
using System.Drawing.Design;
using MultiLang;
namespace Alnotor.Warehouse.Design
{
    class BaloonActionManager : ActionManager
    {
        public BaloonActionManager(BaloonAction action, DocumentTypesHost host)
            : base(action, host)
        {
        }
        /// <summary>
        /// Uses an as-cast, so this is null if the base Action is not a BaloonAction, and the text
        /// members below use it without checking.
        /// </summary>
        BaloonAction Ba { get { return this.Action as BaloonAction; } }
        public override string GetDisplayText()
        {
            string s = "";
            BaloonAction ba = this.Ba;
            // Carriage returns and line feeds each become a space so the caption stays on one
            // line; for example "a\r\nb" becomes "a  b".
            if (ba.IsError)
                s = TR.Translate("BLI5Vw-2012","error:") + " " + ba.Text.Replace("\r", " ").Replace("\n", " ");
            else
                s = TR.Translate("BLI5XA-2013","Message:") + " " + ba.Text.Replace("\r", " ").Replace("\n", " ");
            return s;
        }
        public override string GetColorizedDisplayText()
        {
            string s = "";
            BaloonAction ba = this.Ba;
            // Only the error label is colorized as an error, and both labels are bold; the action
            // text goes through PrepareText and then GetRtfString.
            if (ba.IsError)
                s = TextColorizer.Current.ColorizeBold(TextColorizer.Current.ColorizeError(TR.Translate("BLI5Vw-2012","error:")), true) + " " + TemplateTextBox.GetRtfString(TextColorizer.Current.PrepareText(ba.Text.Replace("\r", " ").Replace("\n", " ")), true);
            else
                s = TextColorizer.Current.ColorizeBold(TR.Translate("BLI5XA-2013","Message:"), true) + " " + TemplateTextBox.GetRtfString(TextColorizer.Current.PrepareText(ba.Text.Replace("\r", " ").Replace("\n", " ")), true);
            return s;
        }
        public override bool ValueEditableAsText
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns the text with its line breaks kept, unlike the captions above.
        /// </summary>
        public override string GetEditableText()
        {
            return this.Ba.Text;
        }
        public override bool OnDoubleClick()
        {
            // Passes the translated "Text" label to the base class's EditPropertyValue and reports
            // the double-click as handled.
            EditPropertyValue(TR.Translate("BLIKZA-1354","Text"));
            return true;
        }
        public override void OnValueChanged(object o)
        {
            // The as-cast stores null when the edited value is not a string.
            this.Ba.Text = o as string;
            base.OnValueChanged(o);
        }
    }
}
