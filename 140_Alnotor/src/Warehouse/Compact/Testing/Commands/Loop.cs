/*
 * Runs its child commands repeatedly. Parse reads the count attribute, and DoWork calls every
 * child in order once per pass, logging a child's exception and going on to the next.
 */
using System;
using System.Xml;

namespace Alnotor.Warehouse.Compact.Testing.Commands
{
    public class Loop : BaseCommand
    {
        private int _iterations;
        public override ICommand Parse(XmlElement element)
        {
            _iterations = 0;
            foreach (XmlAttribute a in element.Attributes)
            {
                if (a != null && a.Name == "count")
                {
                    // A missing or unparsable count leaves 0, so no pass runs.
                    int.TryParse(a.Value, out this._iterations);
                }
            }
            return base.Parse(element);
        }

        public override object DoWork()
        {
            var cnt = _iterations;
            // A negative count sets cnt to 1 and never decrements it, because the decrement below
            // needs a positive count, so the loop runs forever; for example, count=3 runs three
            // passes and count=-1 never stops.
            if (_iterations < 0)
            {
                cnt = 1;
            }
            while (cnt > 0)
            {
                ProcessIteration();
                if (_iterations > 0)
                {
                    cnt--;
                }
            }
            return null;
        }

        void ProcessIteration()
        {
            foreach (var command in Childs)
            {
                try
                {
                    command.DoWork();
                }
                catch (Exception exc)
                {
                    Log.Write("Test Error", exc);
                }
            }
        }
    }
}
