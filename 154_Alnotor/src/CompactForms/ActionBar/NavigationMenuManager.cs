/*
 * Mirrors the main activity's MenuItems collection into a NavigationView's menu and routes taps on
 * that menu back to the activity. The constructor subscribes to the collection's Added, Removed
 * and Cleared events, so later changes reach the view under the same ItemId; items already in the
 * collection at construction are not copied. On selection, the activity's own item with that id is
 * looked up and passed to OnMenuItemSelected. The optional DrawerLayout can also be assigned after
 * construction, and it is closed if open.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.DrawerLayout.Widget;
using Alnotor.DataCollection;
using Google.Android.Material.Navigation;
using System;
using System.Linq;

namespace Alnotor.CompactForms.ActionBar
{
    public class NavigationMenuManager : Java.Lang.Object, NavigationView.IOnNavigationItemSelectedListener
    {
        private readonly MainActivity _baseform = null;
        private readonly NavigationView _nView;
        private DrawerLayout _drawer;
        private int _nvHeaderResource;

        /// <summary>
        /// Конструктор для использования с NavigationView без DrawerLayout
        /// </summary>
        public NavigationMenuManager(MainActivity baseform, NavigationView nView, int nvHeaderResource)
            : this(baseform, nView, null, nvHeaderResource)
        { }

        /// <summary>
        /// Конструктор для использования с NavigationView и DrawerLayout
        /// </summary>
        public NavigationMenuManager(MainActivity baseform, NavigationView nView, DrawerLayout drawer, int nvHeaderResource) : base()
        {
            _nvHeaderResource = nvHeaderResource;
            _baseform = baseform;
            _nView = nView;
            // These subscriptions keep the view in step from now on; the NavigationView's menu is
            // not filled from existing items here.
            _baseform.MenuItems.Added += MenuItems_Added;
            _baseform.MenuItems.Removed += MenuItems_Removed;
            _baseform.MenuItems.Cleared += MenuItems_Cleared;
            _drawer = drawer;
            nView.SetNavigationItemSelectedListener(this);
        }

        public DrawerLayout Drawer
        {
            set { _drawer = value; }
            get { return _drawer; }
        }

        public NavigationView NavigationView
        {
            get { return _nView; }
        }

        private void MenuItems_Cleared(object sender, EventArgs e)
        {
            _nView.Menu.Clear();
        }

        private void MenuItems_Removed(object sender, MenuItem.MenuItemCollectionEventArgs e)
        {
            // Removal finds the view's item by the same ItemId that MenuItems_Added used when it
            // added the item.
            _nView.Menu.RemoveItem(e.Item.ItemId);
        }

        private void MenuItems_Added(object sender, MenuItem.MenuItemCollectionEventArgs e)
        {
            // The title is parsed as a TextBlock and refreshed against this manager to produce
            // display text; an item whose resulting text is null or empty is never added to the
            // navigation menu.
            var tb = TextBlock.Parse(e.Item.Title);
            tb.Refresh(this);
            var menuTitle = tb.ToString();
            if (!string.IsNullOrEmpty(menuTitle))
            {
                var item = _nView.Menu.Add(e.Item.GroupId, e.Item.ItemId, e.Item.Order, menuTitle);
                item.SetIcon(e.Item.Icon);
            }
        }

        public bool OnNavigationItemSelected(IMenuItem menuItem)
        {
            // The Android item's id maps back to the activity's item because MenuItems_Added
            // creates view items with the same ItemId.
            var item = _baseform.MenuItems.FindItemById(menuItem.ItemId);
            _baseform.OnMenuItemSelected(item);
            // The drawer is closed only when one is set and its start-edge drawer is open;
            // returning true marks the selection as handled.
            if (Drawer != null && Drawer.IsDrawerOpen(GravityCompat.Start))
                Drawer.CloseDrawer(GravityCompat.Start);
            return true;
        }

    }
}
