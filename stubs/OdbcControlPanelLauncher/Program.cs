// Stand-in for the host's OdbcControlPanelLauncher.exe, which opens the system's ODBC data-source
// administrator. Here it starts unixODBC's administrator program when one is installed, and else
// says where unixODBC keeps its data-source files. The argument (the owner window) is not used.
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

static class OdbcControlPanelLauncher
{
	static int Main(string[] args)
	{
		foreach (string administrator in new[] { "ODBCManageDataSourcesQ5", "ODBCManageDataSourcesQ4" })
		{
			try
			{
				Process.Start(administrator);
				return 0;
			}
			catch (Win32Exception)
			{
			}
		}
		string files;
		try
		{
			Process odbcinst = Process.Start(new ProcessStartInfo("odbcinst", "-j") { UseShellExecute = false, RedirectStandardOutput = true });
			files = odbcinst.StandardOutput.ReadToEnd();
			odbcinst.WaitForExit();
		}
		catch (Win32Exception)
		{
			files = "unixODBC's odbcinst is not installed.";
		}
		MessageBox.Show("No ODBC administrator program is installed. Add your data source to one of the ODBC data-source files, then select it in the wizard.\n\n" + files,
			"ODBC Data Sources", MessageBoxButtons.OK, MessageBoxIcon.Information);
		return 0;
	}
}
