/*
 * Drives BatchShippingApi against an InMemoryBatchShippingServer and judges each call by its
 * returned objects or status text, where "200" means success. xUnit builds a new instance for
 * every test, so each test gets its own server holding one batch named "Tests" with items U-1, U-2
 * and U-3 at rates 8.70, 5.25 and 1.05. The helpers Add and Items shorten the long addBatchItem
 * and getBatchItemProperties calls. Tests that need a paid batch call server.MarkPaid directly.
 */
using System;
using System.Linq;
using BatchShippingServerStandIn;
using TalveVo;
using Xunit;

public class BatchShippingApiTests
{
	/// <summary>
	/// Kept as a field, not only passed to the API, so tests can change server state such as
	/// payment.
	/// </summary>
	readonly InMemoryBatchShippingServer server = new InMemoryBatchShippingServer();
	readonly BatchShippingApi api;
	readonly DbBatchInfo batch;

	public BatchShippingApiTests()
	{
		api = new BatchShippingApi(server);
		batch = api.createBatch("Tests");
		Add("U-1", "8.70");
		Add("U-2", "5.25");
		Add("U-3", "1.05");
	}

	void Add(string uniqueID, string rate)
	{
		// Filled through ref by addBatchItem; its value is never checked.
		int added = 0;
		api.addBatchItem(batch, null, null, 1, ref added, uniqueID, null, "Priority Mail", 1, "1", rate, "2026-12-13",
			new DbAddress { name = "To " + uniqueID, city = "Denver" }, 8, rate, null, null, null, null, null);
	}

	DbBatchItemProperties[] Items()
	{
		int total = 0;
		// Offset 0 and count 10 cover every item these tests leave in the batch.
		return api.getBatchItemProperties(batch, new DbBatchProperties(), 0, 0, 10, ref total, null, true);
	}

	[Fact]
	public void ItemsAreAddedUpdatedAndTotalled()
	{
		// ResultText reflects the last call, so this checks the constructor's final add succeeded.
		Assert.Equal("200", api.ResultText);
		string message = null;
		int updated = 0;
		BatchResult result = api.updateBatchItemXML(batch, "U-2", ref message, ref updated, 1, "<BatchItem><rate>6.00</rate><notes>Fragile</notes></BatchItem>");
		Assert.Equal(1, result.countProcessed);
		Assert.Equal("Fragile", Items().Single(i => i.uniqueID == "U-2").notes);
		DbBatchProperties properties = api.getBatchProperties(batch);
		// 8.70 + 6.00 + 1.05 = 15.75, so the update replaced U-2's 5.25 and the total was
		// recomputed.
		Assert.Equal(15.75m, properties.postage);
		Assert.Equal(3, properties.lastItemID);
		Assert.Equal(batch.batchID, api.getBatchByName("Tests").batchID);
	}

	[Fact]
	public void ItemPropertiesComeAPageAtATime()
	{
		for (int i = 4; i <= 52; i++)
		{
			Add("U-" + i, "1.00");
		}
		int total = 0;
		// Asking for 100 of 52 items yields 50, so a page holds at most 50, while total still
		// reports 52.
		Assert.Equal(50, api.getBatchItemProperties(batch, new DbBatchProperties(), 0, 0, 100, ref total, null, true).Length);
		Assert.Equal(52, total);
		Assert.Equal(new[] { "U-51", "U-52" }, api.getBatchItemProperties(batch, new DbBatchProperties(), 0, 50, 100, ref total, null, true).Select(i => i.uniqueID));

		// With no match, total drops to 0, yet one element comes back carrying the XML query
		// string.
		DbBatchItemProperties[] none = api.getBatchItemPropertiesXML(batch, new DbBatchProperties(), 0, 0, 10, ref total, "U-99", null, false);
		Assert.Equal(0, total);
		Assert.StartsWith("<BatchItems", none.Single().batchItemQueryString);
		// Offset 49 with count -1 returns the remaining items 50 to 52.
		Assert.Equal(3, api.getBatchItemPropertiesXML(batch, new DbBatchProperties(), 0, 49, -1, ref total, null, null, true).Length);
	}

