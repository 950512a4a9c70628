/*
 * Edits the weight unit stored on an ODBC profile's provider. The two radio buttons start from the
 * provider's WeightUnit, and Save writes the choice back to that same provider object and saves
 * the working profile to disk unless a new ODBC profile is still being built.
 */
namespace TalveVo.UI.WizardPanes
{
	using System.Windows.Forms;
	using TalveVo.DataProviders.Odbc;
	using TalveVo.Profiles;

	/// <summary>
	/// Chooses whether the weight column holds ounces or pounds.
	/// </summary>
	public class DefineWeightUnit : WizardPane
	{
		private readonly OdbcProvider odbcProvider;
		private readonly RadioButton radioButtonOunces;
		private readonly RadioButton radioButtonPounds;

		public DefineWeightUnit(WizardPaneId paneId, Profile profile, WizardOperation operation)
			: base(paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Define_Weight_Unit)
		{
			// The cast throws InvalidCastException unless the profile's provider is an
			// OdbcProvider.
			odbcProvider = (OdbcProvider)profile.Provider;
			radioButtonOunces = PaneLayout.At(new RadioButton(), 30, 44, 200);
			radioButtonOunces.Text = "Ounces";
			radioButtonOunces.Checked = odbcProvider.WeightUnit == WeightUnit.Ounces;
			radioButtonPounds = PaneLayout.At(new RadioButton(), 30, 66, 200);
			radioButtonPounds.Text = "Pounds";
			radioButtonPounds.Checked = odbcProvider.WeightUnit == WeightUnit.Pounds;
			PaneLayout.Fill(this, panel1, textBoxWarning, "Weight Unit", 330, 100,
				PaneLayout.Instructions("Select the unit of the weights in your data source.", 320, 36), radioButtonOunces, radioButtonPounds);
			// Fill set 125 (100 plus 25); the extra height must exist before the buttons are made,
			// because DialogButton reads ClientSize.Height to place them at y 125.
			ClientSize = new System.Drawing.Size(355, 160);
			PaneLayout.DialogButton(this, "&Save", 155, DialogResult.OK, buttonSave_Click);
			CancelButton = PaneLayout.DialogButton(this, "&Cancel", 236, DialogResult.Cancel, null);
			PaneLayout.DialogButton(this, string.Empty, 317, DialogResult.None, delegate { GoHelp(); });
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// Pounds only when its button is checked; anything else, including neither button
			// checked, is stored as Ounces.
			odbcProvider.WeightUnit = radioButtonPounds.Checked ? WeightUnit.Pounds : WeightUnit.Ounces;
			if (!OperationIsOdbcNewProfile())
			{
				ProfileManager.SaveProfile(LooseProfile);
			}
		}
	}
}
