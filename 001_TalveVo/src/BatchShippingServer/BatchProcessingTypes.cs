using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TalveVo.BatchShippingServer
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class ServicesRequisitionType
    {
        private bool certifiedMailField;
        private bool certifiedMailFieldSpecified;
        private ServicesRequisitionTypeCOD cODField;
        private bool itemField;
        private ItemChoiceType2 itemElementNameField;
        private object item1Field;
        private bool noSaturdayDeliveryField;
        private bool noticeOfNonDeliveryField;
        private ServicesRequisitionTypeRegisteredMail registeredMailField;
        private bool restrictedDeliveryField;
        private bool returnReceiptField;
        private bool returnReceiptForMerchandiseField;
        private bool signatureRequiredField;
        private bool sundayHolidayDeliveryField;
        private bool waiveDeliverySignatureField;

        public ServicesRequisitionType()
        {
            this.noSaturdayDeliveryField = true;
            this.noticeOfNonDeliveryField = true;
            this.restrictedDeliveryField = true;
            this.returnReceiptField = true;
            this.returnReceiptForMerchandiseField = true;
            this.signatureRequiredField = true;
            this.sundayHolidayDeliveryField = true;
            this.waiveDeliverySignatureField = true;
        }

        public bool CertifiedMail
        {
            get { return this.certifiedMailField; }
            set { this.certifiedMailField = value; }
        }

        [XmlIgnore]
        public bool CertifiedMailSpecified
        {
            get { return this.certifiedMailFieldSpecified; }
            set { this.certifiedMailFieldSpecified = value; }
        }

        public ServicesRequisitionTypeCOD COD
        {
            get { return this.cODField; }
            set { this.cODField = value; }
        }

        [XmlElement("DeliveryConfirmation", typeof(bool))]
        [XmlElement("SignatureConfirmation", typeof(bool))]
        [XmlChoiceIdentifier("ItemElementName")]
        public bool Item
        {
            get { return this.itemField; }
            set { this.itemField = value; }
        }

        [XmlIgnore]
        public ItemChoiceType2 ItemElementName
        {
            get { return this.itemElementNameField; }
            set { this.itemElementNameField = value; }
        }

        [XmlElement("DALTEDORInsurance", typeof(ServicesRequisitionTypeDALTEDORInsurance))]
        [XmlElement("USPSInsurance", typeof(ServicesRequisitionTypeUSPSInsurance))]
        public object Item1
        {
            get { return this.item1Field; }
            set { this.item1Field = value; }
        }

        [DefaultValue(true)]
        public bool NoSaturdayDelivery
        {
            get { return this.noSaturdayDeliveryField; }
            set { this.noSaturdayDeliveryField = value; }
        }

        [DefaultValue(true)]
        public bool NoticeOfNonDelivery
        {
            get { return this.noticeOfNonDeliveryField; }
            set { this.noticeOfNonDeliveryField = value; }
        }

        public ServicesRequisitionTypeRegisteredMail RegisteredMail
        {
            get { return this.registeredMailField; }
            set { this.registeredMailField = value; }
        }

        [DefaultValue(true)]
        public bool RestrictedDelivery
        {
            get { return this.restrictedDeliveryField; }
            set { this.restrictedDeliveryField = value; }
        }

        [DefaultValue(true)]
        public bool ReturnReceipt
        {
            get { return this.returnReceiptField; }
            set { this.returnReceiptField = value; }
        }

        [DefaultValue(true)]
        public bool ReturnReceiptForMerchandise
        {
            get { return this.returnReceiptForMerchandiseField; }
            set { this.returnReceiptForMerchandiseField = value; }
        }

        [DefaultValue(true)]
        public bool SignatureRequired
        {
            get { return this.signatureRequiredField; }
            set { this.signatureRequiredField = value; }
        }

        [DefaultValue(true)]
        public bool SundayHolidayDelivery
        {
            get { return this.sundayHolidayDeliveryField; }
            set { this.sundayHolidayDeliveryField = value; }
        }

        [DefaultValue(true)]
        public bool WaiveDeliverySignature
        {
            get { return this.waiveDeliverySignatureField; }
            set { this.waiveDeliverySignatureField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(AnonymousType = true, Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class ServicesRequisitionTypeCOD
    {
        private string valueField;

        [XmlText]
        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(AnonymousType = true, Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class ServicesRequisitionTypeDALTEDORInsurance
    {
        private string valueField;

        [XmlText]
        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(AnonymousType = true, Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class ServicesRequisitionTypeUSPSInsurance
    {
        private string valueField;

        [XmlText]
        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(AnonymousType = true, Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class ServicesRequisitionTypeRegisteredMail
    {
        private string valueField;

        [XmlText]
        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class DALTEDORCostType
    {
        private decimal dalteDorInsuranceField;
        private bool dalteDorInsuranceFieldSpecified;
        private decimal hidePostageField;
        private bool hidePostageFieldSpecified;
        private decimal totalField;

        public decimal DALTEDORInsurance
        {
            get { return this.dalteDorInsuranceField; }
            set { this.dalteDorInsuranceField = value; }
        }

        [XmlIgnore]
        public bool DALTEDORInsuranceSpecified
        {
            get { return this.dalteDorInsuranceFieldSpecified; }
            set { this.dalteDorInsuranceFieldSpecified = value; }
        }

        public decimal HidePostage
        {
            get { return this.hidePostageField; }
            set { this.hidePostageField = value; }
        }

        [XmlIgnore]
        public bool HidePostageSpecified
        {
            get { return this.hidePostageFieldSpecified; }
            set { this.hidePostageFieldSpecified = value; }
        }

        public decimal Total
        {
            get { return this.totalField; }
            set { this.totalField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class ExternalAddressReferenceType
    {
        private byte[] bookIDField;
        private byte[] providerIDField;
        private string providerNameField;
        private string addressIDField;

        [XmlElement(DataType = "hexBinary")]
        public byte[] BookID
        {
            get { return this.bookIDField; }
            set { this.bookIDField = value; }
        }

        [XmlElement(DataType = "hexBinary")]
        public byte[] ProviderID
        {
            get { return this.providerIDField; }
            set { this.providerIDField = value; }
        }

        [XmlElement(DataType = "token")]
        public string ProviderName
        {
            get { return this.providerNameField; }
            set { this.providerNameField = value; }
        }

        public string AddressID
        {
            get { return this.addressIDField; }
            set { this.addressIDField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class RecipientAddressType
    {
        private AddressValueType addressFieldsField;
        private ExternalAddressReferenceType externalAddressReferenceField;
        private string schemaField;

        public AddressValueType AddressFields
        {
            get { return this.addressFieldsField; }
            set { this.addressFieldsField = value; }
        }

        public ExternalAddressReferenceType ExternalAddressReference
        {
            get { return this.externalAddressReferenceField; }
            set { this.externalAddressReferenceField = value; }
        }

        [XmlAttribute(DataType = "token")]
        public string schema
        {
            get { return this.schemaField; }
            set { this.schemaField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class AddressValueType
    {
        private string address1Field;
        private string address2Field;
        private string address3Field;
        private string address4Field;
        private string address5Field;
        private string address6Field;
        private string address7Field;
        private string cityField;
        private byte[] cleanseCodeField;
        private string companyField;
        private string countryField;
        private string departmentField;
        private string displayNameField;
        private object itemField;
        private string firstNameField;
        private string fullNameField;
        private string lastNameField;
        private string middleNameField;
        private string[] multilineAddressField;
        private string namePrefixField;
        private string nameSuffixField;
        private object item1Field;
        private string item2Field;
        private Item2ChoiceType item2ElementNameField;
        private string item3Field;
        private Item3ChoiceType item3ElementNameField;
        private string titleField;
        private string urbanizationField;
        private string zIPAddOnField;

        [XmlElement(DataType = "token")]
        public string Address1
        {
            get { return this.address1Field; }
            set { this.address1Field = value; }
        }

        [XmlElement(DataType = "token")]
        public string Address2
        {
            get { return this.address2Field; }
            set { this.address2Field = value; }
        }

        [XmlElement(DataType = "token")]
        public string Address3
        {
            get { return this.address3Field; }
            set { this.address3Field = value; }
        }

        [XmlElement(DataType = "token")]
        public string Address4
        {
            get { return this.address4Field; }
            set { this.address4Field = value; }
        }

        [XmlElement(DataType = "token")]
        public string Address5
        {
            get { return this.address5Field; }
            set { this.address5Field = value; }
        }

        [XmlElement(DataType = "token")]
        public string Address6
        {
            get { return this.address6Field; }
            set { this.address6Field = value; }
        }

        [XmlElement(DataType = "token")]
        public string Address7
        {
            get { return this.address7Field; }
            set { this.address7Field = value; }
        }

        [XmlElement(DataType = "token")]
        public string City
        {
            get { return this.cityField; }
            set { this.cityField = value; }
        }

        [XmlElement(DataType = "hexBinary")]
        public byte[] CleanseCode
        {
            get { return this.cleanseCodeField; }
            set { this.cleanseCodeField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Company
        {
            get { return this.companyField; }
            set { this.companyField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Country
        {
            get { return this.countryField; }
            set { this.countryField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Department
        {
            get { return this.departmentField; }
            set { this.departmentField = value; }
        }

        [XmlElement(DataType = "token")]
        public string DisplayName
        {
            get { return this.displayNameField; }
            set { this.displayNameField = value; }
        }

        [XmlElement("CategorizedEmailAddresses", typeof(CategorizedEmailAddressesType))]
        [XmlElement("OrderedEmailAddresses", typeof(OrderedEmailAddressesType))]
        public object Item
        {
            get { return this.itemField; }
            set { this.itemField = value; }
        }

        [XmlElement(DataType = "token")]
        public string FirstName
        {
            get { return this.firstNameField; }
            set { this.firstNameField = value; }
        }

        [XmlElement(DataType = "token")]
        public string FullName
        {
            get { return this.fullNameField; }
            set { this.fullNameField = value; }
        }

        [XmlElement(DataType = "token")]
        public string LastName
        {
            get { return this.lastNameField; }
            set { this.lastNameField = value; }
        }

        [XmlElement(DataType = "token")]
        public string MiddleName
        {
            get { return this.middleNameField; }
            set { this.middleNameField = value; }
        }

        [XmlArrayItem("Line", DataType = "token", IsNullable = false)]
        public string[] MultilineAddress
        {
            get { return this.multilineAddressField; }
            set { this.multilineAddressField = value; }
        }

        [XmlElement(DataType = "token")]
        public string NamePrefix
        {
            get { return this.namePrefixField; }
            set { this.namePrefixField = value; }
        }

        [XmlElement(DataType = "token")]
        public string NameSuffix
        {
            get { return this.nameSuffixField; }
            set { this.nameSuffixField = value; }
        }

        [XmlElement("CategorizedPhoneNumbers", typeof(CategorizedPhoneNumbersType))]
        [XmlElement("OrderedPhoneNumbers", typeof(OrderedPhoneNumbersType))]
        public object Item1
        {
            get { return this.item1Field; }
            set { this.item1Field = value; }
        }

        [XmlElement("PostalCode", typeof(string), DataType = "token")]
        [XmlElement("ZIP", typeof(string), DataType = "token")]
        [XmlChoiceIdentifier("Item2ElementName")]
        public string Item2
        {
            get { return this.item2Field; }
            set { this.item2Field = value; }
        }

        [XmlIgnore]
        public Item2ChoiceType Item2ElementName
        {
            get { return this.item2ElementNameField; }
            set { this.item2ElementNameField = value; }
        }

        [XmlElement("Province", typeof(string), DataType = "token")]
        [XmlElement("State", typeof(string), DataType = "token")]
        [XmlChoiceIdentifier("Item3ElementName")]
        public string Item3
        {
            get { return this.item3Field; }
            set { this.item3Field = value; }
        }

        [XmlIgnore]
        public Item3ChoiceType Item3ElementName
        {
            get { return this.item3ElementNameField; }
            set { this.item3ElementNameField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Title
        {
            get { return this.titleField; }
            set { this.titleField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Urbanization
        {
            get { return this.urbanizationField; }
            set { this.urbanizationField = value; }
        }

        [XmlElement(DataType = "token")]
        public string ZIPAddOn
        {
            get { return this.zIPAddOnField; }
            set { this.zIPAddOnField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class CategorizedEmailAddressesType
    {
        private string homeField;
        private string mobileField;
        private string webField;
        private string workField;

        [XmlElement(DataType = "token")]
        public string Home
        {
            get { return this.homeField; }
            set { this.homeField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Mobile
        {
            get { return this.mobileField; }
            set { this.mobileField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Web
        {
            get { return this.webField; }
            set { this.webField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Work
        {
            get { return this.workField; }
            set { this.workField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class OrderedEmailAddressesType
    {
        private string[] addressField;

        [XmlElement("Address", DataType = "token")]
        public string[] Address
        {
            get { return this.addressField; }
            set { this.addressField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class CategorizedPhoneNumbersType
    {
        private string assistantField;
        private string homeField;
        private string mobileField;
        private string workField;

        [XmlElement(DataType = "token")]
        public string Assistant
        {
            get { return this.assistantField; }
            set { this.assistantField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Home
        {
            get { return this.homeField; }
            set { this.homeField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Mobile
        {
            get { return this.mobileField; }
            set { this.mobileField = value; }
        }

        [XmlElement(DataType = "token")]
        public string Work
        {
            get { return this.workField; }
            set { this.workField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class OrderedPhoneNumbersType
    {
        private string[] numberField;

        [XmlElement("Number", DataType = "token")]
        public string[] Number
        {
            get { return this.numberField; }
            set { this.numberField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class ServicesCostType
    {
        private decimal certifiedMailField;
        private bool certifiedMailFieldSpecified;
        private decimal cODField;
        private bool cODFieldSpecified;
        private decimal deliveryConfirmationField;
        private bool deliveryConfirmationFieldSpecified;
        private decimal nonmachinableField;
        private bool nonmachinableFieldSpecified;
        private decimal noticeOfNonDeliveryField;
        private bool noticeOfNonDeliveryFieldSpecified;
        private decimal registeredMailField;
        private bool registeredMailFieldSpecified;
        private decimal restrictedDeliveryField;
        private bool restrictedDeliveryFieldSpecified;
        private decimal returnReceiptField;
        private bool returnReceiptFieldSpecified;
        private decimal returnReceiptForMerchandiseField;
        private bool returnReceiptForMerchandiseFieldSpecified;
        private decimal signatureConfirmationField;
        private bool signatureConfirmationFieldSpecified;
        private decimal sundayHolidayDeliveryField;
        private bool sundayHolidayDeliveryFieldSpecified;
        private decimal uSPSInsuranceField;
        private bool uSPSInsuranceFieldSpecified;

        public decimal CertifiedMail
        {
            get { return this.certifiedMailField; }
            set { this.certifiedMailField = value; }
        }

        [XmlIgnore]
        public bool CertifiedMailSpecified
        {
            get { return this.certifiedMailFieldSpecified; }
            set { this.certifiedMailFieldSpecified = value; }
        }

        public decimal COD
        {
            get { return this.cODField; }
            set { this.cODField = value; }
        }

        [XmlIgnore]
        public bool CODSpecified
        {
            get { return this.cODFieldSpecified; }
            set { this.cODFieldSpecified = value; }
        }

        public decimal DeliveryConfirmation
        {
            get { return this.deliveryConfirmationField; }
            set { this.deliveryConfirmationField = value; }
        }

        [XmlIgnore]
        public bool DeliveryConfirmationSpecified
        {
            get { return this.deliveryConfirmationFieldSpecified; }
            set { this.deliveryConfirmationFieldSpecified = value; }
        }

        public decimal Nonmachinable
        {
            get { return this.nonmachinableField; }
            set { this.nonmachinableField = value; }
        }

        [XmlIgnore]
        public bool NonmachinableSpecified
        {
            get { return this.nonmachinableFieldSpecified; }
            set { this.nonmachinableFieldSpecified = value; }
        }

        public decimal NoticeOfNonDelivery
        {
            get { return this.noticeOfNonDeliveryField; }
            set { this.noticeOfNonDeliveryField = value; }
        }

        [XmlIgnore]
        public bool NoticeOfNonDeliverySpecified
        {
            get { return this.noticeOfNonDeliveryFieldSpecified; }
            set { this.noticeOfNonDeliveryFieldSpecified = value; }
        }

        public decimal RegisteredMail
        {
            get { return this.registeredMailField; }
            set { this.registeredMailField = value; }
        }

        [XmlIgnore]
        public bool RegisteredMailSpecified
        {
            get { return this.registeredMailFieldSpecified; }
            set { this.registeredMailFieldSpecified = value; }
        }

        public decimal RestrictedDelivery
        {
            get { return this.restrictedDeliveryField; }
            set { this.restrictedDeliveryField = value; }
        }

        [XmlIgnore]
        public bool RestrictedDeliverySpecified
        {
            get { return this.restrictedDeliveryFieldSpecified; }
            set { this.restrictedDeliveryFieldSpecified = value; }
        }

        public decimal ReturnReceipt
        {
            get { return this.returnReceiptField; }
            set { this.returnReceiptField = value; }
        }

        [XmlIgnore]
        public bool ReturnReceiptSpecified
        {
            get { return this.returnReceiptFieldSpecified; }
            set { this.returnReceiptFieldSpecified = value; }
        }

        public decimal ReturnReceiptForMerchandise
        {
            get { return this.returnReceiptForMerchandiseField; }
            set { this.returnReceiptForMerchandiseField = value; }
        }

        [XmlIgnore]
        public bool ReturnReceiptForMerchandiseSpecified
        {
            get { return this.returnReceiptForMerchandiseFieldSpecified; }
            set { this.returnReceiptForMerchandiseFieldSpecified = value; }
        }

        public decimal SignatureConfirmation
        {
            get { return this.signatureConfirmationField; }
            set { this.signatureConfirmationField = value; }
        }

        [XmlIgnore]
        public bool SignatureConfirmationSpecified
        {
            get { return this.signatureConfirmationFieldSpecified; }
            set { this.signatureConfirmationFieldSpecified = value; }
        }

        public decimal SundayHolidayDelivery
        {
            get { return this.sundayHolidayDeliveryField; }
            set { this.sundayHolidayDeliveryField = value; }
        }

        [XmlIgnore]
        public bool SundayHolidayDeliverySpecified
        {
            get { return this.sundayHolidayDeliveryFieldSpecified; }
            set { this.sundayHolidayDeliveryFieldSpecified = value; }
        }

        public decimal USPSInsurance
        {
            get { return this.uSPSInsuranceField; }
            set { this.uSPSInsuranceField = value; }
        }

        [XmlIgnore]
        public bool USPSInsuranceSpecified
        {
            get { return this.uSPSInsuranceFieldSpecified; }
            set { this.uSPSInsuranceFieldSpecified = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class PostageCostType
    {
        private decimal mailClassField;
        private ServicesCostType servicesField;
        private decimal totalField;

        public decimal MailClass
        {
            get { return this.mailClassField; }
            set { this.mailClassField = value; }
        }

        public ServicesCostType Services
        {
            get { return this.servicesField; }
            set { this.servicesField = value; }
        }

        public decimal Total
        {
            get { return this.totalField; }
            set { this.totalField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class OrderItemType
    {
        private string externalIDField;
        private string nameField;
        private decimal priceField;
        private bool priceFieldSpecified;
        private string quantityField;
        private decimal totalField;
        private bool totalFieldSpecified;

        public string ExternalID
        {
            get { return this.externalIDField; }
            set { this.externalIDField = value; }
        }

        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        public decimal Price
        {
            get { return this.priceField; }
            set { this.priceField = value; }
        }

        [XmlIgnore]
        public bool PriceSpecified
        {
            get { return this.priceFieldSpecified; }
            set { this.priceFieldSpecified = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger")]
        public string Quantity
        {
            get { return this.quantityField; }
            set { this.quantityField = value; }
        }

        public decimal Total
        {
            get { return this.totalField; }
            set { this.totalField = value; }
        }

        [XmlIgnore]
        public bool TotalSpecified
        {
            get { return this.totalFieldSpecified; }
            set { this.totalFieldSpecified = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1")]
    public class PriorItemOriginType
    {
    }
}
