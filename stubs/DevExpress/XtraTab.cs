// Stand-in for DevExpress.XtraTab, DevExpress.XtraTabbedMdi and DevExpress.XtraNavBar (DevExpress WinForms): a tab
// control over the WinForms TabControl, MDI children shown as tabs of their parent, a navigation bar of item groups
// shown as a tree. Only the members the designer (073) calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
	[Flags]
	public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 8 }

	public class XtraTabPage : TabPage
	{
		public XtraTabPage() { }
		public XtraTabPage(string text) : base(text) { }
		public bool PageVisible { get; set; } = true;
		public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }
		public Image Image { get; set; }
		public string Tooltip { get; set; }
	}

	public class XtraTabPageCollection
	{
		readonly XtraTabControl owner;
		internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
		public int Count { get { return owner.TabPages.Count; } }
		public XtraTabPage this[int index] { get { return (XtraTabPage)owner.TabPages[index]; } }
		public void Add(XtraTabPage page) { if (!owner.TabPages.Contains(page)) owner.TabPages.Add(page); }
		public XtraTabPage Add(string text) { var p = new XtraTabPage(text); Add(p); return p; }
		public void AddRange(XtraTabPage[] pages) { foreach (XtraTabPage p in pages) Add(p); }
		public void Remove(XtraTabPage page) { owner.TabPages.Remove(page); }
		public bool Contains(XtraTabPage page) { return owner.TabPages.Contains(page); }
		public int IndexOf(XtraTabPage page) { return owner.TabPages.IndexOf(page); }
	}

	public class TabPageChangedEventArgs : EventArgs
	{
		public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
		public XtraTabPage PrevPage { get; private set; }
		public XtraTabPage Page { get; private set; }
	}

	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	public class XtraTabControl : TabControl, ISupportInitialize
	{
		XtraTabPage previous;
		public XtraTabControl()
		{
			Pages = new XtraTabPageCollection(this);
			SelectedIndexChanged += (s, e) =>
			{
				var now = SelectedTab as XtraTabPage;
				if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(previous, now));
				previous = now;
			};
		}
		public new XtraTabPageCollection TabPages { get { return Pages; } }
		XtraTabPageCollection Pages { get; set; }
		internal TabControl.TabPageCollection BasePages { get { return base.TabPages; } }
		public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
		public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }
		public TabButtons HeaderButtons { get; set; }
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
		public event TabPageChangedEventHandler SelectedPageChanged;
		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace DevExpress.XtraTabbedMdi
{
	/// <summary>Shows the MDI children of its parent form maximized, as tabbed documents do.</summary>
	public class XtraTabbedMdiManager : Component, ISupportInitialize
	{
		Form parent;
		public XtraTabbedMdiManager() { }
		public XtraTabbedMdiManager(IContainer container) { if (container != null) container.Add(this); }
		public DevExpress.XtraTab.TabButtons HeaderButtons { get; set; }
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
		public event EventHandler SelectedPageChanged;

		public Form MdiParent
		{
			get { return parent; }
			set
			{
				parent = value;
				if (parent != null) parent.MdiChildActivate += (s, e) =>
				{
					Form child = parent.ActiveMdiChild;
					if (child != null && child.WindowState != FormWindowState.Maximized) child.WindowState = FormWindowState.Maximized;
					if (SelectedPageChanged != null) SelectedPageChanged(this, EventArgs.Empty);
				};
			}
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace DevExpress.XtraNavBar
{
	[Flags]
	public enum NavBarDragDrop { None = 0, AllowDrag = 1, AllowDrop = 2, AllowOuterDrop = 4, Default = 8 }

	public class NavElement
	{
		public string Caption { get; set; }
		public string Hint { get; set; }
		public object Tag { get; set; }
		public bool Visible { get; set; } = true;
		public string Name { get; set; }
		public int SmallImageIndex { get; set; } = -1;
		public int LargeImageIndex { get; set; } = -1;
	}

	public class NavBarItem : NavElement
	{
		public bool Enabled { get; set; } = true;
		public event EventHandler LinkClicked;
		internal void RaiseClicked() { if (LinkClicked != null) LinkClicked(this, EventArgs.Empty); }
	}

	public class NavBarItemLink
	{
		public NavBarItemLink(NavBarItem item) { Item = item; }
		public NavBarItem Item { get; private set; }
		public NavBarGroup Group { get; internal set; }
		public string Caption { get { return Item.Caption; } }
	}

	public class NavLinkCollection : List<NavBarItemLink>
	{
		readonly NavBarGroup group;
		internal NavLinkCollection(NavBarGroup group) { this.group = group; }
		public new void Add(NavBarItemLink link) { link.Group = group; base.Add(link); group.Changed(); }
		public NavBarItemLink Add(NavBarItem item) { var l = new NavBarItemLink(item); Add(l); return l; }
	}

	public class NavBarGroup : NavElement
	{
		public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
		public NavBarGroup(string caption) : this() { Caption = caption; }
		public NavLinkCollection ItemLinks { get; private set; }
		public bool Expanded { get; set; }
		public NavBarControl NavBar { get; internal set; }
		internal void Changed() { if (NavBar != null) NavBar.Rebuild(); }
	}

	public class NavGroupCollection : List<NavBarGroup>
	{
		readonly NavBarControl owner;
		internal NavGroupCollection(NavBarControl owner) { this.owner = owner; }
		public new void Add(NavBarGroup group) { group.NavBar = owner; base.Add(group); owner.Rebuild(); }
		public NavBarGroup Add() { var g = new NavBarGroup(); Add(g); return g; }
	}

	public class NavItemCollection : List<NavBarItem>
	{
	}

	public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

	public class NavBarLinkEventArgs : EventArgs
	{
		public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
		public NavBarItemLink Link { get; private set; }
	}

	/// <summary>Groups of items shown as a tree: a group per root node, its items under it. Items drag as their link.</summary>
	public class NavBarControl : Control, ISupportInitialize
	{
		readonly TreeView tree = new TreeView();
		int initCount;

		public NavBarControl()
		{
			Groups = new NavGroupCollection(this);
			tree.Dock = DockStyle.Fill;
			tree.ShowLines = false;
			tree.HideSelection = false;
			tree.ItemDrag += (s, e) =>
			{
				var link = ((TreeNode)e.Item).Tag as NavBarItemLink;
				if (link != null && (DragDropFlags & NavBarDragDrop.AllowDrag) != 0) tree.DoDragDrop(link, DragDropEffects.Copy | DragDropEffects.Move);
			};
			tree.NodeMouseClick += (s, e) =>
			{
				var link = e.Node.Tag as NavBarItemLink;
				if (link == null) return;
				link.Item.RaiseClicked();
				if (LinkClicked != null) LinkClicked(this, new NavBarLinkEventArgs(link));
			};
			Controls.Add(tree);
		}

		public NavGroupCollection Groups { get; private set; }
		public NavItemCollection Items { get; } = new NavItemCollection();
		public object View { get; set; }
		public object SmallImages { get; set; }
		public object LargeImages { get; set; }
		public NavBarDragDrop DragDropFlags { get; set; }
		public event NavBarLinkEventHandler LinkClicked;
		public override bool AllowDrop { get { return tree.AllowDrop; } set { tree.AllowDrop = value; } }

		public void BeginInit() { initCount++; }
		public void EndInit() { if (initCount > 0) initCount--; Rebuild(); }
		public void BeginUpdate() { BeginInit(); }
		public void EndUpdate() { EndInit(); }

		internal void Rebuild()
		{
			if (initCount > 0) return;
			tree.ImageList = SmallImages as ImageList;
			tree.BeginUpdate();
			tree.Nodes.Clear();
			foreach (NavBarGroup g in Groups)
			{
				TreeNode gn = tree.Nodes.Add(g.Caption);
				gn.Tag = g;
				gn.ToolTipText = g.Hint;
				foreach (NavBarItemLink l in g.ItemLinks)
				{
					TreeNode n = gn.Nodes.Add(l.Caption);
					n.Tag = l;
					n.ToolTipText = l.Item.Hint;
					n.ImageIndex = n.SelectedImageIndex = l.Item.SmallImageIndex;
				}
				if (g.Expanded) gn.Expand();
			}
			tree.EndUpdate();
		}
	}
}

namespace DevExpress.XtraNavBar.ViewInfo
{
	public class BaseViewInfoRegistrator { }
	public class NavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator { }
}
