// Stand-in for DevExpress.XtraPrinting (DevExpress printing): only the members the label designer (061) calls.
// DialogRunner shows a common dialog (MSFontEditor's font dialog) as WinForms does.
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Native
{
    public static class DialogRunner
    {
        public static DialogResult ShowDialog(CommonDialog dialog)
        {
            return dialog.ShowDialog();
        }
    }
}
