using System;
using System.Data.Odbc;
using System.IO;
using TalveVo;
using TalveVo.Profiles;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One add-in per test run, made as the host example makes it, over a profiles folder, a log
/// and an ODBC data source of the run's own.
/// </summary>
static class Host
{
	public static readonly string Root = Path.Combine(Path.GetTempPath(), "talvevo-tests-" + Guid.NewGuid().ToString("N"));
	public static readonly ITalveVoBatch AddIn;
	public const string Dsn = "TalveVoTests";

	static Host()
	{
		Directory.CreateDirectory(Root);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
		Environment.SetEnvironmentVariable("SMUI_LOG", Path.Combine(Root, "smui.log"));
		File.WriteAllText(Path.Combine(Root, "odbc.ini"), "[" + Dsn + "]\nDriver=SQLite3\nDatabase=" + Path.Combine(Root, "orders.db") + "\n");
		Environment.SetEnvironmentVariable("ODBCINI", Path.Combine(Root, "odbc.ini"));
		AddIn = TalveVoHost.CreateAddIn();
		Directory.CreateDirectory(SmuiApi.GetProfilesFolder());
	}

	public static string Sample(string name)
	{
		return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample", name);
	}

	public static void Sql(params string[] statements)
	{
		using (OdbcConnection connection = new OdbcConnection("DSN=" + Dsn + ";"))
		{
			connection.Open();
			foreach (string statement in statements)
			{
				new OdbcCommand(statement, connection).ExecuteNonQuery();
			}
		}
	}

	public static object Scalar(string query)
	{
		using (OdbcConnection connection = new OdbcConnection("DSN=" + Dsn + ";"))
		{
			connection.Open();
			return new OdbcCommand(query, connection).ExecuteScalar();
		}
	}

	/// <summary>
	/// Saves a new profile as the wizards do and returns it.
	/// </summary>
	public static Profile Save(Profile profile, string name)
	{
		profile.Name = name + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
		ProfileManager.SaveProfile(profile);
		return profile;
	}
}
