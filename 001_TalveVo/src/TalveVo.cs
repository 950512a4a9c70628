using System;
using System.Windows.Forms;

using System.Security.Cryptography.X509Certificates;
using TalveVo.BatchShippingServer;

namespace TalveVo
{
    public partial class BatchShippingApi
    {
        /// <summary>
        /// Method to create a batch
        /// </summary>
        /// <param name="batchName">the batch name</param>
        /// <returns>the created batch.  Call getBatchProperties method to get the batch information</returns>
        public DbBatchInfo createBatch(String batchName)
        {
            // The returned object carries only the batch ID written by the server call. Call
            // getBatchProperties for its totals.
            DbBatchInfo dbBatchInfo = new DbBatchInfo();
                        string resultText = "";
            // The server writes the new ID straight into the field through the out argument, so
            // the object must exist before the call.
            stampServer.CreateBatch(out resultText, batchName, out dbBatchInfo.batchID);
            // The server status is recorded here so callers can check it after this method
            // returns, because no exception reports a failed create.
            setResultText(resultText);
            return dbBatchInfo;
        }

        /// <summary>
        /// Method returns a batch for a given batch name
        /// </summary>
        /// <param name="batchName">the batch name</param>
        /// <returns>A batch object.  Call the getBatchProperties method to get information about the batch.</returns>
        public DbBatchInfo getBatchByName(String batchName)
        {
            // Only the batch ID is filled in. The other batch information has to be fetched
            // separately.
            DbBatchInfo dbBatchInfo = new DbBatchInfo();
                        string resultText = "";
            // The ID is written in place through the out argument. If no batch matches the name,
            // the result depends only on what the server writes back.
            stampServer.GetBatch(out resultText, batchName, out dbBatchInfo.batchID);
            setResultText(resultText);
            return dbBatchInfo;
        }

        /// <summary>
        /// Method that refreshes the batch information from the Stamps.com server and returns a descriptive array of items
        /// </summary>
        /// <param name="batch">batch</param>
        /// <returns>Descriptive array of items that contains information about the batch</returns>
        public DbBatchProperties getBatchProperties(DbBatchInfo batch)
        {
            DbBatchProperties dbBatchProperties = new DbBatchProperties();

            // The refresh fills the fields of the new object in place through out arguments, so
            // the returned object holds whatever the server last reported.
            refreshBatchProperties(batch, dbBatchProperties);         
            return dbBatchProperties;
        }

        /// <summary>
        /// Method gets a list of all saved batches associated with the user account.
        /// </summary>
        /// <returns>DbBatchInfo</returns>
        public DbBatchInfo[] getBatchList()
        {
            int batchCount;
            string resultText="";
            byte[][] batchList = null;
            // When the status is not "200", this one-element array is returned with a null entry,
            // so callers must check the result text or the entry before use.
            DbBatchInfo[] dbBatchInfo = new DbBatchInfo[1];
            stampServer.GetBatchList(out resultText, out batchCount, out batchList);
            setResultText(resultText);

            // Only the exact status string "200" counts as success, and batchList is read only in
            // that case.
            if (resultText.Equals("200"))
            {
                // The array is sized to the count the server reports, so batchList must hold at
                // least batchCount entries. A count of 0 gives an empty array.
                dbBatchInfo = new DbBatchInfo[batchCount];

                for (int x = 0; x < batchCount; x++)
                {
                    dbBatchInfo[x] = new DbBatchInfo();
                    // The ID arrays are assigned by reference, so each returned object shares its
                    // byte array with the server response.
                    dbBatchInfo[x].batchID = batchList[x];

                }
            }
            return dbBatchInfo;
        }

        /// <summary>
        /// Method to add shipping items to batch
        /// </summary>
        /// <param name="batch">batch in which to add shipment</param>
        /// <param name="returnAddress">address for return of parcels</param>
        /// <param name="rateCategory">Rate Category used to calculate postage</param>
        /// <param name="countItemsToAdd">maximum number of parcels to enter into the batch</param>
        /// <param name="countItemsAdded">counter of number of parcels successfully added to batch</param>
        /// <param name="uniqueID">user-defined unique id of parcel</param>
        /// <param name="notes">parcel notes</param>
        /// <param name="mailClass">Mail Class to be used to calculate postage</param>
        /// <param name="weight">weight of parcel</param>
        /// <param name="pieces">pieces</param>
        /// <param name="rate">rate</param>
        /// <param name="shipDate">ship date</param>
        /// <param name="recipient">recipient</param>
        /// <param name="weightOz">weight in ounces</param>
        /// <param name="amount">cod amount</param>
        /// <param name="length">length</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="extraServices">extra services for envelope; refer to extra services constants for valid values</param>
        /// <param name="emailAddress">the email address of the recipient</param>
        public BatchResult addBatchItem(DbBatchInfo batch, DbAddress returnAddress, RateCategory rateCategory, int countItemsToAdd, ref int countItemsAdded, String uniqueID, String notes, String mailClass, int weight, String pieces, String rate, String shipDate, DbAddress recipient, int weightOz, String amount, String length, String width, String height, ExtraService[] extraServices, String emailAddress)
        {
                        string resultText = "";
            // The trailing nulls fill the remaining server parameters that this overload does not
            // expose.
            stampServer.AddBatchItem(out resultText, batch.batchID, returnAddress, rateCategory, countItemsToAdd, out countItemsAdded, uniqueID, notes, mailClass, weight, pieces, rate, shipDate, recipient, weightOz, amount, length, width, height, extraServices, emailAddress, null, null, null, null, null);
            setResultText(resultText);
            // Both the requested and the added counts are kept so the caller can compare them, for
            // example 3 requested and 2 added.
            BatchResult batchResult = new BatchResult(resultText, "", countItemsAdded, countItemsToAdd);
            // The batch ID is copied onto the result so it can be used without the original batch
            // object.
            batchResult.batchID = batch.batchID;

            return batchResult;
        }

