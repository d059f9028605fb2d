/*
 * Code-behind for the error image control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Alnotor.ZalvaVik.Desktop.Images
{
    public partial class error : UserControl
    {
        public error()
        {
            this.InitializeComponent();
        }
    }
}
