/*
 * Offers the five ODBC data source kinds as radio buttons. Selection starts from the new-profile
 * wizard's DataSourceType, or otherwise from the stored type on the operation's side. Moving on
 * stores the chosen type, then goes to the advanced pane for Advanced and to file location for
 * every other kind.
 */
namespace TalveVo.UI.WizardPanes
{
	using System.Linq;
	using System.Windows.Forms;
	using TalveVo.DataProviders.Odbc;
	using TalveVo.Profiles;

	/// <summary>
	/// Chooses the kind of a new ODBC data source.
	/// </summary>
	public class NewOdbcPane : WizardPane
	{
		/// <summary>
		/// Types, TypeNames and radioButtons are parallel: index i of each must describe the same
		/// kind, so the first two arrays need the same length and order.
		/// </summary>
		private static readonly OdbcDataSourceType[] Types =
			{ OdbcDataSourceType.MsExcel, OdbcDataSourceType.MsAccess, OdbcDataSourceType.MsAccess2007, OdbcDataSourceType.CsvFile, OdbcDataSourceType.Advanced };
		private static readonly string[] TypeNames =
			{ "Microsoft Excel workbook", "Microsoft Access database (*.mdb)", "Microsoft Access 2007 database (*.mdb, *.accdb)", "Comma separated values file (*.csv)", "Other ODBC data source (advanced)" };
		private readonly RadioButton[] radioButtons = new RadioButton[Types.Length];

		public NewOdbcPane(WizardPaneId paneId, Profile looseProfile, WizardOperation operation, WizardController controller)
			: base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Create_New_Odbc_DataSource)
		{
			NewProfileWizard newProfileWizard = controller as NewProfileWizard;
			OdbcDataSourceType current = PaneLayout.OdbcSide(looseProfile, operation).DataSource.DataSourceType;
			if (newProfileWizard != null)
			{
				current = newProfileWizard.DataSourceType;
			}
			for (int i = 0; i < Types.Length; i++)
			{
				// Buttons stack 22 pixels apart: y is 48, 70, 92, 114 and 136 for the five kinds.
				radioButtons[i] = PaneLayout.At(new RadioButton(), 30, 48 + 22 * i, 300);
				radioButtons[i].Text = TypeNames[i];
				radioButtons[i].Checked = Types[i] == current;
			}
			// A type not in Types leaves every button unchecked, so the first kind (Excel) is
			// chosen instead, giving SelectedType a checked button to find.
			if (!radioButtons.Any(r => r.Checked))
			{
				radioButtons[0].Checked = true;
			}
			PaneLayout.Fill(this, panel1, textBoxWarning, "Create New Data Source", 340, 210,
				new Control[] { PaneLayout.Instructions("Select the kind of data source that holds your orders.", 330, 38) }.Concat(radioButtons).ToArray());
		}

		private OdbcDataSourceType SelectedType
		{
			get { return Types[System.Array.FindIndex(radioButtons, r => r.Checked)]; }
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			// Storing the type first lets the next pane read it from the working profile.
			SaveToProfile(LooseProfile);
			return SelectedType == OdbcDataSourceType.Advanced ? WizardPaneId.OdbcAdvanced : WizardPaneId.OdbcLocateDataSource;
		}

		public override void SaveToProfile(Profile profile)
		{
			PaneLayout.OdbcSide(profile, Operation).DataSource.DataSourceType = SelectedType;
		}
	}
}