        /// <summary>
        /// Method to add shipping items to batch
        /// </summary>
        /// <param name="batch">batch in which to add shipment</param>
        /// <param name="returnAddress">address for return of parcels</param>
        /// <param name="countItemsToAdd">maximum number of parcels to enter into the batch</param>
        /// <param name="countItemsAdded">counter of number of parcels successfully added to batch</param>
        /// <param name="uniqueID">user-defined unique id of parcel</param>
        /// <param name="notes">parcel notes</param>
        /// <param name="weight">weight of parcel</param>
        /// <param name="shipDate">ship date</param>
        /// <param name="recipient">recipient</param>
        /// <param name="xmlMailingBatchItemExtras">Xml string of other options or mailing piece information</param>
        public BatchResult addBatchItemXML(DbBatchInfo batch, DbAddress returnAddress, int countItemsToAdd, ref int countItemsAdded, String uniqueID, String notes, int weight, String shipDate, DbAddress recipient, String xmlMailingBatchItemExtras)
        {
                        string resultText = "";
            // This overload sends the parcel details as an XML string, so the separately typed
            // fields are passed as null or 0.
            stampServer.AddBatchItem(out resultText, batch.batchID, returnAddress, null, countItemsToAdd, out countItemsAdded, uniqueID, notes, null, weight, null, null, shipDate, recipient, 0, null, null, null, null, null, null, xmlMailingBatchItemExtras, null, null, null, null, null);
            setResultText(resultText);
            // The counts come from the same server call, so countItemsAdded is only meaningful
            // once the call returns.
            BatchResult batchResult = new BatchResult(resultText, "", countItemsAdded, countItemsToAdd);
            batchResult.batchID = batch.batchID;

            return batchResult;
        }

        /// <summary>
        /// Method to add shipping items to batch
        /// </summary>
        /// <param name="batch">batch in which to add shipment</param>
        /// <param name="returnAddress">address for return of parcels</param>
        /// <param name="rateCategory">Rate Category used to calculate postage</param>
        /// <param name="countItemsToAdd">maximum number of parcels to enter into the batch</param>
        /// <param name="countItemsAdded">counter of number of parcels successfully added to batch</param>
        /// <param name="uniqueID">user-defined unique id of parcel</param>
        /// <param name="notes">parcel notes</param>
        /// <param name="mailClass">Mail Class to be used to calculate postage</param>
        /// <param name="weight">weight of parcel</param>
        /// <param name="shipDate">ship date</param>
        /// <param name="recipient">recipient</param>
        /// <param name="shape">the mailpiece shape</param>
        /// <param name="containsHazmat">does the parcel contain hazmat</param>
        /// <param name="WeightLbOz">weight in lb and ounces</param>
        /// <param name="DimOuts">dimOuts of the parcel</param>
        /// <param name="orderItems">the items in the parcel</param>
        /// <param name="extraService">extra services for envelope; refer to extra services constants for valid values</param>
        /// <param name="mpd">predefined package type</param>
        /// <param name="preprintedImageType">preprinted imagetype</param>
        /// <param name="MailpieceDimensions">the mailpiece dimensions</param>
        /// <param name="emailAddress">the email address of the recipient</param>
        public BatchResult addBatchItemFull(DbBatchInfo batch, AddressValueType returnAddress, String rateCategory, int countItemsToAdd, ref int countItemsAdded, String uniqueID, String notes, String mailClass, int weight, String shipDate, AddressValueType recipient, String shape, Boolean? containsHazmat, String WeightLbOz, DimOutsType DimOuts, OrderItemType[] orderItems, ExtraService[] extraService, PredefinedPackageType? mpd, String preprintedImageType, String MailpieceDimensions, String emailAddress)
        {
                        string resultText = "";
            // This server call takes address value types and a string rate category, unlike the
            // other add overloads.
            stampServer.AddBatchItemFull(out resultText, batch.batchID, returnAddress, rateCategory, countItemsToAdd, out countItemsAdded, uniqueID, notes, mailClass, weight, shipDate, recipient, shape, containsHazmat, WeightLbOz, DimOuts, orderItems, extraService, mpd, null, preprintedImageType, MailpieceDimensions, null, emailAddress);
            setResultText(resultText);
            // The result is built the same way as the other add overloads, so callers can treat
            // them alike.
            BatchResult batchResult = new BatchResult(resultText, "", countItemsAdded, countItemsToAdd);
            batchResult.batchID = batch.batchID;

            return batchResult;
        }

        /// <summary>
        /// Method updates the batch item in the specified batch
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="returnAddress">Address for return of parcels</param>
        /// <param name="rateCategory">Rate Category used to calculate postage</param>
        /// <param name="countItemsToUpdate">maximum number of parcels to be updated</param>
        /// <param name="uniqueID">user-defined unique id of parcel</param>
        /// <param name="notes">parcel notes</param>
        /// <param name="mailClass">Mail Class to be used to calculate postage</param>
        /// <param name="weight">weight of parcel</param>
        /// <param name="shipDate">ship date</param>
        /// <param name="recipient">recipient</param>
        /// <param name="weightOz">weight in ounces</param>
        /// <param name="amount">cod amount</param>
        /// <param name="length">length</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="extraServices">extra services for envelope; refer to extra services constants for valid values</param>
        /// <param name="uniqueIDCriteria">user-defined unique id of parcel used to identify parcels to update</param>
        /// <param name="confirmationMessage">confirmation of new values </param>
        /// <param name="countItemsUpdated">counter of number of parcels updated</param>
        /// <param name="emailAddress">the email address of the recipient</param>
        public BatchResult updateBatchItem(DbBatchInfo batch, DbAddress returnAddress, RateCategory rateCategory, String uniqueIDCriteria, ref string confirmationMessage, ref int countItemsUpdated, int countItemsToUpdate, String uniqueID, String notes, String mailClass, int weight, String pieces, String rate, String shipDate, DbAddress recipient, int weightOz, String amount, String length, String width, String height, ExtraService[] extraServices, String emailAddress)
        {
                        string resultText = "";
            // confirmationMessage is passed both in and out: its current value is sent, then
            // replaced by the server's message.
            stampServer.UpdateBatchItem(out resultText, batch.batchID, returnAddress, rateCategory, uniqueIDCriteria, confirmationMessage, out confirmationMessage, countItemsToUpdate, out countItemsUpdated, uniqueID, notes, mailClass, weight, pieces, rate, shipDate, recipient, weightOz, amount, length, width, height, extraServices, emailAddress, null, null, null, null, null);
            setResultText(resultText);
            // The result reports how many items were updated against the maximum requested.
            BatchResult batchResult = new BatchResult(resultText, "", countItemsUpdated, countItemsToUpdate);
            batchResult.batchID = batch.batchID;
            // The server's confirmation text is also placed on the result so callers need not keep
            // the ref variable.
            batchResult.message = confirmationMessage;

            return batchResult;

        }

