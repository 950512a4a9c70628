using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using TalveVo.BatchShippingServer;
using TalveVo.Profiles;


namespace TalveVo.DataProviders.WebStores
{
    /// <summary>
    /// Contains information needed to download documents from a web store server.
    /// </summary>
    [Serializable]
    public class WebStoreProvider : DataProvider
    {
        // The unique identifier for this store, provded by Shipping Server.
        public string StoreId = string.Empty;

        // Friendly display name for this store.
        public string StoreName = string.Empty;

        // The web store type (ebay, paypal_realtime, etc.)
        public string StoreType = string.Empty;

        // List of data elements supported by a server for this specific store
        public List<string> SupportedOrderElements = new List<string>();

        public WebStoreProvider()
        {

        }

        /// <summary>
        /// Determine if the provider is valid and has a store type, id and name.
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // The base check requires a valid, non-None ProviderType. All three store strings must
            // also be non-blank.
            return (base.IsValid() && 
                HasContent(this.StoreType) &&
                HasContent(this.StoreId) && 
                HasContent(this.StoreName));
        }

        /// <summary>
        /// Get the string used to display the prefix part of the profile name (e.g. "eBay Store" where eBay is the prefix)
        /// </summary>
        /// <returns></returns>
        public override string GetDisplayPrefix()
        {
            try
            {
                // An unrecognised StoreType maps to WebStoreOther, which shows as "Web Store". An
                // empty StoreType maps to None and falls to "???".
                switch (this.GetProfileType())
                {
                    case ProfileType.WebStoreAmazon: return "Amazon";
                    case ProfileType.WebStoreEbay: return "eBay";
                    case ProfileType.WebStoreGoogle: return "Google";
                    case ProfileType.WebStorePayPal:return "PayPal";
                    case ProfileType.WebStoreYahoo: return "Yahoo";
                    case ProfileType.WebStoreOther: return "Web Store";
                    case ProfileType.WebStorePhpZenCart: return "Zen Cart";
                    case ProfileType.WebStorePhpXCart: return "X-Cart";
                    case ProfileType.WebStorePhpMagento: return "Magento";
                    case ProfileType.WebStorePhpOSCommerce: return "OsCommerce";
                    case ProfileType.WebStoreEtsy: return "Etsy";
                    default:
                        return "???";
                }
            }
            catch (Exception)
            {
                return "???";
            }
        }

        /// <summary>
        /// Get the identifier that BridgeServer uses to identify how to import this profile.
        /// </summary>
        /// <returns></returns>
        public override string GetBridgeProfileType()
        {
            // The raw store type string, for example "ebay", is passed through unchanged.
            return this.StoreType;
        }

        protected override void DeepCopyFrom(DataProvider provider)
        {
            // The source is assumed to be a WebStoreProvider. Any other type gives a null w and
            // throws at AddRange.
            WebStoreProvider w = provider as WebStoreProvider;

            // deep copy
            this.SupportedOrderElements = new List<string>();
            // Copies the items into a fresh list so that the clone and the original do not share
            // one list.
            this.SupportedOrderElements.AddRange(w.SupportedOrderElements);

            base.DeepCopyFrom(provider);
        }

        // Derived classes need to support this
        public override object Clone()
        {
            // MemberwiseClone copies the strings and ProviderType. DeepCopyFrom then replaces the
            // shared SupportedOrderElements list.
            WebStoreProvider newCopy = this.MemberwiseClone() as WebStoreProvider;
            newCopy.DeepCopyFrom(this);
           
            return newCopy;
        }

