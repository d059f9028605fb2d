/*
 * Shows a yes/no question action in the tree, with the question message as editable text and two
 * outgoing branches. The message can be changed by inline text editing or by a double-click that
 * opens the property editor, and both end in the Message property.
 */
using System;
using System.Collections.Generic;

using Alnotor.Warehouse;

using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Manager for an action that asks a yes/no question and branches on the answer.
    /// </summary>
    class QuestionYesNoActionManager : VisualActionManager
    {
        public QuestionYesNoActionManager(QuestionYesNoAction condAction, DocumentTypesHost host)
            : base(condAction, host)
        { }

        QuestionYesNoAction QAction
        {
            get { return this.Action as QuestionYesNoAction; }
        }

        public override void CollectCommands(Alnotor.Warehouse.Design.CommandCollection commands, Alnotor.Warehouse.Design.IObjectManager contextItem) {
            // The base list is built first so that AddKey can be removed from it afterwards.
            base.CollectCommands(commands, contextItem);
            commands.Remove(Commands.AddKey);
        }

        /// <summary>
        /// Returns the Yes branch first, in green, and the No branch second, in red. Each branch
        /// carries its property, found by name through reflection, so renaming YesDirection or
        /// NoDirection would leave Property null.
        /// </summary>
        public override List<ActionDirection> GetDirections()
        {
            List<ActionDirection> res = new List<ActionDirection>();
            ActionDirection ad = new ActionDirection(Action);
            ad.BaseColor = System.Drawing.Color.Green;
            ad.Direction = QAction.YesDirection;
            ad.Property = QAction.GetType().GetProperty("YesDirection");
            ad.Alias = MultiLang.TR.Translate("BLIKXw-57", "Yes");

            ActionDirection nd = new ActionDirection(Action);
            nd.BaseColor = System.Drawing.Color.Red;
            nd.Direction = QAction.NoDirection;
            nd.Property = Action.GetType().GetProperty("NoDirection");
            nd.Alias = MultiLang.TR.Translate("BLIKXw-8", "No");

            res.Add(ad);
            res.Add(nd);

            return res;
        }

        public override string GetDisplayText() {
            return MultiLang.TR.Translate("BLLnQA-2436", "(Yes/No):") + QAction.Message;
        }

        /// <summary>
        /// The label is bold and the message is highlighted as code; unlike the plain text, a space
        /// separates them.
        /// </summary>
        public override string GetColorizedDisplayText() {
            return TextColorizer.Current.ColorizeBold(MultiLang.TR.Translate("BLLnPA-2435", "(Yes/No):"), true) + " " +
                DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(QAction.Message, false);
        }

        public override bool ValueEditableAsText {
            get { return true; }
        }

        public override string GetEditableText() {
            return QAction.Message;
        }

        public override bool OnDoubleClick() {
            EditPropertyValue("Message");
            return true;
        }

        public override void OnValueChanged(object o) {
            // A non-string value sets Message to null before the base handling runs.
            QAction.Message = o as string;
            base.OnValueChanged(o);
        }

    }
}