        /// <summary>
        /// Updates the batch item with the provided item.  The batch item to update is identified by the specified uniqueID.  
        /// The system will update items with the same uniqueID up to the specified countItemsToUpdate and return a count of the number items updated.  
        /// Refer to the generateBatchItemQueryStringXML method for XML string details.
        /// </summary>
        /// <param name="batch">the batch in which the batch item is to be updated</param>
        /// <param name="uniqueIDCriteria">user-defined unique id of parcel used to identify parcels to update</param>
        /// <param name="confirmationMessage">confirmation message of updated information</param>
        /// <param name="countItemsUpdated">counter of number of items updated</param>
        /// <param name="countItemsToUpdate">the number of item to update</param>
        /// <param name="xmlMailingBatchItemExtras">Xml string containing new parameter values</param>
        /// <returns>a BatchResult object</returns>
        public BatchResult updateBatchItemXML(DbBatchInfo batch, String uniqueIDCriteria, ref string confirmationMessage, ref int countItemsUpdated, int countItemsToUpdate, String xmlMailingBatchItemExtras)
        {
                        string resultText = "";
            // Only the criteria, counts and XML string are sent; every typed field is null or 0,
            // so the XML must carry all new values.
            stampServer.UpdateBatchItem(out resultText, batch.batchID, null, null, uniqueIDCriteria, confirmationMessage, out confirmationMessage, countItemsToUpdate, out countItemsUpdated, null, null, null, 0, null, null, null, null, 0, null, null, null, null, null, xmlMailingBatchItemExtras, null, null, null, null, null);
            setResultText(resultText);
            BatchResult batchResult = new BatchResult(resultText, "", countItemsUpdated, countItemsToUpdate);
            batchResult.batchID = batch.batchID;
            // The message is copied after the call, so it holds the server's reply, not the
            // caller's input.
            batchResult.message = confirmationMessage;

            return batchResult;

        }



        /// <summary>
        /// Method updates the batch item in the specified batch using the provided itemID
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="returnAddress">address for return of parcels</param>
        /// <param name="rateCategory">Rate Category used to calculate postage</param>
        /// <param name="itemID">the itemID of the shipment to be updated</param>
        /// <param name="uniqueID">user-defined unique id of parcel</param>
        /// <param name="notes">parcel notes</param>
        /// <param name="mailClass">Mail Class to be used to calculate postage</param>
        /// <param name="weight">weight of parcel</param>
        /// <param name="pieces">pieces</param>
        /// <param name="rate">rate</param>
        /// <param name="shipDate">ship date</param>
        /// <param name="recipient">recipient</param>
        /// <param name="weightOz">weight in ounces</param>
        /// <param name="amount">cod amount</param>
        /// <param name="length">length</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="extraServices">extra services for envelope; refer to extra services constants for valid values</param>
        /// <param name="signature"> customer's name (signature) if required</param>
        /// <param name="emailAddress">the email address of the recipient</param>
        public BatchResult updateBatchItemByID(DbBatchInfo batch, DbAddress returnAddress, RateCategory rateCategory, int itemID, String uniqueID, String notes, String mailClass, int weight, String pieces, String rate, String shipDate, DbAddress recipient, int weightOz, String amount, String length, String width, String height, ExtraService[] extraServices, string signature, String emailAddress)
        {
                        string resultText = "";

            // This overload addresses one item by itemID instead of a uniqueID criterion, and it
            // returns no counts.
            stampServer.UpdateBatchItem(out resultText, batch.batchID, returnAddress, rateCategory, itemID, uniqueID, notes, mailClass, weight, pieces, rate, shipDate, recipient, weightOz, amount, length, width, height, extraServices, signature, emailAddress, null, null, null, null, null, null);
            setResultText(resultText);
            // No item counts come back from this call, so the result carries the status only.
            return new BatchResult(resultText);

        }

        /// <summary>
        /// Method removes item with matching unique ID from the specified saved batch or deletes all batch items
        /// </summary>
        /// <param name="batch">batch - the saved batch to remove the batch item</param>
        /// <param name="uniqueIDCriteria">uniqueIDCriteria - unique identifier of the item to remove from the batch; leave blank to use itemID as criteria</param>
        /// <param name="itemID">itemID - Id of the item to remove from the batch;  this is the unique generated item id and not the provided uniqueID</param>
        /// <param name="removeAllBatchItems">removeAllBatchItems-true or false to remove all batch items from the batch</param>
        /// <returns>BatchResult object</returns>       
        public BatchResult removeItemFromBatch(DbBatchInfo batch, String uniqueIDCriteria, int itemID, Boolean removeAllBatchItems)
        {
                        string resultText = "";
            stampServer.RemoveItemFromBatch(out resultText, batch.batchID, uniqueIDCriteria, itemID, null, removeAllBatchItems);
            setResultText(resultText);
            return new BatchResult(resultText);
        }


        /// <summary>
        /// Method generates a Query String from the provided parameters. The Query String can be used in updateBatchItem,  refreshBatchItemProperties, and updateBatchItemByID methods
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="returnAddress">address for return of parcels</param>
        /// <param name="rateCategory">Rate Category used to calculate postage</param>
        /// <param name="itemID">max # of parcels to update</param>
        /// <param name="uniqueID">user-defined unique id of parcel</param>
        /// <param name="notes">parcel notes</param>
        /// <param name="mailClass">Mail Class to be used to calculate postage</param>
        /// <param name="weight">weight of parcel</param>
        /// <param name="pieces">pieces</param>
        /// <param name="rate">rate</param>
        /// <param name="shipDate">ship date</param>
        /// <param name="recipient">recipient</param>
        /// <param name="weightOz">weight in ounces</param>
        /// <param name="amount">cod amount</param>
        /// <param name="length">length</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="extraServices">extra services for envelope; refer to extra services constants for valid values</param>
        /// <param name="emailAddress">the email address of the recipient</param>
        /// <component>
        ///     <name>batchItemQueryString</name>
        ///     <type>System.String[][]</type>
        ///     <description></description>
        /// </component>
        public String[][] generateBatchItemQueryString(DbBatchInfo batch, DbAddress returnAddress, RateCategory rateCategory, int itemID, String uniqueID, String notes, String mailClass, int weight, String pieces, String rate, String shipDate, DbAddress recipient, int weightOz, String amount, String length, String width, String height, ExtraService[] extraServices, String emailAddress)
        {
            // Building the query string is delegated to AdminAPI, and the trailing nulls fill the
            // parameters this wrapper does not expose.
            return AdminAPI.generateBatchItemQueryString(batch, returnAddress, rateCategory, itemID, uniqueID, notes, mailClass, weight, pieces, rate, shipDate, recipient, weightOz, amount, length, width, height, extraServices, emailAddress, null, null, null, null, null);
        }

