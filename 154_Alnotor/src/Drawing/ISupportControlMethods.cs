/*
 * Declares integer getters and setters for a control's width and height.
 */
namespace Alnotor.Drawing
{
    public interface ISupportControlMethods
    {
        int GetControlWidth();
        void SetControlWidth(int width);
        int GetControlHeight();
        void SetControlHeight(int height);
    }
}
