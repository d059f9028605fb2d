// Stand-in for the parts of Mono.Android and the AndroidX AppCompat, DrawerLayout, Core and Material bindings that the
// Android forms' launcher (154's MainActivity, its ActionBarManager and NavigationMenuManager) calls:
// the support action bar and toolbar, the drawer and its toggle, the search view, the navigation view's menu, the
// relative layout and the soft keyboard. Nothing is drawn or shown: a menu keeps its items, an action bar its title,
// subtitle and whether it shows, a drawer whether it is open, the search view its query.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Views
{
    public interface IMenu : Android.Runtime.IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        void RemoveItem(int id);
        void Clear();
        int Size();
        IMenuItem GetItem(int index);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, Java.Lang.ICharSequence title);
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
    }

    public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }

    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }

    /// <summary>A menu that keeps its items (in their order of adding).</summary>
    public class Menu : Java.Lang.Object, ISubMenu
    {
        readonly List<IMenuItem> items = new List<IMenuItem>();

        public Menu() { }

        Menu(MenuItemImpl item) { Item = item; }

        public IMenuItem Item { get; }

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItemImpl(groupId, itemId, order, title);
            items.Add(item);
            return item;
        }

        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var item = (MenuItemImpl)Add(groupId, itemId, order, title);
            return new Menu(item);
        }

        public ISubMenu AddSubMenu(int groupId, int itemId, int order, Java.Lang.ICharSequence title) => AddSubMenu(groupId, itemId, order, title?.ToString());

        public IMenuItem FindItem(int id) => items.Find(i => i.ItemId == id);
        public void RemoveItem(int id) => items.RemoveAll(i => i.ItemId == id);
        public void Clear() => items.Clear();
        public int Size() => items.Count;
        public IMenuItem GetItem(int index) => items[index];
    }

    /// <summary>A menu's item: keeps its title, icon, whether it is enabled, its action view and how it shows.</summary>
    class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        public MenuItemImpl(int groupId, int itemId, int order, string title)
        {
            GroupId = groupId;
            ItemId = itemId;
            Order = order;
            TitleFormatted = title;
        }

        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string TitleFormatted { get; set; }
        public Drawable Icon { get; private set; }
        public bool IsEnabled { get; private set; } = true;
        public View ActionView { get; private set; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        // the resource's drawable: no image is decoded here (an empty bitmap)
        public IMenuItem SetIcon(int iconRes) => SetIcon(new global::Android.Graphics.Drawables.BitmapDrawable(null));
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public void SetShowAsAction(ShowAsAction actionEnum) { }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    [Flags]
    public enum ShowFlags { Implicit = 1, Forced = 2 }
}

namespace Android.Widget
{
    public enum LayoutRules { AlignParentTop = 10, AlignParentBottom = 12, Below = 3, Above = 2, CenterInParent = 13, AlignParentLeft = 9, AlignParentRight = 11, CenterHorizontal = 14 }

    public class RelativeLayout : Android.Views.ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public RelativeLayout(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context) { }
        public RelativeLayout(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context) { }
        public RelativeLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

        public new class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            readonly int[] rules = new int[22];
            public void AddRule(LayoutRules verb) { rules[(int)verb] = -1; }
            public void AddRule(LayoutRules verb, int subject) { rules[(int)verb] = subject; }
            public void RemoveRule(LayoutRules verb) { rules[(int)verb] = 0; }
            public int[] GetRules() => rules;
        }
    }
}

namespace AndroidX.AppCompat.App
{
    /// <summary>The support action bar: keeps its title, subtitle and whether it shows.</summary>
    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public bool IsShowing { get; private set; } = true;
        public void Show() { IsShowing = true; }
        public void Hide() { IsShowing = false; }
        public Context ThemedContext => global::Android.App.Application.Context;
        public void SetDisplayShowHomeEnabled(bool showHome) { }
        public void SetDisplayUseLogoEnabled(bool useLogo) { }
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
        public void SetDisplayShowCustomEnabled(bool showCustom) { }
        public void SetCustomView(View view, LayoutParams layoutParams) { }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public void SetHomeButtonEnabled(bool enabled) { }

