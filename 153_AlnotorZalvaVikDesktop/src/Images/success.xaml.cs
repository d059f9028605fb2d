/*
 * Code-behind for the success image control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Alnotor.ZalvaVik.Desktop.Images
{
    public partial class success : UserControl
    {
        public success()
        {
            this.InitializeComponent();
        }
    }
}
