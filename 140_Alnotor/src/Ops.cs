/*
 * Defines Ops, a class that adds no members of its own and whose parameterless constructor only
 * runs the AdvancedOps constructor.
 */
namespace Alnotor
{
    #region uses
    using Alnotor.Warehouse;
    using Alnotor.Warehouse.Compact;
    using Alnotor.CompactForms;
    using Alnotor.Warehouse.Compact.PositionalPrinter;
    using Alnotor.Device;
    using Alnotor.Pal;
    using Alnotor.Collections.Generic;
    using Alnotor.GdiRendering;
    using Alnotor.Parsing;
    using Alnotor.Remoting.Compact.RemoteBuffer.Client;
    using Alnotor.Remoting.Compact.RemoteBuffer;
    #endregion

    /// <summary>
    /// Public and not sealed, so code can create it directly or derive further from it.
    /// </summary>
    public class Ops : AdvancedOps
    {
        /// <summary>
        /// Initializes new Ops object
        /// </summary>
        public Ops() : base()
        {
        }
    }
}
