/*
 * Builds a fixed list of fifteen flow steps and returns it: assignments, conditions, two formatted
 * pages made of labels, spacers and buttons, an RFID read step with a two-column list and key
 * bindings, an operation call, and a session clear. Every text, expression, id and direction comes
 * from the lookup table by number. Steps point at each other through direction strings that reuse
 * the lookup entry of another step's Name, so one entry number can appear as a name in one place
 * and as a target in several others. Each call builds new objects and shares no state with other
 * code.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using ButtonBlock = Alnotor.Warehouse.Compact.ButtonBlock;
using LengthUnits = Alnotor.CompactForms.LengthUnits;

namespace Jallaza.Printing
{
    public partial class SolnoRixConfiguration : IEnvironmentExtension
    {
        /// <summary>
        /// The method takes no input and reads no field. Each call therefore returns a new
        /// ActionCollection that callers can change without touching any other result. NoInlining
        /// stops the JIT from folding this body into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ActionCollection CreatePrintActions()
        {
            // Fifteen actions go into this collection, in the order written below. Labels,
            // spacers, buttons, columns and key bindings go into the collections owned by their
            // action, not into this one.
            ActionCollection actions = new ActionCollection();

            // The first two assignments get only an expression, an Id and an empty next direction.
            // They receive no Name.
            AssignAction assignAction = new AssignAction();
            assignAction.Expression = StringTable.LookupTable.W49clf3UP(186);
            SetActionId(assignAction, StringTable.LookupTable.W49clf3UP(10698));
            SetActionNextDirection(assignAction, "");
            AddAction(actions, assignAction);

            AssignAction assignAction2 = new AssignAction();
            assignAction2.Expression = StringTable.LookupTable.W49clf3UP(10774);
            SetActionId(assignAction2, StringTable.LookupTable.W49clf3UP(10808));
            SetActionNextDirection(assignAction2, "");
            AddAction(actions, assignAction2);

            // The No direction uses lookup entry 7394. The same entry is later the Name of the
            // fourth assignment, the first button's direction and the first page's NextDirection,
            // so all four refer to one step. The Yes direction is left empty.
            ConditionAction conditionAction = new ConditionAction();
            SetConditionActionYesDirection(conditionAction, "");
            SetConditionActionNoDirection(conditionAction, StringTable.LookupTable.W49clf3UP(7394));
            SetActionNextDirection(conditionAction, "");
            SetConditionActionExpression(conditionAction, StringTable.LookupTable.W49clf3UP(10884));
            SetActionId(conditionAction, StringTable.LookupTable.W49clf3UP(10942));
            AddAction(actions, conditionAction);

            // The first page stacks a centred label, a 5-high spacer, a left-aligned label, a
            // button, another 5-high spacer and a second button. They are appended to the page's
            // block list in exactly that sequence.
            FormattedPageAction formattedPageAction = new FormattedPageAction();
            SetFormattedPageActionBackColor(formattedPageAction, GetWhiteColor());

            LabelPageBlock labelPageBlock = new LabelPageBlock();
            labelPageBlock.Text = StringTable.LookupTable.W49clf3UP(576);
            SetLabelPageBlockAlign(labelPageBlock, ContentAlignment.TopCenter);
            SetFormattedPageBlockForeColor(labelPageBlock, GetBlackColor());
            // Every block on both pages zeroes its left, right, top, bottom and All borders. Some
            // of these are set through Set helpers and some by direct property assignment. Both
            // forms appear side by side for the same kind of property.
            labelPageBlock.LeftBorder = 0;
            SetFormattedPageBlockRightBorder(labelPageBlock, 0);
            labelPageBlock.TopBorder = 0;
            SetFormattedPageBlockBottomBorder(labelPageBlock, 0);
            SetFormattedPageBlockAllBorder(labelPageBlock, 0);
            AddFormattedPageBlock(GetFormattedPageActionBlocks(formattedPageAction), labelPageBlock);

            // The spacer has only a height of 5 and a fore colour. It carries no text.
            EmptyPageBlock emptyPageBlock = new EmptyPageBlock();
            SetEmptyPageBlockHeight(emptyPageBlock, 5);
            SetFormattedPageBlockForeColor(emptyPageBlock, GetBlackColor());
            SetFormattedPageBlockLeftBorder(emptyPageBlock, 0);
            emptyPageBlock.RightBorder = 0;
            emptyPageBlock.TopBorder = 0;
            SetFormattedPageBlockBottomBorder(emptyPageBlock, 0);
            SetFormattedPageBlockAllBorder(emptyPageBlock, 0);
            AddFormattedPageBlock(GetFormattedPageActionBlocks(formattedPageAction), emptyPageBlock);

            // This second label is aligned TopLeft, unlike the centred first label.
            LabelPageBlock labelPageBlock2 = new LabelPageBlock();
            SetLabelPageBlockText(labelPageBlock2, StringTable.LookupTable.W49clf3UP(11018));
            SetLabelPageBlockAlign(labelPageBlock2, ContentAlignment.TopLeft);
            labelPageBlock2.ForeColor = Color.Black;
            SetFormattedPageBlockLeftBorder(labelPageBlock2, 0);
            SetFormattedPageBlockRightBorder(labelPageBlock2, 0);
            SetFormattedPageBlockTopBorder(labelPageBlock2, 0);
            SetFormattedPageBlockBottomBorder(labelPageBlock2, 0);
            SetFormattedPageBlockAllBorder(labelPageBlock2, 0);
            formattedPageAction.Blocks.Add(labelPageBlock2);

            // The first button's direction is entry 7394, the same target as the condition's No
            // branch above.
            ButtonBlock buttonBlock = new ButtonBlock();
            SetButtonBlockText(buttonBlock, StringTable.LookupTable.W49clf3UP(1822));
            SetButtonBlockDirection(buttonBlock, StringTable.LookupTable.W49clf3UP(7394));
            SetFormattedPageBlockForeColor(buttonBlock, Color.Black);
            SetFormattedPageBlockLeftBorder(buttonBlock, 0);
            SetFormattedPageBlockRightBorder(buttonBlock, 0);
            buttonBlock.TopBorder = 0;
            buttonBlock.BottomBorder = 0;
            SetFormattedPageBlockAllBorder(buttonBlock, 0);
            AddFormattedPageBlock(formattedPageAction.Blocks, buttonBlock);

            EmptyPageBlock emptyPageBlock2 = new EmptyPageBlock();
            SetEmptyPageBlockHeight(emptyPageBlock2, 5);
            emptyPageBlock2.ForeColor = GetBlackColor();
            emptyPageBlock2.LeftBorder = 0;
            SetFormattedPageBlockRightBorder(emptyPageBlock2, 0);
            SetFormattedPageBlockTopBorder(emptyPageBlock2, 0);
            SetFormattedPageBlockBottomBorder(emptyPageBlock2, 0);
            SetFormattedPageBlockAllBorder(emptyPageBlock2, 0);
            formattedPageAction.Blocks.Add(emptyPageBlock2);

            // The second button's direction is entry 1912. That entry is the Name given to the
            // third assignment further down.
            ButtonBlock buttonBlock2 = new ButtonBlock();
            SetButtonBlockText(buttonBlock2, StringTable.LookupTable.W49clf3UP(1846));
            buttonBlock2.Direction = StringTable.LookupTable.W49clf3UP(1912);
            SetFormattedPageBlockForeColor(buttonBlock2, Color.Black);
            SetFormattedPageBlockLeftBorder(buttonBlock2, 0);
            SetFormattedPageBlockRightBorder(buttonBlock2, 0);
            SetFormattedPageBlockTopBorder(buttonBlock2, 0);
            SetFormattedPageBlockBottomBorder(buttonBlock2, 0);
            SetFormattedPageBlockAllBorder(buttonBlock2, 0);
            AddFormattedPageBlock(GetFormattedPageActionBlocks(formattedPageAction), buttonBlock2);

            // SinglePage is false and TransactionNotch is true here. The second page sets
            // TransactionNotch to false. Fullscreen takes the default InheritableBool value.
            SetFormattedPageActionSinglePage(formattedPageAction, false);
            SetVisualActionTransactionNotch(formattedPageAction, true);
            SetVisualActionFullscreen(formattedPageAction, default(InheritableBool));
            SetVisualActionBackgroundImage(formattedPageAction, "");
            formattedPageAction.AutoCloseTime = 0;
            // This page's NextDirection is entry 7394, the same target as its first button.
            formattedPageAction.Id = StringTable.LookupTable.W49clf3UP(11734);
            SetActionName(formattedPageAction, StringTable.LookupTable.W49clf3UP(11810));
            formattedPageAction.NextDirection = StringTable.LookupTable.W49clf3UP(7394);
            actions.Add(formattedPageAction);

            // This assignment is named with entry 1912, which is the second button's direction.
            AssignAction assignAction3 = new AssignAction();
            assignAction3.Expression = StringTable.LookupTable.W49clf3UP(11816);
            SetActionId(assignAction3, StringTable.LookupTable.W49clf3UP(11890));
            SetActionName(assignAction3, StringTable.LookupTable.W49clf3UP(1912));
            assignAction3.NextDirection = "";
            AddAction(actions, assignAction3);

            // This assignment is named with entry 7394. That is the entry used by the first
            // condition's No branch, the first button and the first page's NextDirection.
            AssignAction assignAction4 = new AssignAction();
            SetAssignActionExpression(assignAction4, StringTable.LookupTable.W49clf3UP(11966));
            SetActionId(assignAction4, StringTable.LookupTable.W49clf3UP(11998));
            SetActionName(assignAction4, StringTable.LookupTable.W49clf3UP(7394));
            SetActionNextDirection(assignAction4, "");
            AddAction(actions, assignAction4);

            // The RFID read step takes its welcome text, command, power value and the names for
            // the scanned tag and scanned tags from the lookup table. ScannedTags and ListBoxItems
            // both use entry 3252. OnTagScanned uses entry 3282, which is the Name of the
            // operation action added right after this step.
            RfidReadAction rfidReadAction = new RfidReadAction();
            SetRfidReadActionWelcomeText(rfidReadAction, StringTable.LookupTable.W49clf3UP(12074));
            SetRfidReadActionCommand(rfidReadAction, StringTable.LookupTable.W49clf3UP(12146));
            SetRfidReadActionPowerValue(rfidReadAction, StringTable.LookupTable.W49clf3UP(3214));
            SetRfidReadActionScannedTag(rfidReadAction, StringTable.LookupTable.W49clf3UP(3224));
            SetRfidReadActionScannedTags(rfidReadAction, StringTable.LookupTable.W49clf3UP(3252));
            rfidReadAction.OnTagScanned = StringTable.LookupTable.W49clf3UP(3282);
            // UseRepetitiveTagReads is off for this step.
            rfidReadAction.UseRepetitiveTagReads = false;
            rfidReadAction.ListBoxItems = StringTable.LookupTable.W49clf3UP(3252);

            // The list shows two columns, each with its own format entry. Widths are 90 and 10
            // percent, which adds up to 100 percent of the row. Both columns are TopLeft with a
            // white background and no borders.
            ItemsColumn itemsColumn = new ItemsColumn();
            SetItemsColumnFormat(itemsColumn, StringTable.LookupTable.W49clf3UP(12190));
            SetItemsColumnWidth(itemsColumn, new Length(90, LengthUnits.Percents));
            SetItemsColumnAlign(itemsColumn, ContentAlignment.TopLeft);
            SetItemsColumnLeftBorder(itemsColumn, 0);
            SetItemsColumnRightBorder(itemsColumn, 0);
            SetItemsColumnTopBorder(itemsColumn, 0);
            SetItemsColumnBottomBorder(itemsColumn, 0);
            itemsColumn.AllBorder = 0;
            SetItemsColumnBackColor(itemsColumn, GetWhiteColor());
            AddItemsColumn(rfidReadAction.Columns, itemsColumn);

            ItemsColumn itemsColumn2 = new ItemsColumn();
            SetItemsColumnFormat(itemsColumn2, StringTable.LookupTable.W49clf3UP(12340));
            itemsColumn2.Width = new Length(10, LengthUnits.Percents);
            SetItemsColumnAlign(itemsColumn2, ContentAlignment.TopLeft);
            SetItemsColumnLeftBorder(itemsColumn2, 0);
            itemsColumn2.RightBorder = 0;
            SetItemsColumnTopBorder(itemsColumn2, 0);
            SetItemsColumnBottomBorder(itemsColumn2, 0);
            SetItemsColumnAllBorder(itemsColumn2, 0);
            itemsColumn2.BackColor = GetWhiteColor();
            AddItemsColumn(GetRfidReadActionColumns(rfidReadAction), itemsColumn2);

            // Success sounds are on and fail sounds are off. The trigger mode and read mode take
            // their enum default values. MaxTagsPerReading is 100.
            SetRfidReadActionSelectedItem(rfidReadAction, StringTable.LookupTable.W49clf3UP(12454));
            rfidReadAction.PlaySuccessSounds = true;
            SetRfidReadActionPlayFailSounds(rfidReadAction, false);
            SetRfidReadActionTriggerMode(rfidReadAction, default(RfidTriggerMode));
            SetRfidReadActionMode(rfidReadAction, default(RfidReadMode));
            SetRfidReadActionMaxTagsPerReading(rfidReadAction, 100);
            // The header text is empty. The footer text is set further down.
            rfidReadAction.HeaderText = "";
            SetVisualActionTransactionNotch(rfidReadAction, true);
            rfidReadAction.Fullscreen = default(InheritableBool);

            // Escape with no modifier jumps to entry 12490. Its barcode and condition are both
            // empty.
            KeyToAction keyToAction = new KeyToAction();
            SetKeyToActionKey(keyToAction, Keys.Escape);
            SetKeyToActionModifiers(keyToAction, Keys.None);
            keyToAction.Action = StringTable.LookupTable.W49clf3UP(12490);
            SetKeyToActionBarcode(keyToAction, "");
            SetKeyToActionCondition(keyToAction, "");
            rfidReadAction.KeyJumps.Add(keyToAction);

            // Backspace with no modifier jumps to entry 9534. That entry is the Name of the
            // session-clearing action added later in this list.
            KeyToAction keyToAction2 = new KeyToAction();
            SetKeyToActionKey(keyToAction2, Keys.Back);
            SetKeyToActionModifiers(keyToAction2, Keys.None);
            SetKeyToActionAction(keyToAction2, StringTable.LookupTable.W49clf3UP(9534));
            keyToAction2.Barcode = "";
            keyToAction2.Condition = "";
            AddKeyToAction(GetVisualActionKeyJumps(rfidReadAction), keyToAction2);

            rfidReadAction.BackgroundImage = "";
            rfidReadAction.AutoCloseTime = 0;
            // The footer comes from its own lookup entry. The step is named with entry 2438, and
            // its NextDirection, entry 4404, is the Name of the third condition.
            rfidReadAction.FooterText = StringTable.LookupTable.W49clf3UP(12506);
            SetActionId(rfidReadAction, StringTable.LookupTable.W49clf3UP(12932));
            SetActionName(rfidReadAction, StringTable.LookupTable.W49clf3UP(2438));
            SetActionNextDirection(rfidReadAction, StringTable.LookupTable.W49clf3UP(4404));
            AddAction(actions, rfidReadAction);

            // The operation is named with entry 3282, the same entry the RFID step uses for
            // OnTagScanned. Its abort direction is empty and its transaction notch is off.
            OperationAction operationAction = new OperationAction();
            SetOperationActionOperationName(operationAction, StringTable.LookupTable.W49clf3UP(5328));
            SetOperationActionAbortDirection(operationAction, "");
            SetOperationActionTransactionNotch(operationAction, false);
            operationAction.Id = StringTable.LookupTable.W49clf3UP(13008);
            SetActionName(operationAction, StringTable.LookupTable.W49clf3UP(3282));
            operationAction.NextDirection = "";
            AddAction(actions, operationAction);

            // The second condition has an expression and an Id only. Its Yes, No and next
            // directions are all left empty.
            ConditionAction conditionAction2 = new ConditionAction();
            SetConditionActionYesDirection(conditionAction2, "");
            conditionAction2.NoDirection = "";
            SetActionNextDirection(conditionAction2, "");
            SetConditionActionExpression(conditionAction2, StringTable.LookupTable.W49clf3UP(13084));
            SetActionId(conditionAction2, StringTable.LookupTable.W49clf3UP(13134));
            AddAction(actions, conditionAction2);

            AssignAction assignAction5 = new AssignAction();
            assignAction5.Expression = StringTable.LookupTable.W49clf3UP(13210);
            SetActionId(assignAction5, StringTable.LookupTable.W49clf3UP(13302));
            SetActionNextDirection(assignAction5, "");
            AddAction(actions, assignAction5);

            // This assignment's next direction is entry 5460. The session clear, the third
            // condition's Yes branch, the second page's button, the second page's Escape key and
            // the second page's NextDirection all use that same entry.
            AssignAction assignAction6 = new AssignAction();
            SetAssignActionExpression(assignAction6, StringTable.LookupTable.W49clf3UP(13378));
            SetActionId(assignAction6, StringTable.LookupTable.W49clf3UP(13480));
            SetActionNextDirection(assignAction6, StringTable.LookupTable.W49clf3UP(5460));
            AddAction(actions, assignAction6);

            // All is false, and three key names are listed on the action. The step is named with
            // entry 9534, which is the Backspace target on the RFID step.
            ClearSessionAction clearSessionAction = new ClearSessionAction();
            clearSessionAction.All = false;
            AddString(GetClearSessionKeyNames(clearSessionAction), StringTable.LookupTable.W49clf3UP(9864));
            AddString(GetClearSessionKeyNames(clearSessionAction), StringTable.LookupTable.W49clf3UP(9890));
            AddString(GetClearSessionKeyNames(clearSessionAction), StringTable.LookupTable.W49clf3UP(13556));
            clearSessionAction.Id = StringTable.LookupTable.W49clf3UP(13588);
            SetActionName(clearSessionAction, StringTable.LookupTable.W49clf3UP(9534));
            SetActionNextDirection(clearSessionAction, StringTable.LookupTable.W49clf3UP(5460));
            AddAction(actions, clearSessionAction);

            // The third condition is named with entry 4404, the RFID step's NextDirection. Its Yes
            // branch goes to entry 5460, and its No branch is empty.
            ConditionAction conditionAction3 = new ConditionAction();
            conditionAction3.YesDirection = StringTable.LookupTable.W49clf3UP(5460);
            SetConditionActionNoDirection(conditionAction3, "");
            SetActionNextDirection(conditionAction3, "");
            conditionAction3.Expression = StringTable.LookupTable.W49clf3UP(13664);
            SetActionId(conditionAction3, StringTable.LookupTable.W49clf3UP(13712));
            SetActionName(conditionAction3, StringTable.LookupTable.W49clf3UP(4404));
            actions.Add(conditionAction3);

            // Name is set explicitly to an empty string on this assignment. The two assignments at
            // the top get no Name at all.
            AssignAction assignAction7 = new AssignAction();
            assignAction7.Expression = StringTable.LookupTable.W49clf3UP(13788);
            SetActionId(assignAction7, StringTable.LookupTable.W49clf3UP(13830));
            assignAction7.Name = "";
            SetActionNextDirection(assignAction7, "");
            AddAction(actions, assignAction7);

            // The second page stacks a centred label, a 5-high spacer, a left-aligned label, a
            // 10-high spacer and a single button. This makes it one button shorter than the first
            // page.
            FormattedPageAction formattedPageAction2 = new FormattedPageAction();
            formattedPageAction2.BackColor = Color.White;

            LabelPageBlock labelPageBlock3 = new LabelPageBlock();
            labelPageBlock3.Text = StringTable.LookupTable.W49clf3UP(13906);
            SetLabelPageBlockAlign(labelPageBlock3, ContentAlignment.TopCenter);
            labelPageBlock3.ForeColor = GetBlackColor();
            SetFormattedPageBlockLeftBorder(labelPageBlock3, 0);
            SetFormattedPageBlockRightBorder(labelPageBlock3, 0);
            labelPageBlock3.TopBorder = 0;
            SetFormattedPageBlockBottomBorder(labelPageBlock3, 0);
            SetFormattedPageBlockAllBorder(labelPageBlock3, 0);
            AddFormattedPageBlock(GetFormattedPageActionBlocks(formattedPageAction2), labelPageBlock3);

            EmptyPageBlock emptyPageBlock3 = new EmptyPageBlock();
            SetEmptyPageBlockHeight(emptyPageBlock3, 5);
            SetFormattedPageBlockForeColor(emptyPageBlock3, GetBlackColor());
            SetFormattedPageBlockLeftBorder(emptyPageBlock3, 0);
            SetFormattedPageBlockRightBorder(emptyPageBlock3, 0);
            SetFormattedPageBlockTopBorder(emptyPageBlock3, 0);
            SetFormattedPageBlockBottomBorder(emptyPageBlock3, 0);
            SetFormattedPageBlockAllBorder(emptyPageBlock3, 0);
            AddFormattedPageBlock(GetFormattedPageActionBlocks(formattedPageAction2), emptyPageBlock3);

            LabelPageBlock labelPageBlock4 = new LabelPageBlock();
            SetLabelPageBlockText(labelPageBlock4, StringTable.LookupTable.W49clf3UP(14004));
            SetLabelPageBlockAlign(labelPageBlock4, ContentAlignment.TopLeft);
            SetFormattedPageBlockForeColor(labelPageBlock4, Color.Black);
            SetFormattedPageBlockLeftBorder(labelPageBlock4, 0);
            SetFormattedPageBlockRightBorder(labelPageBlock4, 0);
            SetFormattedPageBlockTopBorder(labelPageBlock4, 0);
            SetFormattedPageBlockBottomBorder(labelPageBlock4, 0);
            SetFormattedPageBlockAllBorder(labelPageBlock4, 0);
            AddFormattedPageBlock(GetFormattedPageActionBlocks(formattedPageAction2), labelPageBlock4);

            EmptyPageBlock emptyPageBlock4 = new EmptyPageBlock();
            // This spacer is 10 high, twice the 5 used by every other spacer in this method.
            SetEmptyPageBlockHeight(emptyPageBlock4, 10);
            emptyPageBlock4.ForeColor = Color.Black;
            SetFormattedPageBlockLeftBorder(emptyPageBlock4, 0);
            emptyPageBlock4.RightBorder = 0;
            SetFormattedPageBlockTopBorder(emptyPageBlock4, 0);
            SetFormattedPageBlockBottomBorder(emptyPageBlock4, 0);
            SetFormattedPageBlockAllBorder(emptyPageBlock4, 0);
            AddFormattedPageBlock(GetFormattedPageActionBlocks(formattedPageAction2), emptyPageBlock4);

            // The only button on this page goes to entry 5460.
            ButtonBlock buttonBlock3 = new ButtonBlock();
            SetButtonBlockText(buttonBlock3, StringTable.LookupTable.W49clf3UP(9230));
            SetButtonBlockDirection(buttonBlock3, StringTable.LookupTable.W49clf3UP(5460));
            SetFormattedPageBlockForeColor(buttonBlock3, GetBlackColor());
            SetFormattedPageBlockLeftBorder(buttonBlock3, 0);
            SetFormattedPageBlockRightBorder(buttonBlock3, 0);
            SetFormattedPageBlockTopBorder(buttonBlock3, 0);
            SetFormattedPageBlockBottomBorder(buttonBlock3, 0);
            SetFormattedPageBlockAllBorder(buttonBlock3, 0);
            AddFormattedPageBlock(GetFormattedPageActionBlocks(formattedPageAction2), buttonBlock3);

            // Unlike the first page, TransactionNotch is false here.
            SetFormattedPageActionSinglePage(formattedPageAction2, false);
            SetVisualActionTransactionNotch(formattedPageAction2, false);
            SetVisualActionFullscreen(formattedPageAction2, default(InheritableBool));

            // Escape on this page goes to entry 5460 as well. So the button, the Escape key and
            // the page's NextDirection all share one target.
            KeyToAction keyToAction3 = new KeyToAction();
            keyToAction3.Key = Keys.Escape;
            keyToAction3.Modifiers = Keys.None;
            SetKeyToActionAction(keyToAction3, StringTable.LookupTable.W49clf3UP(5460));
            SetKeyToActionBarcode(keyToAction3, "");
            SetKeyToActionCondition(keyToAction3, "");
            AddKeyToAction(GetVisualActionKeyJumps(formattedPageAction2), keyToAction3);

            formattedPageAction2.BackgroundImage = "";
            formattedPageAction2.AutoCloseTime = 0;
            // The page gets an Id but an empty Name. No direction in this list refers to it by
            // name.
            SetActionId(formattedPageAction2, StringTable.LookupTable.W49clf3UP(14976));
            formattedPageAction2.Name = "";
            formattedPageAction2.NextDirection = StringTable.LookupTable.W49clf3UP(5460);
            AddAction(actions, formattedPageAction2);

            // The caller receives all fifteen actions in the order they were added.
            return actions;
        }
    }
}
