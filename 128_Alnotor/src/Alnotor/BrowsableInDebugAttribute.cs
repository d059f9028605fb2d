/*
 * Attribute carrying a single boolean chosen in its constructor and read back through the
 * Browsable property; the value never changes afterwards.
 */
using System;
using System.ComponentModel;

namespace Alnotor
{
    // Добавлен для обратной совместимости с пользовательскими скриптами
    public class BrowsableInDebugAttribute : Attribute
    {
        bool browsable;

        public BrowsableInDebugAttribute(bool browsable)
        {
            this.browsable = browsable;
        }

        public bool Browsable
        {
            get { return browsable; }
        }
    }
}
