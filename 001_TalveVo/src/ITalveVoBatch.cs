/*
 * Declares the COM-visible operations a host program calls for profiles, orders and postback, with
 * most calls keyed by a string profile id. Results come back as strings, string arrays, enums or
 * out parameters, and several calls take an IntPtr owner handle next to their other inputs. The
 * interface only states signatures; what each call does comes from the class that implements it.
 */
using System;
using System.Runtime.InteropServices;

namespace TalveVo
{
    /// <summary>
    /// ComVisible(true) lets COM clients see this interface, so changing, reordering or removing a
    /// member alters the contract those clients were built against.
    /// </summary>
    [ComVisible(true)]
    public interface ITalveVoBatch
    {
        string GetProfileDisplayName([In] string profileId);
        ProfileType GetProfileType([In] string profileId);
        ProviderType GetProviderType([In] string profileId);
        ProfileStatus GetProfileStatus([In] string profileId);
        string GetBridgeProfileType([In] string profileId);
        void SynchronizeProfiles();
        string[] GetDefaultReturnAddress([In] string profileId);
        bool GetDefaultHiddenPostage([In] string profileId);
        string GetDefaultReturnAddressGraphicPath([In] string profileId);
        string GetDefaultSenderPhone([In] string profileId);
        bool GetDefaultSendEmail([In] string profileId);
        string GetXmlImportFilePath([In] string profileId);
        bool ActivateOdbcProfile([In] IntPtr ownerHandle, [In] string profileId);
        bool SupportsPackingSlips([In] string profileId);
        string GetPackingSlipMessage([In] string profileId);
        string GetPackingSlipCompanyName([In] string profileId);
        bool GetPostbackManuallyUpdatedWebStoreOrders([In] string profileId);
        void NotifyLoginChanged();
        void NotifyAppCapChanged();
        int LaunchSingleScanProfileManager([In] IntPtr ownerHandle);
        string[] GetSingleScanProfileIds();
        string GetSingleScanOrder([In] string profileId, [In] string orderId);
        void PostbackSingleScanOrder([In] string profileId, [In] string orderId, [In] string orderIdentity, [In] string printResultXml);
        int LaunchBatchProfileManager([In] IntPtr ownerHandle);
        int LaunchBatchNagProfileManager([In] IntPtr ownerHandle);
        string[] GetBatchProfileIds();
        /// <summary>
        /// Returns the orders for a DateTime range as one string, and passes the count and the
        /// canceled flag back through the out parameters orderCount and canceled.
        /// </summary>
        string GetBatchOrders([In] IntPtr ownerHandle, [In] string profileId, [In] DateTime minDateLocalTime, [In] DateTime maxDateLocalTime, out int orderCount, out bool canceled);
        void PostbackBatchOrders([In] string printResultXml);
        void UpdateBatchOrder([In] string profileId, [In] string shipmentId, [In] OrderUpdateType type);
        string[] GetBatchHistoryOrderIdentities([In] string profileId, [In] DateTime minDateLocalTime, [In] DateTime maxDateLocalTime);
        void ExportOrder([In] string xml);
        /// <summary>
        /// The many arrays are separate parameters with no length relation stated in the signature;
        /// any matching of entries across them is up to the implementation.
        /// </summary>
        void SetMailpieceList([In] int unknownValue, [In] int[] ids, [In] int[] odbcIds, [In] string[] displayNames, [In] int[] displayIds, [In] string[] externalNames, [In] int[] externalIds, [In] string[] boingNames, [In] int[] boingIds, [In] int[] favoriteIds, [In] int[] favoriteInts);
        void SetMailClassList([In] string[] names, [In] int[] ids);
        void SetTrackingServiceList([In] int unknownValue, [In] string[] names, [In] int[] ids);
        void SetMeterAddress([In] string[] meterAddress);
        void SetReturnAddressGraphicPath([In] string graphicPath);
        string GetAssemblyName();
        string GetAssemblyFullName();
        /// <summary>
        /// The version comes back as four separate out integers rather than as a single string.
        /// </summary>
        void GetAssemblyVersion(out int major, out int minor, out int build, out int revision);
        string GetErrorMessage();
        string GetErrorDetails();
        DateTime GetLastRefreshTime([In] string profileId);
        void BatchShutDown();
        bool CheckOrderIDNotFoundException([In] int exceptionId);
    }
}
