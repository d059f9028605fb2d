/*
 * Drives an editable combo box whose drop list is rebuilt from the typed text. CreateTextBox
 * configures a CustomComboBox from the text block's attributes and hooks FilterListEventHandler,
 * so each filter request calls UpdateList with the current text. FilterList resolves the source
 * collection in a temporary session where "value" holds the typed text, then filters it. It caps
 * what is shown by the visible-items count and pushes the set of next-key strings to CustomSIP.
 * The drop list is shifted by the gap between the container's bounds and the editor's bounds.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using Alnotor.Parsing;
using TheArtOfDev.HtmlRenderer.Compact;

using Alnotor.CompactForms;

namespace Alnotor.CompactForms
{
    #region InplaceComboBoxContext

    public class InplaceComboBoxContext : InplaceEditContext
    {
        private const string TEMP_TEXT_VALUE = "value";
        private const int MAX_ITEMS_TO_FILTER_KBD = 10000;

        /// <summary>
        /// Offsets of the container's left edge and bottom edge from this editor's. With
        /// ContainerBounds X=10, Bottom=200 and Bounds X=30, Bottom=150, the delta is (-20, 50).
        /// </summary>
        public System.Drawing.Point GetDropPositionDelta(InplaceContextStorage storage)
        {
            System.Drawing.Point delta = System.Drawing.Point.Empty;
            delta.X = ContainerBounds.X - Bounds.X;
            delta.Y = ContainerBounds.Bottom - Bounds.Bottom;
            return delta;
        }


        public InplaceComboBoxContext(InplaceContextStorage storage)
            : base(storage)
        {
        }

        #region TextEditBox Only
        protected override TextBoxBase CreateTextBox()
        {

            CustomComboBox control = new CustomComboBox();

            control.HorizAlign = GetTextAlign();
            // Fills the list once up front, using the current bound value as the filter text
            // before any typing.
            UpdateList(control, base.GetTemplateValueString());
            control.OnFilterList = new CustomComboBox.FilterListEventHandler(FilterListEventHandler);

            // Attributes from the owning combo block configure the selection direction,
            // selected-value object, value template and visible item count.
            InplaceComboBoxTextBlock comboTextBlock = TextBlock as InplaceComboBoxTextBlock;


            control.OnSelectedDirection = comboTextBlock.AttributeOnSelected;
            control.SelectedValueObjectName = comboTextBlock.AttributeSelectedValue;
            control.ItemValueTemplate = comboTextBlock.AttribureListItemValueTemplate;
            control.VisibleItemsCount = comboTextBlock.AttributeVisibleItemsCount;

            Point delta = GetDropPositionDelta(Storage);
            control.DropPositionDeltaX = delta.X;
            control.DropPositionDeltaY = delta.Y;
            return control;
        }

        private void UpdateList(CustomComboBox richBox, string filterValue)
        {

            ListBox listCtrl = richBox.ListBoxCtrl;

            ListBox.ListItemCollection items = FilterList(richBox.ListBoxCtrl, filterValue);

            // The first item is preselected when any exist; an empty result gives -1, meaning no
            // selection.
            int selectedIndex = 0;
            if (items.Count <= 0)
                selectedIndex = -1;


            listCtrl.SetItemsCollection(items, selectedIndex);
            // Headers are reset to one untitled column spanning 100 percent of the list width.
            listCtrl.Headers.Clear();
            listCtrl.Headers.Add(new ColumnHeader("", new Length(100, LengthUnits.Percents)));
        }

        protected virtual void FilterListEventHandler(CustomComboBox sender)
        {
            UpdateList(sender, sender.Text);
        }
        /// <summary>
        /// Any exception along the way is logged and swallowed. The list is still built from
        /// whatever DisplayList holds, possibly nothing.
        /// </summary>
        protected virtual ListBox.ListItemCollection FilterList(ListBox listCtrl, string filterValue)
        {
            InplaceComboBoxTextBlock comboTextBlock = TextBlock as InplaceComboBoxTextBlock;
            System.Collections.ArrayList DisplayList = new System.Collections.ArrayList();

            try
            {
                ILocalScope CallerScope = TextMarkup.CoreUtils.ActiveSessionLocalScope;
                if (CallerScope == null)
                    CallerScope = CompiledExpression.DefaultLocalScope;
                // The temporary session derives from the active session scope, or from the default
                // scope when none is active. It exposes the typed text as "value" so the source
                // expression can refer to it.
                ILocalScope tmpScope = TextMarkup.CoreUtils.CreateTempSession(CallerScope, TEMP_TEXT_VALUE);
                tmpScope.SetVariableValue(TEMP_TEXT_VALUE, filterValue);

                object srcCollection = TextMarkup.SessionUtils.GetVariable(comboTextBlock.AttributeSource, tmpScope);

                // The first pass uses -1 as the limit. If GetSQLNCharInCollection returns false,
                // the source is filtered again with a 10000-item limit.
                ICollection filteredCollection = TextMarkup.CoreUtils.PerformFilter(srcCollection, comboTextBlock.AttributeFilterQuery, "", -1);

                IList<string> fndRows = null;
                if (!TextMarkup.CoreUtils.GetSQLNCharInCollection(filteredCollection, comboTextBlock.AttribureListItemValueTemplate, filterValue.Length, ref fndRows))
                {
                    filteredCollection = TextMarkup.CoreUtils.PerformFilter(srcCollection, comboTextBlock.AttributeFilterQuery, "", MAX_ITEMS_TO_FILTER_KBD);
                }

                // Extract SIP keys that can introduce new rows
                Dictionary<string, bool> nextSIPChars = null;
                // Next-key strings are gathered only when GetSQLNCharInCollection supplied no
                // rows, the filter-keys attribute is on, and the filtered count is within 10000.
                if (fndRows == null && comboTextBlock.AttributeFilterSipKeys && filteredCollection.Count <= MAX_ITEMS_TO_FILTER_KBD)
                {
                    nextSIPChars = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);
                    FillSIPChars(filteredCollection, comboTextBlock.AttribureListItemValueTemplate, filterValue, nextSIPChars);
                }

                FillDisplayList(filteredCollection, comboTextBlock.AttributeVisibleItemsCount, DisplayList);

                // Rows supplied by GetSQLNCharInCollection replace any collected keys, so they
                // alone decide the key set.
                if (fndRows != null)
                {
                    if (nextSIPChars == null)
                        nextSIPChars = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);
                    else
                        nextSIPChars.Clear();

                    foreach (string row in fndRows)
                        nextSIPChars[row] = true;
                }

                // May receive null when neither branch above built a dictionary.
                CustomSIP.UpdateKeys(nextSIPChars);
            }
            catch (Exception Excpt)
            {
                Log.Write(Excpt);
            }
            return TextMarkup.CoreUtils.CreateComboBoxListItemCollection(listCtrl, DisplayList, comboTextBlock.AttribureListItemDisplayTemplate);
        }

        /// <summary>
        /// A visible count of zero or below means no limit. With a count of 3 and five items, three
        /// are added and the loop stops.
        /// </summary>
        private void FillDisplayList(ICollection filteredCollection, int visibleItemsCount, IList dispList)
        {
            if (filteredCollection == null || filteredCollection.Count <= 0)
                return;
            foreach (object item in filteredCollection)
            {
                if ((visibleItemsCount <= 0) || (dispList.Count < visibleItemsCount))
                {
                    dispList.Add(item);
                }
                if ((visibleItemsCount > 0) && (dispList.Count >= visibleItemsCount))
                    return;
            }
        }

        /// <summary>
        /// For each item, takes the single character of its value-template result at the index
        /// equal to the filter length. With filter "ab", an item "abc" adds "c" and an item "ab"
        /// adds nothing. Keys ignore case, so "C" and "c" share one entry.
        /// </summary>
        private void FillSIPChars(ICollection filteredCollection, string itemValueTemplate, string filterValue, IDictionary<string, bool> sipChars)
        {
            if (filteredCollection == null || sipChars == null || filteredCollection.Count <= 0)
                return;

            TextBlock tplTextBlock = null;
            int tplTextBlockIndex = -1;
            ILocalScope CallerScope = TextMarkup.CoreUtils.ActiveSessionLocalScope;
            if (CallerScope == null)
                CallerScope = CompiledExpression.DefaultLocalScope;
            ILocalScope tmpScope = TextMarkup.CoreUtils.CreateTempSession(CallerScope, TEMP_TEXT_VALUE);

            foreach (object item in filteredCollection)
            {
                // The same template block and index variables are passed on every iteration,
                // letting the cached lookup carry state between items.
                string curItemValue = TextMarkup.SessionUtils.GetTemplateValueCached(itemValueTemplate, "Item", item, ref tplTextBlock, ref tplTextBlockIndex);
                int filterLen = filterValue.Length;
                if (filterLen < curItemValue.Length)
                {
                    string curKey = curItemValue.Substring(filterLen, 1);
                    sipChars[curKey] = true;
                }
            }
        }
        #endregion


    }



    #endregion

}
