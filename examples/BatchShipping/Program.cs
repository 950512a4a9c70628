/*
 * The same DbBatchInfo from createBatch is passed to every later call, so all items, updates and
 * purchase steps act on one batch. Calls that return a BatchResult print its resultText; the
 * others print api.ResultText right after the call. Values passed by ref, such as the added and
 * total counters and the receipt amount, start at 0 and are printed after the call.
 */
using System;
using BatchShippingServerStandIn;
using TalveVo;

// A caller of the batch-shipping API: creates a batch, adds three items and one more from its
// XML, lists batches and item properties, updates and removes an item, uploads the batch, prints
// its packing receipt and tries to buy its postage, printing each result text.
// Usage: BatchShipping.exe [BATCHNAME]
class Program
{
	static void Main(string[] args)
	{
		// Every call below goes through this api object, which wraps an
		// InMemoryBatchShippingServer.
		BatchShippingApi api = new BatchShippingApi(new InMemoryBatchShippingServer());
		DbBatchInfo batch = api.createBatch(args.Length > 0 ? args[0] : "December orders");
		Console.WriteLine("createBatch: {0}", api.ResultText);

		DbAddress from = new DbAddress { name = "Acme Shipping", address1 = "1 Main St", city = "Springfield", state = "IL", zip = "62701" };
		// Each row holds an order id, recipient name, city, state, zip and an amount string. The
		// amount is passed in two argument positions of addBatchItem.
		string[][] items = { new[] { "A-1001", "Grace Hopper", "Philadelphia", "PA", "19132", "8.70" },
			new[] { "A-1002", "Alan Turing", "Denver", "CO", "80201", "5.25" }, new[] { "A-1003", "Katherine Johnson", "Hampton", "VA", "23681", "12.40" } };
		foreach (string[] item in items)
		{
			// Reset for each item because addBatchItem takes the counter by ref.
			int added = 0;
			DbAddress to = new DbAddress { name = item[1], city = item[2], state = item[3], zip = item[4] };
			BatchResult result = api.addBatchItem(batch, from, null, 1, ref added, item[0], null, "Priority Mail", 1, "1", item[5],
				DateTime.Today.ToString("yyyy-MM-dd"), to, 12, item[5], "10", "6", "4", null, null);
			Console.WriteLine("addBatchItem {0}: {1}, {2} added", item[0], result.resultText, result.countProcessed);
		}
		int addedFromXml = 0;
		// The generated XML string is passed as the last argument of addBatchItemXML and is also
		// printed with its result.
		string itemXml = api.generateBatchItemXMLQueryString(batch, null, null, null, null, "Priority Mail", 0, "1", "7.35", null, null, 20,
			null, "12", "9", "3", null, null, null, null, null, null, null);
		BatchResult xmlResult = api.addBatchItemXML(batch, from, 1, ref addedFromXml, "A-1004", null, 2, DateTime.Today.ToString("yyyy-MM-dd"),
			new DbAddress { name = "Mary Jackson", city = "Hampton", state = "VA", zip = "23666" }, itemXml);
		Console.WriteLine("addBatchItemXML A-1004 {0}: {1}, {2} added", itemXml, xmlResult.resultText, xmlResult.countProcessed);
		Console.WriteLine("getBatchList: {0} batch(es), {1}", api.getBatchList().Length, api.ResultText);

		string message = null;
		int updated = 0;
		// Updates A-1002 by its order id; message and updated come back by ref, and message is
		// printed after the call.
		BatchResult update = api.updateBatchItem(batch, null, null, "A-1002", ref message, ref updated, 1, null, "Leave at the door", null, 0, null, "6.10",
			null, null, 0, null, null, null, null, null, null);
		Console.WriteLine("updateBatchItem A-1002: {0}, {1}", update.resultText, update.message);
		Console.WriteLine("removeItemFromBatch A-1003: {0}", api.removeItemFromBatch(batch, "A-1003", 0, false).resultText);

		DbBatchProperties properties = new DbBatchProperties();
		int total = 0;
		// Runs after the update and the removal. The call fills properties and total by ref, and
		// the loop prints each returned item.
		foreach (DbBatchItemProperties item in api.getBatchItemProperties(batch, properties, 0, 0, 10, ref total, null, true))
		{
			Console.WriteLine("  item {0} {1}: {2}, {3} {4}, {5} oz, rate {6}, {7}x{8}x{9} in, {10}", item.itemID, item.uniqueID, item.recipientName,
				item.recipientCity, item.recipientState, item.weightOz, item.postagePrice, item.length, item.width, item.height, item.notes);
		}
		Console.WriteLine("getBatchItemProperties: {0}, {1} item(s), postage {2}", api.ResultText, total, properties.postage);

		DbBatchPropertiesToPurchase upload = api.uploadBatchToDALTEDOR(batch);
		Console.WriteLine("uploadBatchToDALTEDOR: {0}, postage {1}, due {2}, balance {3}", api.ResultText, upload.postage, upload.dueTotal, upload.accountBalance);
		decimal receiptAmount = 0m;
		// receiptAmount starts at 0 and holds the amount to pay once printPackingReceipt returns.
		api.printPackingReceipt(batch, "Laser", 0, 0, ref receiptAmount);
		Console.WriteLine("printPackingReceipt: {0}, amount to pay {1}", api.ResultText, receiptAmount);
		Console.WriteLine("purchaseBatchPostage: {0}", api.purchaseBatchPostage(batch).resultText);
		DbBatchPrinting printing = api.printBatchItemLabel(batch, 10);
		Console.WriteLine("printBatchItemLabel: {0}, {1} label(s)", api.ResultText, printing.numLabelsPrinted);
		Console.WriteLine("confirmation form: {0}", api.printOrderConfirmationForm(batch, "Laser", 155, 45, 1));
	}
}
