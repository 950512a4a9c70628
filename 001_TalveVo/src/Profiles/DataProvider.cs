using System;
using System.Xml.Serialization;
using TalveVo.DataProviders.Odbc;
using TalveVo.DataProviders.WebStores;
using TalveVo.DataProviders.Xml;

namespace TalveVo.Profiles
{
    /// <summary>
    /// Base class for the sources that orders are downloaded from.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(WebStoreProvider))]
    [XmlInclude(typeof(XmlProvider))]
    [XmlInclude(typeof(ManualEntryProvider))]
    [XmlInclude(typeof(OdbcProvider))]
    public abstract class DataProvider : Validating, ICloneable
    {
        // The kind of provider
        public ProviderType ProviderType;

        /// <summary>
        /// Get the identifier that BridgeServer uses to identify how to import this profile.
        /// </summary>
        public abstract string GetBridgeProfileType();

        /// <summary>
        /// Get a single order by its id.
        /// </summary>
        public abstract BoingDocument GetSingleScanOrder(Profile profile, string orderId);

        /// <summary>
        /// Get all orders within the given date range.
        /// </summary>
        internal abstract BoingDocument GetBatchOrders(Profile profile, DateTime? minDate, DateTime? maxDate, ProgressCallbacks callbacks);

        /// <summary>
        /// Post back the results of a single order.
        /// </summary>
        public abstract void PostbackSingleScanOrder(Profile profile, string orderId, BoingDocument printResult);

        /// <summary>
        /// Post back the results of a batch of orders.
        /// </summary>
        public abstract void PostbackBatchOrders(Profile profile, BoingDocument printResults);

        /// <summary>
        /// Get the string used to display the prefix part of the profile name
        /// </summary>
        public abstract string GetDisplayPrefix();

        /// <summary>
        /// Get the profile status
        /// </summary>
        public abstract ProfileStatus GetStatus();

        /// <summary>
        /// Get the identities of already processed orders.  None by default.
        /// </summary>
        public virtual string[] GetBatchHistoryOrderIdentities(Profile profile, DateTime? minDate, DateTime? maxDate)
        {
            // An empty array, never null, means no history. Callers can read Length without a null
            // check.
            return new string[0];
        }

        /// <summary>
        /// Encrypt sensitive data before saving
        /// </summary>
        public virtual void EncryptData()
        {
        }

        /// <summary>
        /// Decrypt sensitive data after loading
        /// </summary>
        public virtual void DecryptData()
        {
        }

        /// <summary>
        /// The provider is valid if it has a known, non-None provider type
        /// </summary>
        public override bool IsValid()
        {
            // Both tests are needed. The type must be a declared member of the enum and must not
            // be None, so a default-initialised provider is invalid.
            return Validating.IsValid(this.ProviderType) && this.ProviderType != ProviderType.None;
        }

        /// <summary>
        /// Remove the provider from wherever it is registered
        /// </summary>
        public virtual void Remove()
        {
        }

        /// <summary>
        /// Copy reference members from the given provider
        /// </summary>
        protected virtual void DeepCopyFrom(DataProvider provider)
        {
        }

        // Derived classes need to support this
        public virtual object Clone()
        {
            // A shallow copy means reference fields stay shared with the original. Subclasses that
            // own lists override this and deep-copy them.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Create a data provider of the given type for the profile.
        /// </summary>
        public static DataProvider CreateDataProvider(Profile profile, ProviderType type)
        {
            // Unknown types, including None, fall through the switch and return null. The profile
            // is left unchanged in that case.
            DataProvider provider = null;

            switch (type)
            {
                case ProviderType.Odbc:
                    provider = new OdbcProvider();
                    // The Odbc, Xml and Manual cases set the profile type here. For web stores it
                    // is set later from the store type by UpdateProfile.
                    profile.ProfileType = ProfileType.Odbc;
                    break;
                case ProviderType.Xml:
                    provider = new XmlProvider();
                    profile.ProfileType = ProfileType.Xml;
                    break;
                case ProviderType.WebStore:
                    provider = new WebStoreProvider();
                    break;
                case ProviderType.Manual:
                    provider = new ManualEntryProvider();
                    profile.ProfileType = ProfileType.ManualEntry;
                    break;
            }

            if (provider != null)
            {
                // The type is stamped after construction so that IsValid sees a non-None value.
                provider.ProviderType = type;
            }

            return provider;
        }

        /// <summary>
        /// Get the unique identifier for this object.
        /// </summary>
        public virtual string GetProviderId()
        {
            // Returns a new Guid on every call, so the base id is not stable across calls.
            // WebStoreProvider overrides this to return StoreId.
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Update from the server.  Nothing to update by default.
        /// </summary>
        public virtual bool UpdateFromServer()
        {
            return false;
        }

        /// <summary>
        /// Update the given profile.  Nothing to update by default.
        /// </summary>
        public virtual bool UpdateProfile(Profile owner)
        {
            return false;
        }

        /// <summary>
        /// Update a remote order's status
        /// </summary>
        public virtual void UpdateBatchOrder(string shipmentId, OrderUpdateType type)
        {
        }

        /// <summary>
        /// Get the path of the file orders are imported from
        /// </summary>
        public virtual string GetXmlImportFilePath()
        {
            return string.Empty;
        }

        /// <summary>
        /// Whether the provider supports packing slips
        /// </summary>
        public virtual bool SupportsPackingSlips
        {
            get { return false; }
        }
    }
}
