// Stand-in for the maker's batch-shipping server behind the batch-shipping API
// (TalveVo.IBatchShippingServer): keeps batches and their items in memory and computes their
// figures. Buying postage is billing: a batch stays unpaid unless a test's own call to MarkPaid
// says otherwise, and label printing for an unpaid batch is refused the same way. Label images
// are a renderer's job: the images returned are blank placeholders.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TalveVo;
using TalveVo.BatchShippingServer;

namespace BatchShippingServerStandIn
{
    public class InMemoryBatchShippingServer : IBatchShippingServer
    {
        public const string Ok = "200";
        public const string NotFound = "404 Batch or item not found";
        public const string Conflict = "409 A batch of that name exists";
        public const string Unpaid = "402 Postage for this batch is not paid";
        private static readonly string[] PrinterTypes = { "Laser", "Thermal" };

        private class Item
        {
            public int ItemID;
            public string UniqueID, Notes, MailClass, Pieces, Rate, ShipDate, Amount, Length, Width, Height, EmailAddress, Status = "Pending", TrackingNumber;
            public int Weight, WeightOz;
            public DbAddress ReturnAddress, Recipient;
            public ExtraService[] ExtraServices;
        }

        private class Batch
        {
            public byte[] ID;
            public string Name;
            public bool Paid;
            public int NextItemID = 1;
            public readonly List<Item> Items = new List<Item>();
        }

        private readonly List<Batch> batches = new List<Batch>();
        private readonly string baseUrl;
        private int nextTrackingNumber = 1;

        /// <param name="baseUrl">Where the confirmation pages would be served.</param>
        public InMemoryBatchShippingServer(string baseUrl = "http://localhost/batch/")
        {
            this.baseUrl = baseUrl;
        }

        /// <summary>
        /// Marks a batch's postage paid; only tests call this.
        /// </summary>
        public void MarkPaid(byte[] batchID)
        {
            Find(batchID).Paid = true;
        }

        private Batch Find(byte[] batchID)
        {
            return batchID == null ? null : batches.FirstOrDefault(b => b.ID.SequenceEqual(batchID));
        }

        private static string Hex(byte[] batchID)
        {
            return BitConverter.ToString(batchID).Replace("-", "");
        }

        private static decimal Money(string value)
        {
            decimal money;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out money) ? money : 0m;
        }

        public void CreateBatch(out string resultText, string batchName, out byte[] batchID)
        {
            batchID = null;
            if (batches.Any(b => b.Name == batchName))
            {
                resultText = Conflict;
                return;
            }
            Batch batch = new Batch { ID = Guid.NewGuid().ToByteArray(), Name = batchName };
            batches.Add(batch);
            batchID = batch.ID;
            resultText = Ok;
        }

        public void GetBatch(out string resultText, string batchName, out byte[] batchID)
        {
            Batch batch = batches.FirstOrDefault(b => b.Name == batchName);
            batchID = batch == null ? null : batch.ID;
            resultText = batch == null ? NotFound : Ok;
        }

        public void GetBatchList(out string resultText, out int batchCount, out byte[][] batchList)
        {
            batchList = batches.Select(b => b.ID).ToArray();
            batchCount = batchList.Length;
            resultText = Ok;
        }

        private string Add(byte[] batchID, int count, out int added, Func<Item> item)
        {
            added = 0;
            Batch batch = Find(batchID);
            if (batch == null)
            {
                return NotFound;
            }
            for (; added < count; added++)
            {
                Item newItem = item();
                newItem.ItemID = batch.NextItemID++;
                batch.Items.Add(newItem);
            }
            return Ok;
        }

        public void AddBatchItem(out string resultText, byte[] batchID, DbAddress returnAddress, RateCategory rateCategory, int countItemsToAdd, out int countItemsAdded,
            string uniqueID, string notes, string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient, int weightOz,
            string amount, string length, string width, string height, ExtraService[] extraServices, string emailAddress,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5)
        {
            AddBatchItem(out resultText, batchID, returnAddress, rateCategory, countItemsToAdd, out countItemsAdded, uniqueID, notes, mailClass, weight, pieces,
                rate, shipDate, recipient, weightOz, amount, length, width, height, extraServices, emailAddress, null, null, null, null, null, null);
        }

