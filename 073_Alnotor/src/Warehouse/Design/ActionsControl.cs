/*
 * Builds the designer's palette of actions: a DevExpress navigation bar whose groups hold one item
 * per action type, with the types found by scanning the loaded assemblies by reflection. The
 * constructor runs the designer setup, takes the designer's list view out of the visible controls,
 * wires its drag and hover handlers, and then calls ManualInitialize. ManualInitialize creates the
 * fixed groups, fills them through FillActions and adds the bar. Each item carries its action's
 * TypeItem in Tag and is filed under the group name that TypeItem reports.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

using Alnotor.Warehouse;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Design {
    public partial class ActionsControl : UserControl
    {
        /// <summary>
        /// Shown in place of the designer's list view; it gets its groups and items in
        /// ManualInitialize.
        /// </summary>
        NavBarControl actionsPanel = new NavBarControl();

        /// <summary>
        /// Captions of the fixed groups, created in this order. The last entry is the fallback
        /// group for actions that report no group name.
        /// </summary>
        string[] groups = { MultiLang.TR.Translate("BLI5cg-2016", "Visual"), MultiLang.TR.Translate("BLI5dQ-2017", "Programming"),
                            MultiLang.TR.Translate("BLI5dQ-2018", "Working with a document"), MultiLang.TR.Translate("BLI5dQ-2019", "Visual, optional"),
                            MultiLang.TR.Translate("BLIKXw-149", "Print"), MultiLang.TR.Translate("BLIKXw-687", "POS"), "RFID", MultiLang.TR.Translate("BLI5eQ-2020", "Other") };

        public ActionsControl()
        {
            this.InitializeComponent();
            // The list view stays as a field, but only the navigation bar added in
            // ManualInitialize is placed on the control.
            this.Controls.Remove(this.actionsList);
            // The tooltip waits three seconds before it appears.
            toolTip.InitialDelay = 3000;
            this.actionsList.ItemDrag += new ItemDragEventHandler(actionsList_ItemDrag);
            this.actionsList.ItemMouseHover += new ListViewItemMouseHoverEventHandler(actionsList_ItemMouseHover);
            this.ManualInitialize();
        }

        private void ManualInitialize()
        {
            actionsPanel.BeginInit();
            actionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            actionsPanel.AllowDrop = true;
            // navigation pane view
            actionsPanel.View = new DevExpress.XtraNavBar.ViewInfo.NavigationPaneViewInfoRegistrator();
            actionsPanel.SmallImages = ImagesLookup.ImageStorage.ImageList;
            actionsPanel.LargeImages = ImagesLookup.ImageStorage.ImageList;
            
            foreach (string name in groups)
            {
                this.CreateGroup(name);
            }
            // This must run after the fixed groups exist and before FillActions, because
            // FillActions may append new groups. Captured here, the fallback stays the last fixed
            // group even when groups are added later.
            this.unknownGroup = this.actionsPanel.Groups[this.actionsPanel.Groups.Count - 1];
            this.FillActions();
            this.Controls.Add(actionsPanel);
            // Items may be dragged out of the bar; drops onto the bar are not enabled by this
            // flag.
            actionsPanel.DragDropFlags = NavBarDragDrop.AllowDrag;
            actionsPanel.EndInit();
        }

        DevExpress.XtraNavBar.NavBarGroup unknownGroup;
        /// <summary>
        /// Adds a group with the common hint and returns it. Only the first group added to an empty
        /// bar starts expanded.
        /// </summary>
        DevExpress.XtraNavBar.NavBarGroup CreateGroup(string name)
        {
            DevExpress.XtraNavBar.NavBarGroup group = new DevExpress.XtraNavBar.NavBarGroup();
            group.Caption = name;
            if (actionsPanel.Groups.Count == 0)
                group.Expanded = true;
            group.Hint = hintText;
            actionsPanel.Groups.Add(group);
            return group;
        }

        /// <summary>
        /// The hover text is set on the whole list view rather than on the hovered item.
        /// </summary>
        void actionsList_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            toolTip.SetToolTip(actionsList, MultiLang.TR.Translate("BLI5aw-2014", "Drag an item into the action tree"));
        }

        void actionsList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only a left-button drag of a list item starts a move, and the item's Tag is the
            // dragged data.
            if (e.Item is ListViewItem && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                DoDragDrop(((ListViewItem)e.Item).Tag, DragDropEffects.Move);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        static string hintText = MultiLang.TR.Translate("BLI5bQ-2015", "Drag the desired action to the operation tree");

        /// <summary>
        /// Actions that are listed first, in exactly this order. They are added without the
        /// attribute check that FillActions applies to the other types.
        /// </summary>
        internal static Type[] topActions = { typeof(AssignAction), typeof(ConditionAction), typeof(ScanAction),
                                             typeof(SelectDocumentLineAction), typeof(SelectDocumentLinesAction),
                                             typeof(QuestionAction), typeof(QuestionYesNoAction), typeof(BaloonAction), typeof(FieldEditAction),
                                             typeof(MultilineFieldEditAction),
                                             typeof(AcceptInDocumentAction), typeof(RemoveDocumentLineAction),
                                             typeof(FillBufferAction), typeof(GroupAction), typeof(ForeachAction),
                                             typeof(ItemsViewAction), typeof(SimpleQuantityAction), typeof(InvokeMethodAction)
                                            };

        /// <summary>
        /// Collects Action subclasses from every assembly loaded in the current domain and adds one
        /// navigation item for each. It places the item in a group by name, creating any missing
        /// group, and gives it an icon when one is found.
        /// </summary>
        private void FillActions()
        {
            this.actionsList.StateImageList = ImagesLookup.ImageStorage.ImageList;
            this.actionsList.SmallImageList = ImagesLookup.ImageStorage.ImageList;
            this.actionsList.LargeImageList = ImagesLookup.ImageStorage.ImageList;

            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            ArrayList types = new ArrayList();
            Type actionType = typeof(Alnotor.Warehouse.Action);

            foreach (Assembly assembly in assemblies)
            {
                Type[] assemblyTypes;

                try
                {
                    assemblyTypes = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    assemblyTypes = e.Types;
                }

                for (int j = 0; j < assemblyTypes.Length; j++)
                {
                    if (assemblyTypes[j] == null) continue;
                    Type t = assemblyTypes[j];
                    // A type is taken only if it is not in topActions, derives from Action, is
                    // neither abstract nor Action itself, and declares DisplayTypeNameAttribute
                    // directly, without inheritance.
                    if (Array.IndexOf(topActions, t) != -1) continue;
                    if (!actionType.IsAssignableFrom(t)) continue;
                    if (t.IsAbstract || t == actionType) continue;
                    object[] atts = t.GetCustomAttributes(typeof(DisplayTypeNameAttribute), false);
                    if (atts == null || atts.Length == 0) continue;
                    types.Add(new TypeItem(t));
                }
            }
            // The discovered types are ordered by TypeItem's own comparison before the fixed ones
            // are put in front.
            types.Sort();

            // Inserting at index j puts the 18 top actions at positions 0 to 17, in array order
            // and ahead of the sorted types.
            for (int j = 0; j < topActions.Length; j++)
            {
                Type t = topActions[j];
                types.Insert(j, new TypeItem(t));
            }

            foreach (TypeItem type in types)
            {
                NavBarItem item = new NavBarItem();
                item.Caption = type.name;
                item.Hint = hintText;
                item.Tag = type;
                actionsPanel.Items.Add(item);

                String groupName = type.GetGroupName();

                // An item with a null or empty group name goes to the fallback group.
                if (String.IsNullOrEmpty(groupName))
                {
                    unknownGroup.ItemLinks.Add(new NavBarItemLink(item));
                }
                else
                {
                    NavBarGroup found_group = null;
                    // Groups are matched by exact caption, and the fixed captions are translated.
                    // A name that matches no caption gets a new group, appended after the fixed
                    // ones.
                    foreach (NavBarGroup gr in this.actionsPanel.Groups)
                    {
                        if (gr.Caption == groupName)
                        {
                            found_group = gr;
                            break;
                        }
                    }
                    if (found_group == null)
                    {
                        found_group = CreateGroup(groupName);
                    }
                    found_group.ItemLinks.Add(new NavBarItemLink(item));
                }

                // An index of -1 means no icon was found, so the item keeps its default image.
                int index = -1;
                if (ImagesLookup.ImageStorage != null)
                {
                    String icon_name = type.GetIconName();
                    if (icon_name != null)
                    {
                        index = ImagesLookup.ImageStorage.GetImageIndex(icon_name);
                    }
                }
                if (index != -1)
                {
                    item.LargeImageIndex = index;
                    item.SmallImageIndex = index;
                }
            }
        }

    }
}
