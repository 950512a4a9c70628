// Stand-in for the maker's batch-shipping web service (the BatchV3 SOAP service the add-in's
// web-store profiles use): an HTTP server on this machine that keeps web stores and their
// shipments in memory for its lifetime. It speaks SOAP 1.1 document/literal as the BatchV3 proxy
// does, serves each store's setup and edit pages itself (opening the setup page enables the
// store), and accepts only the sign-in token it is given, which it sends back with each answer.
//
// Usage: BatchServer.exe [PORT] [TOKEN] [--seed]   (default port 8642, token of the Smui stand-in;
// --seed starts with a test store holding three pending orders, as AddTestDataToUser does)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using TalveVo.BatchShippingServer;

namespace BatchServerStandIn
{
    public class BatchServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        // The service's namespaces, as the generated proxy types declare them.
        private static readonly XNamespace V3 = typeof(MerchantInfo).GetCustomAttribute<XmlTypeAttribute>().Namespace;
        private static readonly XNamespace Boing = typeof(ServicesRequisitionType).GetCustomAttribute<XmlTypeAttribute>().Namespace;

        private static readonly Dictionary<string, string> StoreTypes = new Dictionary<string, string>
        {
            { "amazon", "Amazon" }, { "ebay", "eBay" }, { "google_checkout", "Google Checkout" }, { "paypal_realtime", "PayPal" },
            { "yahoo_realtime", "Yahoo! Store" }, { "zencart", "Zen Cart" }, { "xcart", "X-Cart" }, { "magento", "Magento" },
            { "oscommerce", "osCommerce" }, { "etsy", "Etsy" }
        };

        private class Store
        {
            public string Id, Name, Type, Status = "ok", StatusMessage = string.Empty;
            public bool Enabled;
        }

        private class Shipment
        {
            public string Id, StoreId, State = "Pending", Tracking, MailClass;
            public XElement Item;
            public DateTime Modified = DateTime.UtcNow;
            public DateTime? ShipDate;
            public double Postage;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly string token;
        private readonly List<Store> stores = new List<Store>();
        private readonly List<Shipment> shipments = new List<Shipment>();
        private int nextId = 1;

        public BatchServer(int port, string token)
        {
            this.token = token;
            BaseUrl = "http://localhost:" + port + "/batch/";
            listener.Prefixes.Add(BaseUrl);
        }

        /// <summary>The service's URL, for the BatchServerUrl setting.</summary>
        public string ServiceUrl { get { return BaseUrl + "batchv3.asmx"; } }

        public string BaseUrl { get; private set; }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                    lock (stores)
                    {
                        Serve(context);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// The postage that a shipment was marked shipped with, for a test's own check.
        /// </summary>
        public double PostageOf(string shipmentId)
        {
            lock (stores)
            {
                return shipments.Single(s => s.Id == shipmentId).Postage;
            }
        }

        public static void Main(string[] args)
        {
            string[] settings = args.Where(a => a != "--seed").ToArray();
            using (BatchServer server = new BatchServer(settings.Length > 0 ? int.Parse(settings[0]) : 8642, settings.Length > 1 ? settings[1] : "smui-stand-in-sign-in"))
            {
                if (args.Contains("--seed"))
                {
                    server.AddTestData();
                }
                server.Start();
                Console.WriteLine("Batch server at {0}; press Ctrl+C to stop.", server.ServiceUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string page = context.Request.Url.AbsolutePath.Substring(context.Request.Url.AbsolutePath.LastIndexOf('/') + 1);
            string status = "200", body;
            string contentType = "text/html; charset=utf-8";
            try
            {
                if (context.Request.HttpMethod == "POST")
                {
                    contentType = "text/xml; charset=utf-8";
                    body = Call(XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First());
                }
                else
                {
                    body = Page(page, context.Request.QueryString["id"], context.Request.QueryString);
                }
            }
            catch (Exception e)
            {
                status = "500";
                contentType = "text/xml; charset=utf-8";
                body = Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message), new XElement("detail")));
            }
            context.Response.StatusCode = int.Parse(status);
            context.Response.ContentType = contentType;
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private Store FindStore(string id)
        {
            Store store = stores.FirstOrDefault(s => s.Id == id);
            if (store == null)
            {
                throw new InvalidOperationException("Unknown web store " + id);
            }
            return store;
        }

        /// <summary>
        /// The setup page enables the store; the edit page renames it or, with status and
        /// message, sets its status.
        /// </summary>
        private string Page(string page, string id, System.Collections.Specialized.NameValueCollection query)
        {
            Store store = FindStore(id);
            if (page == "setup")
            {
                store.Enabled = true;
            }
            else if (page == "edit")
            {
                store.Name = query["name"] ?? store.Name;
                store.Status = query["status"] ?? store.Status;
                store.StatusMessage = query["message"] ?? store.StatusMessage;
            }
            else
            {
                throw new InvalidOperationException("No page " + page);
            }
            return string.Format("<html><body><h1>{0}</h1><p>Web store {1} ({2}) is set up. Status: {3} {4}</p>"
                + "<form action=\"edit\"><input type=\"hidden\" name=\"id\" value=\"{1}\"/>Name: <input name=\"name\" value=\"{0}\"/>"
                + "<input type=\"submit\" value=\"Rename\"/></form></body></html>", WebUtility.HtmlEncode(store.Name), store.Id, store.Type, store.Status, WebUtility.HtmlEncode(store.StatusMessage));
        }

        private static string Envelope(XElement content)
        {
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XElement(Soap + "Body", content))).ToString(SaveOptions.DisableFormatting);
        }

