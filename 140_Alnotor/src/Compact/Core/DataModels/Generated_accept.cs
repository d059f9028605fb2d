namespace Alnotor.Compact.Core.DataModels
{
    using System.Xml.Serialization;
    // the receive order is the MDLP V2 schema's (Alnotor.Edo.V2), which MDLPConvert fills
    using receive_order = Alnotor.Edo.V2.receive_order;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class documents {
        
        private object itemField;
        
        private string versionField;
        
        private string session_uiField;
        
        private string original_idField;
        
        private string client_identifierField;
        
        [System.Xml.Serialization.XmlElementAttribute("accept", typeof(accept))]
        [System.Xml.Serialization.XmlElementAttribute("accept_notification", typeof(accept_notification))]
        [System.Xml.Serialization.XmlElementAttribute("agent_dispatch", typeof(agent_dispatch))]
        [System.Xml.Serialization.XmlElementAttribute("agent_dispatch_notification", typeof(agent_dispatch_notification))]
        [System.Xml.Serialization.XmlElementAttribute("booking_sscc", typeof(booking_sscc))]
        [System.Xml.Serialization.XmlElementAttribute("change_information", typeof(change_information))]
        [System.Xml.Serialization.XmlElementAttribute("change_owner", typeof(change_owner))]
        [System.Xml.Serialization.XmlElementAttribute("change_owner_notification", typeof(change_owner_notification))]
        [System.Xml.Serialization.XmlElementAttribute("code_emission", typeof(code_emission))]
        [System.Xml.Serialization.XmlElementAttribute("custom_move", typeof(custom_move))]
        [System.Xml.Serialization.XmlElementAttribute("destruction", typeof(destruction))]
        [System.Xml.Serialization.XmlElementAttribute("edit_counterparty_list", typeof(edit_counterparty_list))]
        [System.Xml.Serialization.XmlElementAttribute("eeu_import", typeof(eeu_import))]
        [System.Xml.Serialization.XmlElementAttribute("eeu_import_notification", typeof(eeu_import_notification))]
        [System.Xml.Serialization.XmlElementAttribute("eeu_release", typeof(eeu_release))]
        [System.Xml.Serialization.XmlElementAttribute("eeu_shipment", typeof(eeu_shipment))]
        [System.Xml.Serialization.XmlElementAttribute("eeu_shipment_notification", typeof(eeu_shipment_notification))]
        [System.Xml.Serialization.XmlElementAttribute("foreign_emission", typeof(foreign_emission))]
        [System.Xml.Serialization.XmlElementAttribute("foreign_import", typeof(foreign_import))]
        [System.Xml.Serialization.XmlElementAttribute("foreign_import_notification", typeof(foreign_import_notification))]
        [System.Xml.Serialization.XmlElementAttribute("foreign_import_owner", typeof(foreign_import_owner))]
        [System.Xml.Serialization.XmlElementAttribute("foreign_shipment", typeof(foreign_shipment))]
        [System.Xml.Serialization.XmlElementAttribute("foreign_shipment_notification", typeof(foreign_shipment_notification))]
        [System.Xml.Serialization.XmlElementAttribute("fts_data", typeof(fts_data))]
        [System.Xml.Serialization.XmlElementAttribute("health_care", typeof(health_care))]
        [System.Xml.Serialization.XmlElementAttribute("kiz_info", typeof(kiz_info))]
        [System.Xml.Serialization.XmlElementAttribute("move_destruction", typeof(move_destruction))]
        [System.Xml.Serialization.XmlElementAttribute("move_eeu", typeof(move_eeu))]
        [System.Xml.Serialization.XmlElementAttribute("move_order", typeof(move_order))]
        [System.Xml.Serialization.XmlElementAttribute("move_order_notification", typeof(move_order_notification))]
        [System.Xml.Serialization.XmlElementAttribute("move_owner", typeof(move_owner))]
        [System.Xml.Serialization.XmlElementAttribute("move_owner_notification", typeof(move_owner_notification))]
        [System.Xml.Serialization.XmlElementAttribute("move_place", typeof(move_place))]
        [System.Xml.Serialization.XmlElementAttribute("move_return", typeof(move_return))]
        [System.Xml.Serialization.XmlElementAttribute("move_return_notification", typeof(move_return_notification))]
        [System.Xml.Serialization.XmlElementAttribute("move_to_release", typeof(move_to_release))]
        [System.Xml.Serialization.XmlElementAttribute("move_to_release_notification", typeof(move_to_release_notification))]
        [System.Xml.Serialization.XmlElementAttribute("move_unregistered_order", typeof(move_unregistered_order))]
        [System.Xml.Serialization.XmlElementAttribute("multi_pack", typeof(multi_pack))]
        [System.Xml.Serialization.XmlElementAttribute("query_kiz_info", typeof(query_kiz_info))]
        [System.Xml.Serialization.XmlElementAttribute("recall", typeof(recall))]
        [System.Xml.Serialization.XmlElementAttribute("receive_importer", typeof(receive_importer))]
        [System.Xml.Serialization.XmlElementAttribute("receive_order", typeof(receive_order))]
        [System.Xml.Serialization.XmlElementAttribute("receive_order_errors_notification", typeof(receive_order_errors_notification))]
        [System.Xml.Serialization.XmlElementAttribute("receive_order_notification", typeof(receive_order_notification))]
        [System.Xml.Serialization.XmlElementAttribute("receive_unregistered_notification", typeof(receive_unregistered_notification))]
        [System.Xml.Serialization.XmlElementAttribute("receive_unregistered_order", typeof(receive_unregistered_order))]
        [System.Xml.Serialization.XmlElementAttribute("recipe", typeof(recipe))]
        [System.Xml.Serialization.XmlElementAttribute("recipe_kkt", typeof(recipe_kkt))]
        [System.Xml.Serialization.XmlElementAttribute("refusal_receiver", typeof(refusal_receiver))]
        [System.Xml.Serialization.XmlElementAttribute("refusal_receiver_notification", typeof(refusal_receiver_notification))]
        [System.Xml.Serialization.XmlElementAttribute("refusal_sender", typeof(refusal_sender))]
        [System.Xml.Serialization.XmlElementAttribute("refusal_sender_notification", typeof(refusal_sender_notification))]
        [System.Xml.Serialization.XmlElementAttribute("register_control_samples", typeof(register_control_samples))]
        [System.Xml.Serialization.XmlElementAttribute("register_end_packing", typeof(register_end_packing))]
        [System.Xml.Serialization.XmlElementAttribute("register_product_emission", typeof(register_product_emission))]
        [System.Xml.Serialization.XmlElementAttribute("relabeling", typeof(relabeling))]
        [System.Xml.Serialization.XmlElementAttribute("result", typeof(result))]
        [System.Xml.Serialization.XmlElementAttribute("result_service", typeof(result_service))]
        [System.Xml.Serialization.XmlElementAttribute("retail_sale", typeof(retail_sale))]
        [System.Xml.Serialization.XmlElementAttribute("retail_sell_kkt", typeof(retail_sell_kkt))]
        [System.Xml.Serialization.XmlElementAttribute("return_to_circulation", typeof(return_to_circulation))]
        [System.Xml.Serialization.XmlElementAttribute("service_disposal_registrar", typeof(service_disposal_registrar))]
        [System.Xml.Serialization.XmlElementAttribute("skzkm_foreign_emission", typeof(skzkm_foreign_emission))]
        [System.Xml.Serialization.XmlElementAttribute("skzkm_health_care", typeof(skzkm_health_care))]
        [System.Xml.Serialization.XmlElementAttribute("skzkm_recipe", typeof(skzkm_recipe))]
        [System.Xml.Serialization.XmlElementAttribute("skzkm_register_end_packing", typeof(skzkm_register_end_packing))]
        [System.Xml.Serialization.XmlElementAttribute("state_dispatch", typeof(state_dispatch))]
        [System.Xml.Serialization.XmlElementAttribute("state_dispatch_notification", typeof(state_dispatch_notification))]
        [System.Xml.Serialization.XmlElementAttribute("unit_append", typeof(unit_append))]
        [System.Xml.Serialization.XmlElementAttribute("unit_extract", typeof(unit_extract))]
        [System.Xml.Serialization.XmlElementAttribute("unit_pack", typeof(unit_pack))]
        [System.Xml.Serialization.XmlElementAttribute("unit_unpack", typeof(unit_unpack))]
        [System.Xml.Serialization.XmlElementAttribute("withdrawal", typeof(withdrawal))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string session_ui {
            get {
                return this.session_uiField;
            }
            set {
                this.session_uiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string original_id {
            get {
                return this.original_idField;
            }
            set {
                this.original_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string client_identifier {
            get {
                return this.client_identifierField;
            }
            set {
                this.client_identifierField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class accept {
        
        private string subject_idField;
        
        private string counterparty_idField;
        
        private string operation_dateField;
        
        private bool confirm_pausedField;
        
        private bool confirm_pausedFieldSpecified;
        
        private acceptOrder_details order_detailsField;
        
        private int action_idField;
        
        public accept() {
            this.action_idField = 701;
        }
        
        public string subject_id {
            get {
                return this.subject_idField;
            }
            set {
                this.subject_idField = value;
            }
        }
        
        public string counterparty_id {
            get {
                return this.counterparty_idField;
            }
            set {
                this.counterparty_idField = value;
            }
        }
        
        public string operation_date {
            get {
                return this.operation_dateField;
            }
            set {
                this.operation_dateField = value;
            }
        }
        
        public bool confirm_paused {
            get {
                return this.confirm_pausedField;
            }
            set {
                this.confirm_pausedField = value;
            }
        }
        
        public acceptOrder_details order_details {
            get {
                return this.order_detailsField;
            }
            set {
                this.order_detailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int action_id {
            get {
                return this.action_idField;
            }
            set {
                this.action_idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class acceptOrder_details {
        
        private string[] itemsField;
        
        private ItemsChoiceType29[] itemsElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("sgtin", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("sscc", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType29[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
    }
}
