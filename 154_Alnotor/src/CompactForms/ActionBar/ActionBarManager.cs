/*
 * Manages an Android app-compat toolbar for the main activity: its home button, search field, OK
 * button, overflow submenu, header buttons, title, subtitle, colors, loading animation and the
 * lock state of the navigation drawer. InitializeActionBarDrawerToggle must run before the theme,
 * drawer or animation calls, because those use the toolbar, drawer layout and animation drawable
 * it stores. Most public setters record state and then call Apply, which rebuilds the submenu,
 * switches between the title and the search view, and sets the home button and drawer lock from
 * the effective Mode. Changes to the activity's MenuItems collection are mirrored through events:
 * items in groups 12 and 13 become header action items, and the others go into the overflow
 * submenu.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Action = System.Action;
using ActionBarDrawerToggle = AndroidX.AppCompat.App.ActionBarDrawerToggle;
using Color = Android.Graphics.Color;
using DrawableCompat = AndroidX.Core.Graphics.Drawable.DrawableCompat;
using Exception = System.Exception;
using ImageView = Android.Widget.ImageView;
using IOnClickListener = Android.Views.View.IOnClickListener;
using PorterDuff = Android.Graphics.PorterDuff;
using SearchView = AndroidX.AppCompat.Widget.SearchView;
using TaskDescription = Android.App.ActivityManager.TaskDescription;

namespace Alnotor.CompactForms.ActionBar
{
    public class ActionBarManager : Java.Lang.Object, IOnClickListener, SearchView.IOnQueryTextListener, SearchView.IOnCloseListener
    {
        /// <summary>
        /// Used as item id, group id and order of the search item;
        /// BaseActivity_OnIMenuItemSelectedEvent matches the group id against it to start a search.
        /// </summary>
        public const int MenuSearchId = 1001;
        /// <summary>
        /// Used as item id, group id and order of the OK item added by the HasOk setter.
        /// </summary>
        public const int MenuOkId = 1002;
        /// <summary>
        /// Used as item id, group id and order of the overflow submenu item, so DeleteSubMenu can
        /// remove it by this id.
        /// </summary>
        public const int SubMenuId = 1006;
        private readonly MainActivity _baseActivity;
        private HomeButtonMode _homeButtonMode;
        private ActionBarDrawerToggle _actionBarDrawerToggle;
        private SearchView _searchView;
        private ISearchListener _searchBarCallback;
        /// <summary>
        /// Query that GetSearchView writes into the search view once and then sets to null;
        /// StopSearch sets it to an empty string so the next search view starts with no text.
        /// </summary>
        private string _initialSearchQuery;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private Drawable _logo;
        private DrawerLayout _drawerLayout;
        private bool _hasSearch;
        private bool _hasOk;
        private string _title;
        private ISubMenu _submenu;
        /// <summary>
        /// True only when the current theme's markup gave a "submenuiconcolor" value; AddMenuItem
        /// then tints submenu icons with SubMenuIconFilterColor instead of IconFilterColor.
        /// </summary>
        private bool _submenuFilterSetted;
        /// <summary>
        /// Set by InitializeActionBarDrawerToggle; it hides the overflow submenu and turns
        /// MenuIndicator into Brand in Mode.
        /// </summary>
        private bool _landscape;
        private ActionBarLoadingAnimation _toolbarAnimationBack;
        private string _subTitle;
        private string _subTitleAdd;
        /// <summary>
        /// Guards StartAnimate so a second call does not start the toolbar animation again until
        /// StopAnimate clears it.
        /// </summary>
        private bool animating = false;

        /// <summary>
        /// Hooks the activity's menu-selection and MenuItems events and sets the default colors, so
        /// the color properties have values before any UpdateTheme call.
        /// </summary>
        public ActionBarManager(MainActivity baseActivity)
        {
            _baseActivity = baseActivity;
            baseActivity.OnIMenuItemSelectedEvent += BaseActivity_OnIMenuItemSelectedEvent;
            InitDefaultTheme();
            baseActivity.MenuItems.Added += MenuItems_Added;
            baseActivity.MenuItems.Removed += MenuItems_Removed;
        }

        public Color IconFilterColor { get; private set; }

        public Color TitleTextColor { get; private set; }

        public Color SubTitleTextColor { get; private set; }

        public Color HeaderColor { get; private set; }

        public Color StatusBarColor { get; private set; }

        public Color SubMenuIconFilterColor { get; private set; }

        /// <summary>
        /// Drawable resource id given to the toolbar as its navigation icon in BackArrow mode.
        /// </summary>
        public int IcBack { get; set; }

        /// <summary>
        /// View id of the close button inside the SearchView; GetSearchView tints that view with
        /// IconFilterColor.
        /// </summary>
        public int SearchCloseBtn { get; set; }

        // Для задания иконки лупы
        public int SearchMagIcon { get; set; }

        /// <summary>
        /// View id of the SearchView's text field, used to set the hint, text colors and the query
        /// text.
        /// </summary>
        public int SearchSrcText { get; set; }

        public int IcMenuSave { get; set; }

        public int IcSearch { get; set; }

        /// <summary>
        /// Drawable resource id for the overflow submenu item icon.
        /// </summary>
        public int OverflowIcon { get; set; }

        /// <summary>
        /// Stopping an active search first restores the default theme and mode before the new flags
        /// apply; with stopSearchIfInProgress false, a running search survives the mode change.
        /// HasSearch and HasOk change the owner form's menu at once, and Apply then rebuilds the
        /// rest.
        /// </summary>
        public void SetHomeButtonMode(HomeButtonMode homeButtonMode, bool hasSearch = false, bool hasOk = false, bool stopSearchIfInProgress = true)
        {
            if (stopSearchIfInProgress && ActionBarMode == ActionBarMode.Search)
            {
                StopSearch();
            }
            HasSearch = hasSearch;
            HasOk = hasOk;
            _homeButtonMode = homeButtonMode;
            Apply();
        }

        /// <summary>
        /// In landscape the drawer indicator is never shown: MenuIndicator is treated as Brand, and
        /// all other modes pass through unchanged.
        /// </summary>
        private HomeButtonMode Mode => _landscape && _homeButtonMode == HomeButtonMode.MenuIndicator ? HomeButtonMode.Brand : _homeButtonMode;

        public ActionBarMode ActionBarMode { get; private set; }

        /// <summary>
        /// In search mode the search menu item is removed, because Apply puts the search view
        /// itself into the toolbar; leaving search mode adds the item back, but only when search is
        /// enabled.
        /// </summary>
        public void SetMode(ActionBarMode actionBarMode)
        {
            ActionBarMode = actionBarMode;
            if (_hasSearch && actionBarMode == ActionBarMode.Search)
            {
                RemoveSearch();
            }
            else if (_hasSearch)
            {
                AddSearch();
            }
            Apply();
        }

        /// <summary>
        /// Header items (groups 12 and 13) are removed from the owner form's menu; other items are
        /// removed from the submenu only when one exists and the mode is not MenuIndicator, because
        /// only then does Apply build a submenu.
        /// </summary>
        private void MenuItems_Removed(object sender, MenuItem.MenuItemCollectionEventArgs e)
        {
            if (e.Item.GroupId == 12 || e.Item.GroupId == 13)
            {
                FormStack.OwnerForm.Menu.RemoveItem(e.Item.ItemId);
            }
            else if (Mode != HomeButtonMode.MenuIndicator && _submenu != null)
            {
                _submenu.RemoveItem(e.Item.ItemId);
            }
        }

        /// <summary>
        /// Header items are added at once only when the activity menu exists; otherwise, and for
        /// other groups, the item goes into the submenu if one currently exists. With no submenu
        /// nothing is added here, and the item appears on the next AddUpdateSubMenu.
        /// </summary>
        private void MenuItems_Added(object sender, MenuItem.MenuItemCollectionEventArgs e)
        {
            if (_baseActivity.Menu != null)
            {
                if (e.Item.GroupId == 12 || e.Item.GroupId == 13)
                {
                    AddButtonInHeader(e.Item);
                    return;
                }
            }
            if (Mode != HomeButtonMode.MenuIndicator && _submenu != null)
            {
                AddMenuItem(e.Item, _submenu);
            }
        }

        /// <summary>
        /// Adds the item to the owner form's menu and always shows it as an action. When ForeColor
        /// is neither transparent nor empty, a bold TextView in that color replaces the standard
        /// item view, and its click is sent to OnMenuItemSelected, because a custom action view
        /// does not fire the normal menu selection.
        /// </summary>
        private void AddButtonInHeader(MenuItem menuItem)
        {
            var i = FormStack.OwnerForm.Menu.Add(menuItem.GroupId, menuItem.ItemId, menuItem.Order, menuItem.Title);
            i.SetEnabled(menuItem.Enabled);
            if (menuItem.ForeColor.ToArgb() != System.Drawing.Color.Transparent.ToArgb() && menuItem.ForeColor.ToArgb() != System.Drawing.Color.Empty.ToArgb())
            {
                var spanString = new SpannableString(menuItem.Title);
                spanString.SetSpan(new ForegroundColorSpan((Color) Alnotor.DataCollection.Convertion.Convert(menuItem.ForeColor, typeof(Color))), 0, spanString.Length(), 0);
                var textBtn = new Android.Widget.TextView(FormStack.OwnerForm);
                textBtn.SetText(spanString, Android.Widget.TextView.BufferType.Spannable);
                textBtn.SetTypeface(textBtn.Typeface, TypefaceStyle.Bold);
                // Padding is given in dp and converted to pixels: at density 2.0 the view gets 16
                // px left and right and 8 px top and bottom.
                var desityScalingFactor = FormStack.OwnerForm.Resources.DisplayMetrics.Density;
                // на lollipop вроде больший зазор нужен
                textBtn.SetPadding((int) (desityScalingFactor * 8), (int) (desityScalingFactor * 4), (int) (desityScalingFactor * 8), (int) (desityScalingFactor * 4));
                textBtn.Focusable = true;
                textBtn.Clickable = true;
                textBtn.Click += delegate
                {
                    FormStack.OwnerForm.OnMenuItemSelected(menuItem);
                };
                textBtn.FocusableInTouchMode = true;
                textBtn.Gravity = GravityFlags.Center;
                i.SetActionView(textBtn);
            }
            i.SetShowAsAction(ShowAsAction.Always);
            if (menuItem.Icon != null)
            {
                var drawable = menuItem.Icon;
                //Если это картинка - скорректируем её под нужный размер
                if (drawable is BitmapDrawable)
                {
                    // Bitmaps are scaled to a square of the platform app-icon size, so an icon
                    // that is not square gets stretched; drawables that are not bitmaps are used
                    // unchanged.
                    var size = _baseActivity.Resources.GetDimensionPixelSize(Android.Resource.Dimension.AppIconSize);
                    var bitmap = ((BitmapDrawable)menuItem.Icon).Bitmap;
                    if (bitmap != null)
                    {
                        drawable = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, size, size, true));
                    }
                }
                i.SetIcon(drawable);
                // SrcAtop keeps the icon's shape and alpha and paints its visible pixels in
                // IconFilterColor, so every icon matches the theme.
                i.Icon.SetColorFilter(IconFilterColor, PorterDuff.Mode.SrcAtop);
            }
        }

        /// <summary>
        /// Copies one collection item into the given menu (the overflow submenu when called from
        /// this class), using the same bitmap scaling as header buttons, and tints the icon with
        /// the submenu color only when the markup set one.
        /// </summary>
        private void AddMenuItem(MenuItem menuItem, IMenu menu)
        {
            var i = menu.Add(menuItem.GroupId, menuItem.ItemId, menuItem.Order, menuItem.Title);
            i.SetEnabled(menuItem.Enabled);
            if (menuItem.Icon != null)
            {
                var drawable = menuItem.Icon;
                //Если это картинка - скорректируем её под нужный размер
                if (drawable is BitmapDrawable)
                {
                    var size = _baseActivity.Resources.GetDimensionPixelSize(Android.Resource.Dimension.AppIconSize);
                    var bitmap = ((BitmapDrawable)menuItem.Icon).Bitmap;
                    if (bitmap != null)
                    {
                        drawable = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, size, size, true));
                    }
                }
                i.SetIcon(drawable);
                if (_submenuFilterSetted)
                {
                    i.Icon.SetColorFilter(SubMenuIconFilterColor, PorterDuff.Mode.SrcAtop);
                }
                else
                {
                    i.Icon.SetColorFilter(IconFilterColor, PorterDuff.Mode.SrcAtop);
                }
            }
        }

        public void SetSearchText(string searchContext)
        {
            // GetSearchView creates the search view if needed and applies hint, colors and
            // listener before the text is set.
            var textview = (EditText)GetSearchView().FindViewById(SearchSrcText);
            textview.Text = searchContext;
        }

        /// <summary>
        /// Removes the submenu item from the activity menu by id, then disposes the managed wrapper
        /// and clears the field, so a new submenu can be built safely.
        /// </summary>
        private void DeleteSubMenu()
        {
            _baseActivity.Menu?.RemoveItem(SubMenuId);
            if (_submenu != null)
            {
                _submenu.Dispose();
                _submenu = null;
            }
        }

        /// <summary>
        /// Needs a non-null activity menu; AddUpdateSubMenu calls it only after checking that. The
        /// title is null, so the item shows only the tinted overflow icon and is always shown as an
        /// action.
        /// </summary>
        private void AddSubMenu()
        {
            _submenu = _baseActivity.Menu.AddSubMenu(SubMenuId, SubMenuId, SubMenuId, (Java.Lang.ICharSequence)null);
            _submenu.Item.SetIcon(OverflowIcon);
            // PWA-538 (КВС-1002) Подготовлено по рекомендациям Google
            DrawableCompat.SetTint(_submenu.Item.Icon, (int)IconFilterColor);
            _submenu.Item.SetShowAsAction(ShowAsAction.Always);
        }

        /// <summary>
        /// Removes the submenu only when it exists and holds no items, so an empty overflow button
        /// is not left in the toolbar.
        /// </summary>
        public void ClearIfEmptyMenu()
        {
            if (_submenu != null && _submenu.Size() == 0)
            {
                DeleteSubMenu();
            }
        }

        /// <summary>
        /// Deleting first keeps repeated calls from stacking submenus. The submenu is created on
        /// the first item outside groups 12 and 13: for items in groups 12, 0 and 5 it is created
        /// on the second item and holds two items, and if every item is in group 12 or 13 no
        /// submenu is added.
        /// </summary>
        public void AddUpdateSubMenu()
        {
            DeleteSubMenu();

            // #445 =>
            // Do not show overflow menu when landscape is activated; WE DO NOT care current MODE !
            if (_landscape) return;
            // #445 <=

            if (_baseActivity.Menu != null && _baseActivity.MenuItems.Count > 0)
            {
                var first = false;
                foreach (MenuItem m in _baseActivity.MenuItems)
                {
                    if (m.GroupId != 12 && m.GroupId != 13)
                    {
                        if (!first)
                        {
                            AddSubMenu();
                            first = true;
                        }
                        AddMenuItem(m, _submenu);
                    }
                }
                UpdateDrawer();
            }
        }

        /// <summary>
        /// Setting true adds the search item to the owner form's menu unless one is already there.
        /// Setting false also drops the search callback, so query events stop reaching the previous
        /// listener.
        /// </summary>
        public bool HasSearch
        {
            get => _hasSearch;
            set
            {
                _hasSearch = value;
                if (value)
                {
                    if (FormStack.OwnerForm?.Menu != null && FormStack.OwnerForm.Menu.FindItem(MenuSearchId) == null)
                    {
                        AddSearch();
                    }
                }
                else
                {
                    SetSearchBarCallback(null);
                    if (FormStack.OwnerForm?.Menu != null && FormStack.OwnerForm.Menu.FindItem(MenuSearchId) != null)
                    {
                        RemoveSearch();
                    }
                }
            }
        }

        /// <summary>
        /// The OK item is added once, always shown as an action, with the IcMenuSave icon tinted by
        /// IconFilterColor; setting false removes it if present.
        /// </summary>
        public bool HasOk
        {
            get => _hasOk;
            set
            {
                _hasOk = value;
                if (value)
                {
                    if (FormStack.OwnerForm?.Menu != null && FormStack.OwnerForm.Menu.FindItem(MenuOkId) == null)
                    {
                        var item = FormStack.OwnerForm.Menu.Add(MenuOkId, MenuOkId, MenuOkId, LR.Get("OK"));
                        item.SetShowAsAction(ShowAsAction.Always);
                        item.SetIcon(IcMenuSave);
                        item.Icon.SetColorFilter(IconFilterColor, PorterDuff.Mode.SrcAtop);
                    }
                }
                else if (FormStack.OwnerForm != null && FormStack.OwnerForm.Menu != null && FormStack.OwnerForm.Menu.FindItem(MenuOkId) != null)
                {
                    FormStack.OwnerForm.Menu.RemoveItem(MenuOkId);
                }
            }
        }

        /// <summary>
        /// Order 0 places the search item ahead of items with a higher order. The icon is IcSearch
        /// when that is non-zero, else the magnifier drawable found in a temporary SearchView, else
        /// the platform search icon; it is then tinted.
        /// </summary>
        private void AddSearch()
        {
            if (FormStack.OwnerForm?.Menu != null && FormStack.OwnerForm.Menu.FindItem(MenuSearchId) == null)
            {
                var item = FormStack.OwnerForm.Menu.Add(MenuSearchId, MenuSearchId, 0, LR.Get("Search"));
                item.SetShowAsAction(ShowAsAction.Always);

                // #445 =>
                if (IcSearch != 0)
                {
                    item.SetIcon(IcSearch);
                }
                // #445 <=
                // По-умолчанию будет установлена иконка лупы от SearchView Android
                else
                {
                    var sv = new SearchView(_baseActivity);
                    var iv = (ImageView)sv.FindViewById(SearchMagIcon);
                    if (iv != null)
                    {
                        item.SetIcon(iv.Drawable);
                    }
                    else
                    {
                        item.SetIcon(Android.Resource.Drawable.IcMenuSearch);
                    }
                }

                item.Icon.SetColorFilter(IconFilterColor, PorterDuff.Mode.SrcAtop);
            }
        }

        private void RemoveSearch()
        {
            FormStack.OwnerForm.Menu.RemoveItem(MenuSearchId);
        }

        public void SetLogo(Drawable logo)
        {
            _logo = logo;
        }

        /// <summary>
        /// Stores the raw title; the action bar gets it and Apply runs only when an action bar
        /// exists, so without one the title is kept for RefreshTitle.
        /// </summary>
        public void SetTitle(string title)
        {
            _title = title;
            if (_baseActivity.SupportActionBar != null)
            {
                _baseActivity.SupportActionBar.Title = LR.Get(title);
                Apply();
            }
        }

        /// <summary>
        /// Sends the stored title through the Title setter again, so parsing, LR.Get and the
        /// debugging prefix are applied once more.
        /// </summary>
        public void RefreshTitle()
        {
            Title = _title;
        }

        /// <summary>
        /// Returns the DisplayedText of the title parsed as a TextBlock; if parsing throws, the
        /// error is logged and the raw text is returned, so a bad header never blocks the title.
        /// </summary>
        private static string GetDisplayTitleString(string title)
        {
            try
            {
                var titleBlock = TextBlock.Parse(title);
                return titleBlock.DisplayedText;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Header format parsing error."), ex);
                return title;
            }
        }

        public string Title
        {
            // Returns the text shown on the action bar, which can include the debugging prefix.
            get => _baseActivity.SupportActionBar.Title;
            set
            {
                if (_baseActivity.SupportActionBar != null)
                {
                    // An empty value falls back to the stored title. The parsed and LR.Get result
                    // is stored back in _title, while the debugging prefix is added only to the
                    // shown text and never stored.
                    var formattedTitle = string.IsNullOrEmpty(value) ? _title : value;
                    //если поле хедера с разметкой, то транслируем его
                    formattedTitle = GetDisplayTitleString(formattedTitle);
                    formattedTitle = LR.Get(formattedTitle);
                    if (_title != formattedTitle) _title = formattedTitle;
                    _baseActivity.SupportActionBar.Title = FormStack.OwnerForm.IsDebugging ? LR.Get("(In debugging)") + formattedTitle : formattedTitle;
                }
            }
        }

        public string SubTitle
        {
            get => _subTitle;
            set
            {
                // Markup parsing runs on the combined subtitle; an empty result is turned into
                // null so the action bar hides the subtitle line.
                _subTitle = value;
                var formattedTitle = FormatSubtitle();
                formattedTitle = GetDisplayTitleString(formattedTitle);
                if (_baseActivity.SupportActionBar != null)
                {
                    _baseActivity.SupportActionBar.Subtitle = string.IsNullOrEmpty(formattedTitle) ? null : formattedTitle;
                }
            }
        }

        public string SubTitleAdd
        {
            get => _subTitleAdd;
            set
            {
                // This setter shows the combined subtitle without markup parsing, unlike the
                // SubTitle setter.
                _subTitleAdd = value;
                var formattedTitle = FormatSubtitle();
                if (_baseActivity.SupportActionBar != null)
                {
                    _baseActivity.SupportActionBar.Subtitle = string.IsNullOrEmpty(formattedTitle) ? null : formattedTitle;
                }
            }
        }

        /// <summary>
        /// LR.Get is applied only when both parts are set: with add "A" and subtitle "B" the result
        /// is LR.Get("A") + ", " + LR.Get("B"), while a single non-empty part is returned as it is.
        /// Both empty returns _subTitle, which can be null or empty.
        /// </summary>
        private string FormatSubtitle()
        {
            if (string.IsNullOrEmpty(_subTitleAdd)) return _subTitle;
            if (string.IsNullOrEmpty(_subTitle)) return _subTitleAdd;
            return $"{LR.Get(_subTitleAdd)}, {LR.Get(_subTitle)}";
        }

        public void SetActionBarVisibility(bool vis)
        {
            // Show or hide runs through FormStack.InvokeIfNeeded; the drawer lock is then updated,
            // since UpdateDrawer depends on whether the bar is showing.
            FormStack.InvokeIfNeeded(() =>
                                     {
                                         if (_baseActivity == null || _baseActivity.SupportActionBar == null)
                                             return;

                                         if (vis)
                                             _baseActivity.SupportActionBar.Show();
                                         else _baseActivity.SupportActionBar.Hide();
                                     }, false);
            UpdateDrawer();
        }

        public void SetSearchBarCallback(ISearchListener searchBarCallback)
        {
            _searchBarCallback = searchBarCallback;
        }

        /// <summary>
        /// The white theme is set before SetMode, so when Apply calls GetSearchView the text and
        /// close-button colors come from it. SetMode then removes the search item and puts the
        /// search view in the toolbar, and the callback is told that search is visible.
        /// </summary>
        public void StartSearch(bool requestFocus)
        {
            UpdateTheme(ActionBarTheme.White);
            SetMode(ActionBarMode.Search);
            if (_searchBarCallback != null)
            {
                _searchBarCallback.OnSearchVisibleChanged(true);
            }
            if (requestFocus)
            {
                RequestSearchFocus();
            }
            else
            {
                ClearSearchFocus();
            }
        }

        /// <summary>
        /// Restores the default theme, marks the next search view to start empty, returns to
        /// default mode (which adds the search item back if search is enabled), hides the keyboard
        /// and tells the callback that search is hidden.
        /// </summary>
        public void StopSearch()
        {
            UpdateTheme();
            _initialSearchQuery = "";
            SetMode(ActionBarMode.Default);
            _baseActivity.HideSoftInput(0);
            if (_searchBarCallback != null)
            {
                _searchBarCallback.OnSearchVisibleChanged(false);
            }
        }

        /// <summary>
        /// The view is created once with the action bar's themed context and reused until
        /// InitializeActionBarDrawerToggle clears it; each call sets it non-iconified, colors the
        /// text, hides the magnifier, tints the close button and registers this class as the query
        /// listener.
        /// </summary>
        protected SearchView GetSearchView()
        {
            if (_searchView == null)
            {
                _searchView = new SearchView(_baseActivity.SupportActionBar.ThemedContext);
            }
            _searchView.SetIconifiedByDefault(false);
            _searchView.Iconified = false;

            //если тема, цвет, настройки в разметке соответствуют, то перекрашиваем подмененные иконки                  
            var searchText = (EditText)(_searchView.FindViewById(SearchSrcText));
            if (searchText != null)
            {
                searchText.Hint = LR.Get("Search");
                searchText.SetHintTextColor(TitleTextColor);
                searchText.SetTextColor(TitleTextColor);
            }

            // #445 - "Меняем иконку на пустую"            
            var magview = (ImageView)(_searchView.FindViewById(SearchMagIcon));
            if (magview != null)
            {
                // Clearing the drawable alone leaves its space; the zero-size layout parameters
                // also remove the gap it takes.
                magview.SetImageDrawable(null);
                // #445 - после того как получилось скрыть иконки в SearchView
                magview.LayoutParameters = new LinearLayout.LayoutParams(0, 0);
            }

            // #445
            var crossview = _searchView.FindViewById(SearchCloseBtn) as AppCompatImageView;
            if (crossview != null)
            {
                DrawableCompat.SetTint(DrawableCompat.Wrap(crossview.Drawable), (int)IconFilterColor);
            }

            _searchView.SetOnQueryTextListener(this);
            //restoring search query
            if (_initialSearchQuery != null)
            {
                _searchView.SetQuery(_initialSearchQuery, false);
                _initialSearchQuery = null;
            }
            return _searchView;
        }

        protected AndroidX.AppCompat.App.ActionBar.LayoutParams CreateSearchViewLayoutParams()
        {
            // The search view fills the whole custom-view area of the action bar and sits at the
            // left.
            return new AndroidX.AppCompat.App.ActionBar.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.MatchParent, (int)GravityFlags.Left);
        }

        /// <summary>
        /// Focus is posted to the view's message queue so it runs after the view is attached and
        /// laid out; it is requested only while search mode is active.
        /// </summary>
        public void RequestSearchFocus()
        {
            if (_searchView != null && ActionBarMode == ActionBarMode.Search)
            {
                _searchView.Post(() => _searchView.RequestFocus());
            }
        }

        public void ClearSearchFocus()
        {
            if (_searchView != null)
            {
                _searchView.Post(() => _searchView.ClearFocus());
            }
        }

        public bool IsInLandscapeMode => _landscape;

        /// <summary>
        /// Takes a new toolbar, drawer and orientation, so the cached search view is dropped to be
        /// rebuilt in the new context. The loading animation becomes the toolbar background, and
        /// the click handler is removed before it is added so it is never attached twice.
        /// </summary>
        public void InitializeActionBarDrawerToggle(DrawerLayout drawerLayout,
                                                    AndroidX.AppCompat.Widget.Toolbar toolbar, bool landscape = false)
        {
            _searchView = null;
            _landscape = landscape;
            _toolbar = toolbar;
            _toolbarAnimationBack = new ActionBarLoadingAnimation(_toolbar);
            _toolbar.Background = _toolbarAnimationBack;

            _toolbar.Click -= _toolbar_Click;
            _toolbar.Click += _toolbar_Click;

            this._drawerLayout = drawerLayout;
            // The old toggle is detached from the drawer so the drawer does not keep notifying it.
            if (_actionBarDrawerToggle != null && drawerLayout != null)
            {
                _actionBarDrawerToggle.ToolbarNavigationClickListener = null;
                drawerLayout.RemoveDrawerListener(_actionBarDrawerToggle);
            }
            _actionBarDrawerToggle = new ActionBarDrawerToggle(_baseActivity, drawerLayout, toolbar, 0, 0);
            // With this class as the navigation click listener, OnClick gets the toolbar
            // navigation clicks when the drawer indicator is disabled, as in BackArrow mode.
            _actionBarDrawerToggle.ToolbarNavigationClickListener = this;
            drawerLayout.AddDrawerListener(_actionBarDrawerToggle);
            _actionBarDrawerToggle.SyncState();
        }

        public ActionBarDrawerToggle GetActionBarDrawerToggle()
        {
            return _actionBarDrawerToggle;
        }

        public void UpdateDarkTheme()
        {
            UpdateTheme(ActionBarTheme.Dark);
        }

        /// <summary>
        /// Starts the toolbar background animation directly on the main thread, or posts it to the
        /// toolbar from another thread; the animating flag makes extra calls do nothing until
        /// StopAnimate.
        /// </summary>
        public void StartAnimate()
        {
            if (_toolbarAnimationBack != null && !animating)
            {
                animating = true;
                if (Java.Lang.Thread.CurrentThread() == Android.OS.Looper.MainLooper.Thread)
                {
                    _toolbarAnimationBack.Start();
                    return;
                }
                _toolbar.Post(() => { _toolbarAnimationBack.Start(); });
            }
        }

        /// <summary>
        /// Clears the flag at once even when the stop itself is posted to the toolbar from another
        /// thread.
        /// </summary>
        public void StopAnimate()
        {
            if (_toolbarAnimationBack != null)
            {
                animating = false;
                if (Java.Lang.Thread.CurrentThread() == Android.OS.Looper.MainLooper.Thread)
                {
                    _toolbarAnimationBack.Stop();
                    return;
                }
                _toolbar.Post(() => { _toolbarAnimationBack.Stop(); });
            }
        }

        /// <summary>
        /// With markup available, the theme's built-in colors are set first and then overridden by
        /// any colors the CSS class defines; without markup the current colors stay as they are,
        /// and only the steps below run. It needs _drawerLayout from
        /// InitializeActionBarDrawerToggle.
        /// </summary>
        public void UpdateTheme(ActionBarTheme theme = ActionBarTheme.Default)
        {
            if (TextMarkup.HasMarkuper)
            {
                // Reset on every theme change, so a submenu color from an earlier theme is not
                // reused when the new class has none.
                _submenuFilterSetted = false;
                IDictionary<string, string> props;
                switch (theme)
                {
                    case ActionBarTheme.Dark:
                        props = TextMarkup.GetClassCssProperties(".__main_action_bar_dark");
                        InitDefaultDarkTheme();
                        break;
                    case ActionBarTheme.White:
                        props = TextMarkup.GetClassCssProperties(".__main_action_bar_white");
                        InitDefaultWhiteTheme();
                        break;
                    default:
                        InitDefaultTheme();
                        props = TextMarkup.GetClassCssProperties(".__main_action_bar");
                        break;
                }

                if (props != null)
                {
                    TitleTextColor = GetColorFromProp(props, "colortitle", TitleTextColor);
                    SubTitleTextColor = GetColorFromProp(props, "colorsubtitle", SubTitleTextColor);
                    HeaderColor = GetColorFromProp(props, "colorheader", HeaderColor);
                    StatusBarColor = GetColorFromProp(props, "colorstatusbar", StatusBarColor);
                    IconFilterColor = GetColorFromProp(props, "iconcolor", IconFilterColor);
                    if (props.ContainsKey("submenuiconcolor"))
                    {
                        SubMenuIconFilterColor = GetColorFromProp(props, "submenuiconcolor", SubMenuIconFilterColor);
                        _submenuFilterSetted = true;
                    }
                }
            }
            // The status bar color is given to the drawer layout too, because the drawer layout
            // draws the status bar background behind itself.
            _drawerLayout.SetStatusBarBackgroundColor((int)StatusBarColor);

            if (_toolbar != null)
            {
                _toolbar.OverflowIcon.SetColorFilter(IconFilterColor, PorterDuff.Mode.SrcAtop);
                _toolbar.SetTitleTextColor((int)TitleTextColor);
                _toolbar.SetSubtitleTextColor((int)SubTitleTextColor);
                // The color goes on the toolbar's parent, because the toolbar's own background is
                // the loading-animation drawable.
                SetBackgroundColor();
            }

            // сделать цвет статус бара установленным в верстке
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                Bitmap appIcon = null;
                var appName = string.Empty;
                // build app icons for PWA in overview screen
                var applicationInfo = ((Android.App.Activity)FormStack.OwnerForm).Application.ApplicationInfo;
                if (applicationInfo != null)
                {
                    appName = applicationInfo.LoadLabel(FormStack.OwnerForm.PackageManager);
                    appIcon = BitmapFactory.DecodeResource(FormStack.OwnerForm.Resources, applicationInfo.Icon);
                }

                FormStack.InvokeIfNeeded(() =>
                                         {
                                             _baseActivity.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                                             _baseActivity.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                                             _baseActivity.Window.SetStatusBarColor(StatusBarColor);

                                             // set app icons in overview screen 
                                             if (appIcon != null && !string.IsNullOrEmpty(appName))
                                                 ((Android.App.Activity) FormStack.OwnerForm).SetTaskDescription(new TaskDescription(appName, appIcon, StatusBarColor));
                                         }, false);
            }
        }

        /// <summary>
        /// Does nothing when the toolbar's parent is not a View.
        /// </summary>
        private void SetBackgroundColor()
        {
            var view = _toolbar.Parent as View;
            if (view != null)
            {
                view.SetBackgroundColor(HeaderColor);
            }
        }

        public event EventHandler OnTitleClick;

        private void _toolbar_Click(object sender, EventArgs e)
        {
            OnTitleClick?.Invoke(sender, e);
        }

        private void InitDefaultTheme()
        {
            IconFilterColor = Color.DarkGray;
            TitleTextColor = Color.DarkGray;
            HeaderColor = Color.ParseColor("#E0E0E0");
            SubTitleTextColor = Color.DarkGray;
            StatusBarColor = Color.Gray;
            // #445
            SubMenuIconFilterColor = Color.DarkGray;
        }

        private void InitDefaultWhiteTheme()
        {
            IconFilterColor = Color.ParseColor("#757575");
            TitleTextColor = Color.ParseColor("#757575");
            HeaderColor = Color.ParseColor("#E0E0E0");
            SubTitleTextColor = Color.ParseColor("#757575");
            StatusBarColor = Color.ParseColor("#616161");
            // #445
            SubMenuIconFilterColor = Color.ParseColor("#757575");
        }

        private void InitDefaultDarkTheme()
        {
            IconFilterColor = Color.White;
            TitleTextColor = Color.White;
            HeaderColor = Color.ParseColor("#757575");
            SubTitleTextColor = Color.White;
            StatusBarColor = Color.ParseColor("#616161");
            // #445
            SubMenuIconFilterColor = Color.White;
        }

        /// <summary>
        /// Returns the default when the key is missing or when Color.ParseColor throws: "iconcolor"
        /// = "#FF0000" gives red, while "iconcolor" = "abc" keeps defaultColor.
        /// </summary>
        private static Color GetColorFromProp(IDictionary<string, string> props, string name, Color defaultColor)
        {
            try
            {
                if (props.ContainsKey(name))
                {
                    return Color.ParseColor(props[name]);
                }
            }
            catch
            {
                return defaultColor;
            }
            return defaultColor;
        }

        /// <summary>
        /// Rebuilds the toolbar from the current mode and flags; it does nothing without an action
        /// bar. The submenu is always deleted first, and only the BackArrow, Brand and NoIcon
        /// branches create it again, so MenuIndicator mode has no overflow submenu.
        /// </summary>
        public void Apply()
        {
            var supportActionBar = _baseActivity.SupportActionBar;
            if (supportActionBar != null)
            {
                DeleteSubMenu();
                supportActionBar.SetDisplayShowHomeEnabled(true);
                supportActionBar.SetDisplayUseLogoEnabled(false);
                if (ActionBarMode == ActionBarMode.Search)
                {
                    supportActionBar.SetDisplayShowTitleEnabled(false);
                    if (_actionBarDrawerToggle != null)
                    {
                        // The drawer indicator is shown only in MenuIndicator mode, and Mode is
                        // already Brand in landscape.
                        _actionBarDrawerToggle.DrawerIndicatorEnabled = Mode == HomeButtonMode.MenuIndicator;
                    }
                    supportActionBar.SetDisplayShowCustomEnabled(true);
                    supportActionBar.SetCustomView(GetSearchView(), CreateSearchViewLayoutParams());
                }
                else
                {
                    if (_actionBarDrawerToggle != null)
                    {
                        _actionBarDrawerToggle.DrawerIndicatorEnabled = Mode == HomeButtonMode.MenuIndicator;
                    }
                    supportActionBar.SetDisplayShowTitleEnabled(true);
                    supportActionBar.SetDisplayShowCustomEnabled(false);
                }

                switch (Mode)
                {
                    case HomeButtonMode.BackArrow:
                        AddUpdateSubMenu();
                        supportActionBar.SetDisplayHomeAsUpEnabled(true);
                        supportActionBar.SetHomeButtonEnabled(true);
                        // The navigation icon is set after the home-as-up flags; when the IcBack
                        // resource gives no drawable there is nothing to tint.
                        _toolbar.SetNavigationIcon(IcBack);                                                
                        if (_toolbar.NavigationIcon != null)
                        {
                            _toolbar.NavigationIcon.SetColorFilter(IconFilterColor, PorterDuff.Mode.SrcAtop);
                        }
                        break;

                    case HomeButtonMode.Brand:
                        AddUpdateSubMenu();
                        supportActionBar.SetDisplayHomeAsUpEnabled(false);
                        supportActionBar.SetHomeButtonEnabled(false);
                        break;

                    case HomeButtonMode.NoIcon:
                        AddUpdateSubMenu();
                        supportActionBar.SetDisplayHomeAsUpEnabled(false);
                        supportActionBar.SetHomeButtonEnabled(false);
                        break;

                    case HomeButtonMode.MenuIndicator:
                        supportActionBar.SetDisplayHomeAsUpEnabled(true);
                        supportActionBar.SetHomeButtonEnabled(true);
                        if (_toolbar.NavigationIcon != null)
                        {
                            _toolbar.NavigationIcon.SetColorFilter(IconFilterColor, PorterDuff.Mode.SrcAtop);
                        }
                        break;
                }

                if (_actionBarDrawerToggle != null)
                {
                    // SyncState runs after the indicator and home flags change, so the toggle's
                    // icon matches them.
                    _actionBarDrawerToggle.SyncState();
                }
                if (ActionBarMode != ActionBarMode.Search)
                {
                    // Outside search mode the toolbar's views stop being focusable, which keeps
                    // them from taking focus from the form's content.
                    ClearFocus(_toolbar);
                }
                UpdateDrawer();
            }
        }

        /// <summary>
        /// Walks the view tree depth first, clearing focus and turning off focusability. Each
        /// ActionMenuView also gets a handler so that children added later, such as rebuilt menu
        /// buttons, are cleared too; removing the handler before adding it keeps repeated calls
        /// from stacking.
        /// </summary>
        private void ClearFocus(View view)
        {
            if (view == null)
            {
                return;
            }
            if (view.Focusable)
            {
                view.ClearFocus();
                view.Focusable = false;
            }
            var actionMenuView = view as AndroidX.AppCompat.Widget.ActionMenuView;
            if (actionMenuView != null)
            {
                actionMenuView.ChildViewAdded -= Amv_ChildViewAdded;
                actionMenuView.ChildViewAdded += Amv_ChildViewAdded;
            }
            var viewGroup = view as ViewGroup;
            if (viewGroup != null)
            {
                for (var i = 0; i < viewGroup.ChildCount; ++i)
                {
                    ClearFocus(viewGroup.GetChildAt(i));
                }
            }
        }

        private void Amv_ChildViewAdded(object sender, ViewGroup.ChildViewAddedEventArgs e)
        {
            ClearFocus(e.Child);
        }

        /// <summary>
        /// Locks the drawer closed first and then unlocks it in two cases: the bar is showing, the
        /// mode is MenuIndicator and either the screen is not landscape or kiosk mode is on; or the
        /// bar is hidden and the activity has menu items.
        /// </summary>
        private void UpdateDrawer()
        {
            if (_baseActivity?.SupportActionBar != null)
            {
                SetDrawlerLockClosed();
                if (_baseActivity.SupportActionBar.IsShowing)
                {
                    if (Mode == HomeButtonMode.MenuIndicator && (!_landscape || FormOptions.Kiosk))
                    {
                        SetDrawlerLockOpened();
                    }
                }
                else if (_baseActivity.MenuItems.Count > 0)
                {
                    SetDrawlerLockOpened();
                }
            }
        }

        /// <summary>
        /// Returns true when back was used to close the search, so the caller does not handle back
        /// any further.
        /// </summary>
        public bool ProcessBack()
        {
            if (ActionBarMode == ActionBarMode.Search)
            {
                StopSearch();
                return true;
            }
            return false;
        }

        /// <summary>
        /// In BackArrow mode the navigation click becomes a Back key-down event sent to the
        /// activity, so it follows the same path as the hardware back key; in other modes it does
        /// nothing.
        /// </summary>
        public void OnClick(View v)
        {
            if (Mode == HomeButtonMode.BackArrow)
            {
                _baseActivity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
            }
        }

        /// <summary>
        /// The sender is cast to IMenuItem, and its group id is compared with MenuSearchId, the
        /// group the search item is added with.
        /// </summary>
        private void BaseActivity_OnIMenuItemSelectedEvent(object sender, EventArgs e)
        {
            if (((IMenuItem) sender).GroupId == MenuSearchId)
            {
                StartSearch(true);
            }
        }

        /// <summary>
        /// The lock change runs through FormStack.InvokeIfNeeded, and LockModeLockedClosed keeps
        /// the user from swiping the drawer open.
        /// </summary>
        public void SetDrawlerLockClosed()
        {
            FormStack.InvokeIfNeeded(() =>
                                     {
                                         _drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
                                     }, false);
        }

        public void SetDrawlerLockOpened()
        {
            FormStack.InvokeIfNeeded(() =>
                                     {
                                         _drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
                                     }, false);
        }

        /// <summary>
        /// Focus is requested again after the callback runs, so the field stays focused while the
        /// user types; with no callback the method returns false and the SearchView behaves as it
        /// does by default.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            if (_searchBarCallback != null)
            {
                var res = _searchBarCallback.OnQueryTextChange(newText);
                RequestSearchFocus();
                return res;
            }
            return false;
        }

        /// <summary>
        /// Hides the keyboard and removes focus before the callback runs; with no callback the
        /// method returns false.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            _baseActivity.HideSoftInput(0);
            ClearSearchFocus();
            return _searchBarCallback != null && _searchBarCallback.OnQueryTextSubmit(query);
        }

        /// <summary>
        /// Returning false lets the SearchView run its own close behavior.
        /// </summary>
        public bool OnClose()
        {
            return false;
        }
    }
}
