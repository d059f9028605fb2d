/*
 * Drop-down selector built from a Material TextInputLayout wrapping a CustomAutoCompleteTextView
 * with keyboard input turned off, so the field only shows the chosen item. Items live in a
 * ListBox.ListItemCollection that a list adapter feeds to the text view. A pick from the list
 * comes back through ItemSelectedEx and is raised again as ItemSelected with this combo box as
 * sender. With WithEmptyItem on, SelectedIndex shifts positions by one between the list and Items.
 */
using System;
using Android.Util;
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Alnotor.Drawing;

namespace Alnotor.CompactForms
{
    public class ComboBox : Google.Android.Material.TextField.TextInputLayout, IListBox
    {
        CustomAutoCompleteTextView _actv;

        /// <summary>
        /// Класс для отрисовки компонента
        /// </summary>
        private ListItemCreator _listItemCreator;

        /// <summary>
        /// Видимость списка элементов
        /// </summary>
        private static bool _popuped;

        /// <summary>
        /// Показывает видно ли сейчас выпадающий список
        /// </summary>
        public static bool IsPopuped
        {
            get { return _popuped; }
        }

        /// <summary>
        /// Установка значения видимости списка элементов
        /// </summary>
        /// <param name="isPopuped">Признак видимости списка элементов</param>
        public static void SetPoppedUp(bool isPopuped)
        {
            // The flag is static, so this sets it for every ComboBox at once.
            _popuped = isPopuped;
        } 
        
        /// <summary>
        /// Защита от рекурсии: устанавливается программное изменение SelectedIndex
        /// </summary>
        private int _lockSelectionChangedNotifyCounter = 0;

        /// <summary>
        /// Uses the comboboxTextInputStyle theme attribute as the default style.
        /// </summary>
        public ComboBox(Context context): base(context, null, Resource.Attribute.comboboxTextInputStyle)
        {
            Initialize();
        }

        void Initialize()
        {
            // Items is created with this control as owner before the adapter that reads it.
            Items = new ListBox.ListItemCollection(this);

            _actv = new CustomAutoCompleteTextView(base.Context);

            // -1 and -2 are MatchParent width and WrapContent height.
            LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(-1, -2);
            // InputTypes.Null makes the field non-editable, so its text changes only through
            // selection or the Text property.
            _actv.InputType = Android.Text.InputTypes.Null;

            var adapter = new ListBoxAdapter(Items);
            // This first adapter follows the WithEmptyItem property, as UpdateAdapter does.
            adapter.WithEmptyItem = WithEmptyItem;
            adapter.GrayscaleEvenItems = false;
            _actv.Adapter = adapter;

            NotifyDataChanged();

            AddView(_actv, par);

            _connectEvents();
        }

        void _connectEvents()
        {
            _disconnectEvents();
            _actv.ItemSelectedEx += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
        }

        void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Each selection callback consumes one count left by NotifyDataChanged; ItemSelected
            // is raised either way.
            if (_lockSelectionChangedNotifyCounter > 0)
                --_lockSelectionChangedNotifyCounter;
            // The delegate is copied to a local so a handler removed in the meantime cannot cause
            // a null call.
            EventHandler<AdapterView.ItemSelectedEventArgs> h = ItemSelected;
            if (h != null)
                h(this, e);
        }

        void _disconnectEvents()
        {
            _actv.ItemSelected -= new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
        }

        protected override void Dispose(bool disposing)
        {
            _disconnectEvents();
            base.Dispose(disposing);
        }

        readonly object _selectedObjectLock = new object();
        public string Text
        {
            set { _actv.Text = value; }
            get
            {
                return _actv.Text;
            }
        }

        /// <summary>
        /// Добавлять ли в список нулевой пустой пункт
        /// </summary>
        public bool WithEmptyItem { get; set; }

        public bool Checkable
        {
            get { return false; }
        }

        public bool MarkSelectedItems { get; set; }
        /// <summary>
        /// Устанавливает режим одиночного выбора.
        /// В режиме множественного выбора при присвоении тру, будут сброшены все выбранные элементы.
        /// </summary>
        bool IListBox.SingleCheck { get; set; }
        ListItem IListBox.LastChecked { get; set; }

        public ListBox.ListItemCollection Items { get; private set; }
        public event EventHandler<AdapterView.ItemSelectedEventArgs> ItemSelected;
        public string DefaultBackgroundLayoutName { get { return ""; } }

        int _minItemHeight = 36;
        int _leftPadding = 5;

        private Font _font = FormStyle.CurrentStyle.NormalFont;
        public new Font Font
        {
            // Falls back to the style's normal font when none is set.
            get { return _font ?? FormStyle.CurrentStyle.NormalFont; }
            set
            {
                _font = value;
                // Applies the size in pixels, so the text view matches the font whatever unit the
                // font was made with.
                _actv.SetTextSize(ComplexUnitType.Px, _font.SizeInPx);
            }
        }

