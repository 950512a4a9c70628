using System;

namespace TalveVo
{
    /// <summary>
    /// batch info structure
    /// </summary>
    /// <component>
    ///     <name>batchID</name>
    ///     <type>System.byte[]</type>
    ///     <description></description>
    /// </component>
    public class DbBatchInfo
    {
        /// <summary>
        /// This is the server's opaque batch ID. Arrays compare by reference, so two batches match
        /// only if their bytes are compared.
        /// </summary>
        public byte[] batchID;
    }

    /// <summary>
    /// batch print properties structure
    /// </summary>
    public class DbBatchPrinting
    {
        /// <summary>
        /// the last item ID
        /// </summary>
        public int lastItemID;

        /// <summary>
        /// the number of items printed
        /// </summary>
        public int numLabelsPrinted;

        /// <summary>
        /// the confirmation message
        /// </summary>
        public String confirmationMessage;
    }

    /// <summary>
    /// These are public fields rather than properties so the service calls can fill them directly
    /// as out arguments.
    /// </summary>
    public class DbBatchProperties
    {
        /// <summary>
        /// the last item ID
        /// </summary>
        public int lastItemID;

        /// <summary>
        /// the postage total for the batch
        /// </summary>
        public decimal postage;


        /// <summary>
        /// Number of labels that are due
        /// </summary>
        public decimal postageDue;

        /// <summary>
        /// remaining account balance
        /// </summary>
        public decimal accountBalance;

        /// <summary>
        /// total amount due
        /// </summary>
        public decimal dueTotal;

        /// <summary>
        /// forward date for mail
        /// </summary>
        public int dateAdvance;

        /// <summary>
        /// registered mail total for the batch
        /// </summary>
        public decimal registeredMail;

        /// <summary>
        /// service fees total for the batch
        /// </summary>
        public decimal serviceFees;

        /// <summary>
        /// total daltedor fees for the batch
        /// </summary>
        public decimal dalteDorInsurance;

        /// <summary>
        /// total usps fees for the batch
        /// </summary>
        public decimal uSPSInsurance;
    }

    /// <summary>
    /// These are fields so UploadBatchToDALTEDOR can write each total straight in through out arguments.
    /// </summary>
    public class DbBatchPropertiesToPurchase
    {

        /// <summary>
        /// the postage total for the batch
        /// </summary>
        public decimal postage;

        /// <summary>
        /// total amount due
        /// </summary>
        public decimal dueTotal;

        /// <summary>
        /// advance date number of days ahead
        /// </summary>
        public int dateAdvance;

        /// <summary>
        /// Number of labels that are due
        /// </summary>
        public decimal postageDue;

        /// <summary>
        /// remaining account balance
        /// </summary>
        public decimal accountBalance;

        /// <summary>
        /// registered mail total for the batch
        /// </summary>
        public decimal registeredMail;

        /// <summary>
        /// service fees total for the batch
        /// </summary>
        public decimal serviceFees;

        /// <summary>
        /// total daltedor fees for the batch
        /// </summary>
        public decimal dalteDorInsurance;

        /// <summary>
        /// total usps fees for the batch
        /// </summary>
        public decimal uSPSInsurance;
    }

    /// <summary>
    /// batch item properties
    /// </summary>
    public class DbBatchItemProperties
    {

        /// <summary>
        /// This holds the whole XML string from the server, and every entry of one result gets the
        /// same string.
        /// </summary>
        public String batchItemQueryString { get; set; }

        /// <summary>
        /// Number of labels that are printed
        /// </summary>
        public int numLabelsPrinted { get; set; }

        /// <summary>
        /// Number of labels that are due
        /// </summary>
        public int numLabelsDue { get; set; }

        /// <summary>
        /// item ID
        /// </summary>
        public String itemID { get; set; }

        /// <summary>
        /// text that contains package information
        /// </summary>
        public String packageType { get; set; }

        /// <summary>
        /// rate, e.g. First-Class regular package
        /// </summary>
        public String rate { get; set; }

        /// <summary>
        /// the cod amount for the package
        /// </summary>
        public String amount { get; set; }

        /// <summary>
        /// package weight
        /// </summary>
        public String weight { get; set; }

        /// <summary>
        /// Recipient info: Address ID
        /// </summary>
        public String recipientAddressID { get; set; }

        /// <summary>
        /// Recipient info: Name
        /// </summary>
        public String recipientName { get; set; }

        /// <summary>
        /// Recipient info: Company
        /// </summary>
        public String recipientCompany { get; set; }

        /// <summary>
        /// Recipient info: Address
        /// </summary>
        public String recipientAddress2 { get; set; }

        /// <summary>
        /// Recipient info: City
        /// </summary>
        public String recipientCity { get; set; }