        public void AddBatchItem(out string resultText, byte[] batchID, DbAddress returnAddress, RateCategory rateCategory, int countItemsToAdd, out int countItemsAdded,
            string uniqueID, string notes, string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient, int weightOz,
            string amount, string length, string width, string height, ExtraService[] extraServices, string emailAddress, string xmlMailingBatchItemExtras,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5)
        {
            resultText = Add(batchID, countItemsToAdd, out countItemsAdded, () =>
            {
                Item item = new Item
                {
                    ReturnAddress = returnAddress, UniqueID = uniqueID, Notes = notes, MailClass = mailClass, Weight = weight, Pieces = pieces, Rate = rate,
                    ShipDate = shipDate, Recipient = recipient, WeightOz = weightOz, Amount = amount, Length = length, Width = width, Height = height,
                    ExtraServices = extraServices, EmailAddress = emailAddress
                };
                Apply(item, null, null, null, null, 0, null, null, null, null, 0, null, null, null, null, null, xmlMailingBatchItemExtras);
                return item;
            });
        }

        private static DbAddress ToDbAddress(AddressValueType address)
        {
            return address == null ? null : new DbAddress
            {
                name = address.FullName, company = address.Company, address1 = address.Address1, address2 = address.Address2,
                city = address.City, state = address.Item3, zip = address.Item2
            };
        }

        public void AddBatchItemFull(out string resultText, byte[] batchID, AddressValueType returnAddress, string rateCategory, int countItemsToAdd, out int countItemsAdded,
            string uniqueID, string notes, string mailClass, int weight, string shipDate, AddressValueType recipient, string shape, bool? containsHazmat,
            string weightLbOz, DimOutsType dimOuts, OrderItemType[] orderItems, ExtraService[] extraServices, PredefinedPackageType? mpd,
            string reserved1, string preprintedImageType, string mailpieceDimensions, string reserved2, string emailAddress)
        {
            resultText = Add(batchID, countItemsToAdd, out countItemsAdded, () => new Item
            {
                ReturnAddress = ToDbAddress(returnAddress), Recipient = ToDbAddress(recipient), UniqueID = uniqueID, Notes = notes, MailClass = mailClass,
                Weight = weight, ShipDate = shipDate, ExtraServices = extraServices, EmailAddress = emailAddress
            });
        }

        /// <summary>
        /// Applies the given values; null text and zero weights leave a value as it is. An XML
        /// value (a BatchItem element) is applied element by element.
        /// </summary>
        private static void Apply(Item item, DbAddress returnAddress, string uniqueID, string notes, string mailClass, int weight, string pieces, string rate,
            string shipDate, DbAddress recipient, int weightOz, string amount, string length, string width, string height, ExtraService[] extraServices, string emailAddressOrXml)
        {
            if (emailAddressOrXml != null && emailAddressOrXml.TrimStart().StartsWith("<"))
            {
                XElement xml = XElement.Parse(emailAddressOrXml);
                Func<string, string> value = name => (string)xml.Element(name);
                Func<string, int> number = name => value(name) == null ? 0 : int.Parse(value(name), CultureInfo.InvariantCulture);
                Apply(item, null, value("uniqueID"), value("notes"), value("mailClass"), number("weight"), value("pieces"), value("rate"), value("shipDate"),
                    null, number("weightOz"), value("amount"), value("length"), value("width"), value("height"), null, value("emailAddress"));
                return;
            }
            item.ReturnAddress = returnAddress ?? item.ReturnAddress;
            item.UniqueID = uniqueID ?? item.UniqueID;
            item.Notes = notes ?? item.Notes;
            item.MailClass = mailClass ?? item.MailClass;
            item.Weight = weight != 0 ? weight : item.Weight;
            item.Pieces = pieces ?? item.Pieces;
            item.Rate = rate ?? item.Rate;
            item.ShipDate = shipDate ?? item.ShipDate;
            item.Recipient = recipient ?? item.Recipient;
            item.WeightOz = weightOz != 0 ? weightOz : item.WeightOz;
            item.Amount = amount ?? item.Amount;
            item.Length = length ?? item.Length;
            item.Width = width ?? item.Width;
            item.Height = height ?? item.Height;
            item.ExtraServices = extraServices ?? item.ExtraServices;
            item.EmailAddress = emailAddressOrXml ?? item.EmailAddress;
        }

