/*
 * Exposes a Style read-only through ComboBoxToggleButtonStyle, alongside a static ComboBox created
 * when the class is first used.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Windows.Controls
{
    public static class SystemStylesDiscovery
    {
        private static ComboBox comboBox = new ComboBox();
        private static Style comboBoxToggleButtonStyle;

        public static Style ComboBoxToggleButtonStyle { get { return comboBoxToggleButtonStyle; } }
    }
}
