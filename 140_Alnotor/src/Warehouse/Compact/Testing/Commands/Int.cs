/*
 * Command holding an int parsed from its element's text, which DoWork returns boxed.
 */
using System.Xml;
using Java.Util;

namespace Alnotor.Warehouse.Compact.Testing.Commands
{
	public class Int : BaseCommand
	{
        private int _val;

        public override ICommand Parse(XmlElement element)
        {
            // Empty text keeps this 100, but text that fails to parse sets 0 through TryParse's
            // out argument; for example, "abc" gives 0.
            _val = 100;
	        var val = element.InnerText;
	        if (!string.IsNullOrEmpty(val))
	        {
                int.TryParse(element.InnerText, out _val);
            }

            return base.Parse(element);
        }

	    public override object DoWork()
	    {
	        return _val;
	    }
	}
}
