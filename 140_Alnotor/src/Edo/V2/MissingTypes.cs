namespace Alnotor.Edo.V2
{
    // Written from their callers (the xsd classes of this folder name them; the schema's classes are in no part): the
    // elements' types, with no members, as no caller reads one.
    public partial class agent_dispatchOrder_details { }
    public partial class move_placeOrder_details { }
    public partial class move_returnOrder_details { }
    public partial class receive_unregistered_orderOrder_details { }
    public partial class state_dispatchOrder_details { }
    public partial class move_unregistered_orderReceiver_infoReceiver_innFL { }
}
