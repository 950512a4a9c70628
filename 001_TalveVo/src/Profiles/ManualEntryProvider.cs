using System;

namespace TalveVo.Profiles
{
    /// <summary>
    /// A profile without an order source of its own: the user enters each order in the host,
    /// and the profile supplies only its defaults.
    /// </summary>
    [Serializable]
    public class ManualEntryProvider : DataProvider
    {
        public override string GetBridgeProfileType()
        {
            return "ManualEntry";
        }

        /// <summary>
        /// A document with one item carrying the order ID, so the profile's defaults reach the host.
        /// </summary>
        public override BoingDocument GetSingleScanOrder(Profile profile, string orderId)
        {
            BoingDocument doc = BoingDocument.CreateNewDocument();
            doc.SetOrderId(doc.AddChild(doc.PrintElement, "Item"), orderId);
            return doc;
        }

        internal override BoingDocument GetBatchOrders(Profile profile, DateTime? minDate, DateTime? maxDate, ProgressCallbacks callbacks)
        {
            return BoingDocument.CreateNewDocument();
        }

        public override void PostbackSingleScanOrder(Profile profile, string orderId, BoingDocument printResult)
        {
        }

        public override void PostbackBatchOrders(Profile profile, BoingDocument printResults)
        {
        }

        public override string GetDisplayPrefix()
        {
            return "Manual Entry";
        }

        public override ProfileStatus GetStatus()
        {
            return ProfileStatus.Enabled;
        }
    }
}
