// Stand-in for DevExpress.XtraBars (DevExpress WinForms bars): bars are WinForms tool strips, the main menu a
// MenuStrip, the status bar a StatusStrip, sub items drop-downs and popup menus context menu strips. Only the members
// the designer (073) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
	public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
	public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }
	public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
	public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
		public BarItem Item { get; private set; }
		public BarItemLink Link { get; private set; }
	}

	public delegate void ShortcutItemClickEventHandler(object sender, ShortcutItemClickEventArgs e);

	public class ShortcutItemClickEventArgs : ItemClickEventArgs
	{
		public ShortcutItemClickEventArgs(BarItem item, BarItemLink link, BarShortcut shortcut) : base(item, link) { Shortcut = shortcut; }
		public BarShortcut Shortcut { get; private set; }
		public bool Cancel { get; set; }
	}

	/// <summary>A key combination of a bar item.</summary>
	public class BarShortcut
	{
		public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
		public BarShortcut(Keys key) { Key = key; }
		public BarShortcut(Shortcut shortcut) { Key = (Keys)shortcut; }
		public Keys Key { get; private set; }
		public bool IsExist { get { return Key != Keys.None; } }
		public override string ToString() { return IsExist ? new KeysConverter().ConvertToString(Key) : ""; }
	}

	public class BarManagerCategory
	{
		public BarManagerCategory() { }
		public BarManagerCategory(string name) { Name = name; }
		public BarManagerCategory(string name, Guid guid) { Name = name; Guid = guid; }
		public string Name { get; set; }
		public Guid Guid { get; set; }
	}

	public class BarManagerCategoryCollection : List<BarManagerCategory>
	{
	}

	/// <summary>Holds the bars and items of a form and builds their tool strips on EndInit.</summary>
	public class BarManager : Component, ISupportInitialize
	{
		readonly BarsCollection bars;
		readonly BarItems items;
		readonly List<BarDockControl> dockControls = new List<BarDockControl>();
		int initCount;
		Control form;

		public BarManager() { bars = new BarsCollection(this); items = new BarItems(this); }
		public BarManager(IContainer container) : this() { if (container != null) container.Add(this); }

		public BarsCollection Bars { get { return bars; } }
		public BarItems Items { get { return items; } }
		public List<BarDockControl> DockControls { get { return dockControls; } }
		public BarManagerCategoryCollection Categories { get; } = new BarManagerCategoryCollection();
		public Docking.DockManager DockManager { get; set; }
		public Bar MainMenu { get; set; }
		public Bar StatusBar { get; set; }
		public int MaxItemId { get; set; }
		public bool AllowCustomization { get; set; }
		public bool AllowQuickCustomization { get; set; }
		public bool AllowShowToolbarsPopup { get; set; }
		public bool AllowMoveBarOnToolbar { get; set; }
		public bool UseF10KeyForMenu { get; set; }
		public bool ShowFullMenus { get; set; }
		public object Images { get; set; }
		public object Controller { get; set; }
		public event ItemClickEventHandler ItemClick;
		public event ShortcutItemClickEventHandler ShortcutItemClick;

		public Control Form
		{
			get { return form; }
			set { form = value; if (initCount == 0) Build(); }
		}

		public void BeginInit() { initCount++; }
		public void EndInit() { if (initCount > 0) initCount--; if (initCount == 0) Build(); }
		public void BeginUpdate() { initCount++; }
		public void EndUpdate() { EndInit(); }
		public void ForceInitialize() { Build(); }

		internal ImageList ImageList { get { return Images as ImageList; } }

		internal void RaiseItemClick(BarItem item, BarItemLink link)
		{
			if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(item, link));
		}

		internal bool RaiseShortcut(BarItem item)
		{
			if (ShortcutItemClick == null) return false;
			var e = new ShortcutItemClickEventArgs(item, null, item.ItemShortcut);
			ShortcutItemClick(this, e);
			return e.Cancel;
		}

		BarDockControl DockControlFor(BarDockStyle style)
		{
			DockStyle wanted = style == BarDockStyle.Bottom ? DockStyle.Bottom : style == BarDockStyle.Left ? DockStyle.Left
				: style == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
			foreach (BarDockControl dc in dockControls)
				if (dc.Dock == wanted) return dc;
			return null;
		}

		/// <summary>Builds a strip for each bar and puts it in the dock control of its side (or on the form).</summary>
		internal void Build()
		{
			if (initCount > 0 || form == null) return;
			var rows = new List<Bar>(bars);
			rows.Sort((a, b) => a.DockRow != b.DockRow ? b.DockRow.CompareTo(a.DockRow) : b.DockCol.CompareTo(a.DockCol));
			foreach (Bar bar in rows)
			{
				ToolStrip strip = bar.BuildStrip();
				if (strip.Parent != null) continue;
				BarDockControl dc = DockControlFor(bar.DockStyle);
				Control host = (Control)dc ?? form;
				if (bar == MainMenu && form is Form && strip is MenuStrip)
					((Form)form).MainMenuStrip = (MenuStrip)strip;
				host.Controls.Add(strip);
				if (dc != null) dc.Visible = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) foreach (Bar bar in bars) bar.DisposeStrip();
			base.Dispose(disposing);
		}

		/// <summary>The in-place editors of the bars' edit items.</summary>
		public List<DevExpress.XtraEditors.Repository.RepositoryItem> RepositoryItems { get; } = new List<DevExpress.XtraEditors.Repository.RepositoryItem>();
	}

	public class BarsCollection : List<Bar>
	{
		readonly BarManager manager;
		internal BarsCollection(BarManager manager) { this.manager = manager; }
		public new void Add(Bar bar) { bar.Manager = manager; base.Add(bar); }
		public new void AddRange(IEnumerable<Bar> bars) { foreach (Bar b in bars) Add(b); }
		public Bar this[string name] { get { return Find(b => b.BarName == name); } }
	}

	public class BarItems : List<BarItem>
	{
		readonly BarManager manager;
		internal BarItems(BarManager manager) { this.manager = manager; }
		public new void Add(BarItem item) { item.Manager = manager; if (!Contains(item)) base.Add(item); }
		public new void AddRange(IEnumerable<BarItem> items) { foreach (BarItem i in items) Add(i); }
		public BarItem this[string name] { get { return Find(i => i.Name == name); } }
	}

	/// <summary>The place of an item in a bar, menu or sub item.</summary>
	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) : this(item, false) { }
		public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
		public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup) : this(item, beginGroup) { }
		public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool paint, int width, Image glyph, BarItemPaintStyle style)
			: this(item, beginGroup) { }
		public BarItem Item { get; set; }
		public bool BeginGroup { get; set; }
	}

	[Flags]
	public enum BarLinkUserDefines { None = 0, Caption = 1, PaintStyle = 2, Width = 4, Glyph = 8 }

	public class LinksInfo : List<LinkPersistInfo>
	{
		readonly ILinksOwner owner;
		internal LinksInfo(ILinksOwner owner) { this.owner = owner; }
		public new void Add(LinkPersistInfo info) { base.Add(info); owner.AddLink(info.Item, info.BeginGroup); }
		public new void AddRange(IEnumerable<LinkPersistInfo> infos) { foreach (LinkPersistInfo i in infos) Add(i); }
		/// <summary>The links go with their infos, as the library makes its links from the infos again at EndInit.</summary>
		public new void Clear() { base.Clear(); owner.ClearLinks(); }
	}

	interface ILinksOwner
	{
		BarItemLink AddLink(BarItem item, bool beginGroup);
		void ClearLinks();
	}

	/// <summary>One appearance of an item in a bar or menu.</summary>
	public class BarItemLink
	{
		internal BarItemLink(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
		public BarItem Item { get; private set; }
		public bool BeginGroup { get; set; }
		public bool Visible { get { return Item.Visibility != BarItemVisibility.Never; } }
		public string Caption { get { return Item.Caption; } }
		public object Data { get; set; }
	}

	public class BarItemLinkCollection : List<BarItemLink>
	{
	}

	/// <summary>Items and links shared by a bar, a sub item and a popup menu.</summary>
	public abstract class LinksHolder : ILinksOwner
	{
		readonly BarItemLinkCollection links = new BarItemLinkCollection();
		LinksInfo persist;

		public BarItemLinkCollection ItemLinks { get { return links; } }
		public LinksInfo LinksPersistInfo { get { return persist ?? (persist = new LinksInfo(this)); } }

		public BarItemLink AddItem(BarItem item) { return AddLink(item, false); }
		public void AddItems(BarItem[] items) { foreach (BarItem i in items) AddItem(i); }
		public BarItemLink InsertItem(BarItemLink before, BarItem item)
		{
			var link = new BarItemLink(item, false);
			int index = before == null ? -1 : links.IndexOf(before);
			if (index < 0) links.Add(link); else links.Insert(index, link);
			OnLinksChanged();
			return link;
		}
		public void RemoveLink(BarItemLink link) { links.Remove(link); OnLinksChanged(); }
		public void ClearLinks() { links.Clear(); OnLinksChanged(); }

		public BarItemLink AddLink(BarItem item, bool beginGroup)
		{
			var link = new BarItemLink(item, beginGroup);
			links.Add(link);
			OnLinksChanged();
			return link;
		}

		protected virtual void OnLinksChanged() { }

		/// <summary>Fills a strip item collection with the links' items.</summary>
		internal void Fill(ToolStripItemCollection target, bool inMenu)
		{
			target.Clear();
			foreach (BarItemLink link in links)
			{
				if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
				target.Add(link.Item.CreateStripItem(link, inMenu));
			}
		}
	}

	/// <summary>A toolbar, the main menu or the status bar.</summary>
	public class Bar : LinksHolder
	{
		ToolStrip strip;
		bool visible = true;

		public Bar() { }
		public Bar(BarManager manager) { manager.Bars.Add(this); }
		public Bar(BarManager manager, string name) : this(manager) { BarName = name; Text = name; }

		public BarManager Manager { get; internal set; }
		public string BarName { get; set; }
		public string Text { get; set; }
		public BarCanDockStyle CanDockStyle { get; set; }
		public BarDockStyle DockStyle { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public int Offset { get; set; }
		public Point FloatLocation { get; set; }
		public int BarItemVertIndent { get; set; }
		public int BarItemHorzIndent { get; set; }
		public Size FloatSize { get; set; }
		public OptionsBar OptionsBar { get; } = new OptionsBar();
		public bool Visible { get { return visible; } set { visible = value; if (strip != null) strip.Visible = value; } }

		public void ApplyDockRowCol() { }

		internal ToolStrip BuildStrip()
		{
			if (strip == null)
			{
				bool menu = Manager != null && Manager.MainMenu == this;
				strip = menu ? new MenuStrip() : Manager != null && Manager.StatusBar == this ? new StatusStrip() : new ToolStrip();
				strip.Text = Text;
				strip.Name = BarName;
				strip.Visible = visible;
				strip.ImageList = Manager == null ? null : Manager.ImageList;
				strip.Dock = System.Windows.Forms.DockStyle.Top;
				if (DockStyle == BarDockStyle.Bottom) strip.Dock = System.Windows.Forms.DockStyle.Bottom;
			}
			Fill(strip.Items, strip is MenuStrip);
			return strip;
		}

		protected override void OnLinksChanged() { if (strip != null) Fill(strip.Items, strip is MenuStrip); }

		internal void DisposeStrip() { if (strip != null) strip.Dispose(); }
	}

	public class OptionsBar
	{
		public bool AllowQuickCustomization { get; set; }
		public bool DrawDragBorder { get; set; }
		public bool MultiLine { get; set; }
		public bool UseWholeRow { get; set; }
		public bool DisableCustomization { get; set; }
		public bool DisableClose { get; set; }
		public bool AllowDelete { get; set; }
		public bool DrawSizeGrip { get; set; }
		public bool RotateWhenVertical { get; set; }
	}

	/// <summary>An item; each link of it is shown by a tool strip item that follows its caption, glyph and state.</summary>
	public abstract class BarItem : Component
	{
		readonly List<ToolStripItem> shown = new List<ToolStripItem>();
		string caption;
		Image glyph;
		bool enabled = true;
		BarItemVisibility visibility = BarItemVisibility.Always;
		int imageIndex = -1;
		string hint;

		protected BarItem() { }

		public BarManager Manager { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
		public object Tag { get; set; }
		public BarShortcut ItemShortcut { get; set; } = BarShortcut.Empty;
		public BarItemPaintStyle PaintStyle { get; set; }
		public BarManagerCategory Category { get; set; }
		public string Description { get; set; }
		public Image LargeGlyph { get; set; }
		public int Width { get; set; }
		public BarItemLinkCollection Links { get; } = new BarItemLinkCollection();
		public event ItemClickEventHandler ItemClick;

		public string Caption { get { return caption; } set { caption = value; Sync(); } }
		public Image Glyph { get { return glyph; } set { glyph = value; Sync(); } }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Sync(); } }
		public string Hint { get { return hint; } set { hint = value; Sync(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; Sync(); } }
		public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Sync(); } }

		public void PerformClick() { OnClick(null); }

		protected virtual void OnClick(BarItemLink link)
		{
			if (!enabled) return;
			if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this, link));
			if (Manager != null) Manager.RaiseItemClick(this, link);
		}

		protected virtual ToolStripItem NewStripItem(bool inMenu)
		{
			return inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
		}

		internal ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
		{
			ToolStripItem item = NewStripItem(inMenu);
			item.Tag = this;
			item.Click += (s, e) => OnClick(link);
			item.Disposed += (s, e) => shown.Remove(item);
			shown.Add(item);
			if (!Links.Contains(link)) Links.Add(link);
			Apply(item);
			return item;
		}

		protected void Sync() { foreach (ToolStripItem i in shown.ToArray()) Apply(i); }

		protected virtual void Apply(ToolStripItem item)
		{
			item.Text = caption;
			item.ToolTipText = string.IsNullOrEmpty(hint) ? caption : hint;
			item.Enabled = enabled;
			item.Visible = visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing;
			if (glyph != null) item.Image = glyph;
			else if (imageIndex >= 0 && Manager != null && Manager.ImageList != null && imageIndex < Manager.ImageList.Images.Count)
				item.Image = Manager.ImageList.Images[imageIndex];
			if (item is ToolStripButton && item.Image != null && PaintStyle != BarItemPaintStyle.CaptionGlyph)
				item.DisplayStyle = ToolStripItemDisplayStyle.Image;
			var menuItem = item as ToolStripMenuItem;
			if (menuItem != null && ItemShortcut.IsExist)
			{
				try { menuItem.ShortcutKeys = ItemShortcut.Key; } catch (InvalidEnumArgumentException) { }
			}
		}
	}

	public class BarButtonItem : BarItem
	{
		bool down;
		public BarButtonItem() { }
		public BarButtonItem(BarManager manager, string caption) { Caption = caption; if (manager != null) manager.Items.Add(this); }
		public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
		public BarButtonStyle ButtonStyle { get; set; }
		public bool AllowAllUp { get; set; }
		public int GroupIndex { get; set; }
		public bool ActAsDropDown { get; set; }
		public PopupMenu DropDownControl { get; set; }
		public bool DropDownEnabled { get; set; } = true;
		public event ItemClickEventHandler DownChanged;

		public bool Down
		{
			get { return down; }
			set { if (down == value) return; down = value; Sync(); if (DownChanged != null) DownChanged(this, new ItemClickEventArgs(this, null)); }
		}

		protected override void OnClick(BarItemLink link)
		{
			if (ButtonStyle == BarButtonStyle.Check) Down = AllowAllUp || GroupIndex == 0 ? !Down : true;
			base.OnClick(link);
		}

		protected override ToolStripItem NewStripItem(bool inMenu)
		{
			if (DropDownControl != null && (ButtonStyle == BarButtonStyle.DropDown || ActAsDropDown))
			{
				var split = new ToolStripSplitButton();
				split.DropDownOpening += (s, e) => DropDownControl.Fill(split.DropDownItems, true);
				split.DropDownItems.Add(new ToolStripSeparator());
				return split;
			}
			return base.NewStripItem(inMenu);
		}

		protected override void Apply(ToolStripItem item)
		{
			base.Apply(item);
			if (item is ToolStripButton) ((ToolStripButton)item).Checked = down;
			if (item is ToolStripMenuItem) ((ToolStripMenuItem)item).Checked = down;
		}
		public Guid CategoryGuid { get; set; }
	}

	public class BarLargeButtonItem : BarButtonItem
	{
		public BarLargeButtonItem() { }
		public BarLargeButtonItem(BarManager manager, string caption) : base(manager, caption) { }
		public Image LargeGlyphDisabled { get; set; }
		public int CaptionAlignment { get; set; }
	}

	public class BarStaticItem : BarItem
	{
		public int LeftIndent { get; set; }
		public int RightIndent { get; set; }
		public bool AutoSize { get; set; }
		public StringAlignment TextAlignment { get; set; }
		protected override ToolStripItem NewStripItem(bool inMenu) { return new ToolStripLabel(); }
	}

	public class BarCheckItem : BarItem
	{
		bool check;
		public bool Checked { get { return check; } set { check = value; Sync(); } }
		protected override void OnClick(BarItemLink link) { Checked = !Checked; base.OnClick(link); }
		protected override void Apply(ToolStripItem item)
		{
			base.Apply(item);
			if (item is ToolStripButton) ((ToolStripButton)item).Checked = check;
			if (item is ToolStripMenuItem) ((ToolStripMenuItem)item).Checked = check;
		}
	}

	/// <summary>A drop-down of further items.</summary>
	public class BarSubItem : BarItem, ILinksOwner
	{
		readonly SubLinks holder;
		public BarSubItem() { holder = new SubLinks(this); }
		public BarSubItem(BarManager manager, string caption) : this() { Caption = caption; if (manager != null) manager.Items.Add(this); }

		public BarItemLinkCollection ItemLinks { get { return holder.ItemLinks; } }
		public LinksInfo LinksPersistInfo { get { return holder.LinksPersistInfo; } }
		public BarItemLink AddItem(BarItem item) { return holder.AddItem(item); }
		public void AddItems(BarItem[] items) { holder.AddItems(items); }
		public BarItemLink InsertItem(BarItemLink before, BarItem item) { return holder.InsertItem(before, item); }
		public void RemoveLink(BarItemLink link) { holder.RemoveLink(link); }
		public void ClearLinks() { holder.ClearLinks(); }
		BarItemLink ILinksOwner.AddLink(BarItem item, bool beginGroup) { return holder.AddLink(item, beginGroup); }
		public event EventHandler Popup;

		protected override ToolStripItem NewStripItem(bool inMenu)
		{
			ToolStripDropDownItem item = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			holder.Fill(item.DropDownItems, true);
			item.DropDownOpening += (s, e) => { if (Popup != null) Popup(this, EventArgs.Empty); };
			return item;
		}

		sealed class SubLinks : LinksHolder
		{
			readonly BarSubItem owner;
			public SubLinks(BarSubItem owner) { this.owner = owner; }
			protected override void OnLinksChanged() { owner.Refill(); }
		}

		void Refill() { Sync(); }

		protected override void Apply(ToolStripItem item)
		{
			base.Apply(item);
			var dd = item as ToolStripDropDownItem;
			if (dd != null && dd.DropDownItems.Count != holder.ItemLinks.Count) holder.Fill(dd.DropDownItems, true);
		}
	}

	public class BarEditItem : BarItem
	{
		public DevExpress.XtraEditors.Repository.RepositoryItem Edit { get; set; }
		public object EditValue { get; set; }
		public event EventHandler EditValueChanged;
		protected override ToolStripItem NewStripItem(bool inMenu)
		{
			var box = new ToolStripTextBox();
			box.TextChanged += (s, e) => { EditValue = box.Text; if (EditValueChanged != null) EditValueChanged(this, e); };
			return box;
		}
	}

	/// <summary>A context menu of bar items.</summary>
	public class PopupMenu : LinksHolder, IComponent, ISupportInitialize
	{
		public PopupMenu() { }
		public PopupMenu(IContainer container) { if (container != null) container.Add(this); }
		public PopupMenu(BarManager manager) { Manager = manager; }
		public BarManager Manager { get; set; }
		public string Name { get; set; }
		public bool Visible { get; private set; }
		public ISite Site { get; set; }
		public event EventHandler Disposed;
		public event CancelEventHandler BeforePopup;
		public event EventHandler Popup;
		public event EventHandler CloseUp;

		public void BeginInit() { }
		public void EndInit() { }

		public void ShowPopup(Point screenPoint)
		{
			var e = new CancelEventArgs();
			if (BeforePopup != null) BeforePopup(this, e);
			if (e.Cancel) return;
			var menu = new ContextMenuStrip();
			Fill(menu.Items, true);
			menu.Closed += (s, a) => { Visible = false; if (CloseUp != null) CloseUp(this, EventArgs.Empty); };
			Visible = true;
			if (Popup != null) Popup(this, EventArgs.Empty);
			menu.Show(screenPoint);
		}

		public void ShowPopup(BarManager manager, Point screenPoint) { Manager = manager; ShowPopup(screenPoint); }
		public void HidePopup() { Visible = false; }
		public void Dispose() { if (Disposed != null) Disposed(this, EventArgs.Empty); }
	}

	/// <summary>The strip of one side of the form; bars docked to that side are laid out in it.</summary>
	public class BarDockControl : Panel
	{
		public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
	}
}

namespace DevExpress.XtraBars.Controls
{
	public class CustomControl : System.Windows.Forms.Control
	{
	}
}