        /// <summary>
        /// Internal logic that gets a single scan order from the web store server.
        /// </summary>
        /// <param name="orderId">The order to be returned.</param>
        /// <param name="profile">The profile to which the order is being imported.</param>
        /// <returns>The BoingDocument element for the order</returns>
        public override BoingDocument GetSingleScanOrder(Profile profile, string orderId)
        {
            // only look at orders from the last seven days
            DateTime sevenDaysAgoLocal = new DateTime(DateTime.Now.Ticks, DateTimeKind.Local).Date.Subtract(TimeSpan.FromDays(7));
            // The window runs from local midnight seven days back until now. Both ends are
            // converted to UTC below for the server.
            DateTime nowLocal = DateTime.Now;

            // only the requested order
            GetShipmentFilter filter = GetShipmentFilter.AllowOrderIdOnly(orderId);
            // The refresh times are required by the ref signature. This single-order lookup
            // ignores them and does not touch profile.LastRefreshTime.
            DateTime? lastRefreshStoreTime = null; // absolute last update time of the shipping server
            DateTime? lastRefreshMerchantTime = null; // absolute last update time of the merchant store
            string[] shipmentIds = BatchServerInterface.Instance.GetShipmentIds(this.StoreId, ShipmentType.Pending, sevenDaysAgoLocal.ToUniversalTime(), nowLocal.ToUniversalTime(), filter, ref lastRefreshStoreTime, ref lastRefreshMerchantTime);

            // Starts as an empty document, so an empty id list leads into the not-found path below
            // instead of a null reference.
            BoingDocument doc = BoingDocument.CreateNewDocument();

            if (shipmentIds != null && shipmentIds.Length > 0)
            {
                doc = BatchServerInterface.Instance.GetShipmentDetails(this.StoreName, this.StoreId, ShipmentType.Pending, shipmentIds, filter, new ProgressCallbacks());
                // fix other data issues in results (e.g. AU for Australia state will have to be switched to AUS)
                doc.FixRecipientAddressState();
                doc.FixBillingAddressState();
                doc.ConvertToLocalTime();
            }

            // An empty result first checks whether the store is in an error state. That check
            // throws WebStoreException with the server message before the generic not-found
            // exception.
            if (doc.GetItemNodes().Length == 0)
            {
                this.CheckStoreValidity();
                throw new OrderIdNotFoundException(profile, orderId);
            }

            return doc;
        }

        /// <summary>
        /// Internal logic to get all orders from the web store shipping server.
        /// </summary>
        /// <param name="minDateLocalTime">Earliest order creation date</param>
        /// <param name="maxDateLocalTime">Latest order creation date</param>
        /// <param name="profile">The profile to which completed orders were imported</param>
        /// <returns>BoingDocument results</returns>
        internal override BoingDocument GetBatchOrders(Profile profile, DateTime? minDateLocalTime, DateTime? maxDateLocalTime, ProgressCallbacks callbacks)
        {
            
            // Null bounds stay null so the server receives an open-ended range. Only supplied
            // bounds are converted from local time to UTC.
            DateTime? minDate = null;
            if (minDateLocalTime.HasValue)
            {
                minDate = minDateLocalTime.Value.ToUniversalTime();
            }
            
            DateTime? maxDate = null;
            if (maxDateLocalTime.HasValue)
            {
                maxDate = maxDateLocalTime.Value.ToUniversalTime();
            }

            GetShipmentFilter filter = GetShipmentFilter.AllowAll();
            DateTime? lastRefreshStoreTime = null; // absolute last update time of the shipping server
            DateTime? lastRefreshMerchantTime = null; // absolute last update time of the merchant store
            string[] shipmentIds = BatchServerInterface.Instance.GetShipmentIds(this.StoreId, ShipmentType.Pending, minDate, maxDate, filter, ref lastRefreshStoreTime, ref lastRefreshMerchantTime);

            BoingDocument doc = BoingDocument.CreateNewDocument();
            
            // When cancelled after the id fetch, an empty document is returned and LastRefreshTime
            // is not advanced.
            if (callbacks.IsCancelRequested())
            {
                return doc;
            }

            // No ids may mean the store is in an error state. CheckStoreValidity throws in that
            // case, otherwise an empty document is returned.
            if (shipmentIds == null || shipmentIds.Length == 0)
            {
                this.CheckStoreValidity();
            }
            else
            {                 
                doc = BatchServerInterface.Instance.GetShipmentDetails(this.StoreName, this.StoreId, ShipmentType.Pending, shipmentIds, filter, callbacks);

                // fix other data issues in results (e.g. AU for Australia state will have to be switched to AUS)        
                doc.FixRecipientAddressState();
                doc.FixBillingAddressState();
                doc.ConvertToLocalTime();
            }
            
            
            // update the profile's last refresh time so that the next scan doesn't pull duplicate data
            if (lastRefreshStoreTime != null)
            {
                // The refresh time advances only if the download was not cancelled. Otherwise the
                // next scan would skip orders that were never delivered.
                if (!callbacks.IsCancelRequested())
                {
                    profile.LastRefreshTime = lastRefreshStoreTime.Value;
                }
            }

            return doc;
        }

