/*
 * One method that returns the next page as a WPF FrameworkElement.
 */
using System.Windows;

namespace Alnotor.ZalvaVik.Desktop.Views.OneC
{
    public interface IOneCWizardPage
    {
        FrameworkElement GetNextPage();
    }
}
