/*
 * An attribute allowed on any target and more than once. It carries a Browsable flag fixed when
 * constructed (true by default) and a settable ContextInfo that starts as ContextInfo.All.
 */
using System;

namespace Alnotor
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class IntellisenseAttribute : System.Attribute
    {
        bool browsable;
        /// <summary>
        /// This stays All unless a named argument sets it.
        /// </summary>
        ContextInfo contextInfo = ContextInfo.All;

        // [Intellisense(ContextInfo = ...)] in 055 and 141: browsable, as the name says.
        public IntellisenseAttribute() : this(true)
        {
        }

        public IntellisenseAttribute(bool browsable)
        {
            this.browsable = browsable;
        }

        public bool Browsable
        {
            get
            {
                return browsable;
            }
        }

        public ContextInfo ContextInfo
        {
            get
            {
                return contextInfo;
            }
            set
            {
                contextInfo = value;
            }
        }
    }
}