        /// <summary>
        /// Method generates an XML Query String from the provided parameters. The Query String can be used in updateBatchItemXML,  refreshBatchItemPropertiesXML, and addBatchItemXML methods
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="returnAddress">address for return of parcels</param>
        /// <param name="rateCategory">Rate Category used to calculate postage</param>
        /// <param name="uniqueID">user-defined unique id of parcel</param>
        /// <param name="notes">parcel notes</param>
        /// <param name="mailClass">Mail Class to be used to calculate postage</param>
        /// <param name="weight">weight of parcel</param>
        /// <param name="pieces">pieces</param>
        /// <param name="rate">rate</param>
        /// <param name="shipDate">ship date</param>
        /// <param name="recipient">recipient</param>
        /// <param name="weightOz">weight in ounces</param>
        /// <param name="amount">cod amount</param>
        /// <param name="length">length</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="shape">shape</param>
        /// <param name="mailpieceID">mailpieceID</param>
        /// <param name="extraServices">extra services for envelope; refer to extra services constants for valid values</param>
        /// <param name="jCode">jCode</param>
        /// <param name="cRID">cRID</param>
        /// <param name="mpd">mpd</param>
        /// <param name="emailAddress">the email address of the recipient</param>
        /// <component>
        ///     <name>batchItemXMLQueryString</name>
        ///     <type>System.String</type>
        ///     <description></description>
        /// </component>
        public String generateBatchItemXMLQueryString(DbBatchInfo batch, DbAddress returnAddress, RateCategory rateCategory, String uniqueID, String notes, String mailClass, int weight, String pieces, String rate, String shipDate, DbAddress recipient, int weightOz, String amount, String length, String width, String height, String shape, String mailpieceID, ExtraService[] extraServices, String jCode, String cRID, PredefinedPackageType? mpd, String emailAddress)
        {
            // Building the XML string is delegated to AdminAPI, and the trailing nulls fill the
            // parameters this wrapper does not expose.
            return AdminAPI.generateBatchItemXMLQueryString(batch, returnAddress, rateCategory, uniqueID, notes, mailClass, weight, pieces, rate, shipDate, recipient, weightOz, amount, length, width, height, shape, mailpieceID, extraServices, jCode, cRID, mpd, emailAddress, null, null, null, null, null);
        }

        /// <summary>
        /// Method uploads the created batch to the Stamps.com server including address and postage information
        /// The user account is decremented the postage amount after the batch is uploaded.
        /// </summary>
        /// <param name="batch">batch</param>
        /// <returns>DbBatchPropertiesToPurchase</returns>
        public DbBatchPropertiesToPurchase uploadBatchToDALTEDOR(DbBatchInfo batch)
        {
            // Every cost figure comes back through out arguments into this new object, so it
            // reflects the server's totals after the upload.
            DbBatchPropertiesToPurchase batchProp = new DbBatchPropertiesToPurchase();
                        string resultText = "";
            stampServer.UploadBatchToDALTEDOR(out resultText, batch.batchID, out batchProp.dueTotal, out batchProp.postage, out batchProp.postageDue, out batchProp.accountBalance, out batchProp.dateAdvance, out batchProp.registeredMail, out batchProp.serviceFees, out batchProp.dalteDorInsurance, out batchProp.uSPSInsurance);
            setResultText(resultText);

            return batchProp;
        }

        /// <summary>
        /// Method prints the postage label for a given parcel in the batch.  Refer to the getImageData method to do batch printing.
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="numItemToPrint">number of postage labels to print</param>
        public DbBatchPrinting printBatchItemLabel(DbBatchInfo batch, int numItemToPrint)
        {
            DbBatchPrinting dbBatchPrint = new DbBatchPrinting();
                        string resultText = "";
            // The last item ID and the label count let a caller continue printing from where this
            // call stopped.
            stampServer.PrintBatchItemLabel(out resultText, batch.batchID, numItemToPrint, out dbBatchPrint.lastItemID, out dbBatchPrint.numLabelsPrinted, out dbBatchPrint.confirmationMessage);
            setResultText(resultText);

            return dbBatchPrint;
        }

        /// <summary>
        /// Method prints an order confirmation form for the given batch. This method returns the address of a web page
        /// so that the order confirmation form can be printed. This method must be called before calling the
        /// purchaseBatchPostage method.
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="confirmationPrinterType">printer type for printing order confirmation form</param>
        /// <returns>URL as string</returns>
        public String printOrderConfirmationForm(DbBatchInfo batch, String confirmationPrinterType, int tableID, int columnReference1, int columnReference2)
        {
            String sUrl = "";
            // confirmationPrinterType must be one of the values in confirmationPrinterTypes.
            // Otherwise IndexOf returns -1 and the array access below throws.
            int printerTypeIndex = Array.IndexOf(confirmationPrinterTypes, confirmationPrinterType);
            int columnRef2 = 0;
            int batchCreationMethod=0;

            // The table ID decides whether columnReference2 is forwarded and which batch creation
            // method is sent. Any other ID sends 0 for both.
            switch (tableID)
            {
                case 158:
                case 160:
                    columnRef2 = columnReference2;
                    break;
                case 155:
                case 156:
                case 157:
                case 163:
                case 200:
                    columnRef2 = columnReference2;
                    batchCreationMethod = 1;
                    break;
            }

            // columnRef2 is cast to uint, so a negative value wraps around; for example, -1
            // becomes 4294967295.
            stampServer.GetBatchConfirmationUrl(out sUrl, batch.batchID, confirmationPrinterTypes[printerTypeIndex], columnReference1, (uint)columnRef2, batchCreationMethod);

            return sUrl;
        }

        /// <summary>
        /// Method prints a a QR code image for the given batch. This method returns the address of a web page
        /// so that the order confirmation form can be printed. This method must be called before calling the
        /// purchaseBatchPostage method.
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="width">the width of the image</param>
        /// <param name="height">the height of the image</param>
        /// <returns>the page address of a web page containt the QR-code image</returns>
        public string getBatchConfirmationQRCode(DbBatchInfo batch, int width, int height)
        {
            String sUrl = "";

                        // The server returns only the page address. No status text is recorded for
                        // this call.
                        stampServer.GetBatchConfirmationQRCode(out sUrl, batch.batchID, width, height);

            return sUrl;
        }