        public void UpdateBatchItem(out string resultText, byte[] batchID, DbAddress returnAddress, RateCategory rateCategory, string uniqueIDCriteria,
            string confirmationMessageIn, out string confirmationMessage, int countItemsToUpdate, out int countItemsUpdated, string uniqueID, string notes,
            string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient, int weightOz, string amount, string length,
            string width, string height, ExtraService[] extraServices, string emailAddressOrXml,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5)
        {
            countItemsUpdated = 0;
            confirmationMessage = confirmationMessageIn;
            Batch batch = Find(batchID);
            Item[] items = batch == null ? new Item[0] : batch.Items.Where(i => i.UniqueID == uniqueIDCriteria).Take(countItemsToUpdate).ToArray();
            foreach (Item item in items)
            {
                Apply(item, returnAddress, uniqueID, notes, mailClass, weight, pieces, rate, shipDate, recipient, weightOz, amount, length, width, height, extraServices, emailAddressOrXml);
                countItemsUpdated++;
            }
            confirmationMessage = countItemsUpdated + " item(s) updated";
            resultText = countItemsUpdated > 0 ? Ok : NotFound;
        }

        public void UpdateBatchItem(out string resultText, byte[] batchID, DbAddress returnAddress, RateCategory rateCategory, int itemID, string uniqueID,
            string notes, string mailClass, int weight, string pieces, string rate, string shipDate, DbAddress recipient, int weightOz, string amount,
            string length, string width, string height, ExtraService[] extraServices, string signature, string emailAddress,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5, string reserved6)
        {
            Batch batch = Find(batchID);
            Item item = batch == null ? null : batch.Items.FirstOrDefault(i => i.ItemID == itemID);
            if (item != null)
            {
                Apply(item, returnAddress, uniqueID, notes, mailClass, weight, pieces, rate, shipDate, recipient, weightOz, amount, length, width, height, extraServices, emailAddress);
            }
            resultText = item == null ? NotFound : Ok;
        }

        public void RemoveItemFromBatch(out string resultText, byte[] batchID, string uniqueIDCriteria, int? itemID, string reserved, bool removeAllBatchItems)
        {
            Batch batch = Find(batchID);
            int removed = batch == null ? 0 : batch.Items.RemoveAll(i => removeAllBatchItems
                || (uniqueIDCriteria != null && i.UniqueID == uniqueIDCriteria)
                || (itemID.HasValue && i.ItemID == itemID.Value));
            resultText = removed > 0 || (batch != null && removeAllBatchItems) ? Ok : NotFound;
        }

        /// <summary>
        /// The batch's figures: postage is the sum of its items' rates; the account holds nothing,
        /// so all of it is due.
        /// </summary>
        private string Totals(byte[] batchID, out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance,
            out int numItemsToBinaryStateLabels, out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance,
            out decimal dalteDorInsurance, out decimal uSPSInsurance)
        {
            Batch batch = Find(batchID);
            List<Item> items = batch == null ? new List<Item>() : batch.Items;
            lastItemID = items.Count == 0 ? 0 : items.Max(i => i.ItemID);
            postage = items.Sum(i => Money(i.Rate));
            accountBalance = 0m;
            registeredMail = serviceFees = dalteDorInsurance = uSPSInsurance = 0m;
            dueTotal = postage;
            postageDue = batch != null && batch.Paid ? 0m : dueTotal - accountBalance;
            numItemsToBinaryStateLabels = items.Count(i => i.Status != "Printed");
            dateAdvance = 0;
            return batch == null ? NotFound : Ok;
        }