        public virtual void SetTextSize(ComplexUnitType unit, float size)
        {
            // Keeps the current font's name and style and records the new size in the given unit.
            _font = new Font(_font.Name, size, unit, _font.Style, false);
            _actv.SetTextSize(unit, size);
        }


        public int MinItemHeight
        {
            get { return _minItemHeight; }
            set { _minItemHeight = value; }
        }

        public int LeftPadding
        {
            get { return _leftPadding; }
            set { _leftPadding = value; }
        }

        public int ItemsWidth
        {
            get
            {
                // Two pixels narrower than the control.
                return Width - 2;
            }
        }

        public ListItemCreator ListItemCreator
        {
            get { return _listItemCreator; }
            set
            {
                // null is rejected, and the host is rebound only when a different creator is set.
                if (value == null)
                    throw new ArgumentNullException("ListItemCreator can not be null");

                if (_listItemCreator != value)
                {
                    _listItemCreator = value;
                    _listItemCreator.SetHostListBox(this);
                }
            }
        }

        /// <summary>
        /// Ставим новый индекс выбранного объекта
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                lock (_selectedObjectLock)
                {
                    // Example with WithEmptyItem on: list position 3 gives 2, position 0 (the
                    // empty row) gives -1, and -1 stays -1.
                    return WithEmptyItem && _actv.SelectedItemPosition != -1 ? _actv.SelectedItemPosition - 1 : _actv.SelectedItemPosition;
                }
            }
            set
            {
                lock (_selectedObjectLock)
                {
                    // The reverse shift: with WithEmptyItem on, -1 maps to position 0, the empty
                    // row.
                    var posToSpinner = WithEmptyItem ? value + 1 : value;
                    _actv.SetSelectedIndex(posToSpinner);
                }
            }
        }

        /// <summary>
        /// Ставим новый выбранный объект
        /// </summary>
        public ListItem SelectedItem
        {
            get
            {
                if (SelectedIndex == -1)
                    return null;
                return Items[SelectedIndex];
            }
            set
            {
                // Ignored while Items is empty; null clears the selection, and an item is looked
                // up only if it differs from the current one.
                if (Items.Count == 0)
                    return;

                if (value == null)
                {
                    SelectedIndex = -1;
                    return;
                }

                if (SelectedIndex == -1 || Items[SelectedIndex] != value)
                    SelectedIndex = Items.IndexOf(value);
            }
        }

        public int ColumnsCount { get; }

        public int ColumnWidth
        {
            get { return _actv.Width - 2; }
        }

        public override bool Enabled
        {
            set
            {
                base.Enabled = value;

                // Guarded so the setter also works while the text view does not exist.
                if (_actv != null)
                    _actv.Enabled = value;
            }
            get { return base.Enabled; }
        }

        #region IAsyncPopulatableListBox        
        
        public bool ContentError
        {
            get
            {
                // The error state is read from the layout's Error text being non-empty.
                return !string.IsNullOrEmpty(Error);
            }
            set
            {
                if (value)
                {
                    if (string.IsNullOrEmpty(Error))
                    {
                        // A single space turns on the error state without showing a message; an
                        // existing message is kept.
                        Error = " ";
                    }
                }
                else
                {
                    Error = null;
                }
            }
        }

        public object SelectedValue
        {
            get
            {
                object retVal = null;

                //escape from AV:
                var item = SelectedItem;
                if (SelectedItem != null)
                {
                    retVal = SelectedItem.Tag;
                }

                return retVal;
            }
        }

        public void NotifyDataChanged()
        {
            // Runs through FormStack.InvokeIfNeeded. Only a ListBoxAdapter is notified, and each
            // notification adds one to the counter that selection callbacks consume.
            FormStack.InvokeIfNeeded(delegate
            {
                ListBoxAdapter asAdapter = _actv.Adapter as ListBoxAdapter;
                if (asAdapter != null)
                {
                    _lockSelectionChangedNotifyCounter++;
                    asAdapter.NotifyDataSetChanged();
                }
            });
        }

        #endregion

        public void SetItemsCollection(ListBox.ListItemCollection value, int selIndex)
        {
            Items = value;
            UpdateAdapter();
            // The selection is applied only for indexes below the new item count.
            if (selIndex < Items.Count)
                SelectedIndex = selIndex;
        }

        public void UpdateAdapter()
        {
            // Each new adapter takes the current WithEmptyItem, so a change to that property shows
            // only after this call.
            var adapter = new ListBoxFixedItemCountMeasure(Items);
            adapter.WithEmptyItem = WithEmptyItem;
            adapter.GrayscaleEvenItems = false;
            _actv.Adapter = adapter;
            NotifyDataChanged();
        }
        /// <summary>
        /// false while no text view exists.
        /// </summary>
        public bool IsOpened => _actv != null && _actv.IsHasBeenOpened();

        public void CheckItem(ListItem item)
        {
        }

        public void DropDown()
        {
            // Triggers the text view's click handling, as a tap on it would.
            _actv.PerformClick();
        }


    }
}
