/*
 * Command holding a float parsed from its element's text, which DoWork returns boxed; Random,
 * Sleep and Touch cast child results to float.
 */
using System.Xml;
using Java.Util;

namespace Alnotor.Warehouse.Compact.Testing.Commands
{
	public class Float : BaseCommand
	{
        private float _val;

        public override ICommand Parse(XmlElement element)
        {
	        var val = element.InnerText;
	        if (!string.IsNullOrEmpty(val))
	        {
                // If the text doesn't parse, TryParse leaves _val at 0.
                float.TryParse(element.InnerText, out _val);
            }

            return base.Parse(element);
        }

	    public override object DoWork()
	    {
	        return _val;
	    }
	}
}
