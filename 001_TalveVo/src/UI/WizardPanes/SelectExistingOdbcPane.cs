/*
 * Shows the ODBC data sources of this computer and lets the user pick one, with the list and the
 * user and password boxes seeded from the data source on the ODBC side that the operation selects.
 * GetNextForm writes the choice into the working profile before naming the next pane. As a result,
 * the postback data pane, which reads that side's connection string, starts from the new source.
 */
namespace TalveVo.UI.WizardPanes
{
	using System;
	using System.Windows.Forms;
	using TalveVo.DataProviders.Odbc;
	using TalveVo.Profiles;

	/// <summary>
	/// Picks an ODBC data source name (DSN) of this computer, with an optional user and password.
	/// </summary>
	public class SelectExistingOdbcPane : WizardPane
	{
		private readonly ListBox listBoxDsn;
		private readonly TextBox textBoxUser;
		private readonly TextBox textBoxPassword;

		public SelectExistingOdbcPane(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Select_Existing_Odbc)
		{
			OdbcDataSource dataSource = PaneLayout.OdbcSide(looseProfile, operation).DataSource;
			listBoxDsn = PaneLayout.At(new ListBox(), 8, 44, 330);
			listBoxDsn.Name = "listBoxDsn";
			listBoxDsn.Height = 108;
			textBoxUser = PaneLayout.At(new TextBox(), 110, 160, 228);
			textBoxUser.Text = dataSource.Username;
			textBoxPassword = PaneLayout.At(new TextBox(), 110, 186, 228);
			textBoxPassword.UseSystemPasswordChar = true;
			textBoxPassword.Text = dataSource.Password;
			PaneLayout.Fill(this, panel1, textBoxWarning, "Select Existing Data Source", 345, 260,
				PaneLayout.Instructions("Select the ODBC data source that holds your orders. Enter a user name and password if the data source needs them.", 335, 36),
				listBoxDsn, PaneLayout.FieldLabel("User Name:", 8, 163), textBoxUser, PaneLayout.FieldLabel("Password:", 8, 189), textBoxPassword);
			try
			{
				listBoxDsn.Items.AddRange(OdbcApi.GetDataSources());
				// If the stored DSN is not in the list, nothing is selected and IsValid asks for
				// one. A listing failure leaves the list empty and shows a warning.
				listBoxDsn.SelectedItem = dataSource.Dsn;
			}
			catch (Exception e)
			{
				SmuiApi.LogMessage(e);
				ShowWarning("The ODBC data sources could not be listed: " + e.Message);
			}
		}

		public override bool IsValid()
		{
			HideWarning();
			if (listBoxDsn.SelectedIndex < 0)
			{
				ShowWarning("Please select a data source.");
				return false;
			}
			return true;
		}

		public override NavigationButtons GetNavButtons(WizardOperation operation)
		{
			bool isNew = operation == WizardOperation.OdbcNewProfile || operation == WizardOperation.OdbcNewProfile_PostbackDataSource;
			// The first flag is always set and the fourth never is; new-profile flows set the
			// second flag, other operations the third.
			return PaneLayout.Buttons(true, isNew, !isNew, false);
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			// Saving here puts the choice on the working profile before the next pane is built.
			SaveToProfile(LooseProfile);
			switch (Operation)
			{
				case WizardOperation.OdbcNewProfile:
					return WizardPaneId.OdbcMapFields;
				case WizardOperation.OdbcNewProfile_PostbackDataSource:
					return WizardPaneId.OdbcPostbackData;
				default:
					return WizardPaneId.NOFORM;
			}
		}

		public override void SaveToProfile(Profile profile)
		{
			OdbcDataSource dataSource = PaneLayout.OdbcSide(profile, Operation).DataSource;
			dataSource.Dsn = (string)listBoxDsn.SelectedItem;
			dataSource.Username = textBoxUser.Text.Trim();
			dataSource.Password = textBoxPassword.Text;
			// Sets the type to Advanced and clears DataSourceFile, so the source is described only
			// by the DSN fields and the connection string.
			dataSource.DataSourceType = OdbcDataSourceType.Advanced;
			dataSource.DataSourceFile = string.Empty;
			// Only non-empty parts are added: DSN Orders with user clerk and no password gives
			// "DSN=Orders;UID=clerk;". The user name is trimmed, but the password is kept as
			// typed.
			dataSource.ConnectionString = "DSN=" + dataSource.Dsn + ";"
				+ (dataSource.Username.Length > 0 ? "UID=" + dataSource.Username + ";" : string.Empty)
				+ (dataSource.Password.Length > 0 ? "PWD=" + dataSource.Password + ";" : string.Empty);
		}
	}
}
