/*
 * Picks the file of a file-based ODBC data source, on the import or postback side that the
 * operation selects. The constructor reads the file, the header flag and the source type from that
 * side. Browse fills the text box using a filter for the type, and IsValid requires an existing
 * file. Moving on copies the values back and goes to connection confirmation.
 */
namespace TalveVo.UI.WizardPanes
{
	using System.IO;
	using System.Windows.Forms;
	using TalveVo.DataProviders.Odbc;
	using TalveVo.Profiles;

	/// <summary>
	/// Locates the file of a file-based ODBC data source.
	/// </summary>
	public class LocateOdbcDataSource : WizardPane
	{
		private readonly TextBox textBoxFile;
		private readonly CheckBox checkBoxHeaders;
		/// <summary>
		/// Read once in the constructor and never changed by this pane; SaveToProfile writes it
		/// back unchanged.
		/// </summary>
		private readonly OdbcDataSourceType dataSourceType;

		public LocateOdbcDataSource(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Locate_Odbc_DataSource)
		{
			OdbcDataSource dataSource = PaneLayout.OdbcSide(looseProfile, operation).DataSource;
			dataSourceType = dataSource.DataSourceType;
			textBoxFile = PaneLayout.At(new TextBox(), 8, 68, 250);
			textBoxFile.Name = "textBoxFile";
			textBoxFile.Text = dataSource.DataSourceFile;
			Button buttonBrowse = PaneLayout.At(new Button(), 264, 66, 75);
			buttonBrowse.Text = "&Browse...";
			buttonBrowse.Click += buttonBrowse_Click;
			checkBoxHeaders = PaneLayout.At(new CheckBox(), 8, 96, 300);
			checkBoxHeaders.Text = "The first row contains column headers";
			checkBoxHeaders.Checked = dataSource.HasColumnHeaders;
			// Only Excel and CSV sources show the header option, but its value is still saved for
			// every type.
			checkBoxHeaders.Visible = dataSourceType == OdbcDataSourceType.MsExcel || dataSourceType == OdbcDataSourceType.CsvFile;
			PaneLayout.Fill(this, panel1, textBoxWarning, "Locate Data Source", 345, 170,
				PaneLayout.Instructions("Select the file that holds your orders.", 335, 30),
				PaneLayout.FieldLabel("Data Source File:", 8, 48), textBoxFile, buttonBrowse, checkBoxHeaders);
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				// Any other type, CSV included, gets the CSV filter.
				switch (dataSourceType)
				{
					case OdbcDataSourceType.MsExcel:
						dialog.Filter = "Excel files|*.xls;*.xlsx;*.xlsm;*.xlsb";
						break;
					case OdbcDataSourceType.MsAccess:
						dialog.Filter = "Access files|*.mdb";
						break;
					case OdbcDataSourceType.MsAccess2007:
						dialog.Filter = "Access files|*.mdb;*.accdb";
						break;
					default:
						dialog.Filter = "CSV files|*.csv;*.txt";
						break;
				}
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					textBoxFile.Text = dialog.FileName;
				}
			}
		}

		public override bool IsValid()
		{
			HideWarning();
			// Surrounding spaces are trimmed first; an empty box fails, as File.Exists returns
			// false for it.
			if (!File.Exists(textBoxFile.Text.Trim()))
			{
				ShowWarning("Please select an existing data source file.");
				return false;
			}
			return true;
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			// Saving before returning lets the connection pane read the file and type from the
			// working profile.
			SaveToProfile(LooseProfile);
			return WizardPaneId.OdbcConfirmConnection;
		}

		public override void SaveToProfile(Profile profile)
		{
			OdbcDataSource dataSource = PaneLayout.OdbcSide(profile, Operation).DataSource;
			dataSource.DataSourceFile = textBoxFile.Text.Trim();
			dataSource.HasColumnHeaders = checkBoxHeaders.Checked;
			dataSource.DataSourceType = dataSourceType;
			// Any DSN left on the data source is cleared, leaving only the file set.
			dataSource.Dsn = string.Empty;
		}
	}
}
