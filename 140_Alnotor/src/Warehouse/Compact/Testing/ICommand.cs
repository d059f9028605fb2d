/*
 * XML-parsed test command nodes with children; DoWork returns an untyped result.
 */
using System.Xml;

namespace Alnotor.Warehouse.Compact.Testing
{
    public interface ICommand
    {
        ICommand[] Childs { get; set; }

        ICommand Parse(XmlElement element);

        object DoWork();
    }
}
