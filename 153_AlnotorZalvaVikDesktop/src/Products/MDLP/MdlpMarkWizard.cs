using Alnotor.Infrastructure;

namespace Alnotor.ZalvaVik.Desktop.Products.MDLP
{
    /// <summary>
    /// The MDLP edition's wizard (MdlpMarkSelector): the start wizard's pages. Written from its caller.
    /// </summary>
    public class MdlpMarkWizard : StartWizard
    {
        public MdlpMarkWizard(AppDescription descr)
        {
        }
    }

    /// <summary>
    /// The MDLP edition's "About" form.
    /// </summary>
    public class MDLPAboutForm : AboutForm
    {
    }

    /// <summary>
    /// The MDLP edition's device form: the cloud connection panel.
    /// </summary>
    public class MDLPDeviceManagementForm : UserForm
    {
        public MDLPDeviceManagementForm()
        {
            Content = new MeduzaCloudConnection();
        }
    }
}