        /// <summary>
        /// Method returns a List of the databse tableIDs contained within a Stamps.com batch.
        /// The TableIDs are necessary when calling the printOrderConfirmation form
        /// </summary>
        /// <param name="batch">batch</param>
        /// <component>
        ///     <name>columnReferences</name>
        ///     <type>int[][]</type>
        ///     <description></description>
        /// </component>
        public int[][] getConfirmationFormColumnReferences(DbBatchInfo batch)
        {
            Int32[] columnRef1 = null;
            Int64[] columnRef2 = null;
                        string resultText = "";
            stampServer.GetBatchConfirmationColumnReferences(out resultText, batch.batchID, out columnRef1, out columnRef2);
            setResultText(resultText);
            // Row 0 holds the first column references and row 1 holds the second, with matching
            // indexes.
            int[][] columnReferences = new int[2][];

            columnReferences[0] = new int[columnRef1.Length];
            columnReferences[1] = new int[columnRef2.Length];

            // The loop is bounded by the first array's length, so the second array must be at
            // least as long.
            for (int x = 0; x < columnRef1.Length; x++)
            {
                columnReferences[0][x] = columnRef1[x];
                // The long is narrowed to int, which in an unchecked context keeps only the low 32
                // bits; for example, 4294967297 becomes 1.
                columnReferences[1][x] = (int)columnRef2[x];

            }

            return columnReferences;
        }


        /// <summary>
        /// Method returns the available ConfirmationPrinterTypes.  The confirmation form is sent to a printer to print.
        /// This enumeration dictates the format of the order confirmation form.
        /// </summary>
        /// <component>
        ///     <name>confirmationFormPrinterTypes</name>
        ///     <type>String[]</type>
        ///     <description></description>
        /// </component>
        public String[] getConfirmationFormPrinterTypes()
        {
            String[] confirmationFormPrinterTypes = null;
                        string resultText = "";
            stampServer.GetBatchConfirmationPrinterTypes(out resultText, out confirmationFormPrinterTypes);
            setResultText(resultText);

            // This may be null if the server returns no list, so callers should check the status
            // first.
            return confirmationFormPrinterTypes;
        }

        /// <summary>
        /// Method returns the total cost of printing the packing receipt based on the number of pieces
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="numItemsToCheck">number of items to check</param>
        /// <param name="numItemsToPrint">number of items to print</param>
        /// <returns>number of items to check/print</returns>
        public int getPackingReceiptPageCount(DbBatchInfo batch, int numItemsToCheck, int numItemsToPrint)
        {
            int iPageCountBuyLabels = 0;
                        string resultText = "";

            // The page count comes back through an out argument and is returned directly.
            stampServer.GetBatchPackingReceiptPageCount(out resultText, batch.batchID, numItemsToCheck, numItemsToPrint, out iPageCountBuyLabels);
            setResultText(resultText);
            return iPageCountBuyLabels;
        }

        /// <summary>
        /// Method prints the packing receipt. The amount to pay needs to be added to the account balance (addToAccountBalance method))
        /// in order to purchase the postage.
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="packingReceiptPrinterType">printer to output packing receipt</param>
        /// <param name="numItemsToCheck">number of items to check/print</param>
        /// <param name="numItemsToPrint">numbeer of index postions for printing/checking</param>
        /// <param name="packingReceiptAmount">the amount to pay in order to purchase the postage for the batch</param>
        public void printPackingReceipt(DbBatchInfo batch, String packingReceiptPrinterType, int numItemsToCheck, int numItemsToPrint, ref decimal packingReceiptAmount)
        {
                        string resultText = "";

            // The amount is written through the out argument, so the caller's variable holds the
            // server value after the call.
            stampServer.PrintBatchPackingReceipt(out resultText, batch.batchID, packingReceiptPrinterType, numItemsToCheck, numItemsToPrint, out packingReceiptAmount);
            setResultText(resultText);
        }

        /// <summary>
        /// Method returns the available Packing Receipt printer types.
        /// </summary>
        /// <returns>String Array of printer types</returns>
        /// <component>
        ///     <name>packingReceiptPrinterTypes</name>
        ///     <type>String[]</type>
        ///     <description></description>
        /// </component>
        public String[] getPackingReceiptPrinterTypes()
        {
            String[] packingReceiptPrinterType = null;
                        string resultText = "";
            stampServer.GetBatchPackingReceiptPrinterTypes(out resultText, out packingReceiptPrinterType);
            setResultText(resultText);

            return packingReceiptPrinterType;
        }

        /// <summary>
        /// Method purchases the batch postage.  The user accont is decremented according to the total postage amount.
        /// The AddToAccountBalance method must be called first to add to the user account the packing receipt amount.
        /// </summary>
        /// <param name="batch">batch</param>
        /// <returns>BatchResult object</returns>
        public BatchResult purchaseBatchPostage(DbBatchInfo batch)
        {
                        string resultText = "";
            // Per the summary above, the account balance has to cover the packing receipt amount
            // before this purchase is made.
            stampServer.PurchaseBatchPostage(out resultText, batch.batchID);
            setResultText(resultText);
            return new BatchResult(resultText);
        }