        /// <summary>
        /// Internal logic to get batch paid AND shipped order identities from shipping server
        /// </summary>
        public override string[] GetBatchHistoryOrderIdentities(Profile profile, DateTime? minDateLocalTime, DateTime? maxDateLocalTime)
        {

            DateTime? minDate = null;
            if (minDateLocalTime.HasValue)
            {
                minDate = minDateLocalTime.Value.ToUniversalTime();
            }

            DateTime? maxDate = null;
            if (maxDateLocalTime.HasValue)
            {
                maxDate = maxDateLocalTime.Value.ToUniversalTime();
            }

            GetShipmentFilter filter = GetShipmentFilter.AllowAll();
            DateTime? lastRefreshStoreTime = null; // absolute last update time of the shipping server
            DateTime? lastRefreshMerchantTime = null; // absolute last update time of the merchant store
            // Uses the History shipment type instead of Pending. The refresh times are discarded,
            // and the result may be null, unlike the base class's empty array.
            return BatchServerInterface.Instance.GetShipmentIds(this.StoreId, ShipmentType.History, minDate, maxDate, filter, ref lastRefreshStoreTime, ref lastRefreshMerchantTime);
        }

        /// <summary>
        /// Post back a single shipped/scanned order to Boing
        /// </summary>
        public override void PostbackSingleScanOrder(Profile profile, string orderId, BoingDocument printResult)
        {
            // Throws before any postback if the server reports the store in an error state, so no
            // partial updates are sent.
            this.CheckStoreValidity();

            XmlNode[] printResultNodes = printResult.GetItemsForOrderId(profile, orderId);
            
            foreach (XmlNode item in printResultNodes)
            {
                this.PostbackSingleItem(printResult, item);
            }           
        }

        /// <summary>
        /// Post back shipment data to Boing
        /// </summary>
        public override void PostbackBatchOrders(Profile profile, BoingDocument printResults)
        {
            this.CheckStoreValidity();

            XmlNode[] printResultNodes = printResults.GetItemsForProfile(profile);

            foreach (XmlNode item in printResultNodes)
            {
                this.PostbackSingleItem(printResults, item);
            }
        }

        private void PostbackSingleItem(BoingDocument printResults, XmlNode item)
        {
            // Identity
            BatchServerInterface.PostbackData data = new BatchServerInterface.PostbackData();
            data.shipmentId = printResults.GetChildString(item, "Identity");

            // TransactionID (tracking number)
            data.trackingNumber = printResults.GetChildString(item, "TrackingNumber");

            // MailClass
            data.mailClass = printResults.GetChildString(item, "MailClass");

            // PostageCost
            XmlNode postageCost = printResults.GetChildNode(item, "PostageCost");
            // A missing PostageCost node or an unparsable Total leaves postageCost at its default.
            // The XML total is parsed in the invariant culture, as XML writes it.
            if (postageCost != null)
            {
                string postageTotalString = printResults.GetChildString(postageCost, "Total");
                
                // parse the string to a double
                double postageCostValue;
                if (double.TryParse(postageTotalString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out postageCostValue))
                {
                    data.postageCost = postageCostValue;
                }
            }

            // MarkAsShipped
            data.markAsShipped = true;

            // MarkAsDeleted
            data.markAsDeleted = false;

            // ActualMailingDate
            data.shipDate = null;
            string mailingDateString = printResults.GetChildString(item, "ActualMailingDate");
            DateTime mailingDate;
            // The date part is kept and fixed at 17:00 local time before conversion to UTC. For
            // example, 2 March at a UTC-5 offset becomes 2 March 22:00 UTC.
            if (!string.IsNullOrEmpty(mailingDateString) && DateTime.TryParse(mailingDateString, out mailingDate))
            {
                // store the time in *UTC* format for boing
                data.shipDate = mailingDate.Date.AddHours(17).ToUniversalTime();
            }

            BatchServerInterface.Instance.UpdateShipment(data);
        }

        /// <summary>
        /// Update a remote order's status in Boing
        /// </summary>
        public override void UpdateBatchOrder(string shipmentId, OrderUpdateType type)
        {
            // Each update type sets only one flag and leaves the others at their defaults. An
            // unlisted type sends data with just the shipment id.
            this.CheckStoreValidity();

            BatchServerInterface.PostbackData data = new BatchServerInterface.PostbackData();
            data.shipmentId = shipmentId;

            switch (type)
            {
                case OrderUpdateType.Printed:
                    data.markAsShipped = true;
                    break;
                case OrderUpdateType.Unprinted:
                    data.markAsShipped = false;
                    break;
                case OrderUpdateType.Canceled:
                    data.markAsDeleted = true;
                    break;
                case OrderUpdateType.Uncanceled:
                    data.markAsUndeleted = true;
                    break;
            }

            BatchServerInterface.Instance.UpdateShipment(data);
        }

