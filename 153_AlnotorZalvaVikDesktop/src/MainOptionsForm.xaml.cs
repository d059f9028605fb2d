/*
 * Hosts the options form; its code only loads the XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// Логика взаимодействия для MainOptionsForm.xaml
    /// </summary>
    public partial class MainOptionsForm : UserForm
    {
        public MainOptionsForm()
        {
            InitializeComponent();
        }
    }
}
