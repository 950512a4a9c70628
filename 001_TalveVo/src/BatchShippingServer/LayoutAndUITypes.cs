namespace TalveVo.BatchShippingServer {
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class LayoutTypeDesired {
        
        private string itemField;
        
        private ItemChoiceType1 itemElementNameField;
        
        private string startColField;
        
        private string startRowField;
        
        private LayoutStyleType styleField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CustomMedia", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("MediaName", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("MediaID", typeof(string), DataType="positiveInteger")]
        [System.Xml.Serialization.XmlElementAttribute("PaperName", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("PaperID", typeof(string), DataType="positiveInteger")]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string StartCol {
            get {
                return this.startColField;
            }
            set {
                this.startColField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string StartRow {
            get {
                return this.startRowField;
            }
            set {
                this.startRowField = value;
            }
        }
        
        /// <remarks/>
        public LayoutStyleType Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class UIType {
        
        private bool showAMSField;
        
        private bool showAMSFieldSpecified;
        
        private bool showLoginField;
        
        private bool showLoginFieldSpecified;
        
        private bool showProgressField;
        
        private bool showProgressFieldSpecified;
        
        private bool showWarningsField;
        
        private bool showWarningsFieldSpecified;
        
        /// <remarks/>
        public bool ShowAMS {
            get {
                return this.showAMSField;
            }
            set {
                this.showAMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowAMSSpecified {
            get {
                return this.showAMSFieldSpecified;
            }
            set {
                this.showAMSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ShowLogin {
            get {
                return this.showLoginField;
            }
            set {
                this.showLoginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowLoginSpecified {
            get {
                return this.showLoginFieldSpecified;
            }
            set {
                this.showLoginFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ShowProgress {
            get {
                return this.showProgressField;
            }
            set {
                this.showProgressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowProgressSpecified {
            get {
                return this.showProgressFieldSpecified;
            }
            set {
                this.showProgressFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ShowWarnings {
            get {
                return this.showWarningsField;
            }
            set {
                this.showWarningsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowWarningsSpecified {
            get {
                return this.showWarningsFieldSpecified;
            }
            set {
                this.showWarningsFieldSpecified = value;
            }
        }
    }

}
