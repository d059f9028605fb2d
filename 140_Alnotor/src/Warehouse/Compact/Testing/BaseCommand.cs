/*
 * Base for test commands: Parse returns the same instance unchanged, DoWork returns null, and
 * Childs holds the command's parsed child commands.
 */
using System.Xml;
using Java.Util;

namespace Alnotor.Warehouse.Compact.Testing
{
    public abstract class BaseCommand : ICommand
    {
        public ICommand[] Childs { get; set; }

        public virtual ICommand Parse(XmlElement element)
        {
            return this;
        }

        public virtual object DoWork()
        {
            return null;
        }
    }
}