        /// <summary>
        /// Method returns a Descriptive array of batch items information up to 50 items.
        /// Use the refreshBatchItemPropertiesXML method to return batch item information in XML string format
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="batchProp">The desciptive batch object.  This method will refresh the properties with the returned information</param>
        /// <param name="itemID">itemID of a shipment to return the shipment information</param>
        /// <param name="startItem">start looking for batch items starting from this index position</param>
        /// <param name="numItemToCheck">number of items from the start index position to check</param>
        /// <param name="totalItemCount">total number of items meeting the provided criteria.  If the returned batchitem count is less than the total item
        /// count, call this method again to return the next batch of items up to 50 items</param>
        /// <param name="uniqueIDCriteria">the unique user-defined id to use as selection criteria</param>
        /// <param name="returnBatchItemQueryString">parameter for whether to return the shipment information in query string format.  Only supported when itemID parameter is 0</param>
        /// <returns> BatchItemProperties Array</returns>
        public DbBatchItemProperties[] getBatchItemProperties(DbBatchInfo batch, DbBatchProperties batchProp, int itemID, int startItem, int numItemToCheck, ref int totalItemCount, String uniqueIDCriteria, Boolean returnBatchItemQueryString)
        {
            // When the guard below fails, this one-element array is returned with a null entry.
            DbBatchItemProperties[] batchItemProperties = new DbBatchItemProperties[1];
                        string resultText = "";
            String[][] batchItemQueryString = null;
            String batchItemXMLQueryString = null;

            // The server returns this label count, but it is not stored anywhere.
            int numItemsToBinaryStateLabels = 0;
                        // The batch totals are written into batchProp in place, even when no items
                        // are returned.
                        stampServer.GetBatchItemProperties(out resultText, batch.batchID, itemID, startItem, numItemToCheck, out totalItemCount, uniqueIDCriteria, returnBatchItemQueryString, out batchItemQueryString, out batchItemXMLQueryString, out batchProp.lastItemID, out batchProp.postage, out batchProp.postageDue, out batchProp.accountBalance, out numItemsToBinaryStateLabels, out batchProp.registeredMail, out batchProp.serviceFees, out batchProp.dueTotal, out batchProp.dateAdvance, out batchProp.dalteDorInsurance, out batchProp.uSPSInsurance);
            setResultText(resultText);


            // Items are copied only for a positive numItemToCheck and a "200" status. Otherwise
            // the query-string rows are never read.
            if(numItemToCheck >0 && resultText.Equals("200"))
            {
                // The array is sized by the rows returned, one page of up to 50 even when
                // totalItemCount counts more; each row has at least 68 columns.
                batchItemProperties = new DbBatchItemProperties[batchItemQueryString.Length];
                for (int x = 0; x < batchItemQueryString.Length; x++)
                {
                    batchItemProperties[x] = new DbBatchItemProperties();
                    // Every entry receives the same whole XML string, not a per-item slice.
                    batchItemProperties[x].batchItemQueryString = batchItemXMLQueryString;
                    batchItemProperties[x].itemID = batchItemQueryString[x][0];
                    batchItemProperties[x].amount = batchItemQueryString[x][1];
                    batchItemProperties[x].batchID = batchItemQueryString[x][2];
                    // Int32.Parse throws if the column is null or not a whole number.
                    batchItemProperties[x].dateAdvance = Int32.Parse(batchItemQueryString[x][4]);
                    batchItemProperties[x].height = batchItemQueryString[x][5];
                    batchItemProperties[x].label = batchItemQueryString[x][6];
                    batchItemProperties[x].length = batchItemQueryString[x][7];
                    batchItemProperties[x].length = batchItemQueryString[x][7];
                    batchItemProperties[x].notes = batchItemQueryString[x][8];
                    batchItemProperties[x].origin = batchItemQueryString[x][9];
                    batchItemProperties[x].packageType = batchItemQueryString[x][10];
                    batchItemProperties[x].pieces = batchItemQueryString[x][11];
                    // Columns 3, 21, 41, 46, 47, 50 to 55, 59, 60 and 62 to 64 are not copied into
                    // any property.
                    batchItemProperties[x].postageDue = batchItemQueryString[x][12];
                    batchItemProperties[x].postagePrice = batchItemQueryString[x][13];
                    batchItemProperties[x].rctRegistryVersion = batchItemQueryString[x][14];
                    batchItemProperties[x].recipientAddressID = batchItemQueryString[x][15];
                    batchItemProperties[x].recipientBookID = batchItemQueryString[x][16];
                    batchItemProperties[x].recipientCity = batchItemQueryString[x][17];
                    batchItemProperties[x].recipientCompany = batchItemQueryString[x][18];
                    batchItemProperties[x].recipientAddress2 = batchItemQueryString[x][19];
                    batchItemProperties[x].recipientName = batchItemQueryString[x][20];
                    batchItemProperties[x].recipientProviderID = batchItemQueryString[x][22];
                    batchItemProperties[x].recipientProviderName = batchItemQueryString[x][23];
                    batchItemProperties[x].recipientPublicName = batchItemQueryString[x][24];
                    batchItemProperties[x].recipientState = batchItemQueryString[x][25];
                    batchItemProperties[x].recipientVoid = batchItemQueryString[x][26];
                    batchItemProperties[x].recipientZip = batchItemQueryString[x][27];
                    batchItemProperties[x].returnAddressID = batchItemQueryString[x][28];
                    batchItemProperties[x].returnBookID = batchItemQueryString[x][29];
                    batchItemProperties[x].returnCity = batchItemQueryString[x][30];
                    batchItemProperties[x].returnCompany = batchItemQueryString[x][31];
                    batchItemProperties[x].returnAddress2 = batchItemQueryString[x][32];
                    batchItemProperties[x].returnName = batchItemQueryString[x][33];
                    batchItemProperties[x].returnProviderID = batchItemQueryString[x][34];
                    batchItemProperties[x].returnProviderName = batchItemQueryString[x][35];
                    batchItemProperties[x].returnPublicName = batchItemQueryString[x][36];
                    batchItemProperties[x].returnState = batchItemQueryString[x][37];
                    batchItemProperties[x].returnVoid = batchItemQueryString[x][38];
                    batchItemProperties[x].returnZip = batchItemQueryString[x][39];
                    batchItemProperties[x].shipDate = batchItemQueryString[x][40];
                    batchItemProperties[x].itemStatus = batchItemQueryString[x][42];
                    batchItemProperties[x].trackingNumber = batchItemQueryString[x][43];
                    batchItemProperties[x].totalPostage = batchItemQueryString[x][44];
                    batchItemProperties[x].uniqueID = batchItemQueryString[x][45];
                    batchItemProperties[x].weightOz = batchItemQueryString[x][48];
                    batchItemProperties[x].width = batchItemQueryString[x][49];
                    batchItemProperties[x].senderEMailAddress = batchItemQueryString[x][56];
                    batchItemProperties[x].recipientEMailAddress = batchItemQueryString[x][57];
                    batchItemProperties[x].returnEMailAddress = batchItemQueryString[x][58];
                    // The value from column 61 replaces the one read from column 14 above.
                    batchItemProperties[x].rctRegistryVersion = batchItemQueryString[x][61];
                    batchItemProperties[x].recipientCode = batchItemQueryString[x][65];
                    batchItemProperties[x].deliveredDate = batchItemQueryString[x][66];
                    batchItemProperties[x].accountID = batchItemQueryString[x][67];
                }
            }
            return batchItemProperties;
        }

