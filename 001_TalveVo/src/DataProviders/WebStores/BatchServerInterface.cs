/*
 * Gives one shared client for the web-store operations of the batch-shipping service. Every public
 * method goes through Call, which first checks the sign-in state, then opens a new BatchV3 client
 * for that one call and wraps any failure. The authenticator token is fetched once, when it is
 * still null, and is passed by ref into every service call, so whatever value the service hands
 * back is the one the next call sends. GetShipmentFilter supplies the XPath and namespace mappings
 * that the shipment queries send. Shipment ids and shipment details both go through one private
 * GetShipments, which chooses the date fields by shipment type; the details are then serialized
 * back to XML and loaded as a Boing document.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using TalveVo.BatchShippingServer;

namespace TalveVo.DataProviders.WebStores
{
    /// <summary>
    /// Selects shipments on the server by an XPath over each item.
    /// </summary>
    public class GetShipmentFilter
    {
        /// <summary>
        /// Bound to the BatchProcessingV1 namespace in Mappings, so that the XPath can name that
        /// namespace's elements.
        /// </summary>
        internal const string Prefix = "boing";

        /// <summary>
        /// AllowAll sends this empty XPath and the empty Mappings below unchanged.
        /// </summary>
        internal string XPath = string.Empty;

        internal NamespaceMapping[] Mappings = new NamespaceMapping[0];

        public static GetShipmentFilter AllowAll()
        {
            return new GetShipmentFilter();
        }

        /// <summary>
        /// Only the items whose OrderID is the given one.
        /// </summary>
        public static GetShipmentFilter AllowOrderIdOnly(string orderId)
        {
            // An XPath string literal has no escape character, so the id is wrapped in whichever
            // quote it does not contain: O'Brien becomes "O'Brien", and A1 becomes 'A1'. A null id
            // is checked as empty and also formats as empty.
            string quote = (orderId ?? string.Empty).Contains("'") ? "\"" : "'";
            GetShipmentFilter filter = new GetShipmentFilter();
            // For the id 1001, this gives boing:OrderID = '1001'.
            filter.XPath = string.Format("{0}:OrderID = {1}{2}{1}", Prefix, quote, orderId);
            filter.Mappings = new NamespaceMapping[] { new NamespaceMapping { Prefix = Prefix, Namespace = Namespaces.BatchProcessingV1 } };
            return filter;
        }
    }

    /// <summary>
    /// A thin client over the batch-shipping web service. The service URL is BatchV3's default
    /// unless the host program's .config names another under the appSettings key BatchServerUrl.
    /// A call made while the host is signed out raises LoginRequiredException; a call that fails
    /// raises BatchServerException with the failure as its inner exception.
    /// </summary>
    public class BatchServerInterface
    {
        public const string UrlSetting = "BatchServerUrl";

        /// <summary>
        /// Callers that use Instance share this one object, and with it one authenticator.
        /// </summary>
        private static readonly BatchServerInterface instance = new BatchServerInterface();

        /// <summary>
        /// Null until the first CreateClient; after that, each service call may replace it through
        /// its ref parameter.
        /// </summary>
        private string authenticator;

        public static BatchServerInterface Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The values BatchV3.UpdateShipment sends for one shipment.
        /// </summary>
        public class PostbackData
        {
            public string shipmentId;
            public string trackingNumber;
            public string mailClass;
            public double postageCost;
            public bool markAsShipped;
            public bool markAsDeleted;
            public bool markAsUndeleted;
            public DateTime? shipDate;
        }

        /// <summary>
        /// A new client is built for each call. An unset or empty BatchServerUrl keeps the client's
        /// default URL.
        /// </summary>
        private BatchV3 CreateClient()
        {
            BatchV3 client = new BatchV3();
            string url = ConfigurationManager.AppSettings[UrlSetting];
            if (!string.IsNullOrEmpty(url))
            {
                client.Url = url;
            }
            // Fetched only while null, so later calls reuse the token the service last returned
            // instead of fetching a new one.
            if (authenticator == null)
            {
                authenticator = SmuiApi.GetBatchShippingAuthenticator();
            }
            return client;
        }

        /// <summary>
        /// The sign-in check runs outside the try block, so LoginRequiredException reaches the
        /// caller as it is. Anything thrown inside, whether by CreateClient, the service call or
        /// disposal, is wrapped in BatchServerException.
        /// </summary>
        private T Call<T>(Func<BatchV3, T> call)
        {
            if (!SmuiApi.IsConnected())
            {
                throw new LoginRequiredException("Please sign in to reach your web stores.");
            }
            try
            {
                using (BatchV3 client = CreateClient())
                {
                    return call(client);
                }
            }
            catch (Exception e)
            {
                throw new BatchServerException(e);
            }
        }

        private void Call(Action<BatchV3> call)
        {
            // Wraps the action in a function that returns a throwaway value, so it gets the same
            // sign-in check and error wrapping as the typed calls.
            Call(client => { call(client); return true; });
        }

        /// <summary>
        /// Gets the identities of a store's shipments: pending ones by modified date, history
        /// ones by ship date.
        /// </summary>
        public string[] GetShipmentIds(string storeId, ShipmentType type, DateTime? minDate, DateTime? maxDate, GetShipmentFilter filter, ref DateTime? lastRefreshStoreTime, ref DateTime? lastRefreshMerchantTime)
        {
            // Asks for ids only, with no list of shipments to restrict the result.
            Print print = GetShipments(storeId, type, minDate, maxDate, true, null, filter, ref lastRefreshStoreTime, ref lastRefreshMerchantTime);
            if (print == null || print.Item == null)
            {
                return new string[0];
            }
            // For each item, takes the first extra element whose local name is Identity, whatever
            // its namespace. Items without one are dropped, so the array can hold fewer entries
            // than there are items.
            return print.Item.Select(item => (item.Any ?? new XmlElement[0]).FirstOrDefault(e => e.LocalName == "Identity"))
                .Where(e => e != null).Select(e => e.InnerText).ToArray();
        }

        /// <summary>
        /// Gets the given shipments as a Boing document.
        /// </summary>
        internal BoingDocument GetShipmentDetails(string storeName, string storeId, ShipmentType type, string[] shipmentIds, GetShipmentFilter filter, ProgressCallbacks callbacks)
        {
            // shipmentIds must not be null, since its length is read here before any server call.
            // Progress moves from 0 to the full count around the single call, with no steps in
            // between.
            callbacks.SetTotal(shipmentIds.Length);
            callbacks.UpdateStatus("Downloading orders from " + storeName, 0);
            DateTime? storeTime = null, merchantTime = null;
            // The refresh times the server returns are kept only in these locals and are not used.
            Print print = GetShipments(storeId, type, null, null, false, shipmentIds, filter, ref storeTime, ref merchantTime);
            callbacks.UpdateStatus("Downloading orders from " + storeName, shipmentIds.Length);

            // The root element is Print in the BatchProcessingV1 namespace.
            XmlSerializer serializer = new XmlSerializer(typeof(Print), new XmlRootAttribute("Print") { Namespace = Namespaces.BatchProcessingV1 });
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the namespace to the empty prefix makes it the default namespace, so the
            // elements are written without prefixes.
            namespaces.Add(string.Empty, Namespaces.BatchProcessingV1);
            StringBuilder xml = new StringBuilder();
            // Without the declaration, the string begins at the root element.
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                // A null result is written as an empty Print, so a document is built in every
                // case.
                serializer.Serialize(writer, print ?? new Print(), namespaces);
            }
            return BoingDocument.CreateFromString(xml.ToString());
        }

        private Print GetShipments(string storeId, ShipmentType type, DateTime? minDate, DateTime? maxDate, bool idsOnly, string[] shipmentIds, GetShipmentFilter filter, ref DateTime? lastRefreshStoreTime, ref DateTime? lastRefreshMerchantTime)
        {
            // Pending shipments are selected by modified date, and every other type by ship date.
            // The unused pair is sent as null with its flag false; for example, Pending with only
            // minDate sends modifiedFrom with true, modifiedTo with false, and both ship dates
            // with false.
            bool byModifiedDate = type == ShipmentType.Pending;
            DateTime? modifiedFrom = byModifiedDate ? minDate : null, modifiedTo = byModifiedDate ? maxDate : null;
            DateTime? shipFrom = byModifiedDate ? null : minDate, shipTo = byModifiedDate ? null : maxDate;
            DateTime? storeTime = null, merchantTime = null;
            Print print = Call(client => client.GetShipments(ref authenticator, storeId, type, byModifiedDate,
                modifiedFrom, modifiedFrom.HasValue, modifiedTo, modifiedTo.HasValue,
                shipFrom, shipFrom.HasValue, shipTo, shipTo.HasValue,
                idsOnly, shipmentIds, filter.Mappings, filter.XPath,
                out storeTime, out merchantTime));
            // These assignments run only after a successful call, so a thrown exception leaves the
            // caller's values as they were; on success, a null from the server overwrites them.
            lastRefreshStoreTime = storeTime;
            lastRefreshMerchantTime = merchantTime;
            return print;
        }

        public void UpdateShipment(PostbackData data)
        {
            // A null tracking number or mail class is sent as an empty string. The flag before the
            // mail class is true only when one is given, and the ship-date flag follows
            // shipDate.HasValue.
            Call(client => client.UpdateShipment(ref authenticator, data.shipmentId, data.postageCost, data.trackingNumber ?? string.Empty,
                data.markAsShipped, data.shipDate, data.shipDate.HasValue, data.markAsDeleted, data.markAsUndeleted,
                !string.IsNullOrEmpty(data.mailClass), data.mailClass ?? string.Empty));
        }

        /// <summary>
        /// Creates a store of the given type; returns its id and, through webStoreName, its name.
        /// </summary>
        public string CreateWebStore(string storeType, ref string webStoreName)
        {
            string name = null;
            // A ref parameter cannot be used inside a lambda, so the name goes through a local
            // first; if the call throws, webStoreName is left unchanged.
            string storeId = Call(client => client.CreateWebStore(ref authenticator, storeType, out name));
            webStoreName = name;
            return storeId;
        }

        public string GetSetupUrl(string storeId)
        {
            return GetUrl(Operation.Setup, storeId);
        }

        public string GetEditUrl(string storeId)
        {
            return GetUrl(Operation.Edit, storeId);
        }

        private string GetUrl(Operation operation, string storeId)
        {
            return Call(client => client.GetURL(ref authenticator, operation, storeId));
        }

        /// <summary>
        /// The user's stores.
        /// </summary>
        public MerchantInfo[] GetWebStores()
        {
            // A null list from the service becomes an empty array, so callers can enumerate it
            // without a null check.
            return Call(client => client.GetWebStores(ref authenticator)) ?? new MerchantInfo[0];
        }

        /// <summary>
        /// The store with the given id, or null.
        /// </summary>
        public MerchantInfo GetWebStore(string storeId)
        {
            // Fetches the whole store list on every call and compares ids without regard to case;
            // a null storeId matches only a store whose id is null.
            return GetWebStores().FirstOrDefault(store => string.Equals(store.WebstoreId, storeId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The kinds of web store the server offers.
        /// </summary>
        public WebStoreType[] GetAllWebStoreTypes()
        {
            // As with the store list, a null from the service becomes an empty array.
            return Call(client => client.GetAllWebStoreTypes(ref authenticator)) ?? new WebStoreType[0];
        }

        public void DeleteWebStore(string storeId)
        {
            Call(client => client.DeleteWebStore(ref authenticator, storeId));
        }
    }
}
