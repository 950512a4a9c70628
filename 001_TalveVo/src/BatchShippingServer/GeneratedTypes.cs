#pragma warning disable 1591

// The generated SOAP types that BatchV3 and the Boing types use. Element content that no typed
// member reads passes through [XmlAnyElement]/[XmlAnyAttribute], so no item data is lost.
namespace TalveVo.BatchShippingServer {
    using System.Xml;
    using System.Xml.Serialization;

    internal static class Namespaces {
        internal const string BatchV3 = "http://stamps.com/xml/namespace/2010/03/BatchShipping/BatchV3";
        internal const string BatchProcessingV1 = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1";
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchV3)]
    public enum ShipmentType {
        Pending,
        History,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchV3)]
    public enum Operation {
        Setup,
        Edit,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1, IncludeInSchema=false)]
    public enum ItemChoiceType1 {
        CustomMedia,
        MediaName,
        MediaID,
        PaperName,
        PaperID,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1, IncludeInSchema=false)]
    public enum ItemChoiceType2 {
        DeliveryConfirmation,
        SignatureConfirmation,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1, IncludeInSchema=false)]
    public enum Item2ChoiceType {
        PostalCode,
        ZIP,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1, IncludeInSchema=false)]
    public enum Item3ChoiceType {
        Province,
        State,
    }

    /// <summary>Element content kept as it came, for the types whose members nothing reads.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1)]
    public class PassThroughType {
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public XmlElement[] Any { get; set; }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1)]
    public class LayoutType : PassThroughType {
        [System.Xml.Serialization.XmlElementAttribute()]
        public LayoutTypeDesired Desired { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1)]
    public class LayoutStyleType : PassThroughType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1)]
    public class PrintItemType : PassThroughType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1)]
    public class SenderEmailOptionsType : PassThroughType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace=Namespaces.BatchProcessingV1)]
    public class RecipientEmailOptionsType : PassThroughType {
    }

    public delegate void GetShipmentsCompletedEventHandler(object sender, GetShipmentsCompletedEventArgs e);
    public delegate void UpdateShipmentCompletedEventHandler(object sender, UpdateShipmentCompletedEventArgs e);
    public delegate void GetAllWebStoreTypesCompletedEventHandler(object sender, GetAllWebStoreTypesCompletedEventArgs e);
    public delegate void GetURLCompletedEventHandler(object sender, GetURLCompletedEventArgs e);
    public delegate void GetWebStoresCompletedEventHandler(object sender, GetWebStoresCompletedEventArgs e);
    public delegate void CreateWebStoreCompletedEventHandler(object sender, CreateWebStoreCompletedEventArgs e);
    public delegate void DeleteWebStoreCompletedEventHandler(object sender, DeleteWebStoreCompletedEventArgs e);
    public delegate void AddTestDataToUserCompletedEventHandler(object sender, AddTestDataToUserCompletedEventArgs e);
    public delegate void AddShipmentCompletedEventHandler(object sender, AddShipmentCompletedEventArgs e);

    /// <summary>The results of an asynchronous call, in the order the call returns them.</summary>
    public class BatchV3CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal BatchV3CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public object[] Results {
            get {
                this.RaiseExceptionIfNecessary();
                return this.results;
            }
        }
    }

    public class GetShipmentsCompletedEventArgs : BatchV3CompletedEventArgs {
        internal GetShipmentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class UpdateShipmentCompletedEventArgs : BatchV3CompletedEventArgs {
        internal UpdateShipmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetAllWebStoreTypesCompletedEventArgs : BatchV3CompletedEventArgs {
        internal GetAllWebStoreTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetURLCompletedEventArgs : BatchV3CompletedEventArgs {
        internal GetURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetWebStoresCompletedEventArgs : BatchV3CompletedEventArgs {
        internal GetWebStoresCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CreateWebStoreCompletedEventArgs : BatchV3CompletedEventArgs {
        internal CreateWebStoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class DeleteWebStoreCompletedEventArgs : BatchV3CompletedEventArgs {
        internal DeleteWebStoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class AddTestDataToUserCompletedEventArgs : BatchV3CompletedEventArgs {
        internal AddTestDataToUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class AddShipmentCompletedEventArgs : BatchV3CompletedEventArgs {
        internal AddShipmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}

#pragma warning restore 1591