        /// <summary>
        /// Method returns a Descriptive array of batch items information up to 50 items.
        /// Use the refreshBatchItemPropertiesXML method to return batch item information in XML string format
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="batchProp">The desciptive batch object.  This method will refresh the properties with the returned information</param>
        /// <param name="itemID">itemID of a shipment to return the shipment information</param>
        /// <param name="startItem">start looking for batch items starting from this index position</param>
        /// <param name="numItemToCheck">number of items from the start index position to check</param>
        /// <param name="totalItemCount">total number of items meeting the provided criteria.  If the returned batchitem count is less than the total item
        /// count, call this method again to return the next batch of items up to 50 items</param>
        /// <param name="uniqueIDCriteria">the unique user-defined id to use as selection criteria</param>
        /// <param name="xmlString">an XML string to refresh the batch properties with</param>
        /// <param name="returnBatchItemQueryString">parameter for whether to return the shipment information in query string format.  Only supported when itemID parameter is 0</param>
        /// <returns> BatchItemProperties Array</returns>
        public DbBatchItemProperties[] getBatchItemPropertiesXML(DbBatchInfo batch, DbBatchProperties batchProp, int itemID, int startItem, int numItemToCheck, ref int totalItemCount, String uniqueIDCriteria, String xmlString, Boolean returnBatchItemQueryString)
        {
            DbBatchItemProperties[] batchItemProperties = new DbBatchItemProperties[1];
                        string resultText = "";
            String[][] batchItemQueryString = null;
            String batchItemXMLQueryString = null;
            int numItemsToBinaryStateLabels = 0;
                        // The batch totals are written into batchProp in place, whatever the
                        // status.
                        stampServer.GetBatchItemPropertiesXML(out resultText, batch.batchID, itemID, startItem, numItemToCheck, out totalItemCount, uniqueIDCriteria, xmlString, returnBatchItemQueryString, out batchItemQueryString, out batchItemXMLQueryString, out batchProp.lastItemID, out batchProp.postage, out batchProp.postageDue, out batchProp.accountBalance, out numItemsToBinaryStateLabels, out batchProp.registeredMail, out batchProp.serviceFees, out batchProp.dueTotal, out batchProp.dateAdvance, out batchProp.dalteDorInsurance, out batchProp.uSPSInsurance);
            setResultText(resultText);


            if (resultText.Equals("200"))
            {
                // A numItemToCheck of -1 yields a single null slot, to be filled below only when
                // query-string rows are requested.
                if (numItemToCheck == -1)
                {
                    batchItemProperties = new DbBatchItemProperties[1];
                }
                else
                {
                    // The first entry carries the XML string in both its query-string and itemID
                    // properties, so there is room for it even when no item matches.
                    batchItemProperties = new DbBatchItemProperties[Math.Max(1, totalItemCount)];
                    batchItemProperties[0] = new DbBatchItemProperties();
                    batchItemProperties[0].batchItemQueryString = batchItemXMLQueryString;
                    batchItemProperties[0].itemID = batchItemXMLQueryString;
                }
                if (returnBatchItemQueryString)
                {

                    // When rows are requested, the array holds one fresh object per row returned,
                    // so the XML string set above is no longer on entry 0.
                    batchItemProperties = new DbBatchItemProperties[batchItemQueryString.Length];
                    for (int x = 0; x < batchItemQueryString.Length; x++)
                    {
                        batchItemProperties[x] = new DbBatchItemProperties();
                        batchItemProperties[x].itemID = batchItemQueryString[x][0];
                        batchItemProperties[x].amount = batchItemQueryString[x][1];
                        batchItemProperties[x].batchID = batchItemQueryString[x][2];
                        // Int32.Parse throws if the column is null or not a whole number.
                        batchItemProperties[x].dateAdvance = Int32.Parse(batchItemQueryString[x][4]);
                        batchItemProperties[x].height = batchItemQueryString[x][5];
                        batchItemProperties[x].label = batchItemQueryString[x][6];
                        batchItemProperties[x].length = batchItemQueryString[x][7];
                        batchItemProperties[x].length = batchItemQueryString[x][7];
                        batchItemProperties[x].notes = batchItemQueryString[x][8];
                        batchItemProperties[x].origin = batchItemQueryString[x][9];
                        batchItemProperties[x].packageType = batchItemQueryString[x][10];
                        batchItemProperties[x].pieces = batchItemQueryString[x][11];
                        batchItemProperties[x].postageDue = batchItemQueryString[x][12];
                        batchItemProperties[x].postagePrice = batchItemQueryString[x][13];
                        batchItemProperties[x].rctRegistryVersion = batchItemQueryString[x][14];
                        batchItemProperties[x].recipientAddressID = batchItemQueryString[x][15];
                        batchItemProperties[x].recipientBookID = batchItemQueryString[x][16];
                        batchItemProperties[x].recipientCity = batchItemQueryString[x][17];
                        batchItemProperties[x].recipientCompany = batchItemQueryString[x][18];
                        batchItemProperties[x].recipientAddress2 = batchItemQueryString[x][19];
                        batchItemProperties[x].recipientName = batchItemQueryString[x][20];
                        batchItemProperties[x].recipientProviderID = batchItemQueryString[x][22];
                        batchItemProperties[x].recipientProviderName = batchItemQueryString[x][23];
                        batchItemProperties[x].recipientPublicName = batchItemQueryString[x][24];
                        batchItemProperties[x].recipientState = batchItemQueryString[x][25];
                        batchItemProperties[x].recipientVoid = batchItemQueryString[x][26];
                        batchItemProperties[x].recipientZip = batchItemQueryString[x][27];
                        batchItemProperties[x].returnAddressID = batchItemQueryString[x][28];
                        batchItemProperties[x].returnBookID = batchItemQueryString[x][29];
                        batchItemProperties[x].returnCity = batchItemQueryString[x][30];
                        batchItemProperties[x].returnCompany = batchItemQueryString[x][31];
                        batchItemProperties[x].returnAddress2 = batchItemQueryString[x][32];
                        batchItemProperties[x].returnName = batchItemQueryString[x][33];
                        batchItemProperties[x].returnProviderID = batchItemQueryString[x][34];
                        batchItemProperties[x].returnProviderName = batchItemQueryString[x][35];
                        batchItemProperties[x].returnPublicName = batchItemQueryString[x][36];
                        batchItemProperties[x].returnState = batchItemQueryString[x][37];
                        batchItemProperties[x].returnVoid = batchItemQueryString[x][38];
                        batchItemProperties[x].returnZip = batchItemQueryString[x][39];
                        batchItemProperties[x].shipDate = batchItemQueryString[x][40];
                        batchItemProperties[x].itemStatus = batchItemQueryString[x][42];
                        batchItemProperties[x].trackingNumber = batchItemQueryString[x][43];
                        batchItemProperties[x].totalPostage = batchItemQueryString[x][44];
                        batchItemProperties[x].uniqueID = batchItemQueryString[x][45];
                        batchItemProperties[x].weightOz = batchItemQueryString[x][48];
                        batchItemProperties[x].width = batchItemQueryString[x][49];
                        batchItemProperties[x].senderEMailAddress = batchItemQueryString[x][56];
                        batchItemProperties[x].recipientEMailAddress = batchItemQueryString[x][57];
                        batchItemProperties[x].returnEMailAddress = batchItemQueryString[x][58];
                        // The value from column 61 replaces the one read from column 14.
                        batchItemProperties[x].rctRegistryVersion = batchItemQueryString[x][61];
                        batchItemProperties[x].recipientCode = batchItemQueryString[x][65];
                        batchItemProperties[x].deliveredDate = batchItemQueryString[x][66];
                        batchItemProperties[x].accountID = batchItemQueryString[x][67];
                    }
                }
            }
            else
            {

                // On a non-"200" status, numItemToCheck must be at least 1 for this array and
                // index 0 to exist.
                batchItemProperties = new DbBatchItemProperties[numItemToCheck];
                batchItemProperties[0] = new DbBatchItemProperties();
                batchItemProperties[0].batchItemQueryString = batchItemXMLQueryString;
            }
            return batchItemProperties;
        }

