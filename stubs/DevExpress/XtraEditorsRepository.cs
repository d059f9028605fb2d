// Stand-in for DevExpress.XtraEditors.Repository, .Registrator, .ViewInfo, .Drawing (DevExpress WinForms): the
// repository items that describe an editor (its buttons, items, formats, read-only state) and create it. Only the
// members the designer (073) and the label designer (061) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		bool readOnly;
		public string Name { get; set; }
		public bool AutoHeight { get; set; } = true;
		public virtual bool ReadOnly { get { return readOnly; } set { readOnly = value; } }
		public bool Enabled { get; set; } = true;
		public string NullText { get; set; } = "";
		public object Tag { get; set; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
		public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public FormatInfo EditFormat { get; } = new FormatInfo();
		public BorderStyles BorderStyle { get; set; }
		public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
		public BaseEdit OwnerEdit { get; internal set; }
		public virtual string EditorTypeName { get { return "TextEdit"; } }
		public event EventHandler EditValueChanged;
		public event ButtonPressedEventHandler ButtonClick;
		public event ButtonPressedEventHandler ButtonPressed;
		public event ConvertEditValueEventHandler FormatEditValue;
		public event ConvertEditValueEventHandler ParseEditValue;
		public event KeyEventHandler KeyDown;

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>Makes the editor this item describes (the registered editor of its EditorTypeName).</summary>
		public virtual BaseEdit CreateEditor()
		{
			BaseEdit edit = Registrator.EditorRegistrationInfo.Default.CreateEditor(EditorTypeName) ?? new TextEdit();
			edit.SetProperties(this);
			OwnerEdit = edit;
			return edit;
		}

		public virtual string GetDisplayText(object editValue) { return DisplayFormat.GetDisplayText(editValue); }

		/// <summary>Ties the item to what uses it (a grid or tree column, an editor).</summary>
		public virtual void Connect(object connector) { }

		internal void RaiseEditValueChanged(object sender) { if (EditValueChanged != null) EditValueChanged(sender, EventArgs.Empty); }
		internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { if (ButtonClick != null) ButtonClick(sender, e); }
		internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) { if (ButtonPressed != null) ButtonPressed(sender, e); }
		internal void RaiseKeyDown(object sender, KeyEventArgs e) { if (KeyDown != null) KeyDown(sender, e); }
		internal bool HasFormatHandlers { get { return FormatEditValue != null || ParseEditValue != null; } }
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		public char PasswordChar { get; set; }
		public int MaxLength { get; set; }
		public CharacterCasing CharacterCasing { get; set; }
		public TextEditStyles TextEditStyle { get; set; }
		public string EditMask { get; set; }
		public DevExpress.XtraEditors.Mask.MaskProperties Mask { get; } = new DevExpress.XtraEditors.Mask.MaskProperties();
		public override string EditorTypeName { get { return "TextEdit"; } }
	}

	public class RepositoryItemMemoEdit : RepositoryItemTextEdit
	{
		public bool WordWrap { get; set; } = true;
		public bool AcceptsReturn { get; set; } = true;
		public bool AcceptsTab { get; set; }
		public ScrollBars ScrollBars { get; set; }
		public override string EditorTypeName { get { return "MemoEdit"; } }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		public RepositoryItemButtonEdit() { Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis)); }
		public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
		public override string EditorTypeName { get { return "ButtonEdit"; } }
	}

	public class RepositoryItemPopupBase : RepositoryItemButtonEdit
	{
		public bool ShowPopupShadow { get; set; }
		public event CloseUpEventHandler CloseUp;
		internal void RaiseCloseUp(object sender, CloseUpEventArgs e) { if (CloseUp != null) CloseUp(sender, e); }
	}

	public class RepositoryItemComboBox : RepositoryItemPopupBase
	{
		public RepositoryItemComboBox() { Buttons.Clear(); Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
		public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
		public int DropDownRows { get; set; } = 7;
		public bool Sorted { get; set; }
		public bool ImmediatePopup { get; set; }
		public override string EditorTypeName { get { return "ComboBoxEdit"; } }
		public event EventHandler SelectedIndexChanged;
		internal void RaiseSelectedIndexChanged(object sender) { if (SelectedIndexChanged != null) SelectedIndexChanged(sender, EventArgs.Empty); }
	}

	public class RepositoryItemDateEdit : RepositoryItemPopupBase
	{
		public DateTime MinValue { get; set; } = DateTime.MinValue;
		public DateTime MaxValue { get; set; } = DateTime.MaxValue;
		public override string EditorTypeName { get { return "DateEdit"; } }
	}

	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
	{
		decimal min, max;
		public event EventHandler LimitsChanged;
		public decimal MinValue { get { return min; } set { min = value; if (LimitsChanged != null) LimitsChanged(this, EventArgs.Empty); } }
		public decimal MaxValue { get { return max; } set { max = value; if (LimitsChanged != null) LimitsChanged(this, EventArgs.Empty); } }
		public bool IsFloatValue { get; set; } = true;
		public decimal Increment { get; set; } = 1;
		public override string EditorTypeName { get { return "SpinEdit"; } }
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		string caption;
		public event EventHandler CaptionChanged;
		public string Caption { get { return caption; } set { caption = value; if (CaptionChanged != null) CaptionChanged(this, EventArgs.Empty); } }
		public object ValueChecked { get; set; } = true;
		public object ValueUnchecked { get; set; } = false;
		public override string EditorTypeName { get { return "CheckEdit"; } }
		public DevExpress.Utils.HorzAlignment GlyphAlignment { get; set; }
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		public PictureSizeMode SizeMode { get; set; }
		public bool ShowMenu { get; set; } = true;
		public override string EditorTypeName { get { return "PictureEdit"; } }
	}

	public class RepositoryItemCollection : CollectionBase
	{
		public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
		public int Add(RepositoryItem item) { return List.Add(item); }
		public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem i in items) Add(i); }
		public void Remove(RepositoryItem item) { List.Remove(item); }
		public bool Contains(RepositoryItem item) { return List.Contains(item); }
		public RepositoryItem Add(string editorName)
		{
			var item = new RepositoryItemTextEdit();
			Add(item);
			return item;
		}
	}

	public class PersistentRepository : Component
	{
		public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
	}
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

	public class MaskProperties
	{
		public string EditMask { get; set; } = "";
		public MaskType MaskType { get; set; }
		public bool UseMaskAsDisplayFormat { get; set; }
		public bool BeepOnError { get; set; }
		public bool IgnoreMaskBlank { get; set; } = true;
	}
}

