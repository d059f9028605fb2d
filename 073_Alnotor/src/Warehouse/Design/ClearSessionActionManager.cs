/*
 * Designer manager for an action that clears session values. It shows the action as "Clearing:"
 * followed by All, nothing or the key names, and edits it as one comma-separated text.
 * OnValueChanged parses that text back into the All flag or the key list.
 */
using System;
using System.Linq;

namespace Alnotor.Warehouse.Design
{
    class ClearSessionActionManager : ActionManager
    {
        public ClearSessionActionManager(ClearSessionAction action, DocumentTypesHost host)
            : base(action, host)
        {
            
        }

        public ClearSessionAction ClearSessionAction
        {
            get
            {
                return this.Object as ClearSessionAction;
            }
        }


        public override string GetDisplayText()
        {
            var a = GetEditableText();

            // An empty key list with All off gives empty editable text, which is shown as
            // "nothing".
            if (string.IsNullOrEmpty(a))
            {
                return MultiLang.TR.Translate("BLJa8w-2270", "Cleaning: nothing");
            }

            return MultiLang.TR.Translate("BLI5rg-2029", "Clearing:") + a;
        }

        public override string GetColorizedDisplayText()
        {
            string s = TextColorizer.Current.ColorizeBold(MultiLang.TR.Translate("BLJa-Q-2271", "Clearing:"), true) + " ";
            // All takes precedence: when it is set, the stored key names are not shown.
            if (ClearSessionAction.All)
            {
                return s + TemplateTextBox.GetRtfString(MultiLang.TR.Translate("BLJa_g-2273", "All"), true);
            }

            if (ClearSessionAction.KeyNames.Count == 0)
            {
                return s + TemplateTextBox.GetRtfString(MultiLang.TR.Translate("BLJa_Q-2272", "nothing"), true);
            }

            s += string.Join(", ", ClearSessionAction.KeyNames.ToArray().Select((string x) => TextColorizer.Current.ColorizeVarAuto(x)).ToArray());
            return s;
        }

        public override bool ValueEditableAsText
        {
            get { return true; }
        }

        /// <summary>
        /// Produces the text that OnValueChanged parses back, such as "a, b" for the keys a and b.
        /// </summary>
        public override string GetEditableText()
        {
            if (ClearSessionAction.All)
            {
                return MultiLang.TR.Translate("BLJa_g-2273", "All");
            }
            return string.Join(", ", ClearSessionAction.KeyNames.ToArray());
        }

        public override void OnValueChanged(object o)
        {
            // The old keys are dropped first, so the text fully replaces the list.
            ClearSessionAction.KeyNames.Clear();
            var arr = o as string;

            // The translated "all" is compared without regard to case and after trimming, so " ALL
            // " sets the All flag.
            if (string.Compare(arr.Trim(), MultiLang.TR.Translate("BNgedw-2528", "all"), true) == 0)
            {
                this.ClearSessionAction.All = true;
            }
            else
            {
                this.ClearSessionAction.All = false;
                // Commas, semicolons and newlines all separate keys; for example "a; b\nc" gives
                // a, b and c after trimming.
                var keys = arr.Split(new char[] { ',', ';', '\n' });
                foreach (var item in keys)
                {
                    ClearSessionAction.KeyNames.Add(item.Trim());
                }
            }

            base.OnValueChanged(o);
        }
    }
}
