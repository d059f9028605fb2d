using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Alnotor.ISO
{
    /// <summary>
    /// Application Family Identifier Collection
    /// </summary>
    [ComVisible(true)]
    [Guid("CE41A2F9-1FC9-4848-9E3D-6353A7EF05C0")]
    public class AfiCollection : List<Afi>
    {
        /// <summary>
        /// Adds an AFI value to the AFI collection.
        /// </summary>
        /// <param name="afi">AFI value to add.</param>
        public void Add(Afi afi)
        {
            // This hides List.Add with the same behaviour. Duplicates are allowed and nothing is
            // validated.
            base.Add(afi);
        }
    }
}