        private static DateTime? Date(XElement request, string name)
        {
            XElement element = request.Element(V3 + name);
            return element == null || element.Value.Length == 0 ? (DateTime?)null : XmlConvert.ToDateTime(element.Value, XmlDateTimeSerializationMode.Utc);
        }

        private static bool Flag(XElement request, string name)
        {
            return (bool?)request.Element(V3 + name) ?? false;
        }

        private string Call(XElement request)
        {
            string op = request.Name.LocalName;
            if ((string)request.Element(V3 + "authenticator") != token)
            {
                throw new InvalidOperationException("Please sign in: the authenticator is not valid.");
            }
            Func<string, string> text = name => (string)request.Element(V3 + name);
            List<object> answer = new List<object>();
            switch (op)
            {
                case "GetAllWebStoreTypes":
                    answer.Add(new XElement(V3 + "webStoreTypes", StoreTypes.Select(t => new XElement(V3 + "WebStoreType",
                        new XElement(V3 + "WebStoreTypeId", t.Key), new XElement(V3 + "WebStoreTypeName", t.Value)))));
                    break;
                case "CreateWebStore":
                    Store created = new Store { Id = "ws" + nextId++, Type = text("merchantType") };
                    created.Name = (StoreTypes.ContainsKey(created.Type) ? StoreTypes[created.Type] : created.Type) + " store " + created.Id;
                    stores.Add(created);
                    answer.Add(new XElement(V3 + "WebstoreId", created.Id));
                    answer.Add(new XElement(V3 + "WebstoreName", created.Name));
                    break;
                case "GetURL":
                    Store linked = FindStore(text("webStoreId"));
                    answer.Add(new XElement(V3 + "url", BaseUrl + (text("operation") == "Setup" ? "setup" : "edit") + "?id=" + linked.Id));
                    break;
                case "GetWebStores":
                    answer.Add(new XElement(V3 + "response", stores.Select(s => new XElement(V3 + "MerchantInfo",
                        new XElement(V3 + "WebstoreId", s.Id), new XElement(V3 + "Enabled", s.Enabled), new XElement(V3 + "WebstoreName", s.Name),
                        new XElement(V3 + "MerchantType", s.Type), new XElement(V3 + "SetupUrl", BaseUrl + "setup?id=" + s.Id),
                        new XElement(V3 + "EditUrl", BaseUrl + "edit?id=" + s.Id), new XElement(V3 + "Status", s.Status),
                        new XElement(V3 + "StatusMessage", s.StatusMessage),
                        new XElement(V3 + "SupportedElements", new[] { "OrderID", "OrderDate", "Recipient", "MailClass", "WeightOz" }.Select(e => new XElement(V3 + "string", e)))))));
                    break;
                case "DeleteWebStore":
                    Store deleted = FindStore(text("webStroeId"));
                    stores.Remove(deleted);
                    shipments.RemoveAll(s => s.StoreId == deleted.Id);
                    break;
                case "GetShipments":
                    answer.AddRange(GetShipments(request));
                    break;
                case "UpdateShipment":
                    UpdateShipment(request);
                    break;
                case "AddShipment":
                    answer.Add(new XElement(V3 + "shipmentId", AddItems(FindStore(text("webStoreId")), XDocument.Load(text("filename")).Descendants(Boing + "Item"), text("shipmentType"))));
                    break;
                case "AddTestDataToUser":
                    AddTestData();
                    break;
                default:
                    throw new InvalidOperationException("Unknown operation " + op);
            }
            answer.Add(new XElement(V3 + "authenticator", token));
            return Envelope(new XElement(V3 + (op + "Response"), answer));
        }

        private string AddItems(Store store, IEnumerable<XElement> items, string state)
        {
            string first = null;
            foreach (XElement item in items.ToList())
            {
                Shipment shipment = new Shipment { Id = "s" + nextId++, StoreId = store.Id, Item = new XElement(item), State = state ?? "Pending" };
                shipment.Item.Elements(Boing + "Identity").Remove();
                shipment.Item.AddFirst(new XElement(Boing + "Identity", shipment.Id));
                shipments.Add(shipment);
                first = first ?? shipment.Id;
            }
            return first;
        }

