/*
 * Tests profiles and their data providers through the add-in object that the static Host builds,
 * called the way a host program calls it. Each ODBC test makes its own table in the shared test
 * data source, seeds four orders and saves a profile that maps those columns, so tests share no
 * rows. XML tests copy a sample orders file into a folder of their own. Imports come back as XML
 * text. Postbacks take a sample print result whose PROFILE-ID placeholder is replaced with the
 * profile's ID, so the add-in can find the profile it belongs to.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using TalveVo;
using TalveVo.DataProviders.Odbc;
using TalveVo.DataProviders.Xml;
using TalveVo.Profiles;
using Xunit;

/// <summary>
/// Profiles and their providers, through the add-in as the host calls it.
/// </summary>
public class CoreTests
{
	static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

	/// <summary>
	/// Order dates are relative to today, so the date-range filters give the same result on
	/// whatever day the tests run.
	/// </summary>
	static string DaysAgo(int days)
	{
		return DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd");
	}

	static Profile OdbcProfile(string table)
	{
		// The batch test relies on these four rows. A1 and A4 are recent and not printed (N or
		// empty), A2 has status P, and A3 is 30 days old. Tracking and Postage start NULL so that
		// postback can fill them.
		Host.Sql("DROP TABLE IF EXISTS " + table,
			"CREATE TABLE " + table + " (OrderNo TEXT, OrderDate TEXT, Status TEXT, Name TEXT, Address TEXT, City TEXT, State TEXT, Zip TEXT, Weight REAL, Tracking TEXT, Postage TEXT)",
			"INSERT INTO " + table + " VALUES ('A1', '" + DaysAgo(2) + "', 'N', 'Grace Hopper', '3747 Ridge Ave', 'Philadelphia', 'PA', '19132', 12, NULL, NULL)",
			"INSERT INTO " + table + " VALUES ('A2', '" + DaysAgo(2) + "', 'P', 'Printed Already', '1 Elm St', 'Boston', 'MA', '02101', 8, NULL, NULL)",
			"INSERT INTO " + table + " VALUES ('A3', '" + DaysAgo(30) + "', 'N', 'Too Old', '2 Oak St', 'Austin', 'TX', '73301', 4, NULL, NULL)",
			"INSERT INTO " + table + " VALUES ('A4', '" + DaysAgo(1) + "', '', 'Alan Turing', '4 Pine St', 'Denver', 'CO', '80201', 3, NULL, NULL)");
		Profile profile = new Profile(ProviderType.Odbc);
		OdbcProvider odbc = (OdbcProvider)profile.Provider;
		// The scheme is DSN= plus the name set up in Host's odbc.ini; the saved file must not
		// contain this value or the password.
		odbc.Import.DataSource.ConnectionString = "DSN=" + Host.Dsn + ";";
		odbc.Import.DataSource.TableName = table;
		odbc.Import.DataSource.Password = "secret";
		odbc.Import.UseFullName = true;
		// Keys are the add-in's field ids, and values are the column names created above.
		odbc.Import.FieldMap.Add(OdbcFieldId.OrderId, "OrderNo");
		odbc.Import.FieldMap.Add(OdbcFieldId.OrderDate, "OrderDate");
		odbc.Import.FieldMap.Add(OdbcFieldId.Status, "Status");
		odbc.Import.FieldMap.Add(OdbcFieldId.RecipientFullName, "Name");
		odbc.Import.FieldMap.Add(OdbcFieldId.RecipientAddress1, "Address");
		odbc.Import.FieldMap.Add(OdbcFieldId.RecipientCity, "City");
		odbc.Import.FieldMap.Add(OdbcFieldId.RecipientState, "State");
		odbc.Import.FieldMap.Add(OdbcFieldId.RecipientZip, "Zip");
		odbc.Import.FieldMap.Add(OdbcFieldId.Weight, "Weight");
		// Maps the raw Status values to the add-in's status names; A2, with P, is expected to be
		// left out of a batch.
		odbc.Import.StatusCodes.Add("N", "Not Printed");
		odbc.Import.StatusCodes.Add("P", "Printed");
		odbc.PostbackEnabled = true;
		// Postback gets a cloned source rather than the import source object itself, so tests can
		// retarget it separately.
		odbc.Postback.DataSource = (OdbcDataSource)odbc.Import.DataSource.Clone();
		odbc.Postback.FieldMap.Add(OdbcFieldId.OrderId, "OrderNo");
		odbc.Postback.FieldMap.Add(OdbcFieldId.TrackingNumber, "Tracking");
		odbc.Postback.FieldMap.Add(OdbcFieldId.PostageAmount, "Postage");
		return Host.Save(profile, "Orders DB");
	}

	static Profile XmlProfile(out string folder)
	{
		// Each XML profile gets its own folder because postback writes orders-result.xml beside
		// the source file.
		folder = Path.Combine(Host.Root, Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		File.Copy(Host.Sample("orders.xml"), Path.Combine(folder, "orders.xml"));
		Profile profile = new Profile(ProviderType.Xml);
		((XmlProvider)profile.Provider).XmlPath = Path.Combine(folder, "orders.xml");
		return Host.Save(profile, "Orders File");
	}

	static string PrintResult(string profileId)
	{
		// The PROFILE-ID placeholder is replaced so the print result names the profile under test.
		return File.ReadAllText(Host.Sample("print-result.xml")).Replace("PROFILE-ID", profileId);
	}

	[Fact]
	public void SavedProfileLoadsWithPlainSecretsAndItsId()
	{
		Profile saved = OdbcProfile("roundtrip");
		string text = File.ReadAllText(saved.diskFileName);
		// Neither the password nor the connection string may appear in plain text in the profile
		// file, yet loading must give both back.
		Assert.DoesNotContain("secret", text);
		Assert.DoesNotContain("DSN=" + Host.Dsn, text);

		// Moves the file's write time a minute ahead; the profile then loaded is expected to be a
		// new object read from disk, not the one saved.
		File.SetLastWriteTimeUtc(saved.diskFileName, DateTime.UtcNow.AddMinutes(1));
		Profile loaded = ProfileManager.GetLatestBatchProfiles().Single(p => p.HasId(saved.ID));
		Assert.NotSame(saved, loaded);
		Assert.Equal("secret", ((OdbcProvider)loaded.Provider).Import.DataSource.Password);
		Assert.Equal("DSN=" + Host.Dsn + ";", ((OdbcProvider)loaded.Provider).Import.DataSource.ConnectionString);
		Assert.Equal(ProfileStatus.Enabled, Host.AddIn.GetProfileStatus(saved.ID));
	}

	[Fact]
	public void VersionOneProfileIsConvertedAndSaved()
	{
		string path = Path.Combine(SmuiApi.GetProfilesFolder(), "legacy.xml");
		// A profile in the older layout, with no ID attribute and no provider type, is expected to
		// load as ODBC and keep its weight unit and field map.
		File.WriteAllText(path, "<Profile><Name>Legacy</Name><WeightUnit>Pounds</WeightUnit>"
			+ "<ImportFieldMap><Item><Key><ImportFieldId>OrderId</ImportFieldId></Key><Value><string>OrderNo</string></Value></Item></ImportFieldMap></Profile>");
		Profile legacy = ProfileManager.GetLatestSingleScanProfiles().Single(p => p.Name == "Legacy");
		Assert.Equal(ProviderType.Odbc, Host.AddIn.GetProviderType(legacy.ID));
		Assert.Equal(WeightUnit.Pounds, ((OdbcProvider)legacy.Provider).WeightUnit);
		Assert.Equal("OrderNo", ((OdbcProvider)legacy.Provider).Import.FieldMap[OdbcFieldId.OrderId]);
		XmlDocument file = new XmlDocument();
		file.Load(legacy.diskFileName);
		// Conversion also writes the file back, with the new ID on the root element.
		Assert.Equal(legacy.ID, file.DocumentElement.GetAttribute("ID"));
	}

	[Fact]
	public void OdbcBatchTakesUnprintedOrdersInTheDateRange()
	{
		Profile profile = OdbcProfile("batch");
		int count;
		bool canceled;
		// The range runs from ten days ago to tomorrow. A1 (two days old) and A4 (one day old) are
		// in range and not printed. A2 has status P, and A3, thirty days old, is out of range, so
		// the count is 2.
		string xml = Host.AddIn.GetBatchOrders(IntPtr.Zero, profile.ID, DateTime.Today.AddDays(-10), DateTime.Today.AddDays(1), out count, out canceled);
		Assert.Equal(2, count);
		Assert.Contains("A1", xml);
		Assert.Contains("A4", xml);
		Assert.DoesNotContain("A2", xml);
		Assert.DoesNotContain("A3", xml);
		// This text is in no seeded column; the manual-entry test expects it too.
		Assert.Contains("Acme Shipping", xml);
		Assert.False(canceled);
	}

	[Fact]
	public void OdbcScanFindsTrimmedOrderIdAndPostbackWritesTheRow()
	{
		Profile profile = OdbcProfile("scan");
		((OdbcProvider)profile.Provider).OrderIdOptions.NumberOfLeadingCharsToTrim = 1;
		string favorite = Host.AddIn.GetSingleScanOrder(profile.ID, "*A1");
		Assert.Contains("<City>Philadelphia</City>", favorite);

		Host.Sql("ALTER TABLE scan ADD COLUMN PrintedAt TEXT");
		((OdbcProvider)profile.Provider).Postback.FieldMap.Add(OdbcFieldId.PrintDate, "PrintedAt");
		// Moves the sample's print time from 10:15 to 15:15; the PrintedAt column receives it as
		// MM/dd/yyyy HH:mm:ss text.
		Host.AddIn.PostbackSingleScanOrder(profile.ID, "A1", "A1-1", PrintResult(profile.ID).Replace("T10:15", "T15:15"));
		Assert.Equal("9400100000000000000001", Host.Scalar("SELECT Tracking FROM scan WHERE OrderNo = 'A1'"));
		Assert.Equal("12/06/2026 15:15:00", Host.Scalar("SELECT PrintedAt FROM scan WHERE OrderNo = 'A1'"));

		// An unknown order id throws; CheckOrderIDNotFoundException recognizes its HResult, and an
		// error message is left for GetErrorMessage.
		Exception missing = Assert.ThrowsAny<Exception>(() => Host.AddIn.GetSingleScanOrder(profile.ID, "*ZZ9"));
		Assert.True(Host.AddIn.CheckOrderIDNotFoundException(missing.HResult));
		Assert.NotEmpty(Host.AddIn.GetErrorMessage());
	}

	[Fact]
	public void PostbackToAnAppendOnlySourceWritesEachOrderOnce()
	{
		Profile profile = OdbcProfile("appended");
		// A separate results table serves as the postback target, typed as a CSV file source
		// below.
		Host.Sql("DROP TABLE IF EXISTS results", "CREATE TABLE results (OrderNo TEXT, Tracking TEXT, Postage TEXT)");
		OdbcProvider odbc = (OdbcProvider)profile.Provider;
		odbc.Postback.DataSource.TableName = "results";
		odbc.Postback.DataSource.DataSourceType = OdbcDataSourceType.CsvFile;
		string oneItem = PrintResult(profile.ID);
		string item = oneItem.Split(new[] { "<Item>", "</Item>" }, StringSplitOptions.None)[1];
		// Builds a two-item print result for order A1. The order id text A-1001 becomes A1, while
		// the shipment ids stay A-1001-1 and A-1001-2, because "A-1001<" does not match
		// "A-1001-1<".
		string twoItems = oneItem.Replace("</Item>", "</Item><Item>" + item.Replace("A-1001-1", "A-1001-2") + "</Item>").Replace("A-1001<", "A1<");

		// Two items of one order in a batch postback give one row; a single-scan postback then
		// appends another, making 2.
		Host.AddIn.PostbackBatchOrders(twoItems);
		Assert.Equal(1, Convert.ToInt32(Host.Scalar("SELECT count(*) FROM results WHERE OrderNo = 'A1'")));
		Host.AddIn.PostbackSingleScanOrder(profile.ID, "A1", "A1-1", twoItems);
		Assert.Equal(2, Convert.ToInt32(Host.Scalar("SELECT count(*) FROM results WHERE OrderNo = 'A1'")));
	}

	[Fact]
	public void OdbcRecordReadAgainKeepsNoValueOfTheRowBefore()
	{
		Profile profile = OdbcProfile("reread");
		// Only A1 gets a value in Tracking, which is then mapped as RecipientCompany.
		Host.Sql("UPDATE reread SET Tracking = 'Dock 4' WHERE OrderNo = 'A1'");
		((OdbcProvider)profile.Provider).Import.FieldMap.Add(OdbcFieldId.RecipientCompany, "Tracking");
		OdbcImportDataRecord record = new OdbcImportDataRecord(profile);
		Assert.Equal(1, record.Read("A1"));
		Assert.Equal("Dock 4", record.GetFieldValue(OdbcFieldId.RecipientCompany));
		// A4's Tracking is NULL, so reading it must give null rather than A1's value left from the
		// previous Read.
		Assert.Equal(1, record.Read("A4"));
		Assert.Null(record.GetFieldValue(OdbcFieldId.RecipientCompany));
	}

	[Fact]
	public void ProfileCopyAndMailpieceComparisonStandApart()
	{
		Profile profile = OdbcProfile("copied");
		// Changing the clone's trim count must leave the original at 0.
		Profile copy = (Profile)profile.Clone();
		((OdbcProvider)copy.Provider).OrderIdOptions.NumberOfLeadingCharsToTrim = 3;
		Assert.Equal(0, ((OdbcProvider)profile.Provider).OrderIdOptions.NumberOfLeadingCharsToTrim);

		// Mailpiece's == and != handle null on either side, and a Mailpiece built from another
		// compares equal to it.
		Mailpiece unknown = new Mailpiece(), none = null;
		Assert.False(unknown == null);
		Assert.True(unknown != null);
		Assert.True(none == null);
		Assert.True(unknown == new Mailpiece(unknown));
	}

	[Fact]
	public void XmlBatchImportsTheFileAndPostbackWritesTheResultFile()
	{
		string folder;
		Profile profile = XmlProfile(out folder);
		Assert.Equal(ProfileStatus.Enabled, Host.AddIn.GetProfileStatus(profile.ID));
		int count;
		bool canceled;
		// Both ends of the range are FromOADate(0), and both orders in the sample are still
		// returned.
		string xml = Host.AddIn.GetBatchOrders(IntPtr.Zero, profile.ID, DateTime.FromOADate(0), DateTime.FromOADate(0), out count, out canceled);
		Assert.Equal(2, count);
		Assert.Contains("Ada Lovelace", xml);

		Host.AddIn.PostbackBatchOrders(PrintResult(profile.ID));
		// Postback writes orders-result.xml in the same folder as the source file.
		string result = File.ReadAllText(Path.Combine(folder, "orders-result.xml"));
		Assert.Contains("9400100000000000000001", result);
	}

	[Fact]
	public void ManualEntryScanCarriesTheOrderIdAndDefaults()
	{
		// A manual-entry profile has no data source; the scan builds an order from the scanned id
		// alone.
		Profile profile = Host.Save(new Profile(ProviderType.Manual), "Counter");
		string favorite = Host.AddIn.GetSingleScanOrder(profile.ID, "M-77");
		Assert.Contains("Acme Shipping", favorite);
		// The manual profile is listed among single-scan profiles but not among batch profiles.
		Assert.Equal(0, Host.AddIn.GetBatchProfileIds().Count(id => id == profile.ID));
		Assert.Contains(profile.ID, Host.AddIn.GetSingleScanProfileIds());
	}
}
