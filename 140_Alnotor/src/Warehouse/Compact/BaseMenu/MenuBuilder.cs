/*
 * Builds the navigation drawer menu from the XML layout named "MainMenu", and falls back to a
 * built-in list when that layout is empty or cannot be read. LoadFromAssets parses and caches the
 * element list and sets the header text. Build walks the list, initialises form-bound actions, and
 * adds each visible action as a MenuItem with an icon from GetIcon, recording the item against its
 * action. OnMenuSelected later runs the recorded action for a tapped item, RemoveAll takes the
 * items back out of the form, and ClearCache makes the next Build re-read the layout.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Alnotor.DataCollection.Xml;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.BaseMenu.Actions;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Alnotor.Warehouse.Compact.BaseMenu {
    public class MenuBuilder {
        /// <summary>
        /// A named list type, so the serializer can map it to the "Menu" element.
        /// </summary>
        public class MenuActionList : List<IMenuElement> { }

        private MainForm _main;
        /// <summary>
        /// Parsed or built-in menu list, cached by LoadFromAssets until ClearCache resets it to
        /// null.
        /// </summary>
        private MenuActionList _default;
        /// <summary>
        /// Icon tint list that GetIcon took off the navigation view. Build puts it back before
        /// rebuilding.
        /// </summary>
        private ColorStateList _oldColorStates;
        /// <summary>
        /// Maps each added MenuItem to its action so OnMenuSelected can find what to run. Build,
        /// OnMenuSelected and RemoveAll lock on it.
        /// </summary>
        private readonly Dictionary<MenuItem, IAction> actions = new Dictionary<MenuItem, IAction>();

        public MenuBuilder(MainForm main) {
            _main = main;
        }

        internal void Build() {
            // Restoring the saved tint first gives uncolored items the default tint again, unless
            // a colored icon in this pass clears it once more.
            if (_oldColorStates != null) {
                FormStack.OwnerForm.NavigationMenuManager.NavigationView.ItemIconTintList = _oldColorStates;
            }
            var items = LoadFromAssets();
            lock (actions) {
                // topgroup starts true and flips at every Separator. With the built-in list,
                // entries before the first separator go to Top, those between the two separators
                // go to Middle, and those after the second go back to Top. VariableMenuElement
                // entries match neither branch and are skipped.
                var topgroup = true;
                foreach (var item in items) {
                    if (item is IAction menuAction) {
                        // Init has to come before NeedShow, because ChangeFontsAction and
                        // DocumentTypeAction answer false until they have a form.
                        if (menuAction is IMainFormAction action) {
                            action.Init(_main);
                        }
                        if (menuAction.NeedShow()) {
                            var menuItem = new MenuItem(topgroup ? MenuItem.Group.Top : MenuItem.Group.Middle, LR.Get(menuAction.ActionName));
                            menuItem.Icon = GetIcon(menuAction);
                            FormStack.OwnerForm.MenuItems.Add(menuItem);
                            actions.Add(menuItem, menuAction);
                        }
                    }
                    else if (item is Separator separator) {
                        topgroup = !topgroup;
                    }
                }
            }
        }

        /// <summary>
        /// Call RemoveAll first if the items should leave the form: this clears the dictionary
        /// without touching OwnerForm.MenuItems, so RemoveAll would then find nothing to remove.
        /// </summary>
        public void ClearCache() {
            _default = null;
            actions.Clear();
            _oldColorStates = null;
        }

        /// <summary>
        /// Returns the cached list when there is one. Otherwise it deserializes "MainMenu", and
        /// builds the default list if the layout is empty, yields something other than a
        /// MenuActionList, or throws. Either path calls SetMenuTitle once per load.
        /// </summary>
        private MenuActionList LoadFromAssets() {
            if (_default == null) {
                // Default header texts, passed unchanged to SetMenuTitle unless the layout's
                // VariableMenuElement entries replace them.
                var title = "{CurrentUser.Id}";
                var subtitle = "{DeviceInfo.Pincode}/{CurrentWarehouse.Id}";
                try {
                    var xmlSerializer = new XmlSerializer();
                    // Registers the element types the layout may use, with MenuActionList added
                    // under the name "Menu".
                    _ = xmlSerializer.TypeProvider.Add(typeof(MenuActionList), "Menu");
                    _ = xmlSerializer.TypeProvider.Add(typeof(VariableMenuElement));
                    _ = xmlSerializer.TypeProvider.Add(typeof(ChangeFontsAction));
                    _ = xmlSerializer.TypeProvider.Add(typeof(AboutAction));
                    _ = xmlSerializer.TypeProvider.Add(typeof(UpdateAction));
                    _ = xmlSerializer.TypeProvider.Add(typeof(DocumentTypeAction));
                    _ = xmlSerializer.TypeProvider.Add(typeof(Separator));
                    _ = xmlSerializer.TypeProvider.Add(typeof(ExchangeInfoAction));
                    _ = xmlSerializer.TypeProvider.Add(typeof(MessageInfoAction));
                    _ = xmlSerializer.TypeProvider.Add(typeof(ChangeUserInfoAction));
                    _ = xmlSerializer.TypeProvider.Add(typeof(ChangeBaseAction));
                    _ = xmlSerializer.TypeProvider.Add(typeof(ExitAction));
                    _ = xmlSerializer.TypeProvider.Add(typeof(PrivacyPolicyAction));

                    var xmlLayout = HTMLLayoutStorage.GetXmlLayout("MainMenu");
                    if (!string.IsNullOrEmpty(xmlLayout)) {
                        _default = xmlSerializer.Deserialize(xmlLayout) as MenuActionList;
                        if (_default != null) {
                            foreach (var elem in _default) {
                                if (elem is VariableMenuElement variableMenu) {
                                    // A later entry with the same Name overwrites an earlier one.
                                    // Names other than Title and Subtitle are ignored.
                                    switch (variableMenu.Name) {
                                        case "Title":
                                            title = variableMenu.Value;
                                            break;
                                        case "Subtitle":
                                            subtitle = variableMenu.Value;
                                            break;
                                    }
                                }
                            }
                            SetMenuTitle(title, subtitle);
                            return _default;
                        }
                    }
                }
                catch (Exception e) {
                    // The error is only logged, and control falls through to the built-in list
                    // below.
                    Log.Write(LR.Get("Couldn't load internal document types"), e);
                }

                // Built-in menu used when the layout yields nothing. Its two Separators split it
                // into three groups for Build.
                _default = new MenuActionList() {
                    new ChangeFontsAction() { ActionName = LR.Get("Settings"), Icon = "Set" },
                    new DocumentTypeAction() { ActionName = LR.Get("About the application"), Icon = "Q", DocumentTypeName = "#clinternal_AboutApp" },
					    new PrivacyPolicyAction() { ActionName = LR.Get("Privacy policy"), Icon = "pp" },
                    new UpdateAction() { ActionName = LR.Get("Check for updates"), Icon = "system_update" },
					new DocumentTypeAction(){ActionName = LR.Get("Activate license "), Icon = "ic_book_black_24dp", DocumentTypeName = "#clinternal_ObtainLicense"},
				    new Separator(),
				    new ExchangeInfoAction(){ActionName = LR.Get("Latest exchange"), Icon = "exchange"},
				    new MessageInfoAction(){ActionName = LR.Get("Messages"), Icon = "messages_list"},
				    new Separator(),
				    new ChangeUserInfoAction(){ActionName = LR.Get("Change user"), Icon = "user"},
				    new ChangeBaseAction(){ActionName = LR.Get("Change database"), Icon = "MS"},
				    new ExitAction(){ActionName = LR.Get("Exit"), Icon = "E"}
                };
                SetMenuTitle(title, subtitle);
            }
            return _default;
        }

        /// <summary>
        /// Works through FormStack.InvokeIfNeeded and does nothing when MainMenuTitle is null.
        /// </summary>
        private static void SetMenuTitle(string title, string subtitle) {
            FormStack.InvokeIfNeeded(() => {
                if (FormStack.OwnerForm.MainMenuTitle != null) {
                    // When both texts are empty, an earlier call may have hidden the header, so it
                    // is made visible before the new texts are set.
                    if (string.IsNullOrEmpty(FormStack.OwnerForm.MainMenuTitle.Text) && string.IsNullOrEmpty(FormStack.OwnerForm.MainMenuSubtitle.Text)) {
                        FormStack.OwnerForm.NavigationView.GetHeaderView(0).Visibility = ViewStates.Visible;
                    }
                    FormStack.OwnerForm.MainMenuTitle.Text = title;
                    FormStack.OwnerForm.MainMenuSubtitle.Text = subtitle;
                    // For example, title "" and subtitle "" leave the header Gone, while any
                    // non-empty text keeps it Visible.
                    if (string.IsNullOrEmpty(FormStack.OwnerForm.MainMenuTitle.Text) && string.IsNullOrEmpty(FormStack.OwnerForm.MainMenuSubtitle.Text)) {
                        FormStack.OwnerForm.NavigationView.GetHeaderView(0).Visibility = ViewStates.Gone;
                    }
                }
            });
        }

        /// <summary>
        /// Returns null when there is no action or Icon name, or when neither resource class has a
        /// drawable with that name. With no IconColor, the drawable keeps its own colors.
        /// </summary>
        private Drawable GetIcon(IAction item) {
            if (item == null || string.IsNullOrEmpty(item.Icon))
                return null;

            // The app's own drawables are tried first, then Android's built-in drawables with the
            // same field name.
            var drawable = GetFromResource(typeof(Resource.Drawable), item.Icon);
            if (drawable == null) {
                drawable = GetFromResource(typeof(Android.Resource.Drawable), item.Icon);
            }

            // Раскрашивание иконки
            if (drawable != null) {
                var color = item.IconColor;
                if (!string.IsNullOrEmpty(color)) {
                    // это нужно чтобы не "задумёркивалась" иконка при нажатии и ставим окраску на иконку видно не будет, так как текст одного цвета и фон под color list - черный
                    if (FormStack.OwnerForm.NavigationMenuManager.NavigationView.ItemIconTintList != null) {
                        // Within one Build, only the first colored icon finds a non-null tint
                        // list. Later ones skip this step, so _oldColorStates keeps the original
                        // list.
                        _oldColorStates = FormStack.OwnerForm.NavigationMenuManager.NavigationView.ItemIconTintList;
                        FormStack.OwnerForm.NavigationMenuManager.NavigationView.ItemIconTintList = null;
                    }
                    // "@null" clears the tint and applies no color. Any other value goes to
                    // Color.ParseColor, for example "#FF0000"; a string it rejects is ignored and
                    // leaves the icon unfiltered.
                    if (color != "@null") {
                        try {
                            var iconColor = Color.ParseColor(color);
                            drawable.SetColorFilter(iconColor, PorterDuff.Mode.SrcAtop);
                        }
                        catch {
                        }
                    }

                }
            }

            return drawable;
        }

        /// <summary>
        /// Uses reflection to read a static int field named by resource. A missing field, a zero id
        /// or any exception gives null. The method needs _main for its Resources.
        /// </summary>
        private BitmapDrawable GetFromResource(Type type, string resource) {
            try {
                FieldInfo fieldInfo = type.GetField(resource);
                if (fieldInfo != null) {
                    int value = (int)fieldInfo.GetValue(null);
                    if (value != 0) {
                        return new BitmapDrawable(BitmapFactory.DecodeResource(_main.Resources, value));
                    }
                }
            }
            catch { return null; }
            return null;
        }

        /// <summary>
        /// Items not in the dictionary are ignored, and DoAction's result is dropped. The lock is
        /// held while the action runs; C# locks are reentrant, so an action that calls Build or
        /// RemoveAll on the same thread does not block.
        /// </summary>
        internal void OnMenuSelected(MenuItem item) {
            try {
                lock (actions) {
                    if (actions.ContainsKey(item)) {
                        var action = actions[item];
                        _ = action?.DoAction();
                    }
                }
            }
            catch (Exception exc) {
                // Exceptions from the action are logged as Fatal and are not rethrown.
                Log.Write(LR.Get("Error calling the main menu!"), exc, Log.LogType.Fatal);
            }
        }

        /// <summary>
        /// Each removal goes through InvokeIfNeeded on its own, and a failure on one item is
        /// swallowed so the rest are still removed before the dictionary is cleared.
        /// </summary>
        internal void RemoveAll() {
            lock (actions) {
                foreach (var menu in actions) {
                    try {
                        FormStack.InvokeIfNeeded(() => FormStack.OwnerForm.MenuItems.Remove(menu.Key));
                    }
                    catch { }
                }
                actions.Clear();
            }
        }
    }
}