        /// <summary>
        /// Seeds the first store (made if there is none) with three pending orders.
        /// </summary>
        private void AddTestData()
        {
            if (stores.Count == 0)
            {
                stores.Add(new Store { Id = "ws" + nextId++, Name = "Test store", Type = "ebay", Enabled = true });
            }
            string[][] orders = { new[] { "Grace Hopper", "Philadelphia", "PA", "19132" }, new[] { "Alan Turing", "Denver", "CO", "80201" },
                new[] { "Katherine Johnson", "Hampton", "VA", "23681" } };
            AddItems(stores[0], orders.Select(o => new XElement(Boing + "Item",
                new XElement(Boing + "OrderID", "T-" + nextId + "-" + o[3]),
                new XElement(Boing + "OrderDate", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)),
                new XElement(Boing + "Recipient", new XElement(Boing + "AddressFields", new XElement(Boing + "FullName", o[0]),
                    new XElement(Boing + "Address1", "1 Test Way"), new XElement(Boing + "City", o[1]), new XElement(Boing + "State", o[2]),
                    new XElement(Boing + "ZIP", o[3]), new XElement(Boing + "Country", "US"))),
                new XElement(Boing + "MailClass", "priority"), new XElement(Boing + "WeightOz", "10"))), "Pending");
        }

        private IEnumerable<XElement> GetShipments(XElement request)
        {
            string storeId = (string)request.Element(V3 + "webStoreID");
            FindStore(storeId);
            string type = (string)request.Element(V3 + "shipmentType");
            bool byModified = Flag(request, "useModifiedDate");
            DateTime? from = Date(request, byModified ? "modifiedDateFrom" : "shipDateFrom");
            DateTime? to = Date(request, byModified ? "modifiedDateTo" : "shipDateTo");
            string[] ids = request.Elements(V3 + "shipmentIDs").Elements(V3 + "string").Select(e => e.Value).ToArray();
            string xpath = (string)request.Element(V3 + "XPATH");
            XmlNamespaceManager mappings = new XmlNamespaceManager(new NameTable());
            foreach (XElement mapping in request.Elements(V3 + "Mappings").Elements(V3 + "NamespaceMapping"))
            {
                mappings.AddNamespace((string)mapping.Element(V3 + "Prefix"), (string)mapping.Element(V3 + "Namespace"));
            }

            IEnumerable<Shipment> selected = shipments.Where(s => s.StoreId == storeId && s.State == type);
            selected = selected.Where(s =>
            {
                DateTime? when = byModified ? s.Modified : s.ShipDate;
                return (!from.HasValue || (when.HasValue && when >= from)) && (!to.HasValue || (when.HasValue && when < to));
            });
            if (ids.Length > 0)
            {
                List<Shipment> candidates = selected.ToList();
                selected = ids.Select(id => candidates.FirstOrDefault(s => s.Id == id)).Where(s => s != null);
            }
            if (!string.IsNullOrEmpty(xpath))
            {
                selected = selected.Where(s => (bool)s.Item.XPathEvaluate("boolean(" + xpath + ")", mappings));
            }
            bool idsOnly = Flag(request, "IDsOnly");
            string now = XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc);
            yield return new XElement(Boing + "Print", selected.ToList().Select(s => idsOnly ? new XElement(Boing + "Item", new XElement(Boing + "Identity", s.Id)) : s.Item));
            yield return new XElement(V3 + "computedModifiedDateTo", now);
            yield return new XElement(V3 + "computedShipDateTo", now);
        }

        /// <summary>
        /// Marks a shipment shipped, deleted or undeleted; parameters left out change nothing.
        /// </summary>
        private void UpdateShipment(XElement request)
        {
            string id = (string)request.Element(V3 + "shipmentId");
            Shipment shipment = shipments.FirstOrDefault(s => s.Id == id);
            if (shipment == null)
            {
                throw new InvalidOperationException("Unknown shipment " + id);
            }
            if (Flag(request, "markAsShipped"))
            {
                shipment.State = "History";
                shipment.Tracking = (string)request.Element(V3 + "trackingNumber");
                shipment.Postage = (double?)request.Element(V3 + "postageCost") ?? 0;
                shipment.ShipDate = Date(request, "shipDate") ?? DateTime.UtcNow;
            }
            if (Flag(request, "setService"))
            {
                shipment.MailClass = (string)request.Element(V3 + "mailclass");
            }
            if (Flag(request, "markAsDeleted"))
            {
                shipment.State = "Deleted";
            }
            if (Flag(request, "unmarkAsDeleted") && shipment.State == "Deleted")
            {
                shipment.State = "Pending";
            }
            shipment.Modified = DateTime.UtcNow;
        }
    }
}