        public class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height, int gravity) : base(width, height) { }
        }
    }

    /// <summary>The drawer's toggle on the toolbar: keeps whether its indicator shows.</summary>
    public class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, AndroidX.AppCompat.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
        public bool DrawerIndicatorEnabled { get; set; } = true;
        public View.IOnClickListener ToolbarNavigationClickListener { get; set; }
        public void SyncState() { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>The toolbar the activity takes as its action bar; keeps its icons and colours.</summary>
    public class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Drawable NavigationIcon { get; set; }
        // the theme's overflow (three dots) icon; no image is decoded here
        public Drawable OverflowIcon { get; set; } = new BitmapDrawable(null);
        public void SetNavigationIcon(int resId) { }
        public void SetTitleTextColor(int color) { }
        public void SetSubtitleTextColor(int color) { }
    }

    /// <summary>The search view: keeps its query and whether it is iconified; no text is typed here.</summary>
    public class SearchView : Android.Views.ViewGroup
    {
        public SearchView(Context context) : base(context) { }

        public interface IOnQueryTextListener : Android.Runtime.IJavaObject
        {
            bool OnQueryTextChange(string newText);
            bool OnQueryTextSubmit(string query);
        }

        public interface IOnCloseListener : Android.Runtime.IJavaObject
        {
            bool OnClose();
        }

        IOnQueryTextListener listener;
        public string Query { get; private set; }
        public bool Iconified { get; set; } = true;
        public void SetIconifiedByDefault(bool iconified) { Iconified = iconified; }
        public void SetOnQueryTextListener(IOnQueryTextListener listener) { this.listener = listener; }

        public void SetQuery(string query, bool submit)
        {
            Query = query;
            listener?.OnQueryTextChange(query);
            if (submit)
                listener?.OnQueryTextSubmit(query);
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatImageView : global::Android.Widget.ImageView
    {
        public AppCompatImageView(Context context) : base(context) { }
    }

    /// <summary>The toolbar's view of its action buttons.</summary>
    public class ActionMenuView : global::Android.Widget.LinearLayout
    {
        public ActionMenuView(Context context) : base(context) { }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    /// <summary>The drawer layout: no one swipes its drawer open here, so it stays closed.</summary>
    public class DrawerLayout : Android.Views.ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;

        public DrawerLayout(Context context) : base(context) { }

        public bool IsDrawerOpen(int gravity) => false;
        public void CloseDrawer(int gravity) { }
        public void SetDrawerLockMode(int lockMode) { }
        public void SetStatusBarBackgroundColor(int color) { }

        public interface IDrawerListener : global::Android.Runtime.IJavaObject
        {
        }

        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
        public void AddDrawerListener(IDrawerListener listener) { listeners.Add(listener); }
        public void RemoveDrawerListener(IDrawerListener listener) { listeners.Remove(listener); }
    }
}

namespace AndroidX.Core.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static global::Android.Graphics.Drawables.Drawable Wrap(global::Android.Graphics.Drawables.Drawable drawable) => drawable;
        public static void SetTint(global::Android.Graphics.Drawables.Drawable drawable, int tint) { }
    }
}

namespace Google.Android.Material.Navigation
{
    /// <summary>The navigation view: its menu keeps the items; a selection goes to its listener.</summary>
    public class NavigationView : global::Android.Widget.FrameLayout
    {
        public NavigationView(Context context) : base(context) { }

        public interface IOnNavigationItemSelectedListener : global::Android.Runtime.IJavaObject
        {
            bool OnNavigationItemSelected(IMenuItem menuItem);
        }

        public IMenu Menu { get; } = new global::Android.Views.Menu();
        public IOnNavigationItemSelectedListener Listener { get; private set; }
        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) { Listener = listener; }
    }
}

namespace Android.Text
{
    public class SpannableString : Java.Lang.Object, ISpanned
    {
        readonly string text;
        public SpannableString(string text) { this.text = text; }
        public int Length() => text.Length;
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
        public override string ToString() => text;
    }

    public enum SpanTypes { }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Android.Graphics.Color color) { }
    }
}