        public void UploadBatchToDALTEDOR(out string resultText, byte[] batchID, out decimal dueTotal, out decimal postage, out decimal postageDue,
            out decimal accountBalance, out int dateAdvance, out decimal registeredMail, out decimal serviceFees, out decimal dalteDorInsurance,
            out decimal uSPSInsurance)
        {
            int lastItemID, labels;
            resultText = Totals(batchID, out lastItemID, out postage, out postageDue, out accountBalance, out labels, out registeredMail, out serviceFees,
                out dueTotal, out dateAdvance, out dalteDorInsurance, out uSPSInsurance);
            if (resultText == Ok)
            {
                foreach (Item item in Find(batchID).Items.Where(i => i.Status == "Pending"))
                {
                    item.Status = "Uploaded";
                }
            }
        }

        public void PrintBatchItemLabel(out string resultText, byte[] batchID, int numItemToPrint, out int lastItemID, out int numLabelsPrinted, out string confirmationMessage)
        {
            lastItemID = numLabelsPrinted = 0;
            confirmationMessage = string.Empty;
            Batch batch = Find(batchID);
            if (batch == null || !batch.Paid)
            {
                resultText = batch == null ? NotFound : Unpaid;
                return;
            }
            foreach (Item item in batch.Items.Where(i => i.Status != "Printed").Take(numItemToPrint))
            {
                item.Status = "Printed";
                item.TrackingNumber = "9400" + (nextTrackingNumber++).ToString("D18");
                lastItemID = item.ItemID;
                numLabelsPrinted++;
            }
            confirmationMessage = numLabelsPrinted + " label(s) printed";
            resultText = Ok;
        }

        public void GetBatchConfirmationUrl(out string url, byte[] batchID, string confirmationPrinterType, int columnReference1, uint columnReference2, int batchCreationMethod)
        {
            url = string.Format("{0}confirmation?batch={1}&printer={2}&column1={3}&column2={4}&method={5}", baseUrl, Hex(batchID),
                Uri.EscapeDataString(confirmationPrinterType), columnReference1, columnReference2, batchCreationMethod);
        }

        public void GetBatchConfirmationQRCode(out string url, byte[] batchID, int width, int height)
        {
            url = string.Format("{0}qrcode?batch={1}&width={2}&height={3}", baseUrl, Hex(batchID), width, height);
        }

        /// <summary>
        /// The item-property columns a confirmation form can show: uniqueID, recipient name,
        /// tracking number and postage; the second list holds each one's bit.
        /// </summary>
        public void GetBatchConfirmationColumnReferences(out string resultText, byte[] batchID, out int[] columnReferences1, out long[] columnReferences2)
        {
            columnReferences1 = new[] { 45, 20, 43, 44 };
            columnReferences2 = columnReferences1.Select((column, index) => 1L << index).ToArray();
            resultText = Find(batchID) == null ? NotFound : Ok;
        }

        public void GetBatchConfirmationPrinterTypes(out string resultText, out string[] printerTypes)
        {
            printerTypes = (string[])PrinterTypes.Clone();
            resultText = Ok;
        }

        /// <summary>
        /// One receipt page per item, of the items checked and at most the items to print.
        /// </summary>
        public void GetBatchPackingReceiptPageCount(out string resultText, byte[] batchID, int numItemsToCheck, int numItemsToPrint, out int pageCount)
        {
            Batch batch = Find(batchID);
            int items = batch == null ? 0 : batch.Items.Count;
            pageCount = Math.Min(numItemsToCheck > 0 ? Math.Min(items, numItemsToCheck) : items, numItemsToPrint > 0 ? numItemsToPrint : items);
            resultText = batch == null ? NotFound : Ok;
        }

        /// <summary>
        /// The receipt's amount is what is left to pay for the batch's postage.
        /// </summary>
        public void PrintBatchPackingReceipt(out string resultText, byte[] batchID, string packingReceiptPrinterType, int numItemsToCheck, int numItemsToPrint, out decimal packingReceiptAmount)
        {
            int pages, lastItemID, labels, dateAdvance;
            decimal postage, accountBalance, registeredMail, serviceFees, dueTotal, dalteDorInsurance, uSPSInsurance;
            GetBatchPackingReceiptPageCount(out resultText, batchID, numItemsToCheck, numItemsToPrint, out pages);
            Totals(batchID, out lastItemID, out postage, out packingReceiptAmount, out accountBalance, out labels, out registeredMail, out serviceFees,
                out dueTotal, out dateAdvance, out dalteDorInsurance, out uSPSInsurance);
            if (resultText == Ok && !PrinterTypes.Contains(packingReceiptPrinterType))
            {
                resultText = "400 Unknown printer type";
            }
        }

