namespace Alnotor.Gismt.Client
{
    // Written from their callers (the xsd classes of this folder name them; the schema's classes are in no part): the
    // elements' types, with no members, as no caller reads one; confnum_info_type is the CisInfo schemas' type.
    public partial class custom_moveOrder_details { }
    public partial class foreign_importOrder_details { }
    public partial class foreign_import_ownerOrder_details { }
    public partial class foreign_shipmentOrder_details { }
    public partial class move_to_releaseOrder_details { }
    public partial class refusal_receiverOrder_details { }
    public partial class register_product_emissionSigns { }
    public partial class confnum_info_type : Alnotor.Compact.IT.Draleria.Eo.CisInfo.confnum_info_type { }
}
