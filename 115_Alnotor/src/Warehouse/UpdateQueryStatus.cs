namespace Alnotor.Warehouse
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alnotor.ru/EasyWarehouse")]
    [Serializable()]
    [ComVisible(false)]
    public class UpdateQueryStatus
    {
        
        private bool needUpdateEnvironmentField;
        
        private bool needUpdateUnitsField;
        
        private bool needUpdatePalletsField;
        
        private bool needUpdateClassificatorsField;

        private bool needUpdateProductsField;

        public bool NeedUpdateEnvironment {
            get {
                return this.needUpdateEnvironmentField;
            }
            set {
                this.needUpdateEnvironmentField = value;
            }
        }
        
        public bool NeedUpdateUnits {
            get {
                return this.needUpdateUnitsField;
            }
            set {
                this.needUpdateUnitsField = value;
            }
        }
        
        public bool NeedUpdatePallets {
            get {
                return this.needUpdatePalletsField;
            }
            set {
                this.needUpdatePalletsField = value;
            }
        }
        
        public bool NeedUpdateClassificators {
            get {
                return this.needUpdateClassificatorsField;
            }
            set {
                this.needUpdateClassificatorsField = value;
            }
        }

        public bool NeedUpdateProducts
        {
            get
            {
                return this.needUpdateProductsField;
            }
            set
            {
                this.needUpdateProductsField = value;
            }
        }
    }
}
