/*
 * Renders the items of an ObjectCollection as markup buttons built from string templates, and
 * tracks which one is selected. RefreshContent publishes the collection as a session global under
 * a per-instance key, then expands each item's template with that item's address and a button id.
 * It wraps the result in ContainerTemplate and passes the text to SetOrUpdateTemplatedText. A
 * click on a button with this control's id prefix sets SelectedIndex, which re-renders and raises
 * SelectedIndexChanged. Any list change re-applies the current index the same way.
 */
using System;
using System.Windows.Forms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.CompactForms
{   
    /// <summary>
    /// Элемент управления, позволяющий пользователю переключаться
    /// между объектами набора, отображаемыми кнопками по шаблону
    /// </summary>
    public class TabControl : Label
    {
        /// <summary>
        /// A dashless GUID, unique per instance. It names the session global and prefixes button
        /// ids, so clicks on other controls' buttons are ignored.
        /// </summary>
        string id = Guid.NewGuid().ToString().Replace("-", "");


        ObjectCollection items = new ObjectCollection();
        /// <summary>
        /// -1 means nothing is selected.
        /// </summary>
        int selectedIndex = -1;

        public TabControl()
        {
            this.LeftRightPadding = Length.Parse(MainApp.Configuration["style"]["ActionsLeftRightPadding"]);

            this.ItemTemplate = @"<button id=""#id"">{Item.Name}</button>";
            // Differs from ItemTemplate only by the E8 format specifier on Item.Name.
            this.SelectedItemTemplate = @"<button id=""#id"">{Item.Name:E8}</button>";

            // {0} receives the joined item buttons and {1} receives AdditionTemplate.
            this.ContainerTemplate = @"<table><tr><td>{0}</td><td>{1}</td></tr></table>";

            this.AutoResizable = true;

            items.ListChanged += items_ListChanged;

            // With no items yet, this renders ContainerTemplate with an empty {0}. A null
            // AdditionTemplate formats as empty.
            RefreshContent();

            TextBlock.Click += TextBlock_Click;
        }

        public void LoadTemplate(string path)
        {
            FormTemplatesLoader loader = FormTemplatesLoader.Load(path);

            // A missing loader leaves every template as it is. A key that is missing or empty
            // keeps the current value. The new templates show only at the next RefreshContent,
            // through SelectedIndex or Refresh.
            if (loader == null)
                return;

            string cntrTemp = loader.Get("ContainerTemplate");
            if (!string.IsNullOrEmpty(cntrTemp))
            {
                this.ContainerTemplate = cntrTemp;
            }

            string itemTemp = loader.Get("ItemTemplate");
            if (!string.IsNullOrEmpty(itemTemp))
            {
                this.ItemTemplate = itemTemp;
            }

            itemTemp = loader.Get("SelectedItemTemplate");
            if (!string.IsNullOrEmpty(itemTemp))
            {
                this.SelectedItemTemplate = itemTemp;
            }

            itemTemp = loader.Get("AdditionTemplate");
            if (!string.IsNullOrEmpty(itemTemp))
            {
                this.AdditionTemplate = itemTemp;
            }
        }

        void TextBlock_Click(IHardBlock block)
        {
            string sid = ((IInteractableBlock)block).GetAttribute("id");
            // Button ids have the form id + "__" + index. Blocks with any other id are ignored.
            if (string.IsNullOrEmpty(sid) || !sid.StartsWith(id + "__"))
                return;

            // Clicks are dropped and logged while an interactive VisualAction is busy.
            if (ActionsApplication.GlobalCurrentAction is VisualAction va && va.Interactive)
            {
                if (va.Busy)
                {
                    Log.Write("TabControl button click while interactive action is in process.");
                    return;
                }
            }

            // The index follows the prefix and its two underscores: "<id>__3" gives 3.
            int idx = int.Parse(sid.Substring(id.Length + 2));

            this.SelectedIndex = idx;
        }

        void items_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Re-assigning the same index clamps it to the new count and re-renders.
            // SelectedIndexChanged is raised even when the index did not change.
            this.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Внешний вид объекта
        /// </summary>
        public string ItemTemplate { get; set; }
        /// <summary>
        /// Внешний вид выбранного объекта
        /// </summary>
        public string SelectedItemTemplate { get; set; }
        /// <summary>
        /// Дополнительная разметка, подставляемая в ContainerTemplate вторым параметром
        /// </summary>
        public string AdditionTemplate { get; set; }
        /// <summary>
        /// Внешний вид всего списка документов
        /// </summary>
        public string ContainerTemplate { get; set; }

        /// <summary>
        /// Объекты, для управления состоянием
        /// </summary>
        public ObjectCollection Items
        {
            get { return items; }
        }

        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Текущий выбранный объект
        /// </summary>
        public object SelectedItem
        {
            get
            {
                // Returns null for an empty collection or when nothing is selected.
                if (items.Count == 0 || SelectedIndex < 0)
                    return null;

                return items[SelectedIndex];
            }

            set
            {
                // An object not in the collection is ignored, and the selection stays as it was.
                int idx = items.IndexOf(value);
                if (idx >= 0)
                    SelectedIndex = idx;
            }
        }

        /// <summary>
        /// Индекс текущего выбранного объекта
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (items.Count == 0)
                    return -1;

                // If items were removed, the stored index is pulled back to the last item.
                // Example: index 4 of 5 items becomes 2 after two removals.
                if (selectedIndex >= items.Count)
                    selectedIndex = items.Count - 1;

                return selectedIndex;
            }

            set
            {
                // Values past the end are clamped to the last index, and on an empty collection
                // any non-negative value becomes -1. Negative values are stored as given, so -1
                // clears the selection.
                if (value >= items.Count)
                    value = items.Count - 1;

                selectedIndex = value;
                // Content is re-rendered before the event, so handlers see the updated markup.
                RefreshContent();
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        public override void Refresh()
        {
            RefreshContent();
            base.Refresh();
        }

        private void RefreshContent()
        {
            string all = "";
            // The collection is published under "MultiDocItems" + id so that item placeholders can
            // address it by index.
            ActionSession.SetGlobalValue("MultiDocItems" + id, items);

            for (int i = 0; i < items.Count; i++)
            {
                string itemAddr = string.Format("MultiDocItems{0}[{1}]", id, i);
                string sid = this.id + "__" + i.ToString();
                if (i == selectedIndex)
                {
                    // A plain text replace turns {Item.Name} into {MultiDocItems<id>[2].Name}, and
                    // #id into the button id. Any "Item." anywhere in the template is rewritten.
                    all = all + SelectedItemTemplate.Replace("Item.", itemAddr + ".").Replace("#id", sid);
                }
                else
                {
                    all = all + ItemTemplate.Replace("Item.", itemAddr + ".").Replace("#id", sid);
                }
            }

            // ContainerTemplate is a composite format string, so a literal brace in it must be
            // doubled, or string.Format throws.
            all = string.Format(ContainerTemplate, all, AdditionTemplate);
            
            SetOrUpdateTemplatedText(all);
        }
    }
}
