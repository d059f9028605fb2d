// Stand-in for DevExpress.XtraEditors (DevExpress WinForms editors): each editor is a WinForms control (a text box,
// combo box, check box, date picker, ...) with an EditValue and the Properties (repository item) that describe it.
// Only the members the designer (073) and the label designer (061) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public enum NavigatorButtonsTextLocation { None, Begin, Center, End }

	public class XtraForm : Form
	{
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
	}

	public class XtraUserControl : UserControl
	{
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
	}

	public static class XtraMessageBox
	{
		public static DialogResult Show(string text) { return MessageBox.Show(text); }
		public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
	}

	public class BaseButton : Button
	{
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public bool AllowFocus { get { return TabStop; } set { TabStop = value; } }
		public ButtonStyles ButtonStyle { get; set; }
	}

	public enum ButtonStyles { Default, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, NoBorder }

	public class SimpleButton : BaseButton
	{
		public Image Glyph { get { return Image; } set { Image = value; } }
		public int ImageIndex2 { get; set; }
		public ContentAlignment ImageLocation { get { return ImageAlign; } set { ImageAlign = value; } }

		ToolTip toolTip;
		/// <summary>The button's tip.</summary>
		public string ToolTip
		{
			get { return toolTip == null ? null : toolTip.GetToolTip(this); }
			set { (toolTip ?? (toolTip = new ToolTip())).SetToolTip(this, value); }
		}
	}

	/// <summary>The base of the editors: an edit value shown by an inner WinForms control.</summary>
	public class BaseEdit : Control
	{
		object editValue;
		RepositoryItem properties;
		bool modified;

		public BaseEdit() { }

		public RepositoryItem Properties
		{
			get { return properties ?? (properties = CreateRepositoryItem()); }
		}

		protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
		internal void SetProperties(RepositoryItem item) { properties = item; }

		public virtual string EditorTypeName { get { return "BaseEdit"; } }
		public virtual bool IsModified { get { return modified; } set { modified = value; } }
		public virtual bool IsNeededKey(KeyEventArgs e) { return false; }
		/// <summary>As the library's: Validating, then Validated when it is not cancelled (an in-place editor's value is posted so).</summary>
		public virtual bool DoValidate() { var e = new CancelEventArgs(); OnValidating(e); if (e.Cancel) return false; OnValidated(EventArgs.Empty); return true; }
		public string ErrorText { get; set; }
		public bool ReadOnly { get { return Properties.ReadOnly; } set { Properties.ReadOnly = value; OnReadOnlyChanged(); } }
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
		public BorderStyles BorderStyle { get; set; }
		public bool InplaceType { get; set; }
		public event EventHandler EditValueChanged;
		public event ChangingEventHandler EditValueChanging;
		public event ConvertEditValueEventHandler FormatEditValue;
		public event ConvertEditValueEventHandler ParseEditValue;
		public event InvalidValueExceptionEventHandler InvalidValue;

		protected virtual void OnReadOnlyChanged() { }

		public virtual object EditValue
		{
			get { return editValue; }
			set
			{
				if (Equals(editValue, value)) return;
				var changing = new ChangingEventArgs(editValue, value);
				if (EditValueChanging != null) EditValueChanging(this, changing);
				if (changing.Cancel) return;
				editValue = changing.NewValue;
				modified = true;
				ShowValue(editValue);
				OnEditValueChanged();
			}
		}

		protected virtual void OnEditValueChanged()
		{
			if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
			Properties.RaiseEditValueChanged(this);
		}

		/// <summary>Sets the value that the inner control shows (no change events).</summary>
		protected virtual void ShowValue(object value) { }

		/// <summary>The inner control reports a new value.</summary>
		protected void TakeValue(object value)
		{
			if (Equals(editValue, value)) return;
			editValue = value;
			modified = true;
			OnEditValueChanged();
		}

		protected string Format(object value)
		{
			var e = new ConvertEditValueEventArgs(value);
			if (FormatEditValue != null) FormatEditValue(this, e);
			if (e.Handled) return e.Value == null ? "" : e.Value.ToString();
			return Properties.DisplayFormat.GetDisplayText(value);
		}

		protected object Parse(string text)
		{
			var e = new ConvertEditValueEventArgs(text);
			if (ParseEditValue != null) ParseEditValue(this, e);
			return e.Value;
		}

		/// <summary>The value the editor had when the editing began (it got the focus).</summary>
		public object OldEditValue { get; private set; }

		protected override void OnEnter(EventArgs e)
		{
			OldEditValue = EditValue;
			base.OnEnter(e);
		}
	}

	/// <summary>A text box editor.</summary>
	public class TextEdit : BaseEdit
	{
		protected readonly TextBox box = new TextBox();
		bool showing;

		public TextEdit()
		{
			box.Dock = DockStyle.Fill;
			box.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			box.TextChanged += (s, e) => { if (!showing) { TakeValue(Parse(box.Text)); OnTextChanged(e); } };
			box.KeyDown += (s, e) => OnKeyDown(e);
			box.KeyPress += (s, e) => OnKeyPress(e);
			box.KeyUp += (s, e) => OnKeyUp(e);
			box.Validating += (s, e) => OnValidating(e);
			box.MouseDown += (s, e) => OnMouseDown(e);
			Controls.Add(box);
			Size = new Size(100, 20);
		}

		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
		public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
		public override string EditorTypeName { get { return "TextEdit"; } }

		public override string Text
		{
			get { return box.Text; }
			set { box.Text = value; }
		}

		protected override void ShowValue(object value)
		{
			showing = true;
			try { box.Text = Format(value); } finally { showing = false; }
		}

		protected override void OnReadOnlyChanged() { box.ReadOnly = Properties.ReadOnly; }
		public void SelectAll() { box.SelectAll(); }
		public int SelectionStart { get { return box.SelectionStart; } set { box.SelectionStart = value; } }
		public int SelectionLength { get { return box.SelectionLength; } set { box.SelectionLength = value; } }
		public string SelectedText { get { return box.SelectedText; } set { box.SelectedText = value; } }
		public void Select(int start, int length) { box.Select(start, length); }
		public new bool Focus() { return box.Focus(); }
		public override bool Focused { get { return box.Focused; } }
		internal TextBox Box { get { return box; } }
	}

	public class MemoEdit : TextEdit
	{
		public MemoEdit() { box.Multiline = true; box.ScrollBars = ScrollBars.Vertical; box.AcceptsReturn = true; }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
		public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
		public override string EditorTypeName { get { return "MemoEdit"; } }
		public string[] Lines { get { return box.Lines; } set { box.Lines = value; } }
	}

	/// <summary>A text editor with buttons on its right side.</summary>
	public class ButtonEdit : TextEdit
	{
		readonly FlowLayoutPanel buttons = new FlowLayoutPanel();

		public ButtonEdit()
		{
			buttons.Dock = DockStyle.Right;
			buttons.AutoSize = true;
			buttons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttons.FlowDirection = FlowDirection.LeftToRight;
			buttons.WrapContents = false;
			buttons.Margin = Padding.Empty;
			Controls.Add(buttons);
			box.BringToFront();
		}

		protected override RepositoryItem CreateRepositoryItem()
		{
			var item = new RepositoryItemButtonEdit();
			item.Buttons.Changed += (s, e) => BuildButtons();
			return item;
		}

		public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
		public override string EditorTypeName { get { return "ButtonEdit"; } }
		public event ButtonPressedEventHandler ButtonClick;
		public event ButtonPressedEventHandler ButtonPressed;

		protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); BuildButtons(); }

		protected override void OnReadOnlyChanged()
		{
			base.OnReadOnlyChanged();
			box.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
		}

		void BuildButtons()
		{
			buttons.Controls.Clear();
			foreach (EditorButton eb in Properties.Buttons)
			{
				if (!eb.Visible) continue;
				EditorButton current = eb;
				var b = new Button { Width = 20, Height = Math.Max(18, Height - 2), Margin = Padding.Empty, Enabled = eb.Enabled, Tag = eb };
				b.Text = eb.Kind == ButtonPredefines.Ellipsis ? "…" : eb.Kind == ButtonPredefines.Delete ? "×"
					: eb.Kind == ButtonPredefines.Combo || eb.Kind == ButtonPredefines.DropDown ? "▾" : eb.Caption;
				if (eb.Image != null) { b.Image = eb.Image; b.Text = ""; }
				if (!string.IsNullOrEmpty(eb.Caption)) b.Width = Math.Max(20, TextRenderer.MeasureText(eb.Caption, Font).Width + 8);
				b.MouseDown += (s, e) => { PerformPressed(current); };
				b.Click += (s, e) => PerformClick(current);
				buttons.Controls.Add(b);
			}
		}

		protected void PerformPressed(EditorButton button)
		{
			var e = new ButtonPressedEventArgs(button);
			if (ButtonPressed != null) ButtonPressed(this, e);
			Properties.RaiseButtonPressed(this, e);
		}

		public void PerformClick(EditorButton button)
		{
			var e = new ButtonPressedEventArgs(button);
			if (ButtonClick != null) ButtonClick(this, e);
			Properties.RaiseButtonClick(this, e);
		}
	}

	/// <summary>An editor that opens a drop-down window (its popup form) below itself.</summary>
	public class PopupBaseEdit : ButtonEdit
	{
		PopupBaseForm popup;

		public PopupBaseEdit() { Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo)); ButtonClick += (s, e) => ShowPopup(); }

		public PopupBaseForm PopupForm { get { return popup ?? (popup = CreatePopupForm()); } }
		public bool IsPopupOpen { get { return popup != null && popup.Visible; } }
		public DevExpress.XtraEditors.ViewInfo.PopupBaseEditViewInfo ViewInfo { get { return new DevExpress.XtraEditors.ViewInfo.PopupBaseEditViewInfo(Properties, this); } }
		public event CloseUpEventHandler CloseUp;
		public event EventHandler QueryPopUp;

		protected virtual PopupBaseForm CreatePopupForm() { return new PopupBaseSizeableForm(this); }

		public virtual void ShowPopup()
		{
			if (QueryPopUp != null) QueryPopUp(this, EventArgs.Empty);
			PopupBaseForm form = PopupForm;
			form.Location = PointToScreen(new Point(0, Height));
			if (form.Width < Width) form.Width = Width;
			form.Show(FindForm());
		}

		public virtual void ClosePopup() { if (popup != null) popup.Hide(); }

		protected virtual void AcceptPopupValue(object value)
		{
			var e = new CloseUpEventArgs(value, true);
			if (CloseUp != null) CloseUp(this, e);
			if (e.AcceptValue) EditValue = e.Value;
		}
	}

	/// <summary>A combo box editor (its items are Properties.Items).</summary>
	public class ComboBoxEdit : BaseEdit
	{
		readonly ComboBox combo = new ComboBox();
		bool showing;

		public ComboBoxEdit()
		{
			combo.Dock = DockStyle.Fill;
			combo.DropDownStyle = ComboBoxStyle.DropDown;
			combo.SelectedIndexChanged += (s, e) => { if (!showing) { TakeValue(combo.SelectedItem); if (SelectedIndexChanged != null) SelectedIndexChanged(this, e); if (SelectedValueChanged != null) SelectedValueChanged(this, e); } };
			combo.TextChanged += (s, e) => { if (!showing && combo.SelectedIndex < 0 && combo.DropDownStyle == ComboBoxStyle.DropDown) TakeValue(combo.Text); };
			combo.DropDownClosed += (s, e) => { if (CloseUp != null) CloseUp(this, new CloseUpEventArgs(combo.SelectedItem, true)); };
			combo.KeyDown += (s, e) => OnKeyDown(e);
			Controls.Add(combo);
			Size = new Size(100, 21);
			Properties.Items.Changed += (s, e) => Reload();
		}

		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
		public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
		public override string EditorTypeName { get { return "ComboBoxEdit"; } }
		public event EventHandler SelectedIndexChanged;
		public event EventHandler SelectedValueChanged;
		public event CloseUpEventHandler CloseUp;

		void Reload()
		{
			showing = true;
			try
			{
				combo.Items.Clear();
				foreach (object o in Properties.Items) combo.Items.Add(o);
				combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
				ShowValue(EditValue);
			}
			finally { showing = false; }
		}

		protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Reload(); }

		protected override void ShowValue(object value)
		{
			bool was = showing;
			showing = true;
			try
			{
				if (combo.Items.Count != Properties.Items.Count) { combo.Items.Clear(); foreach (object o in Properties.Items) combo.Items.Add(o); }
				int i = value == null ? -1 : combo.Items.IndexOf(value);
				combo.SelectedIndex = i;
				if (i < 0 && combo.DropDownStyle == ComboBoxStyle.DropDown) combo.Text = value == null ? "" : value.ToString();
			}
			finally { showing = was; }
		}

		public virtual int SelectedIndex
		{
			get { return Properties.Items.IndexOf(EditValue); }
			set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
		}

		public object SelectedItem { get { return SelectedIndex < 0 ? null : EditValue; } set { EditValue = value; } }
		public override string Text { get { return combo.Text; } set { combo.Text = value; } }
		public void SelectAll() { combo.SelectAll(); }
	}

	public class CheckEdit : BaseEdit
	{
		readonly CheckBox check = new CheckBox();

		public CheckEdit()
		{
			check.Dock = DockStyle.Fill;
			check.CheckedChanged += (s, e) => { TakeValue(check.Checked); if (CheckedChanged != null) CheckedChanged(this, e); };
			check.CheckStateChanged += (s, e) => { if (CheckStateChanged != null) CheckStateChanged(this, e); };
			Controls.Add(check);
			Size = new Size(75, 19);
			EditValue = false;
			Properties.CaptionChanged += (s, e) => check.Text = Properties.Caption;
		}

		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
		public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
		public override string EditorTypeName { get { return "CheckEdit"; } }
		public event EventHandler CheckedChanged;
		public event EventHandler CheckStateChanged;
		public bool Checked { get { return check.Checked; } set { check.Checked = value; } }
		public CheckState CheckState { get { return check.CheckState; } set { check.CheckState = value; } }
		public override string Text { get { return check.Text; } set { check.Text = value; } }
		protected override void ShowValue(object value) { check.Checked = value is bool && (bool)value; }
	}

	public class DateEdit : BaseEdit
	{
		readonly DateTimePicker picker = new DateTimePicker();
		public DateEdit()
		{
			picker.Dock = DockStyle.Fill;
			picker.ValueChanged += (s, e) => TakeValue(picker.Value);
			Controls.Add(picker);
			Size = new Size(100, 20);
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
		public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
		public DateTime DateTime { get { return picker.Value; } set { picker.Value = value; } }
		protected override void ShowValue(object value) { if (value is DateTime) picker.Value = (DateTime)value; }
	}

	public class SpinEdit : BaseEdit
	{
		readonly NumericUpDown spin = new NumericUpDown();
		public SpinEdit()
		{
			spin.Dock = DockStyle.Fill;
			spin.Maximum = decimal.MaxValue;
			spin.ValueChanged += (s, e) => TakeValue(spin.Value);
			Controls.Add(spin);
			Size = new Size(100, 20);
			Properties.LimitsChanged += (s, e) => { spin.Minimum = Properties.MinValue; spin.Maximum = Properties.MaxValue == 0 ? decimal.MaxValue : Properties.MaxValue; };
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
		public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
		public decimal Value { get { return spin.Value; } set { spin.Value = value; } }
		protected override void ShowValue(object value) { try { spin.Value = Convert.ToDecimal(value ?? 0m); } catch (Exception) { } }
	}

	public class PictureEdit : BaseEdit
	{
		readonly PictureBox picture = new PictureBox();
		public PictureEdit()
		{
			picture.Dock = DockStyle.Fill;
			Controls.Add(picture);
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }
		public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
		public Image Image { get { return picture.Image; } set { EditValue = value; } }
		protected override void ShowValue(object value)
		{
			picture.Image = value as Image;
			picture.SizeMode = Properties.SizeMode == PictureSizeMode.Clip ? PictureBoxSizeMode.Normal
				: Properties.SizeMode == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.StretchImage;
		}
	}

	public class ListBoxControl : ListBox, System.ComponentModel.ISupportInitialize
	{
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public new BorderStyles BorderStyle { get; set; }
		public void BeginInit() { BeginUpdate(); }
		public void EndInit() { EndUpdate(); }
		public void MakeItemVisible(int index) { if (index < TopIndex || index >= TopIndex + ClientSize.Height / Math.Max(1, ItemHeight)) TopIndex = index; }
	}


	/// <summary>A list of check boxes; its items are CheckedListBoxItem values.</summary>
	public class CheckedListBoxControl : CheckedListBox, System.ComponentModel.ISupportInitialize
	{
		readonly CheckedListBoxItemCollection items;

		public CheckedListBoxControl()
		{
			items = new CheckedListBoxItemCollection(this);
			CheckOnClick = true;
			base.ItemCheck += (s, e) =>
			{
				if (e.Index < items.Count) items[e.Index].CheckState = e.NewValue;
				if (ItemCheck != null) ItemCheck(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(e.Index, e.NewValue));
			};
		}

		public new CheckedListBoxItemCollection Items { get { return items; } }
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
		public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;

		public void SetItemChecked(int index, bool value) { base.SetItemChecked(index, value); }
		public void CheckAll() { for (int i = 0; i < items.Count; i++) SetItemChecked(i, true); }
		public void UnCheckAll() { for (int i = 0; i < items.Count; i++) SetItemChecked(i, false); }
		public void BeginInit() { BeginUpdate(); }
		public void EndInit() { EndUpdate(); }

		public class CheckedListBoxItemCollection : IEnumerable
		{
			readonly CheckedListBoxControl owner;
			readonly List<CheckedListBoxItem> list = new List<CheckedListBoxItem>();
			internal CheckedListBoxItemCollection(CheckedListBoxControl owner) { this.owner = owner; }
			public int Count { get { return list.Count; } }
			public CheckedListBoxItem this[int index] { get { return list[index]; } }
			public void Add(CheckedListBoxItem item) { list.Add(item); owner.BaseItems.Add(item, item.CheckState); }
			public void Add(object value) { Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value)); }
			public void Add(object value, bool isChecked) { Add(new CheckedListBoxItem(value, isChecked)); }
			public void AddRange(CheckedListBoxItem[] items) { foreach (CheckedListBoxItem i in items) Add(i); }
			public void Clear() { list.Clear(); owner.BaseItems.Clear(); }
			public void Remove(CheckedListBoxItem item) { int i = list.IndexOf(item); if (i >= 0) { list.RemoveAt(i); owner.BaseItems.RemoveAt(i); } }
			public int IndexOf(object value) { return list.FindIndex(i => i == value || Equals(i.Value, value)); }
			public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
			public void BeginUpdate() { owner.BeginUpdate(); }
			public void EndUpdate() { owner.EndUpdate(); }
			public void RemoveAt(int index) { list.RemoveAt(index); owner.BaseItems.RemoveAt(index); }
			public void Insert(int index, CheckedListBoxItem item) { list.Insert(index, item); owner.BaseItems.Insert(index, item); owner.SetItemCheckState(index, item.CheckState); }
		}

		internal ObjectCollection BaseItems { get { return base.Items; } }

		/// <summary>The items checked, in their order.</summary>
		public new List<CheckedListBoxItem> CheckedItems
		{
			get { var result = new List<CheckedListBoxItem>(); for (int i = 0; i < items.Count; i++) if (GetItemChecked(i)) result.Add(items[i]); return result; }
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Glyph, Ellipsis, Delete, Combo, DropDown, OK, Close, Plus, Minus, Redo, Undo, Left, Right, Up, Down, SpinUp, SpinDown, SpinLeft, SpinRight, Search, Clear }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
	public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
	public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }
	public enum EditValueChangedFiringMode { Default, Buffered }
	public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }

	public class EditorButton
	{
		public EditorButton() { }
		public EditorButton(ButtonPredefines kind) { Kind = kind; }
		public EditorButton(ButtonPredefines kind, string caption) : this(kind) { Caption = caption; }
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment imageAlignment, Image image)
			: this(kind, caption) { Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; Image = image; }
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment imageAlignment, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, object superTip, bool enableImageTransparency)
			: this(kind, caption, width, enabled, visible, isLeft, imageAlignment, image) { ToolTip = toolTip; Tag = tag; }
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment imageAlignment, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip)
			: this(kind, caption, width, enabled, visible, isLeft, imageAlignment, image) { ToolTip = toolTip; }
		public ButtonPredefines Kind { get; set; }
		public string Caption { get; set; }
		public Image Image { get; set; }
		public int Width { get; set; } = -1;
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
		public bool IsLeft { get; set; }
		public string ToolTip { get; set; }
		public object Tag { get; set; }
		public int Index { get; internal set; }
	}

	public class KeyShortcut
	{
		public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
		public KeyShortcut(Keys key) { Key = key; }
		public Keys Key { get; private set; }
	}

	public class EditorButtonCollection : CollectionBase
	{
		public event EventHandler Changed;
		public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
		public int Add(EditorButton button) { button.Index = Count; int i = List.Add(button); OnChanged(); return i; }
		public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) Add(b); }
		public void Insert(int index, EditorButton button) { List.Insert(index, button); OnChanged(); }
		public void Remove(EditorButton button) { List.Remove(button); OnChanged(); }
		public int IndexOf(EditorButton button) { return List.IndexOf(button); }
		protected override void OnClearComplete() { OnChanged(); }
		void OnChanged() { for (int i = 0; i < Count; i++) this[i].Index = i; if (Changed != null) Changed(this, EventArgs.Empty); }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; private set; }
	}

	public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

	public class ChangingEventArgs : CancelEventArgs
	{
		public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
		public object OldValue { get; private set; }
		public object NewValue { get; set; }
	}

	public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

	public class ConvertEditValueEventArgs : EventArgs
	{
		public ConvertEditValueEventArgs(object value) { Value = value; }
		public object Value { get; set; }
		public bool Handled { get; set; }
	}

	public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

	public class BaseContainerValidateEditorEventArgs : EventArgs
	{
		public BaseContainerValidateEditorEventArgs(object value) { Value = value; Valid = true; }
		public object Value { get; set; }
		public bool Valid { get; set; }
		public string ErrorText { get; set; }
	}

	public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

	public class ExceptionEventArgs : EventArgs
	{
		public ExceptionEventArgs(string errorText, Exception exception) { ErrorText = errorText; Exception = exception; ExceptionMode = ExceptionMode.DisplayError; }
		public string ErrorText { get; set; }
		public Exception Exception { get; private set; }
		public ExceptionMode ExceptionMode { get; set; }
		public string WindowCaption { get; set; }
	}

	public class InvalidValueExceptionEventArgs : ExceptionEventArgs
	{
		public InvalidValueExceptionEventArgs(string errorText, Exception exception, object value) : base(errorText, exception) { Value = value; }
		public object Value { get; set; }
	}

	public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

	public class CloseUpEventArgs : EventArgs
	{
		public CloseUpEventArgs(object value, bool acceptValue) { Value = value; AcceptValue = acceptValue; }
		public CloseUpEventArgs(object value, bool acceptValue, PopupCloseMode closeMode) : this(value, acceptValue) { CloseMode = closeMode; }
		public object Value { get; set; }
		public bool AcceptValue { get; set; }
		public PopupCloseMode CloseMode { get; private set; }
	}

	public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);

	public class ItemCheckEventArgs : EventArgs
	{
		public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
		public int Index { get; private set; }
		public CheckState State { get; private set; }
	}

	public class CheckedListBoxItem
	{
		public CheckedListBoxItem() { }
		public CheckedListBoxItem(object value) { Value = value; }
		public CheckedListBoxItem(object value, bool isChecked) : this(value) { CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
		public CheckedListBoxItem(object value, string description) : this(value) { Description = description; }
		public CheckedListBoxItem(object value, string description, CheckState state) : this(value, description) { CheckState = state; }
		public object Value { get; set; }
		public string Description { get; set; }
		public CheckState CheckState { get; set; }
		public bool Enabled { get; set; } = true;
		public override string ToString() { return Description ?? (Value == null ? "" : Value.ToString()); }
	}

	/// <summary>The items of a combo box editor.</summary>
	public class ComboBoxItemCollection : CollectionBase
	{
		int updateCount;
		public event EventHandler Changed;
		public object this[int index] { get { return List[index]; } set { List[index] = value; } }
		public int Add(object item) { return List.Add(item); }
		public void AddRange(object[] items) { BeginUpdate(); foreach (object o in items) List.Add(o); EndUpdate(); }
		public void AddRange(ICollection items) { BeginUpdate(); foreach (object o in items) List.Add(o); EndUpdate(); }
		public void Insert(int index, object item) { List.Insert(index, item); }
		public void Remove(object item) { List.Remove(item); }
		public int IndexOf(object item) { return item == null ? -1 : List.IndexOf(item); }
		public bool Contains(object item) { return List.Contains(item); }
		public void BeginUpdate() { updateCount++; }
		public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; OnChanged(); } }
		protected override void OnInsertComplete(int index, object value) { OnChanged(); }
		protected override void OnRemoveComplete(int index, object value) { OnChanged(); }
		protected override void OnSetComplete(int index, object oldValue, object newValue) { OnChanged(); }
		protected override void OnClearComplete() { OnChanged(); }
		void OnChanged() { if (updateCount == 0 && Changed != null) Changed(this, EventArgs.Empty); }
	}
}

namespace DevExpress.XtraEditors.Container
{
	/// <summary>The base of the controls that show in-place editors (the tree list): their tips' controller.</summary>
	public abstract class EditorContainer : System.Windows.Forms.Control
	{
		public abstract DevExpress.Utils.ToolTipController ToolTipController { get; set; }
	}
}
