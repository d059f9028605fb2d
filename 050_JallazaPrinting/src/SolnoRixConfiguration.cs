/*
 * Builds the full list of actions for one workflow. The list holds assignments, branching
 * conditions, two formatted pages with labels and buttons, four RFID read screens, an operation,
 * two document-line selections, an accept step, a menu question, a yes/no question and a session
 * clear. Each action is created, configured and appended to one ActionCollection, so the
 * collection's order is the order of the blocks below. Actions reach each other by name: a
 * direction, button direction, key jump or tag-scanned handler holds the same
 * StringTable.LookupTable entry that another action uses as its Name. The entry numbers therefore
 * tie the flow together.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Jallaza.Printing
{
    public partial class SolnoRixConfiguration : IEnvironmentExtension
    {
        /// <summary>
        /// Returns a new collection on every call, and nothing is kept between calls except the
        /// static lookup table the strings come from. Each inner brace block scopes its own local
        /// named action, so the same variable name is reused once per action without clashes. An
        /// action is added only after all of its settings are made, so each entry arrives in the
        /// collection fully configured. The method creates and adds 32 actions in all.
        /// </summary>
        private static ActionCollection CreateActionCollection()
        {
            // Every action below is appended to this single collection. Moving a block changes the
            // action's position in the result, while routing between actions goes by name, not by
            // position.
            ActionCollection actions = new ActionCollection();

            {
                // First assignment. It gets an id and an empty next direction but no Name, so no
                // direction in this method can name it as a target.
                AssignAction action = new AssignAction();
                action.Expression = StringTable.LookupTable.GetString(186);
                SetActionId(action, StringTable.LookupTable.GetString(246));
                SetActionNextDirection(action, "");
                actions.Add(action);
            }

            {
                // Assignment named by entry 428. No direction, button or key jump in this method
                // uses entry 428, so nothing built here routes to it.
                AssignAction action = new AssignAction();
                SetAssignActionExpression(action, StringTable.LookupTable.GetString(322));
                SetActionId(action, StringTable.LookupTable.GetString(352));
                SetActionName(action, StringTable.LookupTable.GetString(428));
                SetActionNextDirection(action, "");
                actions.Add(action);
            }

            {
                // Condition whose false branch goes to entry 438, the Name of the assignment built
                // a few blocks below (expression 2158). Its true branch is left empty, and it has
                // no Name of its own.
                ConditionAction action = new ConditionAction();
                SetConditionActionYesDirection(action, "");
                action.NoDirection = StringTable.LookupTable.GetString(438);
                SetActionNextDirection(action, "");
                SetConditionActionExpression(action, StringTable.LookupTable.GetString(444));
                SetActionId(action, StringTable.LookupTable.GetString(500));
                AddAction(actions, action);
            }

            {
                // First formatted page. Its blocks are added in this order: centred heading label,
                // spacer of height 5, left-aligned text label, first button, another spacer of
                // height 5, second button. Reordering the inner blocks changes the order in the
                // page's block list.
                FormattedPageAction action = new FormattedPageAction();
                SetFormattedPageActionBackColor(action, GetWhiteColor());
                {
                    // Every side border and AllBorder is 0 on every block of this page. AllBorder
                    // is written after the four sides, so if a nonzero value is ever introduced,
                    // note which write comes last for each block.
                    LabelPageBlock label = new LabelPageBlock();
                    label.Text = StringTable.LookupTable.GetString(576);
                    SetLabelPageBlockAlign(label, ContentAlignment.TopCenter);
                    SetFormattedPageBlockForeColor(label, Color.Black);
                    SetFormattedPageBlockLeftBorder(label, 0);
                    SetFormattedPageBlockRightBorder(label, 0);
                    label.TopBorder = 0;
                    label.BottomBorder = 0;
                    SetFormattedPageBlockAllBorder(label, 0);
                    AddFormattedPageBlock(GetFormattedPageActionBlocks(action), label);
                }
                {
                    // Spacer block of height 5. The same height is used for the other spacer on
                    // this page and for the first spacer on the later page, which also has one of
                    // height 10.
                    EmptyPageBlock space = new EmptyPageBlock();
                    SetEmptyPageBlockHeight(space, 5);
                    SetFormattedPageBlockForeColor(space, GetBlackColor());
                    SetFormattedPageBlockLeftBorder(space, 0);
                    SetFormattedPageBlockRightBorder(space, 0);
                    SetFormattedPageBlockTopBorder(space, 0);
                    SetFormattedPageBlockBottomBorder(space, 0);
                    SetFormattedPageBlockAllBorder(space, 0);
                    AddFormattedPageBlock(GetFormattedPageActionBlocks(action), space);
                }
                {
                    LabelPageBlock label = new LabelPageBlock();
                    SetLabelPageBlockText(label, StringTable.LookupTable.GetString(670));
                    SetLabelPageBlockAlign(label, ContentAlignment.TopLeft);
                    label.ForeColor = GetBlackColor();
                    SetFormattedPageBlockLeftBorder(label, 0);
                    SetFormattedPageBlockRightBorder(label, 0);
                    label.TopBorder = 0;
                    SetFormattedPageBlockBottomBorder(label, 0);
                    SetFormattedPageBlockAllBorder(label, 0);
                    ((FormattedPageBlockCollection)GetFormattedPageActionBlocks(action)).Add(label);
                }
                {
                    // First button, routed to entry 438. This is the same target as the earlier
                    // condition's false branch and this page's own NextDirection, so the
                    // assignment named 438 can be reached three ways.
                    ButtonBlock buttonBlock = new ButtonBlock();
                    SetButtonBlockText(buttonBlock, StringTable.LookupTable.GetString(1822));
                    SetButtonBlockDirection(buttonBlock, StringTable.LookupTable.GetString(438));
                    buttonBlock.LeftBorder = 0;
                    SetFormattedPageBlockRightBorder(buttonBlock, 0);
                    SetFormattedPageBlockTopBorder(buttonBlock, 0);
                    SetFormattedPageBlockBottomBorder(buttonBlock, 0);
                    buttonBlock.AllBorder = 0;
                    AddFormattedPageBlock(GetFormattedPageActionBlocks(action), buttonBlock);
                }
                {
                    EmptyPageBlock space = new EmptyPageBlock();
                    SetEmptyPageBlockHeight(space, 5);
                    SetFormattedPageBlockForeColor(space, Color.Black);
                    space.LeftBorder = 0;
                    SetFormattedPageBlockRightBorder(space, 0);
                    space.TopBorder = 0;
                    SetFormattedPageBlockBottomBorder(space, 0);
                    space.AllBorder = 0;
                    AddFormattedPageBlock(GetFormattedPageActionBlocks(action), space);
                }
                {
                    // Second button, routed to entry 1912, the Name of the assignment built right
                    // after this page (expression 2010). The two buttons therefore lead to
                    // different assignments.
                    ButtonBlock buttonBlock = new ButtonBlock();
                    SetButtonBlockText(buttonBlock, StringTable.LookupTable.GetString(1846));
                    buttonBlock.Direction = StringTable.LookupTable.GetString(1912);
                    SetFormattedPageBlockForeColor(buttonBlock, GetBlackColor());
                    SetFormattedPageBlockLeftBorder(buttonBlock, 0);
                    buttonBlock.RightBorder = 0;
                    buttonBlock.TopBorder = 0;
                    buttonBlock.BottomBorder = 0;
                    SetFormattedPageBlockAllBorder(buttonBlock, 0);
                    AddFormattedPageBlock(action.Blocks, buttonBlock);
                }
                // Page-level settings: not single-page, transaction notch on, fullscreen
                // explicitly False rather than inherited, no background image, and AutoCloseTime
                // 0.
                action.SinglePage = false;
                SetVisualActionTransactionNotch(action, true);
                SetVisualActionFullscreen(action, InheritableBool.False);
                SetVisualActionBackgroundImage(action, "");
                action.AutoCloseTime = 0;
                SetActionId(action, StringTable.LookupTable.GetString(1918));
                // Name 1994 is the second button direction of the menu question further down,
                // which is how that question opens this page.
                SetActionName(action, StringTable.LookupTable.GetString(1994));
                SetActionNextDirection(action, StringTable.LookupTable.GetString(438));
                AddAction(actions, action);
            }

            {
                // Assignment named 1912, the target of the first page's second button. Its next
                // direction is empty.
                AssignAction action = new AssignAction();
                action.Expression = StringTable.LookupTable.GetString(2010);
                action.Id = StringTable.LookupTable.GetString(2082);
                SetActionName(action, StringTable.LookupTable.GetString(1912));
                SetActionNextDirection(action, "");
                AddAction(actions, action);
            }

            {
                // Assignment named 438, the common target of the first condition's false branch,
                // the first page's first button and that page's NextDirection.
                AssignAction action = new AssignAction();
                SetAssignActionExpression(action, StringTable.LookupTable.GetString(2158));
                action.Id = StringTable.LookupTable.GetString(2186);
                SetActionName(action, StringTable.LookupTable.GetString(438));
                SetActionNextDirection(action, "");
                AddAction(actions, action);
            }

            {
                // Assignment named 2422. The menu question further down routes both its first
                // button and its Escape key jump here.
                AssignAction action = new AssignAction();
                SetAssignActionExpression(action, StringTable.LookupTable.GetString(2262));
                action.Id = StringTable.LookupTable.GetString(2346);
                action.Name = StringTable.LookupTable.GetString(2422);
                action.NextDirection = "";
                AddAction(actions, action);
            }

            {
                // The next three conditions choose which of the four RFID read screens runs. The
                // first jumps to 2438 (scanner trigger, single read) and the second to 2670
                // (continuous, single); both leave their false branch empty. The third picks 2908
                // (scanner, multiple) when true and 2940 (continuous, multiple) when false. If
                // none of the first two match, control reaches the third only through routing
                // outside these blocks, since their false branches are empty.
                ConditionAction action = new ConditionAction();
                SetConditionActionYesDirection(action, StringTable.LookupTable.GetString(2438));
                SetConditionActionNoDirection(action, "");
                SetActionNextDirection(action, "");
                SetConditionActionExpression(action, StringTable.LookupTable.GetString(2466));
                SetActionId(action, StringTable.LookupTable.GetString(2594));
                AddAction(actions, action);
            }

            {
                // Second selector condition, with true branch 2670 to the continuous-trigger,
                // single-read screen and an empty false branch.
                ConditionAction action = new ConditionAction();
                SetConditionActionYesDirection(action, StringTable.LookupTable.GetString(2670));
                action.NoDirection = "";
                SetActionNextDirection(action, "");
                SetConditionActionExpression(action, StringTable.LookupTable.GetString(2702));
                action.Id = StringTable.LookupTable.GetString(2832);
                AddAction(actions, action);
            }

            {
                // Third selector condition. Both branches are set, so whichever way expression
                // 2972 evaluates, one of the two multiple-read screens is chosen.
                ConditionAction action = new ConditionAction();
                SetConditionActionYesDirection(action, StringTable.LookupTable.GetString(2908));
                SetConditionActionNoDirection(action, StringTable.LookupTable.GetString(2940));
                SetActionNextDirection(action, "");
                SetConditionActionExpression(action, StringTable.LookupTable.GetString(2972));
                SetActionId(action, StringTable.LookupTable.GetString(3102));
                AddAction(actions, action);
            }

            {
                // RFID read screen with scanner trigger and single read mode, named 2438. All four
                // read screens use the same command (3178), power value (3214), scanned-tag
                // variables (3224, 3252), tag-scanned handler (3282), list source (3288), column
                // formats, selected-item variable (3566), Escape target and next direction. They
                // differ in trigger mode, read mode, header, footer, id and name, so a shared
                // setting changed in one screen usually has to be changed in all four.
                RfidReadAction action = new RfidReadAction();
                action.WelcomeText = "";
                SetRfidReadActionCommand(action, StringTable.LookupTable.GetString(3178));
                action.PowerValue = StringTable.LookupTable.GetString(3214);
                SetRfidReadActionScannedTag(action, StringTable.LookupTable.GetString(3224));
                SetRfidReadActionScannedTags(action, StringTable.LookupTable.GetString(3252));
                // OnTagScanned holds entry 3282, the Name of the operation action built after the
                // four read screens, so each screen's handler refers to that one operation.
                SetRfidReadActionOnTagScanned(action, StringTable.LookupTable.GetString(3282));
                // Repetitive tag reads are off on all four screens. Success sounds are on and fail
                // sounds off on each of them.
                SetRfidReadActionUseRepetitiveTagReads(action, false);
                SetRfidReadActionListBoxItems(action, StringTable.LookupTable.GetString(3288));
                {
                    ItemsColumn column = new ItemsColumn();
                    column.Format = StringTable.LookupTable.GetString(3326);
                    // First list column: 100 percent width, left aligned, format 3326. The second
                    // column is 25 percent wide, right aligned, format 3444. The same pair of
                    // columns is repeated in each read screen.
                    SetItemsColumnWidth(column, new Alnotor.CompactForms.Length(100, Alnotor.CompactForms.LengthUnits.Percent));
                    column.Align = ContentAlignment.TopLeft;
                    SetItemsColumnLeftBorder(column, 0);
                    column.RightBorder = 0;
                    SetItemsColumnTopBorder(column, 0);
                    SetItemsColumnBottomBorder(column, 0);
                    SetItemsColumnAllBorder(column, 0);
                    SetItemsColumnBackColor(column, GetWhiteColor());
                    AddItemsColumn(GetRfidReadActionColumns(action), column);
                }
                {
                    ItemsColumn column = new ItemsColumn();
                    column.Format = StringTable.LookupTable.GetString(3444);
                    SetItemsColumnWidth(column, new Alnotor.CompactForms.Length(25, Alnotor.CompactForms.LengthUnits.Percent));
                    SetItemsColumnAlign(column, ContentAlignment.TopRight);
                    SetItemsColumnLeftBorder(column, 0);
                    column.RightBorder = 0;
                    SetItemsColumnTopBorder(column, 0);
                    SetItemsColumnBottomBorder(column, 0);
                    SetItemsColumnAllBorder(column, 0);
                    column.BackColor = GetWhiteColor();
                    AddItemsColumn(GetRfidReadActionColumns(action), column);
                }
                SetRfidReadActionSelectedItem(action, StringTable.LookupTable.GetString(3566));
                SetRfidReadActionPlaySuccessSounds(action, true);
                SetRfidReadActionPlayFailSounds(action, false);
                SetRfidReadActionTriggerMode(action, RfidTriggerMode.Scanner);
                SetRfidReadActionMode(action, RfidReadMode.Single);
                // MaxTagsPerReading is 100 on all four screens, whether the mode is Single or
                // Multiple.
                action.MaxTagsPerReading = 100;
                // Header 3604 and footer 3850 are used only by this scanner/single screen. The
                // other three screens share header 4416 and footer 4624.
                SetVisualActionHeaderText(action, StringTable.LookupTable.GetString(3604));
                SetVisualActionTransactionNotch(action, true);
                SetVisualActionFullscreen(action, InheritableBool.False);
                {
                    KeyToAction keyJump = new KeyToAction();
                    // Escape with no modifier keys, barcode or condition jumps to entry 3824. Each
                    // of the four read screens has this same single key jump.
                    SetKeyToActionKey(keyJump, Keys.Escape);
                    keyJump.Modifiers = Keys.None;
                    SetKeyToActionAction(keyJump, StringTable.LookupTable.GetString(3824));
                    SetKeyToActionBarcode(keyJump, "");
                    SetKeyToActionCondition(keyJump, "");
                    AddKeyToAction(GetVisualActionKeyJumps(action), keyJump);
                }
                SetVisualActionBackgroundImage(action, "");
                SetVisualActionAutoCloseTime(action, 0);
                SetVisualActionFooterText(action, StringTable.LookupTable.GetString(3850));
                SetActionId(action, StringTable.LookupTable.GetString(4328));
                SetActionName(action, StringTable.LookupTable.GetString(2438));
                // Next direction 4404 is the Name of the condition built later with expression
                // 7870, whose true branch goes to entry 5460. All four read screens continue to
                // that condition.
                action.NextDirection = StringTable.LookupTable.GetString(4404);
                actions.Add(action);
            }

            {
                // Continuous-trigger, single-read variant, named 2670 and chosen by the second
                // selector condition.
                RfidReadAction action = new RfidReadAction();
                SetRfidReadActionWelcomeText(action, "");
                action.RfidCommand = StringTable.LookupTable.GetString(3178);
                SetRfidReadActionPowerValue(action, StringTable.LookupTable.GetString(3214));
                SetRfidReadActionScannedTag(action, StringTable.LookupTable.GetString(3224));
                SetRfidReadActionScannedTags(action, StringTable.LookupTable.GetString(3252));
                SetRfidReadActionOnTagScanned(action, StringTable.LookupTable.GetString(3282));
                SetRfidReadActionUseRepetitiveTagReads(action, false);
                SetRfidReadActionListBoxItems(action, StringTable.LookupTable.GetString(3288));
                {
                    ItemsColumn column = new ItemsColumn();
                    SetItemsColumnFormat(column, StringTable.LookupTable.GetString(3326));
                    SetItemsColumnWidth(column, new Alnotor.CompactForms.Length(100, Alnotor.CompactForms.LengthUnits.Percent));
                    column.Align = ContentAlignment.TopLeft;
                    SetItemsColumnLeftBorder(column, 0);
                    SetItemsColumnRightBorder(column, 0);
                    SetItemsColumnTopBorder(column, 0);
                    SetItemsColumnBottomBorder(column, 0);
                    SetItemsColumnAllBorder(column, 0);
                    SetItemsColumnBackColor(column, GetWhiteColor());
                    AddItemsColumn(GetRfidReadActionColumns(action), column);
                }
                {
                    ItemsColumn column = new ItemsColumn();
                    SetItemsColumnFormat(column, StringTable.LookupTable.GetString(3444));
                    column.Width = new Alnotor.CompactForms.Length(25, Alnotor.CompactForms.LengthUnits.Percent);
                    column.Align = ContentAlignment.TopRight;
                    SetItemsColumnLeftBorder(column, 0);
                    SetItemsColumnRightBorder(column, 0);
                    SetItemsColumnTopBorder(column, 0);
                    column.BottomBorder = 0;
                    SetItemsColumnAllBorder(column, 0);
                    SetItemsColumnBackColor(column, GetWhiteColor());
                    AddItemsColumn(GetRfidReadActionColumns(action), column);
                }
                SetRfidReadActionSelectedItem(action, StringTable.LookupTable.GetString(3566));
                SetRfidReadActionPlaySuccessSounds(action, true);
                SetRfidReadActionPlayFailSounds(action, false);
                // Continuous is the only trigger-mode difference from the scanner/single screen.
                // The read mode stays Single.
                action.TriggerMode = RfidTriggerMode.Continuous;
                SetRfidReadActionMode(action, RfidReadMode.Single);
                SetRfidReadActionMaxTagsPerReading(action, 100);
                action.HeaderText = StringTable.LookupTable.GetString(4416);
                SetVisualActionTransactionNotch(action, true);
                SetVisualActionFullscreen(action, InheritableBool.False);
                {
                    KeyToAction keyJump = new KeyToAction();
                    SetKeyToActionKey(keyJump, Keys.Escape);
                    SetKeyToActionModifiers(keyJump, Keys.None);
                    SetKeyToActionAction(keyJump, StringTable.LookupTable.GetString(3824));
                    keyJump.Barcode = "";
                    SetKeyToActionCondition(keyJump, "");
                    AddKeyToAction(action.KeyJumps, keyJump);
                }
                action.BackgroundImage = "";
                action.AutoCloseTime = 0;
                action.FooterText = StringTable.LookupTable.GetString(4624);
                SetActionId(action, StringTable.LookupTable.GetString(5100));
                action.Name = StringTable.LookupTable.GetString(2670);
                SetActionNextDirection(action, StringTable.LookupTable.GetString(4404));
                AddAction(actions, action);
            }

            {
                // Scanner-trigger, multiple-read variant, named 2908 and chosen when the third
                // selector condition is true.
                RfidReadAction action = new RfidReadAction();
                SetRfidReadActionWelcomeText(action, "");
                SetRfidReadActionCommand(action, StringTable.LookupTable.GetString(3178));
                SetRfidReadActionPowerValue(action, StringTable.LookupTable.GetString(3214));
                action.ScannedTag = StringTable.LookupTable.GetString(3224);
                action.ScannedTags = StringTable.LookupTable.GetString(3252);
                SetRfidReadActionOnTagScanned(action, StringTable.LookupTable.GetString(3282));
                SetRfidReadActionUseRepetitiveTagReads(action, false);
                SetRfidReadActionListBoxItems(action, StringTable.LookupTable.GetString(3288));
                {
                    ItemsColumn column = new ItemsColumn();
                    column.Format = StringTable.LookupTable.GetString(3326);
                    SetItemsColumnWidth(column, new Alnotor.CompactForms.Length(100, Alnotor.CompactForms.LengthUnits.Percent));
                    column.Align = ContentAlignment.TopLeft;
                    SetItemsColumnLeftBorder(column, 0);
                    column.RightBorder = 0;
                    SetItemsColumnTopBorder(column, 0);
                    SetItemsColumnBottomBorder(column, 0);
                    SetItemsColumnAllBorder(column, 0);
                    SetItemsColumnBackColor(column, GetWhiteColor());
                    ((ItemsColumnCollection)GetRfidReadActionColumns(action)).Add(column);
                }
                {
                    ItemsColumn column = new ItemsColumn();
                    SetItemsColumnFormat(column, StringTable.LookupTable.GetString(3444));
                    SetItemsColumnWidth(column, new Alnotor.CompactForms.Length(25, Alnotor.CompactForms.LengthUnits.Percent));
                    SetItemsColumnAlign(column, ContentAlignment.TopRight);
                    SetItemsColumnLeftBorder(column, 0);
                    SetItemsColumnRightBorder(column, 0);
                    SetItemsColumnTopBorder(column, 0);
                    column.BottomBorder = 0;
                    SetItemsColumnAllBorder(column, 0);
                    SetItemsColumnBackColor(column, GetWhiteColor());
                    action.Columns.Add(column);
                }
                SetRfidReadActionSelectedItem(action, StringTable.LookupTable.GetString(3566));
                SetRfidReadActionPlaySuccessSounds(action, true);
                SetRfidReadActionPlayFailSounds(action, false);
                action.TriggerMode = RfidTriggerMode.Scanner;
                // Multiple read mode is what separates this screen from the scanner/single one.
                // The limit of 100 tags per reading stays the same.
                SetRfidReadActionMode(action, RfidReadMode.Multiple);
                SetRfidReadActionMaxTagsPerReading(action, 100);
                SetVisualActionHeaderText(action, StringTable.LookupTable.GetString(4416));
                SetVisualActionTransactionNotch(action, true);
                SetVisualActionFullscreen(action, InheritableBool.False);
                {
                    KeyToAction keyJump = new KeyToAction();
                    SetKeyToActionKey(keyJump, Keys.Escape);
                    SetKeyToActionModifiers(keyJump, Keys.None);
                    SetKeyToActionAction(keyJump, StringTable.LookupTable.GetString(3824));
                    SetKeyToActionBarcode(keyJump, "");
                    SetKeyToActionCondition(keyJump, "");
                    AddKeyToAction(GetVisualActionKeyJumps(action), keyJump);
                }
                SetVisualActionBackgroundImage(action, "");
                SetVisualActionAutoCloseTime(action, 0);
                SetVisualActionFooterText(action, StringTable.LookupTable.GetString(4624));
                action.Id = StringTable.LookupTable.GetString(5176);
                action.Name = StringTable.LookupTable.GetString(2908);
                SetActionNextDirection(action, StringTable.LookupTable.GetString(4404));
                AddAction(actions, action);
            }

            {
                // Continuous-trigger, multiple-read variant, named 2940 and chosen when the third
                // selector condition is false.
                RfidReadAction action = new RfidReadAction();
                SetRfidReadActionWelcomeText(action, "");
                SetRfidReadActionCommand(action, StringTable.LookupTable.GetString(3178));
                SetRfidReadActionPowerValue(action, StringTable.LookupTable.GetString(3214));
                SetRfidReadActionScannedTag(action, StringTable.LookupTable.GetString(3224));
                SetRfidReadActionScannedTags(action, StringTable.LookupTable.GetString(3252));
                action.OnTagScanned = StringTable.LookupTable.GetString(3282);
                action.UseRepetitiveTagReads = false;
                action.ListBoxItems = StringTable.LookupTable.GetString(3288);
                {
                    ItemsColumn column = new ItemsColumn();
                    SetItemsColumnFormat(column, StringTable.LookupTable.GetString(3326));
                    SetItemsColumnWidth(column, new Alnotor.CompactForms.Length(100, Alnotor.CompactForms.LengthUnits.Percent));
                    SetItemsColumnAlign(column, ContentAlignment.TopLeft);
                    SetItemsColumnLeftBorder(column, 0);
                    column.RightBorder = 0;
                    SetItemsColumnTopBorder(column, 0);
                    column.BottomBorder = 0;
                    SetItemsColumnAllBorder(column, 0);
                    SetItemsColumnBackColor(column, GetWhiteColor());
                    AddItemsColumn(GetRfidReadActionColumns(action), column);
                }
                {
                    ItemsColumn column = new ItemsColumn();
                    SetItemsColumnFormat(column, StringTable.LookupTable.GetString(3444));
                    SetItemsColumnWidth(column, new Alnotor.CompactForms.Length(25, Alnotor.CompactForms.LengthUnits.Percent));
                    column.Align = ContentAlignment.TopRight;
                    SetItemsColumnLeftBorder(column, 0);
                    SetItemsColumnRightBorder(column, 0);
                    SetItemsColumnTopBorder(column, 0);
                    column.BottomBorder = 0;
                    SetItemsColumnAllBorder(column, 0);
                    column.BackColor = Color.White;
                    AddItemsColumn(GetRfidReadActionColumns(action), column);
                }
                action.SelectedItem = StringTable.LookupTable.GetString(3566);
                SetRfidReadActionPlaySuccessSounds(action, true);
                SetRfidReadActionPlayFailSounds(action, false);
                action.TriggerMode = RfidTriggerMode.Continuous;
                action.Mode = RfidReadMode.Multiple;
                SetRfidReadActionMaxTagsPerReading(action, 100);
                SetVisualActionHeaderText(action, StringTable.LookupTable.GetString(4416));
                SetVisualActionTransactionNotch(action, true);
                action.Fullscreen = InheritableBool.False;
                {
                    KeyToAction keyJump = new KeyToAction();
                    SetKeyToActionKey(keyJump, Keys.Escape);
                    SetKeyToActionModifiers(keyJump, Keys.None);
                    keyJump.Action = StringTable.LookupTable.GetString(3824);
                    keyJump.Barcode = "";
                    SetKeyToActionCondition(keyJump, "");
                    ((KeyToActionCollection)GetVisualActionKeyJumps(action)).Add(keyJump);
                }
                SetVisualActionBackgroundImage(action, "");
                SetVisualActionAutoCloseTime(action, 0);
                SetVisualActionFooterText(action, StringTable.LookupTable.GetString(4624));
                action.Id = StringTable.LookupTable.GetString(5252);
                action.Name = StringTable.LookupTable.GetString(2940);
                SetActionNextDirection(action, StringTable.LookupTable.GetString(4404));
                AddAction(actions, action);
            }

            {
                // Operation action named 3282: the tag-scanned handler shared by all four read
                // screens. It runs operation 5328, has an empty abort direction, turns the
                // transaction notch off and has an empty next direction.
                OperationAction action = new OperationAction();
                SetOperationActionOperationName(action, StringTable.LookupTable.GetString(5328));
                SetOperationActionAbortDirection(action, "");
                SetOperationActionTransactionNotch(action, false);
                SetActionId(action, StringTable.LookupTable.GetString(5384));
                SetActionName(action, StringTable.LookupTable.GetString(3282));
                action.NextDirection = "";
                actions.Add(action);
            }

            {
                // Condition with true branch to 5460 and no Name, so nothing here routes to it by
                // name. Entry 5460 is the most common target in this method: conditions, an
                // assignment, the second page's button, key jump and next direction, the yes/no
                // question and the session clear all lead there.
                ConditionAction action = new ConditionAction();
                SetConditionActionYesDirection(action, StringTable.LookupTable.GetString(5460));
                SetConditionActionNoDirection(action, "");
                SetActionNextDirection(action, "");
                action.Expression = StringTable.LookupTable.GetString(5472);
                SetActionId(action, StringTable.LookupTable.GetString(5578));
                AddAction(actions, action);
            }

            {
                // Condition named 5838 whose false branch goes to 5654, the second document-line
                // selection below. Its true branch is empty.
                ConditionAction action = new ConditionAction();
                SetConditionActionYesDirection(action, "");
                SetConditionActionNoDirection(action, StringTable.LookupTable.GetString(5654));
                SetActionNextDirection(action, "");
                SetConditionActionExpression(action, StringTable.LookupTable.GetString(5714));
                SetActionId(action, StringTable.LookupTable.GetString(5762));
                SetActionName(action, StringTable.LookupTable.GetString(5838));
                AddAction(actions, action);
            }

            {
                // Document-line selection over the current items, without copying the selection,
                // filtered by where expression 5862 and tied to session variable 5924. It
                // continues to 6018, the condition that routes either to 5460 or on to the accept
                // action.
                SelectDocumentLineAction action = new SelectDocumentLineAction();
                SetDocumentQueryDocumentLines(GetSelectDocumentLineActionQuery(action), DocumentLines.CurrentItems);
                SetDocumentQueryCopySelection(GetSelectDocumentLineActionQuery(action), false);
                SetDocumentQueryWhereExpression(GetSelectDocumentLineActionQuery(action), StringTable.LookupTable.GetString(5862));
                SetSelectDocumentLineActionSessionVariable(action, StringTable.LookupTable.GetString(5924));
                SetActionId(action, StringTable.LookupTable.GetString(5942));
                SetActionNextDirection(action, StringTable.LookupTable.GetString(6018));
                AddAction(actions, action);
            }

            {
                // Second selection, reached by name 5654 from the condition above. It names the
                // same session variable 5924 as the first selection but filters with where
                // expression 6062, and its next direction is empty.
                SelectDocumentLineAction action = new SelectDocumentLineAction();
                SetDocumentQueryDocumentLines(GetSelectDocumentLineActionQuery(action), DocumentLines.CurrentItems);
                SetDocumentQueryCopySelection(action.Query, false);
                action.Query.WhereExpression = StringTable.LookupTable.GetString(6062);
                SetSelectDocumentLineActionSessionVariable(action, StringTable.LookupTable.GetString(5924));
                SetActionId(action, StringTable.LookupTable.GetString(6128));
                SetActionName(action, StringTable.LookupTable.GetString(5654));
                SetActionNextDirection(action, "");
                AddAction(actions, action);
            }

            {
                // Condition named 6018, reached from the first selection. True goes to 5460 and
                // false goes to 6204, the accept action built next.
                ConditionAction action = new ConditionAction();
                SetConditionActionYesDirection(action, StringTable.LookupTable.GetString(5460));
                action.NoDirection = StringTable.LookupTable.GetString(6204);
                SetActionNextDirection(action, "");
                SetConditionActionExpression(action, StringTable.LookupTable.GetString(6220));
                SetActionId(action, StringTable.LookupTable.GetString(6254));
                action.Name = StringTable.LookupTable.GetString(6018);
                AddAction(actions, action);
            }

            {
                // Accept action named 6204. Quantity checking, ignoring fields, selected-line use,
                // document-infill checking, combining equal current items and the current-items
                // restriction are all set false. Its error message, no-product message, both error
                // directions, declared expression and next direction are empty strings.
                AcceptInDocumentAction action = new AcceptInDocumentAction();
                SetAcceptInDocumentActionCheckQuantity(action, false);
                action.ErrorQuantityMessage = "";
                SetAcceptInDocumentActionNoProductInDocumentMessage(action, "");
                SetAcceptInDocumentActionIgnoreFieldsInDocument(action, false);
                // Two field names, entries 6330 and 6340, are added in this order to the list of
                // comparing fields.
                AddString(GetAcceptInDocumentActionComparingFieldNames(action), StringTable.LookupTable.GetString(6330));
                AddString(GetAcceptInDocumentActionComparingFieldNames(action), StringTable.LookupTable.GetString(6340));
                SetAcceptInDocumentActionQuantityErrorDirection(action, "");
                SetAcceptInDocumentActionNoProductErrorDirection(action, "");
                SetAcceptInDocumentActionUseSelectedLine(action, false);
                SetAcceptInDocumentActionCheckDocumentInfill(action, false);
                action.CombineEqualCurrentItems = false;
                SetAcceptInDocumentActionOnlyInCurrentItems(action, false);
                SetAcceptInDocumentActionDeclaredExpression(action, "");
                SetActionId(action, StringTable.LookupTable.GetString(6350));
                SetActionName(action, StringTable.LookupTable.GetString(6204));
                SetActionNextDirection(action, "");
                AddAction(actions, action);
            }

            {
                // Unnamed assignment (expression 6426) that continues to 5460. With no Name, it is
                // not the target of any direction here.
                AssignAction action = new AssignAction();
                action.Expression = StringTable.LookupTable.GetString(6426);
                SetActionId(action, StringTable.LookupTable.GetString(6542));
                SetActionNextDirection(action, StringTable.LookupTable.GetString(5460));
                actions.Add(action);
            }

            {
                // Menu question with four buttons. ButtonTexts and ButtonDirections are each
                // filled with four entries in the same order. Adding or removing a button means
                // changing both lists at the same position so the counts stay equal.
                QuestionAction action = new QuestionAction();
                SetQuestionActionWelcomeText(action, "");
                // Button texts in order: 6618, 6632, 6648, 6842.
                AddString(GetQuestionActionButtonTexts(action), StringTable.LookupTable.GetString(6618));
                AddString(action.ButtonTexts, StringTable.LookupTable.GetString(6632));
                ((StringCollection)GetQuestionActionButtonTexts(action)).Add(StringTable.LookupTable.GetString(6648));
                AddString(action.ButtonTexts, StringTable.LookupTable.GetString(6842));
                // Button directions in order: 2422 (the assignment built earlier with expression
                // 2262), 1994 (the first formatted page), and 7388 and 7394 (the two assignments
                // built next). Those two assignments both return to this question through
                // NextDirection 7476.
                AddString(GetQuestionActionButtonDirections(action), StringTable.LookupTable.GetString(2422));
                ((StringCollection)GetQuestionActionButtonDirections(action)).Add(StringTable.LookupTable.GetString(1994));
                AddString(GetQuestionActionButtonDirections(action), StringTable.LookupTable.GetString(7388));
                AddString(GetQuestionActionButtonDirections(action), StringTable.LookupTable.GetString(7394));
                // NextDirection is empty. The exits configured on this question are the four
                // button directions and the Escape key jump to 2422.
                SetActionNextDirection(action, "");
                // Each button's default height is 15 percent, so four buttons add up to 60
                // percent.
                action.DefaultButtonHeight = new Alnotor.CompactForms.Length(15, Alnotor.CompactForms.LengthUnits.Percent);
                // Transaction notch is off here, while the first page and the four read screens
                // turn it on.
                action.TransactionNotch = false;
                SetVisualActionFullscreen(action, InheritableBool.False);
                {
                    KeyToAction keyJump = new KeyToAction();
                    SetKeyToActionKey(keyJump, Keys.Escape);
                    SetKeyToActionModifiers(keyJump, Keys.None);
                    SetKeyToActionAction(keyJump, StringTable.LookupTable.GetString(2422));
                    SetKeyToActionBarcode(keyJump, "");
                    keyJump.Condition = "";
                    AddKeyToAction(GetVisualActionKeyJumps(action), keyJump);
                }
                SetVisualActionBackgroundImage(action, "");
                action.AutoCloseTime = 0;
                SetActionId(action, StringTable.LookupTable.GetString(7400));
                // Name 7476 is the NextDirection of the two assignments below, which makes them
                // loop back to this menu.
                SetActionName(action, StringTable.LookupTable.GetString(7476));
                actions.Add(action);
            }

            {
                // Assignment for the third button direction (7388). After its expression it
                // returns to the menu named 7476.
                AssignAction action = new AssignAction();
                action.Expression = StringTable.LookupTable.GetString(7498);
                SetActionId(action, StringTable.LookupTable.GetString(7604));
                SetActionName(action, StringTable.LookupTable.GetString(7388));
                SetActionNextDirection(action, StringTable.LookupTable.GetString(7476));
                AddAction(actions, action);
            }

            {
                // Assignment for the fourth button direction (7394), also returning to the menu
                // named 7476.
                AssignAction action = new AssignAction();
                SetAssignActionExpression(action, StringTable.LookupTable.GetString(7680));
                SetActionId(action, StringTable.LookupTable.GetString(7794));
                SetActionName(action, StringTable.LookupTable.GetString(7394));
                action.NextDirection = StringTable.LookupTable.GetString(7476);
                actions.Add(action);
            }

            {
                // Condition named 4404, the common next step of all four read screens. True goes
                // to 5460 and false is left empty.
                ConditionAction action = new ConditionAction();
                SetConditionActionYesDirection(action, StringTable.LookupTable.GetString(5460));
                action.NoDirection = "";
                SetActionNextDirection(action, "");
                SetConditionActionExpression(action, StringTable.LookupTable.GetString(7870));
                SetActionId(action, StringTable.LookupTable.GetString(7920));
                SetActionName(action, StringTable.LookupTable.GetString(4404));
                actions.Add(action);
            }

            {
                // Assignment whose Name is set to an empty string, so no direction here routes to
                // it by name. Its next direction is empty as well.
                AssignAction action = new AssignAction();
                SetAssignActionExpression(action, StringTable.LookupTable.GetString(7996));
                SetActionId(action, StringTable.LookupTable.GetString(8036));
                action.Name = "";
                SetActionNextDirection(action, "");
                AddAction(actions, action);
            }

            {
                // Second formatted page. Its blocks are added in this order: centred heading,
                // spacer of height 5, left-aligned text, one-column dynamic table, spacer of
                // height 10, and a single button. Unlike the first page, its transaction notch is
                // off and it has an Escape key jump.
                FormattedPageAction action = new FormattedPageAction();
                SetFormattedPageActionBackColor(action, GetWhiteColor());
                {
                    LabelPageBlock label = new LabelPageBlock();
                    SetLabelPageBlockText(label, StringTable.LookupTable.GetString(8112));
                    SetLabelPageBlockAlign(label, ContentAlignment.TopCenter);
                    SetFormattedPageBlockForeColor(label, GetBlackColor());
                    SetFormattedPageBlockLeftBorder(label, 0);
                    SetFormattedPageBlockRightBorder(label, 0);
                    SetFormattedPageBlockTopBorder(label, 0);
                    SetFormattedPageBlockBottomBorder(label, 0);
                    label.AllBorder = 0;
                    AddFormattedPageBlock(GetFormattedPageActionBlocks(action), label);
                }
                {
                    EmptyPageBlock space = new EmptyPageBlock();
                    space.Height = 5;
                    SetFormattedPageBlockForeColor(space, GetBlackColor());
                    space.LeftBorder = 0;
                    SetFormattedPageBlockRightBorder(space, 0);
                    SetFormattedPageBlockTopBorder(space, 0);
                    SetFormattedPageBlockBottomBorder(space, 0);
                    SetFormattedPageBlockAllBorder(space, 0);
                    ((FormattedPageBlockCollection)GetFormattedPageActionBlocks(action)).Add(space);
                }
                {
                    LabelPageBlock label = new LabelPageBlock();
                    SetLabelPageBlockText(label, StringTable.LookupTable.GetString(8194));
                    SetLabelPageBlockAlign(label, ContentAlignment.TopLeft);
                    SetFormattedPageBlockForeColor(label, GetBlackColor());
                    SetFormattedPageBlockLeftBorder(label, 0);
                    SetFormattedPageBlockRightBorder(label, 0);
                    label.TopBorder = 0;
                    SetFormattedPageBlockBottomBorder(label, 0);
                    SetFormattedPageBlockAllBorder(label, 0);
                    AddFormattedPageBlock(GetFormattedPageActionBlocks(action), label);
                }
                {
                    // Dynamic table with one column: format 9048, full 100 percent width, left
                    // aligned, showing the items given by entry 9146.
                    DynamicTableBlock tableBlock = new DynamicTableBlock();
                    {
                        ItemsColumn column = new ItemsColumn();
                        column.Format = StringTable.LookupTable.GetString(9048);
                        SetItemsColumnWidth(column, new Alnotor.CompactForms.Length(100, Alnotor.CompactForms.LengthUnits.Percent));
                        SetItemsColumnAlign(column, ContentAlignment.TopLeft);
                        SetItemsColumnLeftBorder(column, 0);
                        column.RightBorder = 0;
                        column.TopBorder = 0;
                        SetItemsColumnBottomBorder(column, 0);
                        SetItemsColumnAllBorder(column, 0);
                        SetItemsColumnBackColor(column, GetWhiteColor());
                        AddItemsColumn(GetDynamicTableBlockColumns(tableBlock), column);
                    }
                    tableBlock.ViewItems = StringTable.LookupTable.GetString(9146);
                    SetFormattedPageBlockForeColor(tableBlock, GetBlackColor());
                    SetFormattedPageBlockLeftBorder(tableBlock, 0);
                    SetFormattedPageBlockRightBorder(tableBlock, 0);
                    SetFormattedPageBlockTopBorder(tableBlock, 0);
                    tableBlock.BottomBorder = 0;
                    SetFormattedPageBlockAllBorder(tableBlock, 0);
                    AddFormattedPageBlock(action.Blocks, tableBlock);
                }
                {
                    // Taller spacer of height 10 between the table and the button. The other
                    // spacers in this method are 5.
                    EmptyPageBlock space = new EmptyPageBlock();
                    SetEmptyPageBlockHeight(space, 10);
                    SetFormattedPageBlockForeColor(space, GetBlackColor());
                    SetFormattedPageBlockLeftBorder(space, 0);
                    SetFormattedPageBlockRightBorder(space, 0);
                    SetFormattedPageBlockTopBorder(space, 0);
                    space.BottomBorder = 0;
                    space.AllBorder = 0;
                    AddFormattedPageBlock(action.Blocks, space);
                }
                {
                    // The page's only button routes to 5460, as do its Escape key jump and its
                    // NextDirection, so every configured exit from this page leads to the same
                    // place.
                    ButtonBlock buttonBlock = new ButtonBlock();
                    SetButtonBlockText(buttonBlock, StringTable.LookupTable.GetString(9230));
                    SetButtonBlockDirection(buttonBlock, StringTable.LookupTable.GetString(5460));
                    SetFormattedPageBlockForeColor(buttonBlock, GetBlackColor());
                    buttonBlock.LeftBorder = 0;
                    SetFormattedPageBlockRightBorder(buttonBlock, 0);
                    SetFormattedPageBlockTopBorder(buttonBlock, 0);
                    SetFormattedPageBlockBottomBorder(buttonBlock, 0);
                    buttonBlock.AllBorder = 0;
                    AddFormattedPageBlock(GetFormattedPageActionBlocks(action), buttonBlock);
                }
                SetFormattedPageActionSinglePage(action, false);
                SetVisualActionTransactionNotch(action, false);
                SetVisualActionFullscreen(action, InheritableBool.False);
                {
                    KeyToAction keyJump = new KeyToAction();
                    SetKeyToActionKey(keyJump, Keys.Escape);
                    SetKeyToActionModifiers(keyJump, Keys.None);
                    SetKeyToActionAction(keyJump, StringTable.LookupTable.GetString(5460));
                    keyJump.Barcode = "";
                    SetKeyToActionCondition(keyJump, "");
                    AddKeyToAction(GetVisualActionKeyJumps(action), keyJump);
                }
                action.BackgroundImage = "";
                action.AutoCloseTime = 0;
                SetActionId(action, StringTable.LookupTable.GetString(9312));
                // Name is an empty string, so nothing in this method routes to this page by name.
                SetActionName(action, "");
                SetActionNextDirection(action, StringTable.LookupTable.GetString(5460));
                actions.Add(action);
            }

            {
                // Yes/no question named 9534 showing message 9388. No goes to 5460, while Yes and
                // NextDirection are empty. Its transaction notch is off and fullscreen is
                // explicitly False.
                QuestionYesNoAction action = new QuestionYesNoAction();
                SetQuestionYesNoActionMessage(action, StringTable.LookupTable.GetString(9388));
                action.YesDirection = "";
                action.NoDirection = StringTable.LookupTable.GetString(5460);
                SetActionNextDirection(action, "");
                SetVisualActionTransactionNotch(action, false);
                action.Fullscreen = InheritableBool.False;
                SetVisualActionBackgroundImage(action, "");
                action.AutoCloseTime = 0;
                SetActionId(action, StringTable.LookupTable.GetString(9458));
                action.Name = StringTable.LookupTable.GetString(9534);
                AddAction(actions, action);
            }

            {
                // Assignment with an empty Name and an empty next direction, so nothing here
                // routes to it by name.
                AssignAction action = new AssignAction();
                SetAssignActionExpression(action, StringTable.LookupTable.GetString(9552));
                SetActionId(action, StringTable.LookupTable.GetString(9614));
                SetActionName(action, "");
                SetActionNextDirection(action, "");
                AddAction(actions, action);
            }

            {
                // Assignment with only an id, an expression (9690) and an empty next direction. No
                // Name is set.
                AssignAction action = new AssignAction();
                SetAssignActionExpression(action, StringTable.LookupTable.GetString(9690));
                action.Id = StringTable.LookupTable.GetString(9754);
                action.NextDirection = "";
                AddAction(actions, action);
            }

            {
                // Session clear that does not clear everything (All is false). It removes only the
                // three keys added below, entries 9830, 9864 and 9890, and then continues to 5460.
                ClearSessionAction action = new ClearSessionAction();
                SetClearSessionAll(action, false);
                AddString(GetClearSessionKeyNames(action), StringTable.LookupTable.GetString(9830));
                AddString(action.KeyNames, StringTable.LookupTable.GetString(9864));
                ((StringCollection)GetClearSessionKeyNames(action)).Add(StringTable.LookupTable.GetString(9890));
                SetActionId(action, StringTable.LookupTable.GetString(9914));
                SetActionNextDirection(action, StringTable.LookupTable.GetString(5460));
                AddAction(actions, action);
            }

            // Hands back the collection with all 32 actions in build order. Each call builds a new
            // one, so callers may change their copy without affecting later calls.
            return actions;
        }
    }
}
