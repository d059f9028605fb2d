/*
 * Holds key bindings exposed to COM and marked serializable. FindByKey returns the first binding
 * whose Key equals the given key, ignoring modifiers, or null when none matches.
 */
namespace Alnotor.Warehouse
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Alnotor.Collections;

    [ProgId("Alnotor.Warehouse.KeyToActionCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class KeyToActionCollection : ThreadSafeCollection<KeyToAction>
    {
        #region Constructors

        public KeyToActionCollection()
            : base()
        {
        }

        #endregion

        protected override void OnInsert(int index, KeyToAction obj)
        {
            base.OnInsert(index, obj);
        }

        public KeyToAction FindByKey(Keys key)
        {
            if (this.Count == 0)
            {
                return null;
            }

            // Search follows collection order, so when keys repeat the earliest binding wins.
            foreach (KeyToAction item in this)
            {
                if (item.Key == key)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
