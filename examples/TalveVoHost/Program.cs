/*
 * Acts as the host in a console program. Main creates the add-in with CreateAddIn, which also
 * copies the transforms and sets the host lists, and Run then dispatches one command from the
 * arguments. Main catches any exception from Run, prints its HResult and message together with the
 * add-in's own error message and details, and returns 1. A finished command returns 0, and an
 * unknown one prints the usage and returns 2.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using TalveVo;

/// <summary>
/// Does the host postage program's part: finds the add-in class by its ProgId, hands it the
/// host's lists, and runs one ITalveVoBatch job per command.
/// </summary>
public static class TalveVoHost
{
	public static ITalveVoBatch CreateAddIn()
	{
		// Single throws unless exactly one type in the interface's assembly carries a ProgId
		// ending in ".TalveVoBatch".
		Type type = typeof(ITalveVoBatch).Assembly.GetTypes().Single(t =>
			t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value.EndsWith(".TalveVoBatch")));
		// The host installs the add-in's transforms in its application-data folder.
		string transforms = SmuiApi.GetTransformsFolder();
		Directory.CreateDirectory(transforms);
		// Every .xslt file in the Transforms folder beside the program is copied over any file of
		// the same name, so each run refreshes the installed copies.
		foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Transforms"), "*.xslt"))
		{
			File.Copy(file, Path.Combine(transforms, Path.GetFileName(file)), true);
		}
		// Activator.CreateInstance needs a public parameterless constructor on the found type. The
		// lists are set right after, before any command runs.
		ITalveVoBatch addIn = (ITalveVoBatch)Activator.CreateInstance(type);
		SetHostLists(addIn);
		return addIn;
	}

	/// <summary>
	/// The host's lists; the ids are those of the table in stubs/Smui/smui.c.
	/// </summary>
	public static void SetHostLists(ITalveVoBatch addIn)
	{
		// The arrays passed to SetMailpieceList are parallel: entry k of each belongs to mailpiece
		// id k + 1. The last array adds 100 to each id, so id 3 (Package) gets 103.
		int[] mailpieceIds = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
		string[] displayNames = { "Letter", "Large Envelope or Flat", "Package", "Thick Envelope", "Flat Rate Envelope",
			"Legal Flat Rate Envelope", "Small Flat Rate Box", "Medium Flat Rate Box", "Large Flat Rate Box" };
		string[] externalNames = { "Letter", "Large Envelopes & Flats", "Packages", "Thick Envelopes (over 3/4 inches)", "USPS Flat Rate Envelopes",
			"USPS Legal Flat Rate Envelope", "USPS Small Flat Rate Priority Mail Box", "USPS Medium Flat Rate Priority Mail Box", "USPS Large Flat Rate Priority Mail Box" };
		string[] boingNames = { "letter", "non-standard envelope", "package", "thick envelope", "flat rate envelope",
			"legal flat rate envelope", "small flat rate priority box", "medium flat rate priority box", "large flat rate priority box" };
		addIn.SetMailpieceList(0, mailpieceIds, mailpieceIds, displayNames, mailpieceIds, externalNames, mailpieceIds,
			boingNames, mailpieceIds, mailpieceIds, mailpieceIds.Select(id => 100 + id).ToArray());
		// The 18 mail class names pair in order with ids 1 to 18 from Enumerable.Range(1, 18).
		addIn.SetMailClassList(new[] { "First-Class Mail", "Priority Mail", "Express Mail", "Parcel Post", "Media Mail", "Bound Printed Matter",
			"Express Mail International", "Priority Mail International", "First Class Mail International Flat", "First Class Mail International Parcel",
			"Express Mail International Flat Rate Envelope", "Express Mail International Legal Flat Rate Envelope", "Express Mail International Flat Rate Box",
			"Priority Mail International Flat Rate Envelope", "Priority Mail International Small Flat Rate Box", "Priority Mail International Medium Flat Rate Box",
			"Priority Mail International Large Flat Rate Box", "Priority Mail International Legal Flat Rate Envelope" },
			Enumerable.Range(1, 18).ToArray());
		addIn.SetTrackingServiceList(0, new[] { "Signature Confirmation", "Delivery Confirmation" }, new[] { 1, 2 });
		addIn.SetMeterAddress(new[] { "Acme Shipping", "Acme Inc", "1 Main St", "Springfield", "IL", "62701" });
		addIn.SetReturnAddressGraphicPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo.png"));
	}

	/// <summary>
	/// Parses args[index] with the invariant culture when it is present. Text that cannot be parsed
	/// throws FormatException, which Main reports.
	/// </summary>
	private static DateTime Date(string[] args, int index)
	{
		// The OLE zero date tells the add-in that there is no bound.
		return args.Length > index ? DateTime.Parse(args[index], CultureInfo.InvariantCulture) : DateTime.FromOADate(0);
	}

	private static void PrintProfile(ITalveVoBatch addIn, string id)
	{
		Console.WriteLine("{0}: {1}", id, addIn.GetProfileDisplayName(id));
		Console.WriteLine("  type {0}, provider {1}, status {2}, bridge type {3}", addIn.GetProfileType(id), addIn.GetProviderType(id),
			addIn.GetProfileStatus(id), addIn.GetBridgeProfileType(id));
		Console.WriteLine("  return address: {0}", string.Join(" | ", addIn.GetDefaultReturnAddress(id)));
		Console.WriteLine("  hidden postage {0}, graphic '{1}', sender phone '{2}', send email {3}", addIn.GetDefaultHiddenPostage(id),
			addIn.GetDefaultReturnAddressGraphicPath(id), addIn.GetDefaultSenderPhone(id), addIn.GetDefaultSendEmail(id));
		Console.WriteLine("  packing slips {0}, message '{1}', company '{2}', postback manual web-store updates {3}", addIn.SupportsPackingSlips(id),
			addIn.GetPackingSlipMessage(id), addIn.GetPackingSlipCompanyName(id), addIn.GetPostbackManuallyUpdatedWebStoreOrders(id));
		Console.WriteLine("  XML import file '{0}', last refresh {1:u}", addIn.GetXmlImportFilePath(id), addIn.GetLastRefreshTime(id));
	}

	public static int Run(ITalveVoBatch addIn, string[] args)
	{
		// With no arguments the command is "help", which no case matches, so the usage is printed.
		string command = args.Length > 0 ? args[0] : "help";
		// single is set only when the second argument is exactly "single", and it switches
		// profiles and manage to the single-scan variants.
		bool single = args.Length > 1 && args[1] == "single";
		switch (command)
		{
			case "profiles":
				foreach (string id in single ? addIn.GetSingleScanProfileIds() : addIn.GetBatchProfileIds())
				{
					PrintProfile(addIn, id);
				}
				break;
			case "manage":
				Console.WriteLine("Result: {0}", single ? addIn.LaunchSingleScanProfileManager(IntPtr.Zero) : addIn.LaunchBatchProfileManager(IntPtr.Zero));
				break;
			case "nag":
				Console.WriteLine("Result: {0}", addIn.LaunchBatchNagProfileManager(IntPtr.Zero));
				break;
			// Commands that need arguments read args[1] and beyond directly, so a missing one
			// throws IndexOutOfRangeException, which Main catches.
			case "activate":
				Console.WriteLine("Activated: {0}", addIn.ActivateOdbcProfile(IntPtr.Zero, args[1]));
				break;
			case "orders":
				int count;
				bool canceled;
				// The two optional dates follow the profile id, and a missing one becomes the zero
				// date. BatchShutDown runs after the orders are printed.
				string xml = addIn.GetBatchOrders(IntPtr.Zero, args[1], Date(args, 2), Date(args, 3), out count, out canceled);
				Console.WriteLine("{0} orders, canceled {1}", count, canceled);
				Console.WriteLine(xml);
				addIn.BatchShutDown();
				break;
			case "postback":
				addIn.PostbackBatchOrders(File.ReadAllText(args[1]));
				Console.WriteLine("Posted back {0}", args[1]);
				break;
			case "scan":
				Console.WriteLine(addIn.GetSingleScanOrder(args[1], args[2]));
				break;
			case "scanpostback":
				addIn.PostbackSingleScanOrder(args[1], args[2], args[3], File.ReadAllText(args[4]));
				Console.WriteLine("Posted back order {0}", args[2]);
				break;
			case "history":
				// A null result from the add-in is treated as no identities.
				foreach (string identity in addIn.GetBatchHistoryOrderIdentities(args[1], Date(args, 2), Date(args, 3)) ?? new string[0])
				{
					Console.WriteLine(identity);
				}
				break;
			case "update":
				// The type name is matched without regard to case, and a name that OrderUpdateType
				// lacks makes Enum.Parse throw ArgumentException.
				addIn.UpdateBatchOrder(args[1], args[2], (OrderUpdateType)Enum.Parse(typeof(OrderUpdateType), args[3], true));
				Console.WriteLine("Updated {0}: {1}", args[2], args[3]);
				break;
			case "sync":
				addIn.SynchronizeProfiles();
				Console.WriteLine("Synchronized; batch profiles: {0}", string.Join(", ", addIn.GetBatchProfileIds()));
				break;
			case "info":
				int major, minor, build, revision;
				addIn.GetAssemblyVersion(out major, out minor, out build, out revision);
				Console.WriteLine("{0}\n{1}\n{2}.{3}.{4}.{5}", addIn.GetAssemblyName(), addIn.GetAssemblyFullName(), major, minor, build, revision);
				break;
			case "export":
				addIn.ExportOrder(File.ReadAllText(args[1]));
				break;
			default:
				Console.WriteLine("Commands: profiles [single] | manage [single] | nag | activate ID | orders ID [FROM TO] | postback FILE"
					+ " | scan ID ORDERID | scanpostback ID ORDERID IDENTITY FILE | history ID [FROM TO] | update ID SHIPMENTID TYPE | sync | info | export FILE");
				return 2;
		}
		return 0;
	}

	public static int Main(string[] args)
	{
		ITalveVoBatch addIn = CreateAddIn();
		try
		{
			return Run(addIn, args);
		}
		catch (Exception e)
		{
			Console.WriteLine("Error 0x{0:X8}: {1}", e.HResult, e.Message);
			Console.WriteLine("GetErrorMessage: {0}", addIn.GetErrorMessage());
			Console.WriteLine("GetErrorDetails: {0}", addIn.GetErrorDetails());
			// The exception's HResult is passed to CheckOrderIDNotFoundException, and a true
			// result adds one more line.
			if (addIn.CheckOrderIDNotFoundException(e.HResult))
			{
				Console.WriteLine("The order ID was not found.");
			}
			return 1;
		}
	}
}
