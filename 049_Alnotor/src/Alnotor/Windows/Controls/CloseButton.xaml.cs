using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Windows.Controls
{
    /// <summary>
    /// Interaction logic for CloseButton.xaml 
    /// </summary>
    public partial class CloseButton : Button
    {
        /// <summary>
        /// Loads the button defined in CloseButton.xaml; without this call that markup is not
        /// applied.
        /// </summary>
        public CloseButton()
        {
            InitializeComponent();
        }
    }
}