        public void GetBatchPackingReceiptPrinterTypes(out string resultText, out string[] printerTypes)
        {
            GetBatchConfirmationPrinterTypes(out resultText, out printerTypes);
        }

        public void PurchaseBatchPostage(out string resultText, byte[] batchID)
        {
            Batch batch = Find(batchID);
            resultText = batch == null ? NotFound : batch.Paid ? Ok : Unpaid;
        }

        /// <summary>
        /// One 68-column row per item, in the column order of the item properties.
        /// </summary>
        private static string[] Row(Batch batch, Item item)
        {
            string[] row = new string[68];
            DbAddress recipient = item.Recipient ?? new DbAddress(), returnAddress = item.ReturnAddress ?? new DbAddress();
            row[0] = item.ItemID.ToString();
            row[1] = item.Amount;
            row[2] = Hex(batch.ID);
            row[4] = "0";
            row[5] = item.Height;
            row[7] = item.Length;
            row[8] = item.Notes;
            row[10] = item.MailClass;
            row[11] = item.Pieces;
            row[13] = item.Rate;
            string[] recipientFields = { recipient.addressID, recipient.bookID, recipient.city, recipient.company, recipient.address2, recipient.name, null,
                recipient.providerID, recipient.providerName, recipient.publicName, recipient.state, recipient.isVoid, recipient.zip };
            string[] returnFields = { returnAddress.addressID, returnAddress.bookID, returnAddress.city, returnAddress.company, returnAddress.address2,
                returnAddress.name, returnAddress.providerID, returnAddress.providerName, returnAddress.publicName, returnAddress.state, returnAddress.isVoid, returnAddress.zip };
            Array.Copy(recipientFields, 0, row, 15, recipientFields.Length);
            Array.Copy(returnFields, 0, row, 28, returnFields.Length);
            row[40] = item.ShipDate;
            row[42] = item.Status;
            row[43] = item.TrackingNumber;
            row[44] = item.Rate;
            row[45] = item.UniqueID;
            row[48] = item.WeightOz.ToString();
            row[49] = item.Width;
            row[57] = item.EmailAddress;
            return row;
        }

        private string Items(byte[] batchID, int itemID, int startItem, int numItemToCheck, string uniqueIDCriteria, out int totalItemCount, out string[][] rows, out string xml)
        {
            Batch batch = Find(batchID);
            IEnumerable<Item> items = batch == null ? new Item[0] : batch.Items.Where(i =>
                (itemID <= 0 || i.ItemID == itemID) && (uniqueIDCriteria == null || i.UniqueID == uniqueIDCriteria));
            // The total counts every matching item; one call returns a page of up to 50 of them.
            totalItemCount = items.Count();
            items = items.Skip(Math.Max(0, startItem)).Take(Math.Min(numItemToCheck > 0 ? numItemToCheck : int.MaxValue, 50)).ToList();
            rows = items.Select(i => Row(batch, i)).ToArray();
            xml = new XElement("BatchItems", items.Select(i => XElement.Parse(AdminAPI.generateBatchItemXMLQueryString(new DbBatchInfo { batchID = batch.ID },
                i.ReturnAddress, null, i.UniqueID, i.Notes, i.MailClass, i.Weight, i.Pieces, i.Rate, i.ShipDate, i.Recipient, i.WeightOz, i.Amount, i.Length,
                i.Width, i.Height, null, null, i.ExtraServices, null, null, null, i.EmailAddress, null, null, null, null, null)))).ToString(SaveOptions.DisableFormatting);
            return batch == null ? NotFound : Ok;
        }