namespace DevExpress.XtraEditors.Registrator
{
	/// <summary>Marks a repository item whose static method of the given name registers its editor.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class UserRepositoryItemAttribute : Attribute
	{
		public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }
		public string RegisterMethodName { get; private set; }
	}

	public class EditorClassInfo
	{
		public EditorClassInfo(string name, Type editorType, Type repositoryType, Type viewInfoType, object painter, bool designTimeVisible)
		{
			Name = name; EditorType = editorType; PropertiesType = repositoryType; ViewInfoType = viewInfoType; Painter = painter; DesignTimeVisible = designTimeVisible;
		}
		public string Name { get; private set; }
		public Type EditorType { get; private set; }
		public Type PropertiesType { get; private set; }
		public Type ViewInfoType { get; private set; }
		public object Painter { get; private set; }
		public bool DesignTimeVisible { get; private set; }
	}

	public class EditorClassInfoCollection : List<EditorClassInfo>
	{
		public EditorClassInfo this[string name] { get { return Find(i => i.Name == name); } }
	}

	/// <summary>The editors known by name (EditorTypeName); CreateEditor makes one.</summary>
	public class EditorRegistrationInfo
	{
		public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

		EditorRegistrationInfo()
		{
			Editors.Add(new EditorClassInfo("TextEdit", typeof(TextEdit), typeof(Repository.RepositoryItemTextEdit), null, null, true));
			Editors.Add(new EditorClassInfo("MemoEdit", typeof(MemoEdit), typeof(Repository.RepositoryItemMemoEdit), null, null, true));
			Editors.Add(new EditorClassInfo("ButtonEdit", typeof(ButtonEdit), typeof(Repository.RepositoryItemButtonEdit), null, null, true));
			Editors.Add(new EditorClassInfo("ComboBoxEdit", typeof(ComboBoxEdit), typeof(Repository.RepositoryItemComboBox), null, null, true));
			Editors.Add(new EditorClassInfo("DateEdit", typeof(DateEdit), typeof(Repository.RepositoryItemDateEdit), null, null, true));
			Editors.Add(new EditorClassInfo("SpinEdit", typeof(SpinEdit), typeof(Repository.RepositoryItemSpinEdit), null, null, true));
			Editors.Add(new EditorClassInfo("CheckEdit", typeof(CheckEdit), typeof(Repository.RepositoryItemCheckEdit), null, null, true));
			Editors.Add(new EditorClassInfo("PictureEdit", typeof(PictureEdit), typeof(Repository.RepositoryItemPictureEdit), null, null, true));
		}

		public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

		internal BaseEdit CreateEditor(string name)
		{
			EditorClassInfo info = Editors.FindLast(i => i.Name == name);
			return info == null ? null : (BaseEdit)Activator.CreateInstance(info.EditorType);
		}
	}
}

namespace DevExpress.XtraEditors.ViewInfo
{
	public class BaseEditViewInfo
	{
		public BaseEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item) { Item = item; }
		public DevExpress.XtraEditors.Repository.RepositoryItem Item { get; private set; }
		public object EditValue { get; set; }
	}

	public class TextEditViewInfo : BaseEditViewInfo
	{
		public TextEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item) : base(item) { }
	}

	public class PopupBaseEditViewInfo : TextEditViewInfo
	{
		readonly Control owner;
		public PopupBaseEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item, Control owner) : base(item) { this.owner = owner; }
		public System.Drawing.Rectangle Bounds { get { return owner.ClientRectangle; } }
	}

	public class MemoEditViewInfo : TextEditViewInfo
	{
		public MemoEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item) : base(item) { }
	}
}

namespace DevExpress.XtraEditors.Drawing
{
	public class BaseEditPainter { }
	public class TextEditPainter : BaseEditPainter { }
	public class MemoEditPainter : TextEditPainter { }
}

namespace DevExpress.XtraEditors.Popup
{
	using System.Drawing;

	public class PopupBaseForm : Form
	{
		public PopupBaseForm(PopupBaseEdit ownerEdit)
		{
			OwnerEdit = ownerEdit;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Size = new Size(200, 200);
			Deactivate += (s, e) => Hide();
		}
		public PopupBaseEdit OwnerEdit { get; private set; }
	}

	public class PopupBaseSizeableForm : PopupBaseForm
	{
		public PopupBaseSizeableForm(PopupBaseEdit ownerEdit) : base(ownerEdit) { FormBorderStyle = FormBorderStyle.SizableToolWindow; ControlBox = false; Text = ""; }
	}

}
