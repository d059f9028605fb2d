namespace Alnotor.Compact.Core.DataModels
{
	// Written from their callers (Generated_accept.cs's documents root names them; the schema's other classes are in no
	// part): the element types, with no members, as no caller reads one (as 140's Gismt/Client/MissingTypes.cs), and
	// acceptOrder_details' choice of sgtin or sscc.
	public partial class accept_notification { }
	public partial class agent_dispatch { }
	public partial class agent_dispatch_notification { }
	public partial class booking_sscc { }
	public partial class change_information { }
	public partial class change_owner { }
	public partial class change_owner_notification { }
	public partial class code_emission { }
	public partial class custom_move { }
	public partial class destruction { }
	public partial class edit_counterparty_list { }
	public partial class eeu_import { }
	public partial class eeu_import_notification { }
	public partial class eeu_release { }
	public partial class eeu_shipment { }
	public partial class eeu_shipment_notification { }
	public partial class foreign_emission { }
	public partial class foreign_import { }
	public partial class foreign_import_notification { }
	public partial class foreign_import_owner { }
	public partial class foreign_shipment { }
	public partial class foreign_shipment_notification { }
	public partial class fts_data { }
	public partial class health_care { }
	public partial class kiz_info { }
	public partial class move_destruction { }
	public partial class move_eeu { }
	public partial class move_order { }
	public partial class move_order_notification { }
	public partial class move_owner { }
	public partial class move_owner_notification { }
	public partial class move_place { }
	public partial class move_return { }
	public partial class move_return_notification { }
	public partial class move_to_release { }
	public partial class move_to_release_notification { }
	public partial class move_unregistered_order { }
	public partial class multi_pack { }
	public partial class query_kiz_info { }
	public partial class recall { }
	public partial class receive_importer { }
	public partial class receive_order_errors_notification { }
	public partial class receive_order_notification { }
	public partial class receive_unregistered_notification { }
	public partial class receive_unregistered_order { }
	public partial class recipe { }
	public partial class refusal_receiver { }
	public partial class refusal_receiver_notification { }
	public partial class refusal_sender { }
	public partial class refusal_sender_notification { }
	public partial class register_control_samples { }
	public partial class register_end_packing { }
	public partial class register_product_emission { }
	public partial class relabeling { }
	public partial class result_service { }
	public partial class retail_sale { }
	public partial class return_to_circulation { }
	public partial class state_dispatch { }
	public partial class state_dispatch_notification { }
	public partial class unit_append { }
	public partial class unit_extract { }
	public partial class unit_pack { }
	public partial class unit_unpack { }
	public partial class withdrawal { }
	public enum ItemsChoiceType29 { sgtin, sscc }
}