        /// <summary>
        /// Create a new web store entry in shipping server.
        /// </summary>
        public void CreateWebStore()
        {
            String webStoreId = string.Empty;
            String webStoreName = string.Empty;

            // The server returns the store name through the ref parameter. The id and name are
            // written back only after the call succeeds.
            webStoreId = BatchServerInterface.Instance.CreateWebStore(this.StoreType, ref webStoreName);

            // update values now that we've created the store
            this.StoreId = webStoreId;
            this.StoreName = webStoreName;
        }

        /// <summary>
        /// Get the URL to the setup page.
        /// </summary>
        public string GetSetupUrl()
        {
            return BatchServerInterface.Instance.GetSetupUrl(this.StoreId);
        }

        /// <summary>
        /// Get the URL to the edit page.
        /// </summary>
        /// <returns></returns>
        public string GetEditUrl()
        {
            return BatchServerInterface.Instance.GetEditUrl(this.StoreId);
        }

        /// <summary>
        /// Get the web store properties associated with the current StoreId
        /// </summary>
        public MerchantInfo GetWebStore()
        {
            return BatchServerInterface.Instance.GetWebStore(this.StoreId);
        }

        /// <summary>
        /// Returns true if the store is enabled, false otherwise
        /// </summary>
        /// <returns></returns>
        public bool StoreEnabled()
        {
            MerchantInfo webStoreInfo = this.GetWebStore();

            // A null lookup result is treated as disabled.
            if (webStoreInfo != null)
            {
                return webStoreInfo.Enabled;
            }

            return false;
        }

        /// <summary>
        /// Get the unique identifier for this object.
        /// </summary>
        /// <returns></returns>
        public override string GetProviderId()
        {
            // Stable for a given store, unlike the base class's new Guid on every call. It is
            // empty until CreateWebStore or UpdateFrom sets it.
            return this.StoreId;
        }

        #region Shipping server configuration

            /// <summary>
            /// Remove from shipping server
            /// </summary>
            public override void Remove()
            {
                BatchServerInterface.Instance.DeleteWebStore(this.StoreId);
            }

            /// <summary>
            /// Performs an order set comparison
            /// </summary>
            internal bool StringListsIdentical(List<string> first, List<string> second)
            {
                // whether the lists are identical
                bool equal = false;

                // The lists are compared by position, so callers must sort both lists first for an
                // order-insensitive comparison. Null lists throw.
                if (first.Count == second.Count) // Require equal count.
                {
                    int i = 0;
                    for (; i < first.Count; i++)
                    {
                        if (!StringComparer.InvariantCulture.Equals(first[i], second[i]))
                        {
                            break;
                        }
                    }

                    // Equality is reached only when the loop ran to the end without a mismatch.
                    // Two empty lists are identical.
                    if (i == first.Count)
                    {
                        equal = true;
                    }
                }

            return equal;
            }

            /// <summary>
            /// Updates the web store objct with the given info.  Returns true if the new info differs from the original info.
            /// </summary>
            internal bool UpdateFrom(MerchantInfo info)
            {
                bool changed = false;

                if (info != null)
                {
                    // The |= operator evaluates every update, so all three fields are refreshed
                    // even after the first change is found.
                    changed |= UpdateIfDifferent(ref this.StoreId, info.WebstoreId);
                    changed |= UpdateIfDifferent(ref this.StoreName, info.WebstoreName);
                    changed |= UpdateIfDifferent(ref this.StoreType, info.MerchantType);


                    List<string> oldElements = this.SupportedOrderElements;
                    // A new list replaces the old one instead of being filled in place, so the old
                    // one is kept for comparison. Both are sorted so that order differences from
                    // the server do not count as a change.
                    this.SupportedOrderElements = new List<string>(info.SupportedElements);
                    oldElements.Sort(StringComparer.InvariantCulture);
                    this.SupportedOrderElements.Sort(StringComparer.InvariantCulture);

                    changed |= !StringListsIdentical(oldElements, this.SupportedOrderElements);
                }

                return changed;
            }