        public void GetBatchItemProperties(out string resultText, byte[] batchID, int itemID, int startItem, int numItemToCheck, out int totalItemCount,
            string uniqueIDCriteria, bool returnBatchItemQueryString, out string[][] batchItemQueryString, out string batchItemXMLQueryString,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance)
        {
            resultText = Items(batchID, itemID, startItem, numItemToCheck, uniqueIDCriteria, out totalItemCount, out batchItemQueryString, out batchItemXMLQueryString);
            Totals(batchID, out lastItemID, out postage, out postageDue, out accountBalance, out numItemsToBinaryStateLabels, out registeredMail, out serviceFees,
                out dueTotal, out dateAdvance, out dalteDorInsurance, out uSPSInsurance);
        }

        public void GetBatchItemPropertiesXML(out string resultText, byte[] batchID, int itemID, int startItem, int numItemToCheck, out int totalItemCount,
            string uniqueIDCriteria, string xmlString, bool returnBatchItemQueryString, out string[][] batchItemQueryString, out string batchItemXMLQueryString,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance)
        {
            GetBatchItemProperties(out resultText, batchID, itemID, startItem, numItemToCheck, out totalItemCount, uniqueIDCriteria, returnBatchItemQueryString,
                out batchItemQueryString, out batchItemXMLQueryString, out lastItemID, out postage, out postageDue, out accountBalance,
                out numItemsToBinaryStateLabels, out registeredMail, out serviceFees, out dueTotal, out dateAdvance, out dalteDorInsurance, out uSPSInsurance);
        }

        public void GetBatchItemPropertiesXMLString(out string resultText, byte[] batchID, int itemID, int startItem, int numItemToCheck, out int totalItemCount,
            string uniqueIDCriteria, out string xmlString,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance)
        {
            string[][] rows;
            GetBatchItemProperties(out resultText, batchID, itemID, startItem, numItemToCheck, out totalItemCount, uniqueIDCriteria, false, out rows, out xmlString,
                out lastItemID, out postage, out postageDue, out accountBalance, out numItemsToBinaryStateLabels, out registeredMail, out serviceFees,
                out dueTotal, out dateAdvance, out dalteDorInsurance, out uSPSInsurance);
        }

        public void RefreshBatchPropertiesXML(out string resultText, byte[] batchID, string batchPropertiesXml,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance)
        {
            RefreshBatchProperties(out resultText, batchID, out lastItemID, out postage, out postageDue, out accountBalance, out numItemsToBinaryStateLabels,
                out registeredMail, out serviceFees, out dueTotal, out dateAdvance, out dalteDorInsurance, out uSPSInsurance);
        }

        public void RefreshBatchProperties(out string resultText, byte[] batchID,
            out int lastItemID, out decimal postage, out decimal postageDue, out decimal accountBalance, out int numItemsToBinaryStateLabels,
            out decimal registeredMail, out decimal serviceFees, out decimal dueTotal, out int dateAdvance, out decimal dalteDorInsurance, out decimal uSPSInsurance)
        {
            resultText = Totals(batchID, out lastItemID, out postage, out postageDue, out accountBalance, out numItemsToBinaryStateLabels, out registeredMail,
                out serviceFees, out dueTotal, out dateAdvance, out dalteDorInsurance, out uSPSInsurance);
        }

        /// <summary>
        /// A blank placeholder image for each requested item of a paid batch.
        /// </summary>
        public void GetBatchImageData(out string resultText, BatchItemPrintOptions printOptions, byte[] batchID, int[] printData, string reserved1, float scale,
            string reserved2, int reserved3, out BatchImageData[] imageData, out int countImages)
        {
            imageData = new BatchImageData[0];
            countImages = 0;
            Batch batch = Find(batchID);
            if (batch == null || !batch.Paid)
            {
                resultText = batch == null ? NotFound : Unpaid;
                return;
            }
            imageData = batch.Items.Where(i => printData == null || printData.Contains(i.ItemID)).Select(i => new BatchImageData
            {
                itemID = i.ItemID, mimeType = "image/png", image = BlankLabel(scale)
            }).ToArray();
            countImages = imageData.Length;
            resultText = Ok;
        }

        private static byte[] BlankLabel(float scale)
        {
            using (Bitmap label = new Bitmap(Math.Max(1, (int)(400 * scale)), Math.Max(1, (int)(600 * scale))))
            using (MemoryStream png = new MemoryStream())
            {
                label.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }
    }
}
