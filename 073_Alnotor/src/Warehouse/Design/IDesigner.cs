// Written from its callers (073's designers, ObjectManager.GetDesigner); in no part.
namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Designer of a configuration object: the object shown and the filter of its properties in the property grid.
    /// </summary>
    public interface IDesigner
    {
        object Component { get; }

        void FilterProperties(PropertyDescriptorCollectionEx properties);
    }
}