            /// <summary>
            /// Create a profile using values from the given MerchantInfo
            /// </summary>
            internal static Profile CreateProfileFrom(MerchantInfo mi)
            {
                Profile profile = new Profile(ProviderType.WebStore);
                WebStoreProvider provider = profile.Provider as WebStoreProvider;
                // UpdateFrom must run first, because UpdateProfile copies the store id, name and
                // type into the profile.
                provider.UpdateFrom(mi);
                provider.UpdateProfile(profile);

                return profile;
            }

            /// <summary>
            /// Gets the profile type for the calling web store provider
            /// </summary>
            /// <returns></returns>
            public ProfileType GetProfileType()
            {
                return WebStoreProvider.ToProfileType(this.StoreType);
            }

            /// <summary>
            /// Converts a string to a ProfileType (such as "eBay" --> ProfileType.WebStoreEbay).
            /// </summary>
            /// <param name="storeType"></param>
            /// <returns></returns>
            public static ProfileType ToProfileType(string storeType)
            {
            if (string.IsNullOrEmpty(storeType)) return ProfileType.None;
            // Matching is case-insensitive through ToLower. Any unlisted non-empty string becomes
            // WebStoreOther, not None.
            switch (storeType.ToLower())
            {
                case "amazon": return ProfileType.WebStoreAmazon;
                case "ebay": return ProfileType.WebStoreEbay;
                case "google_checkout": return ProfileType.WebStoreGoogle;
                case "paypal_realtime":
                case "paypal_xml": return ProfileType.WebStorePayPal;
                case "yahoo_realtime":
                case "yahoo_xml": return ProfileType.WebStoreYahoo;
                case "zencart": return ProfileType.WebStorePhpZenCart;
                case "xcart": return ProfileType.WebStorePhpXCart;
                case "magento": return ProfileType.WebStorePhpMagento;
                case "oscommerce": return ProfileType.WebStorePhpOSCommerce;
                case "etsy": return ProfileType.WebStoreEtsy;
                default: return ProfileType.WebStoreOther;
            }
            }

            /// <summary>
            /// Convert a shipping server WebStoreType onbject to a ProfileType.
            /// </summary>
            /// <param name="storeType"></param>
            /// <returns></returns>
            public static ProfileType ToProfileType(TalveVo.BatchShippingServer.WebStoreType storeType)
            {
            return ToProfileType(storeType.WebStoreTypeId);
            }

            /// <summary>
            /// Update from shipping server
            /// </summary>
            public override bool UpdateFromServer()
            {
                bool updated = false;

                // When not connected, nothing is fetched and false is returned.
                if (SmuiApi.IsConnected())
                {
                    MerchantInfo info = GetWebStore();

                    // Don't actually update the store if the name and type happen to equal what's
                    // already on the server
                    updated = UpdateFrom(info);
                }

                return updated;
            }

            /// <summary>
            /// Update the given profile
            /// </summary>
            public override bool UpdateProfile(Profile owner)
            {
                bool updated = false;

                if (owner != null)
                {
                    // Overwrites the profile's ID and Name with the store's id and name, so the
                    // profile identity follows the server store.
                    updated |= UpdateIfDifferent(ref owner.ID, this.StoreId);
                    updated |= UpdateIfDifferent(ref owner.Name, this.StoreName);
                    updated |= UpdateIfDifferent(ref owner.ProfileType, this.GetProfileType());
                }

                return updated;
            }

            /// <summary>
            /// Server may have failed for some reason, check it
            /// </summary>
            private void CheckStoreValidity()
            {
                MerchantInfo info = this.GetWebStore();

                // check for store error - if we pulled a 0-count ready history it may be because the MerchantInfo instance
                // is in an error state
                if (info != null && string.Compare(info.Status, "error", true) == 0 && 
                    !string.IsNullOrEmpty(info.StatusMessage))
                {
                    throw new WebStoreException(info.StatusMessage);
                }
            }
        #endregion

        /// <summary>
        /// Get the profile status
        /// </summary>
        public override ProfileStatus GetStatus()
        {
            // A combined flags value: always enabled and always requiring login.
            return ProfileStatus.Enabled | ProfileStatus.RequiresLogin;
        }

        /// <summary>
        /// Web store providers support packing slips.
        /// </summary> 
        public override bool SupportsPackingSlips
        {
            get { return true; }
        }
    }
}
