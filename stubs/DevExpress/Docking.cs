// Stand-in for DevExpress.XtraBars.Docking (DevExpress WinForms dock panels): a dock panel is a captioned panel
// docked to a side of its form; panels docked as tabs share a tab control. Only the members the designer calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
	public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
	public enum DockVisibility { Visible, Hidden, AutoHide }

	public class DockPanelOptions
	{
		public bool ShowCloseButton { get; set; } = true;
		public bool ShowMaximizeButton { get; set; } = true;
		public bool ShowAutoHideButton { get; set; } = true;
		public bool AllowFloating { get; set; } = true;
		public bool FloatOnDblClick { get; set; } = true;
		public bool AllowDockFill { get; set; } = true;
	}

	public class DockingOptions
	{
		public bool ShowCloseButton { get; set; } = true;
		public bool ShowMaximizeButton { get; set; } = true;
		public bool HideImmediatelyOnAutoHide { get; set; }
		public bool FloatOnDblClick { get; set; } = true;
	}

	/// <summary>The inner area of a dock panel that holds the panel's controls.</summary>
	public class ControlContainer : Panel
	{
		public ControlContainer() { Dock = DockStyle.Fill; }
		public DockPanel Panel { get { return Parent as DockPanel ?? (Parent == null ? null : Parent.Parent as DockPanel); } }
	}

	public class FloatForm : Form
	{
		public DockPanel FloatPanel { get; internal set; }
	}

	public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);

	public class DockPanelEventArgs : EventArgs
	{
		public DockPanelEventArgs(DockPanel panel) { Panel = panel; }
		public DockPanel Panel { get; private set; }
	}

	public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);

	public class DockPanelCancelEventArgs : DockPanelEventArgs
	{
		public DockPanelCancelEventArgs(DockPanel panel) : base(panel) { }
		public bool Cancel { get; set; }
	}

	/// <summary>A captioned panel docked to a side of the form (or floating in its own window).</summary>
	public class DockPanel : Panel
	{
		DockingStyle dock = DockingStyle.Left;
		DockVisibility visibility = DockVisibility.Visible;
		readonly Label caption = new Label();
		TabControl tabs;

		public DockPanel()
		{
			caption.Dock = DockStyle.Top;
			caption.Height = 18;
			caption.BackColor = SystemColors.ActiveCaption;
			caption.ForeColor = SystemColors.ActiveCaptionText;
			base.Controls.Add(caption);
			base.Dock = DockStyle.Left;
			// the size it is given stays when its form scales to its font (AutoScaleBaseSize; Mono's fonts measure wider),
			// as the dock manager keeps a docked panel's size; scaled, the designer's panels took its window's whole width
			SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, true);
		}

		public DockPanel(bool createControlContainer, DockingStyle dock, DockManager manager) : this()
		{
			if (createControlContainer) Controls.Add(new ControlContainer());
			Dock = dock;
			Manager = manager;
		}

		public Guid ID { get; set; }
		public DockManager Manager { get; internal set; }
		public DockPanelOptions Options { get; } = new DockPanelOptions();
		public DockingStyle SavedDock { get; set; }
		public int SavedIndex { get; set; }
		public DockPanel SavedParent { get; set; }
		public bool SavedTabbed { get; set; }
		public Size FloatSize { get; set; }
		public Point FloatLocation { get; set; }
		public Size OriginalSize { get; set; }
		public int TabsPosition { get; set; }
		public bool Tabbed { get { return tabs != null; } }
		public DockPanel ParentPanel { get; private set; }
		public FloatForm FloatForm { get; private set; }
		public ControlContainer ControlContainer
		{
			get { foreach (Control c in Controls) if (c is ControlContainer) return (ControlContainer)c; return null; }
		}
		public event DockPanelEventHandler ClosedPanel;
		public event DockPanelCancelEventHandler ClosingPanel;
		public event EventHandler VisibilityChanged;

		public override string Text { get { return caption.Text; } set { caption.Text = value; base.Text = value; } }

		/// <summary>Keeps the caption docked first (at the back), so a filling container lays out below it.</summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control != caption) caption.SendToBack();
		}

		public new DockingStyle Dock
		{
			get { return dock; }
			set
			{
				dock = value;
				switch (value)
				{
					case DockingStyle.Top: base.Dock = DockStyle.Top; break;
					case DockingStyle.Bottom: base.Dock = DockStyle.Bottom; break;
					case DockingStyle.Right: base.Dock = DockStyle.Right; break;
					case DockingStyle.Fill: base.Dock = DockStyle.Fill; break;
					case DockingStyle.Float: MakeFloat(); break;
					default: base.Dock = DockStyle.Left; break;
				}
			}
		}

		public DockVisibility Visibility
		{
			get { return visibility; }
			set
			{
				if (visibility == value) return;
				visibility = value;
				Visible = value != DockVisibility.Hidden;
				if (FloatForm != null) FloatForm.Visible = Visible;
				if (VisibilityChanged != null) VisibilityChanged(this, EventArgs.Empty);
			}
		}

		public void Show() { Visibility = DockVisibility.Visible; }
		public new void Hide() { Visibility = DockVisibility.Hidden; }

		public void Close()
		{
			var e = new DockPanelCancelEventArgs(this);
			if (ClosingPanel != null) ClosingPanel(this, e);
			if (e.Cancel) return;
			Visibility = DockVisibility.Hidden;
			if (ClosedPanel != null) ClosedPanel(this, new DockPanelEventArgs(this));
		}

		public void DockTo(DockingStyle style) { Dock = style; }
		public void DockTo(DockPanel panel) { DockAsTab(panel); }
		public void MakeFloat() { MakeFloat(FloatLocation); }

		public void MakeFloat(Point location)
		{
			if (FloatForm == null)
			{
				FloatForm = new FloatForm { FloatPanel = this, Text = Text, ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.SizableToolWindow };
				FloatForm.ClientSize = FloatSize.IsEmpty ? Size : FloatSize;
				FloatForm.StartPosition = FormStartPosition.Manual;
				FloatForm.FormClosing += (s, e) => { e.Cancel = true; Close(); };
			}
			dock = DockingStyle.Float;
			FloatForm.Location = location;
			Parent = FloatForm;
			base.Dock = DockStyle.Fill;
			if (Visible) FloatForm.Show(FindTopForm());
		}

		Form FindTopForm() { return Manager != null ? Manager.Form as Form : null; }

		/// <summary>Puts this panel into a tab of the container that holds panel (made on the first call).</summary>
		public DockPanel DockAsTab(DockPanel panel)
		{
			if (panel == null || panel == this) return this;
			DockPanel container = panel.ParentPanel;
			if (container == null)
			{
				container = new DockPanel { Manager = panel.Manager, Text = panel.Text };
				container.tabs = new TabControl { Dock = DockStyle.Fill, Alignment = TabAlignment.Bottom };
				container.Controls.Add(container.tabs);
				container.tabs.BringToFront();
				Control host = panel.Parent;
				container.Dock = panel.dock == DockingStyle.Float ? DockingStyle.Bottom : panel.dock;
				container.Size = panel.Size;
				if (host != null)
				{
					int index = host.Controls.GetChildIndex(panel);
					host.Controls.Add(container);
					host.Controls.SetChildIndex(container, index);
				}
				container.AddTab(panel);
			}
			if (ParentPanel != null && ParentPanel != container) ParentPanel.RemoveTab(this);
			container.AddTab(this);
			return container;
		}

		void AddTab(DockPanel panel)
		{
			var page = new TabPage(panel.Text);
			panel.Parent = page;
			panel.base_Dock = DockStyle.Fill;
			panel.ParentPanel = this;
			tabs.TabPages.Add(page);
		}

		void RemoveTab(DockPanel panel)
		{
			foreach (TabPage page in tabs.TabPages)
				if (page.Controls.Contains(panel)) { tabs.TabPages.Remove(page); break; }
			panel.ParentPanel = null;
		}

		DockStyle base_Dock { set { base.Dock = value; } }

		/// <summary>The panel of the active tab (this panel when it holds no tabs).</summary>
		public DockPanel ActiveChild
		{
			get
			{
				if (tabs == null || tabs.SelectedTab == null) return null;
				foreach (Control c in tabs.SelectedTab.Controls) if (c is DockPanel) return (DockPanel)c;
				return null;
			}
			set
			{
				if (tabs == null || value == null) return;
				foreach (TabPage page in tabs.TabPages) if (page.Controls.Contains(value)) tabs.SelectedTab = page;
			}
		}

		public int Count { get { return tabs == null ? 0 : tabs.TabCount; } }

		/// <summary>The index of the active tab (-1 when the panel holds no tabs).</summary>
		public int ActiveChildIndex
		{
			get { return tabs == null ? -1 : tabs.SelectedIndex; }
			set { if (tabs != null && value >= 0 && value < tabs.TabCount) tabs.SelectedIndex = value; }
		}

		/// <summary>Floating panels stack vertically (the stand-in's panels never float).</summary>
		public bool FloatVertical { get; set; }

		/// <summary>Docked to the side at that place among the form's docked controls.</summary>
		public void DockTo(DockingStyle style, int index)
		{
			DockTo(style);
			if (index >= 0 && Parent != null) Parent.Controls.SetChildIndex(this, index);
		}
	}

	public class DockPanelCollection : List<DockPanel>
	{
		readonly DockManager manager;
		readonly bool hidden;
		internal DockPanelCollection(DockManager manager, bool hidden) { this.manager = manager; this.hidden = hidden; }
		public new void Add(DockPanel panel) { base.Add(panel); manager.Attach(panel, hidden); }
		public new void AddRange(IEnumerable<DockPanel> panels) { foreach (DockPanel p in panels) Add(p); }
		public DockPanel this[string name] { get { return Find(p => p.Name == name); } }
	}

	/// <summary>Keeps the dock panels of a form and puts the root panels on it.</summary>
	public class DockManager : Component, ISupportInitialize
	{
		readonly List<DockPanel> panels = new List<DockPanel>();
		Control form;

		public DockManager() { RootPanels = new DockPanelCollection(this, false); HiddenPanels = new DockPanelCollection(this, true); }
		public DockManager(IContainer container) : this() { if (container != null) container.Add(this); }

		public DockPanelCollection RootPanels { get; private set; }
		public DockPanelCollection HiddenPanels { get; private set; }
		public IList<DockPanel> Panels { get { return panels.AsReadOnly(); } }
		public DockingOptions DockingOptions { get; } = new DockingOptions();
		public List<string> TopZIndexControls { get; } = new List<string>();
		public DockPanel ActivePanel { get; set; }
		public object Images { get; set; }
		public event DockPanelEventHandler ClosedPanel;

		public Control Form
		{
			get { return form; }
			set { form = value; foreach (DockPanel p in panels) Place(p); }
		}

		public void BeginInit() { }
		public void EndInit() { }
		public void BeginUpdate() { }
		public void EndUpdate() { }

		public DockPanel AddPanel(DockingStyle dock)
		{
			var panel = new DockPanel(true, dock, this);
			RootPanels.Add(panel);
			return panel;
		}

		public void RemovePanel(DockPanel panel)
		{
			panels.Remove(panel);
			RootPanels.Remove(panel);
			HiddenPanels.Remove(panel);
			if (panel.Parent != null) panel.Parent.Controls.Remove(panel);
		}

		internal void Attach(DockPanel panel, bool hidden)
		{
			panel.Manager = this;
			if (!panels.Contains(panel)) panels.Add(panel);
			panel.ClosedPanel += (s, e) => { if (ClosedPanel != null) ClosedPanel(this, e); };
			if (hidden) panel.Visibility = DockVisibility.Hidden;
			Place(panel);
		}

		void Place(DockPanel panel)
		{
			if (form != null && panel.Parent == null && panel.Dock != DockingStyle.Float)
			{
				form.Controls.Add(panel);
				panel.BringToFront();
			}
		}

		/// <summary>The panels' layout (name, side, visibility, size) written to a file.</summary>
		public void SaveToXml(string path)
		{
			var root = new System.Xml.Linq.XElement("Layout");
			foreach (DockPanel p in panels)
				root.Add(new System.Xml.Linq.XElement("Panel", new System.Xml.Linq.XAttribute("Name", p.Name ?? ""), new System.Xml.Linq.XAttribute("Dock", p.Dock), new System.Xml.Linq.XAttribute("Visibility", p.Visibility), new System.Xml.Linq.XAttribute("Width", p.Width), new System.Xml.Linq.XAttribute("Height", p.Height)));
			root.Save(path);
		}

		/// <summary>Called by name (073's EditorMainForm): the form's layout held while its panels change, then done once.</summary>
		void SetRedraw(Control control, bool redraw) { if (redraw) control.ResumeLayout(); else control.SuspendLayout(); }
	}
}
