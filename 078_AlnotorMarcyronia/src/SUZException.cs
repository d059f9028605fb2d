/*
 * Exception that carries an ErrorInfoBase: its Message prefers Info.Error, then Info.GetMessage(),
 * and falls back to the base message only when Info is null.
 */
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia
{
    using System;
    public class SUZException : Exception
    {
        /// <summary>
        /// A null info passes a null message to the base, so the default Exception text is used.
        /// </summary>
        public SUZException(ErrorInfoBase info, Exception ex)
            : base(info == null ? null : info.Error, ex)
        {
            Info = info;
        }

        public override string Message
        {
            get
            {
                if (Info == null)
                    return base.Message;

                if (Info.Error != null)
                    return Info.Error;

                return Info.GetMessage();
            }
        }

        public ErrorInfoBase Info { get; private set; }
    }
}
