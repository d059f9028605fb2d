/*
 * A plain pair of Target and Source strings implementing IBinding, plus a List of IBinding to hold
 * several of them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Alnotor.Execution.Bindings
{
    [ComVisible(false)]
    public class Binding : IBinding
    {
        public Binding()
        {
        }

        public string Target { get; set; }

        public string Source { get; set; }

        public override string ToString()
        {
            // With both sides empty, the literal placeholder text is returned. If only one side is
            // empty it prints blank, for example "x = ".
            if (string.IsNullOrEmpty(Target) && string.IsNullOrEmpty(Source))
                return "Target = Source";
            return string.Format("{0} = {1}", Target, Source);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    [ComVisible(false)]
    public class BindingCollection : List<IBinding>
    {
        public BindingCollection()
        {
        }
    }
}
