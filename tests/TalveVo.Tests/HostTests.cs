/*
 * Tests more of the add-in: an XML profile over a second sample format is imported and then posted
 * back in that same format. It also checks that an unknown profile id and ExportOrder are refused,
 * and that a batch's refresh time is kept in the profile file at shutdown. Each test saves its own
 * profile through Host, so the tests share only the add-in and the test data source.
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
/// The host's other jobs, through the add-in as the host example creates it.
/// </summary>
public class HostTests
{
	[Fact]
	public void DazzleFileIsImportedAndPostedBackAsDazzle()
	{
		string folder = Path.Combine(Host.Root, Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		File.Copy(Host.Sample("dazzle-orders.xml"), Path.Combine(folder, "dazzle-orders.xml"));
		Profile profile = new Profile(ProviderType.Xml);
		((XmlProvider)profile.Provider).XmlPath = Path.Combine(folder, "dazzle-orders.xml");
		Host.Save(profile, "DAZzle");

		int count;
		bool canceled;
		// The sample file holds one package, so the count is 1.
		string orders = Host.AddIn.GetBatchOrders(IntPtr.Zero, profile.ID, DateTime.FromOADate(0), DateTime.FromOADate(0), out count, out canceled);
		Assert.Equal(1, count);
		Assert.Contains("Katherine Johnson", orders);

		// The import output is reused as the print result. The profile ID is added under
		// ShippingProfile/Identity and a tracking number is added to the first Item, both in the
		// document's namespace, so the postback can find its profile.
		XmlDocument printResult = new XmlDocument();
		printResult.LoadXml(orders);
		XmlNamespaceManager ns = new XmlNamespaceManager(printResult.NameTable);
		ns.AddNamespace("b", printResult.DocumentElement.NamespaceURI);
		XmlElement item = (XmlElement)printResult.SelectSingleNode("/b:Print/b:Item", ns);
		item.SelectSingleNode("b:ShippingProfile", ns).AppendChild(printResult.CreateElement("Identity", ns.LookupNamespace("b"))).InnerText = profile.ID;
		item.AppendChild(printResult.CreateElement("TrackingNumber", ns.LookupNamespace("b"))).InnerText = "9405500000000000000042";
		Host.AddIn.PostbackBatchOrders(printResult.OuterXml);

		XmlDocument result = new XmlDocument();
		result.Load(Path.Combine(folder, "dazzle-orders-result.xml"));
		// The result file is the source name with -result added; the tracking number lands in PIC
		// of the package whose ReferenceID is D-3001.
		Assert.Equal("9405500000000000000042", result.SelectSingleNode("/DAZzle/Package[ReferenceID='D-3001']/PIC").InnerText);
	}

	[Fact]
	public void UnknownProfileAndExportAreRefusedWithTheErrorSet()
	{
		Exception missing = Assert.ThrowsAny<Exception>(() => Host.AddIn.GetProfileDisplayName("no-such-profile"));
		// HResult is a signed int, so the expected code is cast with unchecked. The error details
		// then name the method that failed.
		Assert.Equal(unchecked((int)0x8004FC94), missing.HResult);
		Assert.Contains("GetProfileDisplayName", Host.AddIn.GetErrorDetails());

		// ExportOrder is not supported and throws NotSupportedException.
		Assert.Throws<NotSupportedException>(() => Host.AddIn.ExportOrder("<Print/>"));
		Assert.Equal("TalveVo", Host.AddIn.GetAssemblyName());
	}

	[Fact]
	public void RefreshTimeOfABatchIsKeptAtShutdown()
	{
		Host.Sql("DROP TABLE IF EXISTS refresh", "CREATE TABLE refresh (OrderID TEXT, OrderDate TEXT)",
			"INSERT INTO refresh VALUES ('R1', '" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + "')");
		Profile profile = new Profile(ProviderType.Odbc);
		OdbcProvider odbc = (OdbcProvider)profile.Provider;
		odbc.Import.DataSource.ConnectionString = "DSN=" + Host.Dsn + ";";
		odbc.Import.DataSource.TableName = "refresh";
		odbc.Import.FieldMap.Add(OdbcFieldId.OrderId, "OrderID");
		odbc.Import.FieldMap.Add(OdbcFieldId.OrderDate, "OrderDate");
		Host.Save(profile, "Refresh");
		// max, the end of the requested range, is what GetLastRefreshTime must return after the
		// batch.
		DateTime max = DateTime.Today.AddDays(1);

		int count;
		bool canceled;
		Host.AddIn.GetBatchOrders(IntPtr.Zero, profile.ID, DateTime.Today.AddDays(-7), max, out count, out canceled);
		Assert.Equal(1, count);
		Assert.Equal(max, Host.AddIn.GetLastRefreshTime(profile.ID));
		// After BatchShutDown the profile file holds max in its LastRefreshTimePreviousSession
		// attribute, stored as UTC.
		Host.AddIn.BatchShutDown();

		XmlDocument file = new XmlDocument();
		file.Load(profile.diskFileName);
		Assert.Equal(max.ToUniversalTime(), XmlConvert.ToDateTime(file.DocumentElement.GetAttribute("LastRefreshTimePreviousSession"), XmlDateTimeSerializationMode.Utc));
	}
}
