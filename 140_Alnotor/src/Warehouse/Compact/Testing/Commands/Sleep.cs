/*
 * Command that blocks the current thread for a number of milliseconds, taken from its own text or,
 * when that gives 0, from its first child's result.
 */
using System;
using System.Threading;
using System.Xml;
using Java.Util;

namespace Alnotor.Warehouse.Compact.Testing.Commands
{
	public class Sleep : BaseCommand
	{
        private int _val;

        public override ICommand Parse(XmlElement element)
        {
            _val = 0;
            // Only direct character-data children are read, such as text, CDATA, whitespace and
            // comments; each non-empty one overwrites _val, so the last one wins and an unparsable
            // one leaves 0.
            foreach (var n in element)
            {
                XmlCharacterData data = n as XmlCharacterData;
                if (data != null)
                {
                    var dataText = data.Value;
                    if (!string.IsNullOrEmpty(dataText))
                    {
                        int.TryParse(dataText, out _val);
                    }
                }
            }

            return base.Parse(element);
        }

	    public override object DoWork()
        {
            var val = _val;
            if (val == 0)
                val = Convert.ToInt32(Childs.Length < 1 || Childs[0] == null ? 0f : (float)Childs[0].DoWork());
            Thread.Sleep(val);
            // Returns the parsed value rather than the delay used, so it is 0 when a child
            // supplied the delay.
            return _val;
        }
	}
}