	[Fact]
	public void RemoveByCriteriaAndById()
	{
		Assert.Equal("200", api.removeItemFromBatch(batch, "U-1", 0, false).resultText);
		// Removes by numeric item ID 3 with no uniqueID.
		Assert.Equal("200", api.removeItemFromBatch(batch, null, 3, false).resultText);
		Assert.Equal(new[] { "U-2" }, Items().Select(i => i.uniqueID));
		// U-1 is already gone, so a second removal fails.
		Assert.NotEqual("200", api.removeItemFromBatch(batch, "U-1", 0, false).resultText);
	}

	[Fact]
	public void UnpaidBatchIsRefusedUntilPaid()
	{
		DbBatchPropertiesToPurchase upload = api.uploadBatchToDALTEDOR(batch);
		// 8.70 + 5.25 + 1.05 = 15.00.
		Assert.Equal(15.00m, upload.dueTotal);
		Assert.NotEqual("200", api.purchaseBatchPostage(batch).resultText);
		// An unpaid batch prints no labels and leaves a non-200 ResultText.
		Assert.Equal(0, api.printBatchItemLabel(batch, 5).numLabelsPrinted);
		Assert.NotEqual("200", api.ResultText);

		server.MarkPaid(batch.batchID);
		Assert.Equal("200", api.purchaseBatchPostage(batch).resultText);
		Assert.Equal(3, api.printBatchItemLabel(batch, 5).numLabelsPrinted);
		Assert.All(Items(), i => Assert.StartsWith("9400", i.trackingNumber));
		// One image is returned for each requested item number.
		Assert.Equal(2, api.getBatchImageData(batch, new BatchItemPrintOptions(), null, new[] { 1, 2 }).Length);
	}

	[Fact]
	public void UnknownBatchGivesANon200Status()
	{
		DbBatchInfo unknown = new DbBatchInfo { batchID = Guid.NewGuid().ToByteArray() };
		api.refreshBatchProperties(unknown, new DbBatchProperties());
		Assert.NotEqual("200", api.ResultText);
		// The constructor already made a batch named "Tests", so a second one is refused.
		api.createBatch("Tests");
		Assert.NotEqual("200", api.ResultText);
	}

	[Fact]
	public void ConfirmationAndReceiptsUseTheServersTypes()
	{
		Assert.Equal(new[] { "Laser", "Thermal" }, api.getConfirmationFormPrinterTypes());
		Assert.Contains("method=1", api.printOrderConfirmationForm(batch, "Thermal", 155, 45, 1));
		Assert.Equal(2, api.getPackingReceiptPageCount(batch, 0, 2));
		int[][] columns = api.getConfirmationFormColumnReferences(batch);
		Assert.Equal(columns[0].Length, columns[1].Length);
	}

	[Fact]
	public void QueryStringsCarryTheItemsFields()
	{
		string[][] rows = api.generateBatchItemQueryString(batch, null, new RateCategory { name = "Commercial" }, 7, "U-9", null, "Priority Mail", 2, null,
			"4.10", null, new DbAddress { city = "Austin" }, 9, null, null, null, null, new[] { ExtraService.DeliveryConfirmation }, null);
		// Each row is a name and value pair.
		Assert.Contains(rows, r => r[0] == "itemID" && r[1] == "7");
		Assert.Contains(rows, r => r[0] == "recipientCity" && r[1] == "Austin");
		Assert.Contains(rows, r => r[0] == "rateCategory" && r[1] == "Commercial");
		string xml = api.generateBatchItemXMLQueryString(batch, null, null, "U-9", null, null, 2, null, "4.10", null, null, 9, null, null, null, null,
			"Box", null, null, null, null, PredefinedPackageType.USPSSmallFlatRateBox, null);
		Assert.Contains("<shape>Box</shape>", xml);
		Assert.Contains("<rate>4.10</rate>", xml);
	}
}