        /// <summary>
        /// Method returns an XML Query String of batch items information up to 50 items records.
        /// Use the getBatchItemProperties method to return batch item information in descriptive batch item array format
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="batchProp">The desciptive batch object.  This method will refresh the properties with the returned information</param>
        /// <param name="itemID">itemID of a shipment to return the shipment information</param>
        /// <param name="startItem">start looking for batch items starting from this index position</param>
        /// <param name="numItemToCheck">number of items from the start index position to check</param>
        /// <param name="totalItemCount">total number of items meeting the provided criteria.  If the returned batchitem count is less than the total item
        /// count, call this method again to return the next batch of items up to 50 items</param>
        /// <param name="uniqueIDCriteria">the unique user-defined id to use as selection criteria</param>
        public string getBatchItemPropertiesXMLString(DbBatchInfo batch, DbBatchProperties batchProp, int itemID, int startItem, int numItemToCheck, ref int totalItemCount, String uniqueIDCriteria)
        {
            String xmlString = null;
                        string resultText = "";
            int numItemsToBinaryStateLabels = 0;
                        // The XML string is the only item data returned. The batch totals go into
                        // batchProp.
                        stampServer.GetBatchItemPropertiesXMLString(out resultText, batch.batchID, itemID, startItem, numItemToCheck, out totalItemCount, uniqueIDCriteria, out xmlString, out batchProp.lastItemID, out batchProp.postage, out batchProp.postageDue, out batchProp.accountBalance, out numItemsToBinaryStateLabels, out batchProp.registeredMail, out batchProp.serviceFees, out batchProp.dueTotal, out batchProp.dateAdvance, out batchProp.dalteDorInsurance, out batchProp.uSPSInsurance);
            setResultText(resultText);

            return xmlString;
        }

        /// <summary>
        /// Method refreshes the batch properties with the provided XML string
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="batchProp">The desciptive batch object.  This method will refresh the properties with the XML Batch properties</param>
        /// <param name="providedBatchPropertiesXMLQueryString">an XML string in which to refresh the batch properties with</param>
        public void refreshBatchPropertiesXML(DbBatchInfo batch, DbBatchProperties batchProp, String providedBatchPropertiesXMLQueryString)
        {
                        string resultText = "";
            int numItemsToBinaryStateLabels = 0;
            // The label count from the server is received but discarded.
            stampServer.RefreshBatchPropertiesXML(out resultText, batch.batchID, providedBatchPropertiesXMLQueryString, out batchProp.lastItemID, out batchProp.postage, out batchProp.postageDue, out batchProp.accountBalance, out numItemsToBinaryStateLabels, out batchProp.registeredMail, out batchProp.serviceFees, out batchProp.dueTotal, out batchProp.dateAdvance, out batchProp.dalteDorInsurance, out batchProp.uSPSInsurance);
            setResultText(resultText);
        }


        /// <summary>
        /// Method refreshes the batch properties from the Stamps.com server
        /// </summary>
        /// <param name="batch">batch</param>
        /// <param name="batchProp">The desciptive batch object.  This method will refresh the properties with the returned information</param>
        public void refreshBatchProperties(DbBatchInfo batch, DbBatchProperties batchProp)
        {
                        string resultText = "";
            int numItemsToBinaryStateLabels = 0;
            // The label count from the server is received but discarded. Only the batchProp fields
            // are updated.
            stampServer.RefreshBatchProperties(out resultText, batch.batchID, out batchProp.lastItemID, out batchProp.postage, out batchProp.postageDue, out batchProp.accountBalance, out numItemsToBinaryStateLabels, out batchProp.registeredMail, out batchProp.serviceFees, out batchProp.dueTotal, out batchProp.dateAdvance, out batchProp.dalteDorInsurance, out batchProp.uSPSInsurance);
            setResultText(resultText);
        }
        /// <summary>
        /// Method returns the image data of the batch items
        /// </summary>
        /// <component>
        ///     <name>ImageData</name>
        ///     <type>BatchImageData[]</type>
        ///     <description></description>
        /// </component>
        public BatchImageData[] getBatchImageData(DbBatchInfo batch, BatchItemPrintOptions printOptions, DbAddress returnAddress, int[] printData)
        {
            BatchImageData[] ImageData = null;
                        string resultText = "";
            int countImages = 0;

                        // The image count is discarded, so callers use the array length. The array
                        // can be null if the server returns none.
                        stampServer.GetBatchImageData(out resultText, printOptions, batch.batchID, printData, null, 1.0F, null, -1, out ImageData, out countImages);
            setResultText(resultText);
            return ImageData;
        }


    }
}
