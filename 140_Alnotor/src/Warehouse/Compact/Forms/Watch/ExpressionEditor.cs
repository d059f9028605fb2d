/*
 * Lets the user edit a watch expression in place inside a tree row: a header TextBlock and a
 * hidden TextBox occupy the same grid cell and swap visibility as IsInEditMode changes. Clicking
 * the header of an already selected TreeViewItem enters edit mode; Enter, Escape or loss of focus
 * leaves it. Leaving edit mode, RecalcExpression and SetExpression all run AfterEditTextBox. That
 * method has the row item re-evaluate the text, refreshes the value and type blocks and the child
 * placeholder, updates the header, then invokes the callback given to the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace Alnotor.Warehouse.Compact.Forms.Watch
{
    class ExpressionEditor
    {
        /// <summary>
        /// компонент, в котором разметили все строки
        /// </summary>
        private readonly Grid grid;

        /// <summary>
        /// строка, с которой мы сейчас работаем
        /// </summary>
        private readonly SessionValueWatcher.VarWatchWindow.RowItem rowItem;

        /// <summary>
        /// компонент-редактор
        /// </summary>
        private TextBox tb;

        /// <summary>
        /// компонент- не редактор
        /// </summary>
        private TextBlock textBlockHeader;

        /// <summary>
        /// компонент, отображающий значение в строке
        /// </summary>
        private readonly TextBlock tbValue;

        /// <summary>
        /// компонент, отображающий тип в строке
        /// </summary>
        private readonly TextBlock tbType;

        /// <summary>
        /// компонент подчиненного дерева
        /// </summary>
        private readonly TreeViewItem newTreeViewItem;

        /// <summary>
        /// действие, которое мы выполняем после редактирования строки.
        /// </summary>
        private readonly Action action;

        /// <summary>
        /// флаг, указывающий, находимся мы в режиме редактирования?
        /// </summary>
        private bool isInEditMode;

        /// <summary>
        /// флаг, указывающий, находимся мы в режиме редактирования?
        /// </summary>
        public bool IsInEditMode
        {
            get { return isInEditMode; }
            set
            {
                // Repeated assignments of the same value return here, so if LostFocus fires after
                // Enter or Escape has already set false, the expression is not evaluated a second
                // time.
                if (isInEditMode == value)
                {
                    return;
                }

                // Only a true-to-false transition commits the edit, and it runs before the flag
                // changes, so the callback still sees IsInEditMode as true; entering edit mode
                // evaluates nothing.
                if (isInEditMode)
                {
                    AfterEditTextBox();
                }

                isInEditMode = value;

                if (IsInEditMode)
                {
                    textBlockHeader.Visibility = Visibility.Hidden;
                    // Making the TextBox visible triggers editableTextBoxHeader_IsVisibleChanged,
                    // which focuses it, selects all text and records oldText for Escape.
                    tb.Visibility = Visibility.Visible;
                }
                else
                {
                    tb.Visibility = Visibility.Hidden;
                    textBlockHeader.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// начальный текст элемента редактора
        /// </summary>
        private string oldText;

        /// <summary>
        /// вызов, который выполняется после завершения редактирования строки
        /// </summary>
        private void AfterEditTextBox()
        {
            rowItem.RefreshExpressionValue(tb.Text);

            tbValue.Text = rowItem.ToString();
            tbType.Text = rowItem.TypeToString();

            newTreeViewItem.UpdateLayout();
            // Old children are dropped; a non-primitive value then gets a single "*" item so the
            // tree row shows an expander.
            newTreeViewItem.Items.Clear();

            if (!rowItem.IsPrimitive)
            {
                newTreeViewItem.Items.Add("*");
            }

            // An empty expression shows the text LR.Get returns for the prompt key instead of a
            // blank header.
            if (string.IsNullOrEmpty(tb.Text))
            {
                textBlockHeader.Text = LR.Get("Enter the expression");
            }
            else
            {
                textBlockHeader.Text = tb.Text;
            }

            // action is called without a null check, so the constructor must receive a non-null
            // delegate.
            action();
        }

        /// <summary>
        /// пересчитать значение выражения
        /// </summary>
        public void RecalcExpression()
        {
            AfterEditTextBox();
        }

        /// <summary>
        /// создание строкового компонента
        /// </summary>
        private void CreateTextBlock()
        {
            textBlockHeader = new TextBlock();

            if (string.IsNullOrEmpty(rowItem.Name))
            {
                textBlockHeader.Text = LR.Get("Enter the expression");
            }
            else
            {
                textBlockHeader.Text = rowItem.Name;
            }

            textBlockHeader.FontSize = 12;
            textBlockHeader.FontWeight = FontWeights.Normal;
            textBlockHeader.MaxHeight = 25;
            textBlockHeader.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(textBlockHeader, 0);
            Grid.SetColumn(textBlockHeader, 0);
            // A NaN width means Auto in WPF, so the header sizes to its content within the cell.
            textBlockHeader.Width = double.NaN;

            textBlockHeader.MouseLeftButtonDown += textBlockHeader_MouseLeftButtonDown;

            Grid.SetRow(textBlockHeader, 0);
            Grid.SetColumn(textBlockHeader, 0);
            textBlockHeader.Width = double.NaN;

            textBlockHeader.Visibility = Visibility.Visible;

            grid.Children.Add(textBlockHeader);
        }

        /// <summary>
        /// создание редактора
        /// </summary>
        private void CreateTextBox()
        {
            tb = new TextBox();
            tb.Text = rowItem.Name;
            tb.FontSize = 12;
            tb.FontWeight = FontWeights.Normal;
            tb.MaxHeight = 25;
            tb.VerticalAlignment = VerticalAlignment.Center;

            // Clicking elsewhere commits the edit just as Enter does, because LostFocus sets
            // IsInEditMode to false.
            tb.LostFocus += (o, e) => { IsInEditMode = false; };
            tb.IsVisibleChanged += editableTextBoxHeader_IsVisibleChanged;
            tb.KeyDown += editableTextBoxHeader_KeyDown;

            Grid.SetRow(tb, 0);
            Grid.SetColumn(tb, 0);
            tb.Width = double.NaN;

            tb.Visibility = Visibility.Hidden;

            grid.Children.Add(tb);
        }

        private void editableTextBoxHeader_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                IsInEditMode = false;
            }

            if (e.Key == Key.Escape)
            {
                (sender as TextBox).Text = oldText;
                // Escape restores the text saved when the box became visible and then leaves edit
                // mode, so the row is still re-evaluated, with the previous expression.
                IsInEditMode = false;
            }
        }

        private void textBlockHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the clicked element to the nearest enclosing
            // TreeViewItem.
            TreeViewItem item = FindTreeItem(e.OriginalSource as DependencyObject);

            // Only an already selected item enters edit mode, so a first click selects the row and
            // a later click edits it; Handled keeps the tree from processing this click further.
            if (item.IsSelected)
            {
                IsInEditMode = true;
                e.Handled = true;
            }
        }

        private static TreeViewItem FindTreeItem(DependencyObject source)
        {
            while (source != null && source is TreeViewItem == false)
            {
                source = VisualTreeHelper.GetParent(source);
            }

            return source as TreeViewItem;
        }

        private void editableTextBoxHeader_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox editableTextBoxHeader = sender as TextBox;
            if (editableTextBoxHeader.IsVisible)
            {
                editableTextBoxHeader.Focus();
                editableTextBoxHeader.SelectAll();
                oldText = editableTextBoxHeader.Text;
            }
        }

        /// <summary>
        /// конструктор редактора
        /// </summary>
        public ExpressionEditor(Grid grid, SessionValueWatcher.VarWatchWindow.RowItem rowItem, TextBlock tbValue, TextBlock tbType, TreeViewItem newTreeViewItem, Action action)
        {
            this.rowItem = rowItem;
            this.tbValue = tbValue;
            this.tbType = tbType;
            this.newTreeViewItem = newTreeViewItem;
            this.action = action;
            this.grid = grid;

            // The fields must be assigned before these calls, because each creator reads rowItem
            // and adds its control to grid.
            CreateTextBlock();
            CreateTextBox();
        }

        /// <summary>
        /// установите выражение
        /// </summary>
        public void SetExpression(string expression)
        {
            tb.Text = expression;
            textBlockHeader.Text = expression;
            // Updates both texts and commits at once without changing edit mode, so the callback
            // runs even while the editor is not being edited.
            AfterEditTextBox();
        }
    }
}