        /// <summary>
        /// Recipient info: Provider Id
        /// </summary>
        public String recipientProviderID { get; set; }

        /// <summary>
        /// Recipient info: Provider Name
        /// </summary>
        public String recipientProviderName { get; set; }

        /// <summary>
        /// Recipient info: Book ID
        /// </summary>
        public String recipientBookID { get; set; }

        /// <summary>
        /// Recipient info: public name
        /// </summary>
        public String recipientPublicName { get; set; }

        /// <summary>
        /// Recipient info: state
        /// </summary>
        public String recipientState { get; set; }

        /// <summary>
        /// Recipient info: void
        /// </summary>
        public String recipientVoid { get; set; }

        /// <summary>
        /// Recipient info: zip code
        /// </summary>
        public String recipientZip { get; set; }

        /// <summary>
        /// Recipient email address
        /// </summary>
        public String recipientEMailAddress { get; set; }

        /// <summary>
        /// Return info: Address ID
        /// </summary>
        public String returnAddressID { get; set; }

        /// <summary>
        /// Return info: Name
        /// </summary>
        public String returnName { get; set; }

        /// <summary>
        /// Return info: Company
        /// </summary>
        public String returnCompany { get; set; }

        /// <summary>
        /// Return info: Address
        /// </summary>
        public String returnAddress2 { get; set; }

        /// <summary>
        /// Return info: City
        /// </summary>
        public String returnCity { get; set; }

        /// <summary>
        /// Return info: Provider Id
        /// </summary>
        public String returnProviderID { get; set; }

        /// <summary>
        /// Return info: Provider Name
        /// </summary>
        public String returnProviderName { get; set; }

        /// <summary>
        /// Return info: Book ID
        /// </summary>
        public String returnBookID { get; set; }

        /// <summary>
        /// Return info: public name
        /// </summary>
        public String returnPublicName { get; set; }

        /// <summary>
        /// Return info: state
        /// </summary>
        public String returnState { get; set; }

        /// <summary>
        /// Return info: zip code
        /// </summary>
        public String returnZip { get; set; }

        /// <summary>
        /// Return info: void
        /// </summary>
        public String returnVoid { get; set; }

        /// <summary>
        /// Return EMail address
        /// </summary>
        public String returnEMailAddress { get; set; }

        /// <summary>
        /// Sender EMail address
        /// </summary>
        public String senderEMailAddress { get; set; }

        /// <summary>
        /// Items can be in one of the following states: - Unpurchased, Held, In Journal, Purchased, Filed, Delivered
        /// </summary>
        public String itemStatus { get; set; }

        /// <summary>
        /// Tracking number for the parcel
        /// </summary>
        public String trackingNumber { get; set; }

        /// <summary>
        /// the mailpiece length
        /// </summary>
        public String length { get; set; }

        /// <summary>
        /// The mailpiece width, read as text from column 49 of the item row.
        /// </summary>
        public String width { get; set; }

        /// <summary>
        /// the mailpiece height
        /// </summary>
        public String height { get; set; }

        /// <summary>
        /// advance date number of days ahead
        /// </summary>
        public int dateAdvance { get; set; }

        /// <summary>
        /// The unique user-defined id of the parcel
        /// </summary>
        public String uniqueID { get; set; }

        /// <summary>
        /// the ship date
        /// </summary>
        public String shipDate { get; set; }

        /// <summary>
        /// The postage due, kept as text as returned in column 12 of the item row.
        /// </summary>
        public String postageDue { get; set; }

        /// <summary>
        /// the total postage
        /// </summary>
        public String totalPostage { get; set; }

        /// <summary>
        /// the postage price
        /// </summary>
        public String postagePrice { get; set; }

        /// <summary>
        /// the origin
        /// </summary>
        public String origin { get; set; }

        /// <summary>
        /// the number of pieces
        /// </summary>
        public String pieces { get; set; }

        /// <summary>
        /// the recipient's ID code
        /// </summary>
        public String recipientCode { get; set; }

        /// <summary>
        /// The delivered date, kept as text from column 66 of the item row.
        /// </summary>
        public String deliveredDate { get; set; }

        /// <summary>
        /// rct registry version number
        /// </summary>
        public String rctRegistryVersion { get; set; }

        /// <summary>
        /// weight in ounces
        /// </summary>
        public String weightOz { get; set; }

        /// <summary>
        /// the batch ID
        /// </summary>
        public String batchID { get; set; }

        /// <summary>
        /// item notes
        /// </summary>
        public String notes { get; set; }

        /// <summary>
        /// The label text from column 6 of the item row.
        /// </summary>
        public String label { get; set; }

        /// <summary>
        /// The account ID from column 67 of the item row.
        /// </summary>
        public String accountID { get; set; }
    }
}
