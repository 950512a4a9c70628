/*
 * Holds one shipping profile: its identity and return-address, notification and packing-slip
 * settings, stored as XML attributes and elements, plus a DataProvider chosen by ProviderType.
 * Order retrieval, postback, status and identifier generation are all handed to that provider, so
 * Provider must be set before those calls. Order documents returned by the provider get this
 * profile's settings applied through ApplyProfile. Before any postback, a debug registry setting
 * can force a simulated failure for chosen order ids. EncryptData and DecryptData track the
 * provider's encryption state in a flag, and Clone gives the copy its own address list and its own
 * provider.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using System.Xml.Xsl;
using System.Xml;
using System.Collections.Generic;
using Selteza.Shared.Security.Encryption;

namespace TalveVo.Profiles
{
	[Serializable]
    public class Profile : Validating, ICloneable
    {
		/// <summary>
		/// Starts at CurrentVersion; IsValid rejects any profile whose Version differs, so a
		/// profile read with an older number stays invalid until its version is updated.
		/// </summary>
		[XmlAttribute]
		public int Version = CurrentVersion;

		[XmlAttribute]
		public ProfileType ProfileType;

		[XmlAttribute]
		public string Name;

		[XmlAttribute]
		public string ID;

		[XmlAttribute]
		public DateTime LastRefreshTimePreviousSession = new DateTime(0);

		/// <summary>
		/// XmlSerializer writes only public members, so these internal fields never reach the XML;
		/// NonSerialized also keeps them out of binary serialization.
		/// </summary>
		[NonSerialized]
		internal string diskFileName;

		/// <summary>
		/// True while the provider's data is in encrypted form; EncryptData and DecryptData check
		/// it, so a repeated call does nothing.
		/// </summary>
		[NonSerialized]
		internal bool encrypted;

		[NonSerialized]
		internal DateTime LastRefreshTime = new DateTime(0);

		public ReturnAddressMode ReturnAddressMode = ReturnAddressMode.UsePostageMeterAddress;

		public List<string> ReturnAddress = new List<string>();

		public bool UseReturnAddressGraphic;

		public string ReturnAddressGraphicPath;

		public string SenderPhoneNumber = string.Empty;

		public bool UseHiddenPostage;

		public bool SendEmailNotification;

		public string PackingSlipCompanyName = string.Empty;

		public string PackingSlipMessage = string.Empty;

        public bool PostbackManuallyUpdatedWebStoreOrders;
        public DataProvider Provider;

		public const int CurrentVersion = 3;

		/// <summary>
		/// No provider is created here, so Provider stays null until it is assigned.
		/// </summary>
		private Profile()
		{}

		public Profile(ProviderType providerType)
		{
			Provider = InitializeDataProvider(providerType);
        }

        /// <summary>
        /// An existing provider of the same type is kept with its settings; a missing one or one of
        /// another type is replaced by a fresh provider from CreateDataProvider.
        /// </summary>
        internal DataProvider InitializeDataProvider(ProviderType type)
        {
            if (Provider == null || Provider.ProviderType != type)
            {
                Provider = DataProvider.CreateDataProvider(this, type);
            }
            return Provider;
        }

        /// <summary>
        /// Provider must be non-null; a second call before DecryptData leaves the data as it is.
        /// </summary>
        public void EncryptData()
        {
            if (!encrypted)
            {
                Provider.EncryptData();
                encrypted = true;
            }
        }

        public void DecryptData()
        {
            if (encrypted)
            {
                Provider.DecryptData();
                encrypted = false;
            }
        }

        /// <summary>
        /// Every condition must hold, and &amp;&amp; stops at the first failure, so a profile whose
        /// ProfileType is None or whose Name has no content is invalid whatever its provider holds.
        /// </summary>
        public override bool IsValid()
        {
            return IsValid(ProfileType) &&
                ProfileType != ProfileType.None &&
                Version == CurrentVersion &&
                HasContent(Name) &&
                IsValid(ReturnAddressMode) &&
                IsValidOrNotNull(ReturnAddress) &&
                IsValid(Provider);
        }

        /// <summary>
        /// The provider is asked for status only when the whole profile is valid; otherwise the
        /// answer is Invalid without touching Provider.
        /// </summary>
        public virtual ProfileStatus GetStatus()
        {
            if (IsValid())
            {
                return Provider.GetStatus();
            }
            else
            {
                return ProfileStatus.Invalid;
            }
        }

        /// <summary>
        /// Runs on the memberwise copy, replacing the list and provider references it shares with
        /// the source; if the provider's Clone result is not a DataProvider, the copy's Provider
        /// becomes null.
        /// </summary>
        protected virtual void DeepCopyFrom(Profile profile)
        {
            // Copy a list with its items
            ReturnAddress = new List<string>();
            ReturnAddress.AddRange(profile.ReturnAddress);

            if (profile.Provider != null)
            {

                Provider = profile.Provider.Clone() as DataProvider;
            }
            else
            {
                Provider = null;
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field, the internal ones and the encrypted flag included,
        /// before DeepCopyFrom separates the reference-typed members.
        /// </summary>
        public virtual object Clone()
        {
            Profile profile = MemberwiseClone() as Profile;
            profile.DeepCopyFrom(this);
            return profile;
        }

        /// <summary>
        /// The provider builds the document, this profile's settings are applied to it, and the
        /// requested id is assigned last, so the returned document carries the id passed in.
        /// </summary>
        public BoingDocument GetSingleScanOrder(string orderId)
        {
            BoingDocument doc = Provider.GetSingleScanOrder(this, orderId);

            doc.ApplyProfile(this);
            doc.OrderID = orderId;

            return doc;
        }

        internal BoingDocument GetBatchOrders(DateTime? minDate, DateTime? maxDate, ProgressCallbacks callbacks)
        {
            BoingDocument doc = Provider.GetBatchOrders(this,minDate,maxDate,callbacks);

            doc.ApplyProfile(this);

            return doc;
        }

        public void PostbackSingleScanOrder(string orderId, BoingDocument printResult)
        {
            // The simulated-failure check runs first, so a matching id throws before the provider
            // posts anything back.
            DebugCheckForFailOrderIds(orderId);
            Provider.PostbackSingleScanOrder(this, orderId, printResult);
        }

        public string[] GetBatchHistoryOrderIdentities(DateTime? minDate, DateTime? maxDate)
        {
            return Provider.GetBatchHistoryOrderIdentities(this, minDate, maxDate);
        }

        /// <summary>
        /// An existing non-blank ID is kept, so calling this again never changes the ID.
        /// </summary>
        internal void GenerateId()
        {
            if (!HasValidId)
                ID = Provider.GetProviderId();
        }

        internal bool HasValidId
        {
            get
            {
                // A whitespace-only ID counts as missing: "  " trims to length 0 and gives false.
                return (!string.IsNullOrEmpty(ID) && ID.Trim().Length > 0);
            }
        }

        internal bool HasId(string id)
        {
            // Case-insensitive, so "abc" matches "ABC"; a profile without a valid ID matches
            // nothing.
            return HasValidId && string.Compare(ID, id, true) == 0;
        }

        internal string[] GetDefaultReturnAddress()
        {
            // Static mode returns a copy of ReturnAddress; every other mode builds the address
            // from the postage meter.
            switch (ReturnAddressMode)
            {
                case ReturnAddressMode.UseStaticAddress:
                    return ReturnAddress.ToArray();
                case ReturnAddressMode.NotSet:
                case ReturnAddressMode.UsePostageMeterAddress:
                default:
                    {
                        List<string> newAddress = new List<string>();
                        List<string> meterAddress = TalveVoBatch.MeterAddress;

                        // Entries 0 to 2 of the meter address are kept only when non-empty, then a
                        // city line follows; entries "X", "" and "Y" with city "C", state "S" and
                        // zip "Z" give "X", "Y" and "C, S Z".
                        for (int i = 0; i <= 2; i++)
                        {
                            if (!string.IsNullOrEmpty(meterAddress[i]))
                                newAddress.Add(meterAddress[i]);
                        }
                        newAddress.Add(meterAddress[(int)MeterAddressField.CITY] + ", " + meterAddress[(int)MeterAddressField.STATE] + " " + meterAddress[(int)MeterAddressField.ZIP]);
                        return newAddress.ToArray();
                    }
            }
        }

        /// <summary>
        /// |= evaluates both calls, so the provider and the profile are both updated; the result is
        /// true if either reports a change and false when there is no provider.
        /// </summary>
        public bool UpdateFromServer()
        {
            bool updated = false;
            if (Provider != null)
            {
                updated |= Provider.UpdateFromServer();
                updated |= Provider.UpdateProfile(this);
            }
            return updated;
        }

        /// <summary>
        /// Looks for a child OrderID element in the batch-processing namespace bound to the "boing"
        /// prefix; the result is null when the item is null or has no such child.
        /// </summary>
        private static string GetOrderId(System.Xml.XmlNode item)
        {
            string orderID = null;
            if (item != null)
            {
                XmlNamespaceManager nsMgr = new XmlNamespaceManager(item.OwnerDocument.NameTable);
                nsMgr.AddNamespace("boing", "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1");
                XmlNode orderNode = item.SelectSingleNode("boing:OrderID", nsMgr);
                if (orderNode != null)
                {
                    orderID = orderNode.InnerText;
                }
            }
            return orderID;
        }

        /// <summary>
        /// Items without an order id, or with an empty one, are skipped; a null document gives an
        /// empty array.
        /// </summary>
        private static string[] GetOrderIds(BoingDocument doc)
        {
            List<string> ids = new List<string>();
            if (doc != null)
            {
                foreach (XmlNode item in doc.GetItemNodes())
                {
                    string orderid = GetOrderId(item);
                    if (!string.IsNullOrEmpty(orderid))
                    {
                        ids.Add(orderid);
                    }
                }
            }
            return ids.ToArray();
        }

        private static void DebugCheckForFailOrderIds(string[] orderIds)
        {
            // During a postback operation, one or more comma separated order ids will be looked for.  If matched, an error will be thrown that mimics a real postback failure.
            const string REGKEY_XML_POSTBACK_FAIL_ON_ORDERID = "XmlPostbackFailOnOrderID";
            // For a setting "A1,,b2", the empty entry is dropped and ids "A1" and "b2" are
            // checked; an order id "a1" matches, since the comparison ignores case.
            string xmlFailId = SmuiApi.GetRestrictedDebugRegString(REGKEY_XML_POSTBACK_FAIL_ON_ORDERID);
            if (!string.IsNullOrEmpty(xmlFailId))
            {
                SmuiApi.LogMessage(String.Format("{0} = {1}", REGKEY_XML_POSTBACK_FAIL_ON_ORDERID, xmlFailId));
                foreach (string orderid in xmlFailId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    foreach (string shipmentid in orderIds)
                    {
                        if (string.Compare(shipmentid, orderid, true) == 0)
                        {
                            SmuiApi.LogMessage("Throwing simulated postback failure on Order ID " + shipmentid);
                            throw new ArgumentException("This is a simulated postback error on Order ID " + shipmentid);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Wraps a single id so both postback paths share the same check.
        /// </summary>
        private static void DebugCheckForFailOrderIds(string orderId)
        {
            DebugCheckForFailOrderIds(new string[] { orderId });
        }

        internal void PostbackBatchOrders(BoingDocument printResults)
        {
            // Ids are joined with commas only for the log line, so ids 17 and 18 are logged as
            // "PostbackBatchOrders(17,18)".
            string[] orderIds = GetOrderIds(printResults);
            StringBuilder sb = new StringBuilder();
            foreach (string orderId in orderIds)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append(orderId);
            }
            SmuiApi.LogMessage("PostbackBatchOrders(" + sb.ToString() + ")");

            // As with single orders, the simulated failure is raised before the provider sees the
            // results.
            DebugCheckForFailOrderIds(orderIds);
            Provider.PostbackBatchOrders(this, printResults);
        }

        internal void UpdateBatchOrder(string shipmentId, OrderUpdateType type)
        {
            Provider.UpdateBatchOrder(shipmentId, type);
        }

        /// <summary>
        /// This property and the two members below read Provider directly, so Provider must be set.
        /// </summary>
        internal bool SupportsPackingSlips
        {
            get
            {
                return Provider.SupportsPackingSlips;
            }
        }

        internal bool IsWebStore
        {
            get
            {
                return Provider.ProviderType == ProviderType.WebStore;
            }
        }

        internal string GetBridgeProfileType()
        {
            return Provider.GetBridgeProfileType();
        }
	}
}
