using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using BatchServerStandIn;
using TalveVo.BatchShippingServer;
using Xunit;

/// <summary>
/// The batch-server stand-in on a free loopback port, seeded with a store of three pending
/// orders, and the host example's setting pointed at it.
/// </summary>
public class BatchServerFixture : IDisposable
{
	public const string Token = "smui-stand-in-sign-in";
	public readonly BatchServer Server;
	readonly string hostConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TalveVoHost.exe.config");
	readonly string profiles = Path.Combine(Host.Root, "webstores");

	public BatchServerFixture()
	{
		// Port 0 lets the OS pick a free port; the listener is stopped so the server can bind that
		// port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Server = new BatchServer(port, Token);
		Server.Start();
		PointHostAt(Server.ServiceUrl);
		string authenticator = Token;
		new BatchV3 { Url = Server.ServiceUrl }.AddTestDataToUser(ref authenticator);
	}

	public void PointHostAt(string url)
	{
		XDocument config = XDocument.Load(hostConfig);
		// Only the BatchServerUrl entry is rewritten; Single fails if that key is missing or
		// repeated.
		config.Descendants("add").Single(a => (string)a.Attribute("key") == "BatchServerUrl").SetAttributeValue("value", url);
		config.Save(hostConfig);
	}

	/// <summary>
	/// Runs one command of the host example, as a user would, and returns what it prints.
	/// </summary>
	public string Run(params string[] args)
	{
		// Each argument is wrapped in double quotes so that file paths stay one argument.
		ProcessStartInfo start = new ProcessStartInfo("mono", "TalveVoHost.exe " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
		{
			UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
		};
		start.EnvironmentVariables["XDG_CONFIG_HOME"] = profiles;
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		using (Process host = Process.Start(start))
		{
			// All output is read before WaitForExit, so the child cannot stall on a full pipe.
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return output;
		}
	}

	public void Dispose()
	{
		Server.Dispose();
	}
}

/// <summary>
/// Web-store profiles end to end: the host example against the batch-server stand-in.
/// </summary>
public class WebStoreTests : IClassFixture<BatchServerFixture>
{
	readonly BatchServerFixture fixture;
	readonly string from = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), to = DateTime.Today.AddDays(2).ToString("yyyy-MM-dd");

	public WebStoreTests(BatchServerFixture fixture)
	{
		this.fixture = fixture;
		// sync must list ws1 among the batch profiles before any test uses it.
		Assert.Contains("batch profiles: ws1", fixture.Run("sync"));
	}

	string PrintResult(string shipmentId)
	{
		string file = Path.Combine(Host.Root, shipmentId + ".xml");
		// Each call writes its own print-result file, with the profile set to ws1 and the shipment
		// id replaced.
		File.WriteAllText(file, File.ReadAllText(Host.Sample("print-result.xml")).Replace("PROFILE-ID", "ws1").Replace("A-1001-1", shipmentId));
		return file;
	}

	[Fact]
	public void PendingOrdersDownloadAndPostbackMovesThemToHistory()
	{
		string orders = fixture.Run("orders", "ws1", from, to);
		Assert.StartsWith("3 orders", orders);
		Assert.DoesNotContain("1899-12-30", fixture.Run("profiles"));
		// Index 2 of the split is the text after the second OrderID tag, cut at the next '<';
		// scanning that id must find shipment s3.
		string orderId = orders.Split(new[] { "<OrderID>" }, StringSplitOptions.None)[2].Split('<')[0];
		Assert.Contains("orderIdentity=\"s3\"", fixture.Run("scan", "ws1", orderId));

		// The postback child runs in a German locale, and the server must still receive postage as
		// 8.70.
		Environment.SetEnvironmentVariable("LC_ALL", "de_DE.UTF-8");
		try
		{
			fixture.Run("postback", PrintResult("s2"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("LC_ALL", null);
		}
		Assert.Equal(8.70, fixture.Server.PostageOf("s2"));
		// Posting back s2 moves it to history and drops pending orders from 3 to 2; canceling s3
		// leaves 1, and an unknown shipment is reported.
		Assert.Equal("s2", fixture.Run("history", "ws1", "2000-01-01", to).Trim());
		Assert.StartsWith("2 orders", fixture.Run("orders", "ws1", from, to));
		fixture.Run("update", "ws1", "s3", "Canceled");
		Assert.StartsWith("1 orders", fixture.Run("orders", "ws1", from, to));
		Assert.Contains("Unknown shipment s9", fixture.Run("update", "ws1", "s9", "Printed"));
	}

	[Fact]
	public void StoreInErrorServerDownAndSignedOutGiveTheirErrors()
	{
		new WebClient().DownloadString(fixture.Server.BaseUrl + "edit?id=ws1&status=error&message=Store%20token%20expired");
		Assert.Contains("GetErrorMessage: Store token expired", fixture.Run("postback", PrintResult("s4")));
		new WebClient().DownloadString(fixture.Server.BaseUrl + "edit?id=ws1&status=ok&message=");

		fixture.PointHostAt("http://localhost:9/batch/batchv3.asmx");
		try
		{
			Assert.Contains("Error 0x8004FC9D: Server Error", fixture.Run("orders", "ws1", from, to));
		}
		finally
		{
			fixture.PointHostAt(fixture.Server.ServiceUrl);
		}
		// With SMUI_SIGNED_OUT set for the child, orders must print a different error code; the
		// variable is cleared afterwards.
		Environment.SetEnvironmentVariable("SMUI_SIGNED_OUT", "1");
		try
		{
			Assert.Contains("Error 0x8004FC9C", fixture.Run("orders", "ws1", from, to));
		}
		finally
		{
			Environment.SetEnvironmentVariable("SMUI_SIGNED_OUT", null);
		}
	}
}
