/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Special.Design
{
    public class PropertyDescriptorWrapper
    {
        public PropertyDescriptorWrapper()
        {
        }
    }
}
