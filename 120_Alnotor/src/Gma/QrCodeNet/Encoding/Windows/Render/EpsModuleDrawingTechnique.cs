/*
 * Chooses whether EPS output draws modules as squares or an image.
 */
namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum EpsModuleDrawingTechnique
    {
        Squares = 0,
        Image = 1
    }
}
