/*
 * Declares the calls a batch-shipping server must offer, an API class that wraps one such server,
 * plain data holders for batch results, addresses and label images, and a static builder that
 * turns a batch item's fields into name/value rows or one XML element. The BatchShippingApi
 * constructor stores the server it is given and at once asks it for confirmation printer types,
 * caching them and keeping the call's status in ResultText. Both AdminAPI builders draw on one
 * private collector, ItemFields, so the row form and the XML form list the same fields in the same
 * order. The row form then puts itemID in front, and the XML form appends a few more fields at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalveVo.BatchShippingServer;

namespace TalveVo
{
    /// <summary>
    /// The batch-shipping server calls the API makes. Each call reports its status as the first
    /// out value; "200" is success.
    /// </summary>
    public interface IBatchShippingServer
    {
        void CreateBatch(out string resultText, string batchName, out byte[] batchID);
        void GetBatch(out string resultText, string batchName, out byte[] batchID);
        void GetBatchList(out string resultText, out int batchCount, out byte[][] batchList);
        /// <summary>
        /// This overload and the next one differ only by the xmlMailingBatchItemExtras string,
        /// which the second one takes just before the reserved values.
        /// </summary>
        void AddBatchItem(out string resultText, byte[] batchID, DbAddress returnAddress, RateCategory rateCategory, int countItemsToAdd, out int countItemsAdded,
            string uniqueID, string notes, string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient, int weightOz,
            string amount, string length, string width, string height, ExtraService[] extraServices, string emailAddress,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5);
        void AddBatchItem(out string resultText, byte[] batchID, DbAddress returnAddress, RateCategory rateCategory, int countItemsToAdd, out int countItemsAdded,
            string uniqueID, string notes, string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient, int weightOz,
            string amount, string length, string width, string height, ExtraService[] extraServices, string emailAddress, string xmlMailingBatchItemExtras,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5);
        void AddBatchItemFull(out string resultText, byte[] batchID, AddressValueType returnAddress, string rateCategory, int countItemsToAdd, out int countItemsAdded,
            string uniqueID, string notes, string mailClass, int weight, string shipDate, AddressValueType recipient, string shape, bool? containsHazmat,
            string weightLbOz, DimOutsType dimOuts, OrderItemType[] orderItems, ExtraService[] extraServices, PredefinedPackageType? mpd,
            string reserved1, string preprintedImageType, string mailpieceDimensions, string reserved2, string emailAddress);
        /// <summary>
        /// This overload picks items by uniqueIDCriteria and reports counts. The next one picks a
        /// single item by itemID and takes a signature and one more reserved value.
        /// </summary>
        void UpdateBatchItem(out string resultText, byte[] batchID, DbAddress returnAddress, RateCategory rateCategory, string uniqueIDCriteria,
            string confirmationMessageIn, out string confirmationMessage, int countItemsToUpdate, out int countItemsUpdated, string uniqueID, string notes,
            string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient, int weightOz, string amount, string length,
            string width, string height, ExtraService[] extraServices, string emailAddressOrXml,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5);
        void UpdateBatchItem(out string resultText, byte[] batchID, DbAddress returnAddress, RateCategory rateCategory, int itemID, string uniqueID,
            string notes, string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient, int weightOz, string amount,
            string length, string width, string height, ExtraService[] extraServices, string signature, string emailAddress,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5, string reserved6);
        void RemoveItemFromBatch(out string resultText, byte[] batchID, string uniqueIDCriteria, int? itemID, string reserved, bool removeAllBatchItems);
        void UploadBatchToDALTEDOR(out string resultText, byte[] batchID, out decimal dueTotal, out decimal postage, out decimal postageDue,
            out decimal accountBalance, out int dateAdvance, out decimal registeredMail, out decimal serviceFees, out decimal dalteDorInsurance,
            out decimal uSPSInsurance);
        void PrintBatchItemLabel(out string resultText, byte[] batchID, int numItemToPrint, out int lastItemID, out int numLabelsPrinted, out string confirmationMessage);
        void GetBatchConfirmationUrl(out string url, byte[] batchID, string confirmationPrinterType, int columnReference1, uint columnReference2, int batchCreationMethod);
        void GetBatchConfirmationQRCode(out string url, byte[] batchID, int width, int height);
        void GetBatchConfirmationColumnReferences(out string resultText, byte[] batchID, out int[] columnReferences1, out long[] columnReferences2);
        void GetBatchConfirmationPrinterTypes(out string resultText, out string[] printerTypes);
        void GetBatchPackingReceiptPageCount(out string resultText, byte[] batchID, int numItemsToCheck, int numItemsToPrint, out int pageCount);
        void PrintBatchPackingReceipt(out string resultText, byte[] batchID, string packingReceiptPrinterType, int numItemsToCheck, int numItemsToPrint, out decimal packingReceiptAmount);
        void GetBatchPackingReceiptPrinterTypes(out string resultText, out string[] printerTypes);
        void PurchaseBatchPostage(out string resultText, byte[] batchID);
        void GetBatchItemProperties(out string resultText, byte[] batchID, int itemID, int startItem, int numItemToCheck, out int totalItemCount,
            string uniqueIDCriteria, bool returnBatchItemQueryString, out string[][] batchItemQueryString, out string batchItemXMLQueryString,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance);
        void GetBatchItemPropertiesXML(out string resultText, byte[] batchID, int itemID, int startItem, int numItemToCheck, out int totalItemCount,
            string uniqueIDCriteria, string xmlString, bool returnBatchItemQueryString, out string[][] batchItemQueryString, out string batchItemXMLQueryString,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance);
        void GetBatchItemPropertiesXMLString(out string resultText, byte[] batchID, int itemID, int startItem, int numItemToCheck, out int totalItemCount,
            string uniqueIDCriteria, out string xmlString,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance);
        void RefreshBatchPropertiesXML(out string resultText, byte[] batchID, string batchPropertiesXml,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance);
        void RefreshBatchProperties(out string resultText, byte[] batchID,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance);
        void GetBatchImageData(out string resultText, BatchItemPrintOptions printOptions, byte[] batchID, int[] printData, string reserved1, float scale,
            string reserved2, int reserved3, out BatchImageData[] imageData, out int countImages);
    }

    /// <summary>
    /// The batch-shipping API over a server the caller hands in.
    /// </summary>
    public partial class BatchShippingApi
    {
        /// <summary>
        /// Set once, by the constructor; every call the class makes goes to this server.
        /// </summary>
        private readonly IBatchShippingServer stampServer;
        /// <summary>
        /// Starts as an empty array so the field is never null, even when the server returns no
        /// printer types.
        /// </summary>
        private string[] confirmationPrinterTypes = new string[0];

        /// <summary>
        /// The constructor makes a server call, so the server must be ready to answer when it is
        /// passed in; an exception from that call propagates out of the constructor and no instance
        /// is created.
        /// </summary>
        public BatchShippingApi(IBatchShippingServer server)
        {
            stampServer = server;
            string resultText;
            string[] printerTypes;
            stampServer.GetBatchConfirmationPrinterTypes(out resultText, out printerTypes);
            // A null list from the server leaves the empty array in place rather than storing
            // null.
            confirmationPrinterTypes = printerTypes ?? confirmationPrinterTypes;
            // Until another call sets it, ResultText holds the status of the printer-type lookup
            // made during construction.
            ResultText = resultText;
        }

        /// <summary>
        /// The status of the last server call: "200" on success.
        /// </summary>
        public string ResultText { get; private set; }

        /// <summary>
        /// Sets the same property the constructor assigns directly, through its private setter.
        /// </summary>
        private void setResultText(string resultText)
        {
            ResultText = resultText;
        }
    }

    /// <summary>
    /// The result of a change to a batch.
    /// </summary>
    public class BatchResult
    {
        public string resultText;
        public string message;
        public int countProcessed;
        public int countRequested;
        public byte[] batchID;

        /// <summary>
        /// Delegates with an empty message and both counts zero.
        /// </summary>
        public BatchResult(string resultText)
            : this(resultText, string.Empty, 0, 0)
        {
        }

        /// <summary>
        /// Neither constructor sets batchID, so it stays null unless a caller assigns it
        /// afterwards.
        /// </summary>
        public BatchResult(string resultText, string message, int countProcessed, int countRequested)
        {
            this.resultText = resultText;
            this.message = message;
            this.countProcessed = countProcessed;
            this.countRequested = countRequested;
        }
    }

    /// <summary>
    /// An address of a batch item, as its item-property rows carry it.
    /// </summary>
    public class DbAddress
    {
        /// <summary>
        /// Every field is a string, and ItemFields relies on this: it casts each public field's
        /// value to string through reflection, so a field of another type would throw
        /// InvalidCastException there.
        /// </summary>
        public string addressID;
        public string bookID;
        public string name;
        public string company;
        public string address1;
        public string address2;
        public string city;
        public string state;
        public string zip;
        public string providerID;
        public string providerName;
        public string publicName;
        public string isVoid;
    }

    /// <summary>
    /// Only name is read by the builders below, where it becomes the rateCategory value.
    /// </summary>
    public class RateCategory
    {
        public string name;
    }

    public enum ExtraService
    {
        CertifiedMail,
        COD,
        DeliveryConfirmation,
        SignatureConfirmation,
        RegisteredMail,
        RestrictedDelivery,
        ReturnReceipt,
        USPSInsurance,
        DALTEDORInsurance
    }

    /// <summary>
    /// A label image of a batch item.
    /// </summary>
    public class BatchImageData
    {
        public int itemID;
        public string mimeType;
        public byte[] image;
    }

    /// <summary>
    /// How label images are printed; the server's defaults apply.
    /// </summary>
    public class BatchItemPrintOptions
    {
    }

    /// <summary>
    /// Builds the query strings that describe a batch item.
    /// </summary>
    public static class AdminAPI
    {
        /// <summary>
        /// Collects the item's fields as an ordered list of name/value pairs, dropping every null
        /// value. The two int fields, weight and weightOz, are therefore always present, even when
        /// they are 0.
        /// </summary>
        private static List<KeyValuePair<string, string>> ItemFields(DbBatchInfo batch, DbAddress returnAddress, RateCategory rateCategory,
            string uniqueID, string notes, string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient,
            int weightOz, string amount, string length, string width, string height, ExtraService[] extraServices, string emailAddress)
        {
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            // Only null is dropped; an empty string is kept as a field with an empty value.
            Action<string, string> add = (name, value) => { if (value != null) fields.Add(new KeyValuePair<string, string>(name, value)); };
            // BitConverter gives uppercase hex pairs joined by dashes, and removing the dashes
            // leaves one string: bytes {0x0A, 0xFF, 0x01} become "0A-FF-01" and then "0AFF01". A
            // null batch or a null batchID omits the field.
            add("batchID", batch == null || batch.batchID == null ? null : BitConverter.ToString(batch.batchID).Replace("-", ""));
            add("uniqueID", uniqueID);
            add("notes", notes);
            add("mailClass", mailClass);
            add("weight", weight.ToString());
            add("pieces", pieces);
            add("rate", rate);
            add("rateCategory", rateCategory == null ? null : rateCategory.name);
            add("shipDate", shipDate);
            add("weightOz", weightOz.ToString());
            add("amount", amount);
            add("length", length);
            add("width", width);
            add("height", height);
            // Joining enum values writes each member by its name, so {COD, ReturnReceipt} becomes
            // "COD,ReturnReceipt"; an empty array gives an empty string, which is still added.
            add("extraServices", extraServices == null ? null : string.Join(",", extraServices));
            add("emailAddress", emailAddress);
            // The two addresses are walked in this order, so all return-address fields come before
            // the recipient fields; a null address adds no fields at all.
            foreach (KeyValuePair<string, DbAddress> address in new[] { new KeyValuePair<string, DbAddress>("return", returnAddress), new KeyValuePair<string, DbAddress>("recipient", recipient) })
            {
                if (address.Value != null)
                {
                    // Reads every public instance field of DbAddress, so adding a public string
                    // field there adds a field here with no other change.
                    foreach (System.Reflection.FieldInfo field in typeof(DbAddress).GetFields())
                    {
                        // The field name is prefixed and its first letter raised: address1 of the
                        // return address becomes "returnAddress1", and zip of the recipient
                        // becomes "recipientZip". A null field value is dropped by add.
                        add(address.Key + char.ToUpperInvariant(field.Name[0]) + field.Name.Substring(1), (string)field.GetValue(address.Value));
                    }
                }
            }
            return fields;
        }

        /// <summary>
        /// The item's fields as name/value rows; fields without a value are left out.
        /// </summary>
        public static string[][] generateBatchItemQueryString(DbBatchInfo batch, DbAddress returnAddress, RateCategory rateCategory, int itemID,
            string uniqueID, string notes, string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient,
            int weightOz, string amount, string length, string width, string height, ExtraService[] extraServices, string emailAddress,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5)
        {
            // Builds the same list as the XML form below; reserved1 to reserved5 are not passed
            // on.
            List<KeyValuePair<string, string>> fields = ItemFields(batch, returnAddress, rateCategory, uniqueID, notes, mailClass, weight, pieces, rate,
                shipDate, recipient, weightOz, amount, length, width, height, extraServices, emailAddress);
            // Inserted at index 0 so itemID is always the first row, ahead of batchID.
            fields.Insert(0, new KeyValuePair<string, string>("itemID", itemID.ToString()));
            // Each row is a two-element array of name and value, for example ["itemID","7"]
            // followed by ["batchID","0AFF01"].
            return fields.Select(f => new[] { f.Key, f.Value }).ToArray();
        }

        /// <summary>
        /// The item's fields as one BatchItem XML element.
        /// </summary>
        public static string generateBatchItemXMLQueryString(DbBatchInfo batch, DbAddress returnAddress, RateCategory rateCategory, string uniqueID,
            string notes, string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient, int weightOz, string amount,
            string length, string width, string height, string shape, string mailpieceID, ExtraService[] extraServices, string jCode, string cRID,
            PredefinedPackageType? mpd, string emailAddress, string reserved1, string reserved2, string reserved3, string reserved4, string reserved5)
        {
            // Unlike the row form, this list has no itemID.
            List<KeyValuePair<string, string>> fields = ItemFields(batch, returnAddress, rateCategory, uniqueID, notes, mailClass, weight, pieces, rate,
                shipDate, recipient, weightOz, amount, length, width, height, extraServices, emailAddress);
            // These five fields are appended after the common ones in this fixed order. A nullable
            // enum with a value prints its member name, and an empty mpd is passed as null so that
            // it is skipped.
            foreach (KeyValuePair<string, string> field in new[] { new KeyValuePair<string, string>("shape", shape),
                new KeyValuePair<string, string>("mailpieceID", mailpieceID), new KeyValuePair<string, string>("jCode", jCode),
                new KeyValuePair<string, string>("cRID", cRID), new KeyValuePair<string, string>("mpd", mpd.HasValue ? mpd.ToString() : null) })
            {
                if (field.Value != null)
                {
                    fields.Add(field);
                }
            }
            // Each pair becomes a child element whose text XElement escapes. DisableFormatting
            // keeps the output on one line, for example
            // <BatchItem><uniqueID>A1</uniqueID><weight>2</weight></BatchItem>.
            return new XElement("BatchItem", fields.Select(f => new XElement(f.Key, f.Value))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
