namespace TalveVo.BatchShippingServer {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2010/03/BatchShipping/BatchV3")]
    public class MerchantInfo {
        private string webstoreIdField;

        private bool enabledField;

        private string webstoreNameField;

        private string merchantTypeField;

        private string setupUrlField;

        private string editUrlField;

        private string deleteUrlField;

        private System.DateTime lastDownloadedAtField;

        private string lastDownloadedOrderNumberField;

        private string statusField;

        private string statusMessageField;

        private string[] supportedElementsField;

        /// <remarks/>
        public string WebstoreId {
            get {
                return this.webstoreIdField;
            }
            set {
                this.webstoreIdField = value;
            }
        }
        
        /// <remarks/>
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        /// <remarks/>
        public string WebstoreName {
            get {
                return this.webstoreNameField;
            }
            set {
                this.webstoreNameField = value;
            }
        }
        
        /// <remarks/>
        public string MerchantType {
            get {
                return this.merchantTypeField;
            }
            set {
                this.merchantTypeField = value;
            }
        }
        
        /// <remarks/>
        public string SetupUrl {
            get {
                return this.setupUrlField;
            }
            set {
                this.setupUrlField = value;
            }
        }
        
        /// <remarks/>
        public string EditUrl {
            get {
                return this.editUrlField;
            }
            set {
                this.editUrlField = value;
            }
        }
        
        /// <remarks/>
        public string DeleteUrl {
            get {
                return this.deleteUrlField;
            }
            set {
                this.deleteUrlField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastDownloadedAt {
            get {
                return this.lastDownloadedAtField;
            }
            set {
                this.lastDownloadedAtField = value;
            }
        }
        
        /// <remarks/>
        public string LastDownloadedOrderNumber {
            get {
                return this.lastDownloadedOrderNumberField;
            }
            set {
                this.lastDownloadedOrderNumberField = value;
            }
        }
        
        /// <remarks/>
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public string StatusMessage {
            get {
                return this.statusMessageField;
            }
            set {
                this.statusMessageField = value;
            }
        }
        
        /// <remarks/>
        public string[] SupportedElements {
            get {
                return this.supportedElementsField;
            }
            set {
                this.supportedElementsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2010/03/BatchShipping/BatchV3")]
    public class WebStoreType {
        
        private string webStoreTypeIdField;
        
        private string webStoreTypeNameField;
        
        /// <remarks/>
        public string WebStoreTypeId {
            get {
                return this.webStoreTypeIdField;
            }
            set {
                this.webStoreTypeIdField = value;
            }
        }
        
        /// <remarks/>
        public string WebStoreTypeName {
            get {
                return this.webStoreTypeNameField;
            }
            set {
                this.webStoreTypeNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class ActualPrinterType {
        
        private string nameField;
        
        private string binField;

        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Bin {
            get {
                return this.binField;
            }
            set {
                this.binField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class PrintConfigurationType {
        private ActualPrinterType desiredPrinterField;

        private object extensionDataField;

        private System.DateTime mailingCutoffTimeField;

        private bool mailingCutoffTimeFieldSpecified;

        private ActualPrinterType printerUsedField;

        private RecipientEmailOptionsType recipientEmailOptionsField;

        private PrintConfigurationTypeResultFile resultFileField;

        private bool rolloverField;

        private bool sampleField;

        private SenderEmailOptionsType senderEmailOptionsField;

        private UIType uiField;

        /// <remarks/>
        public PrintConfigurationType() {
            this.rolloverField = true;
            this.sampleField = true;
        }
        
        /// <remarks/>
        public ActualPrinterType DesiredPrinter {
            get {
                return this.desiredPrinterField;
            }
            set {
                this.desiredPrinterField = value;
            }
        }
        
        /// <remarks/>
        public object ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime MailingCutoffTime {
            get {
                return this.mailingCutoffTimeField;
            }
            set {
                this.mailingCutoffTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MailingCutoffTimeSpecified {
            get {
                return this.mailingCutoffTimeFieldSpecified;
            }
            set {
                this.mailingCutoffTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ActualPrinterType PrinterUsed {
            get {
                return this.printerUsedField;
            }
            set {
                this.printerUsedField = value;
            }
        }
        
        /// <remarks/>
        public RecipientEmailOptionsType RecipientEmailOptions {
            get {
                return this.recipientEmailOptionsField;
            }
            set {
                this.recipientEmailOptionsField = value;
            }
        }
        
        /// <remarks/>
        public PrintConfigurationTypeResultFile ResultFile {
            get {
                return this.resultFileField;
            }
            set {
                this.resultFileField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Rollover {
            get {
                return this.rolloverField;
            }
            set {
                this.rolloverField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Sample {
            get {
                return this.sampleField;
            }
            set {
                this.sampleField = value;
            }
        }
        
        /// <remarks/>
        public SenderEmailOptionsType SenderEmailOptions {
            get {
                return this.senderEmailOptionsField;
            }
            set {
                this.senderEmailOptionsField = value;
            }
        }
        
        /// <remarks/>
        public UIType UI {
            get {
                return this.uiField;
            }
            set {
                this.uiField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class PrintConfigurationTypeResultFile {
        private bool omitDesiredMailingDateField;

        private bool omitUnspecifiedInputField;

        private string valueField;

        /// <remarks/>
        public PrintConfigurationTypeResultFile() {
            this.omitDesiredMailingDateField = false;
            this.omitUnspecifiedInputField = false;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool omitDesiredMailingDate {
            get {
                return this.omitDesiredMailingDateField;
            }
            set {
                this.omitDesiredMailingDateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool omitUnspecifiedInput {
            get {
                return this.omitUnspecifiedInputField;
            }
            set {
                this.omitUnspecifiedInputField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class Print {
        
        private PrintConfigurationType configurationField;
        
        private LayoutType layoutField;
        
        private object[] addressSchemaField;
        
        private PrintItemType[] itemField;
        
        private string usernameField;

        /// <remarks/>
        public PrintConfigurationType Configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        
        /// <remarks/>
        public LayoutType Layout {
            get {
                return this.layoutField;
            }
            set {
                this.layoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AddressSchema")]
        public object[] AddressSchema {
            get {
                return this.addressSchemaField;
            }
            set {
                this.addressSchemaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Item")]
        public PrintItemType[] Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
}
