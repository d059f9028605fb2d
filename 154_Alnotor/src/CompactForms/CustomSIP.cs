using System.Collections.Generic;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The terminal's soft input panel as the inplace editors drive it (written from its callers): the keyboard kind an
    /// editor asks for, the characters a combo box's filter can go on with, and the keys of a markup keyboard
    /// (an inplace kbd container) an editor locks. The WinForms build has no panel of its own: it keeps the state.
    /// </summary>
    public static class CustomSIP
    {
        /// <summary>
        /// The keyboard kind shown (an editor's autokbdtype), null when hidden.
        /// </summary>
        public static string KeyboardType { get; private set; }

        /// <summary>
        /// The characters that may come next (null: any).
        /// </summary>
        public static Dictionary<string, bool> Keys { get; private set; }

        public static void ShowKeyboard(string keyboardType)
        {
            KeyboardType = keyboardType;
        }

        public static void HideKeyboard()
        {
            KeyboardType = null;
        }

        public static void UpdateKeys(Dictionary<string, bool> keys)
        {
            Keys = keys;
        }

        /// <summary>
        /// Enables or disables the buttons of the markup keyboard with the id whose text is one of the keys.
        /// </summary>
        public static void UpdateEnableButtonBlockInInplaceKbd(string lockId, TextBlock root, IDictionary<string, bool> keys, bool enable)
        {
            if (root == null)
                return;
            if (root.GetAttribute("id") == lockId)
            {
                foreach (TextBlock block in root.EnumerateInnerBlocks())
                {
                    ButtonBlock button = block as ButtonBlock;
                    bool keyEnabled;
                    if (button != null && button.ButtonTemplate != null && keys != null && keys.TryGetValue(button.ButtonTemplate.Trim(), out keyEnabled))
                        button.Enabled = keyEnabled;
                }
                return;
            }
            foreach (TextBlock block in root.EnumerateInnerBlocks())
                UpdateEnableButtonBlockInInplaceKbd(lockId, block, keys, enable);
        }
    }
}
