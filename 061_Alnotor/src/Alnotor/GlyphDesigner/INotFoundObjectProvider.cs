/*
 * Gets or sets the NotFoundObject attached to the implementing object.
 */
namespace Alnotor.GlyphDesigner
{
    public interface INotFoundObjectProvider
    {
        NotFoundObject NotFoundObject { get; set; }
    }
}
