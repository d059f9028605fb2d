/*
 * Code-behind for the warning image control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Alnotor.ZalvaVik.Desktop.Images
{
    public partial class warning: UserControl
    {
        public warning()
        {
            this.InitializeComponent();
        }
    }
}
