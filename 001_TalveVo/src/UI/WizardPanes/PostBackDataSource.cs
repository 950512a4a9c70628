/*
 * Chooses where printed orders' results go for an ODBC profile: nowhere, the import data source,
 * or another one. GetNextForm records the choice on the working profile and routes it. None leads
 * to the profile name; same copies the import source to the postback side and leads to postback
 * data; other leads to setting a data source. SaveToProfile carries the flag and other provider
 * settings from the working profile to a given profile.
 */
namespace TalveVo.UI.WizardPanes
{
	using TalveVo.DataProviders.Odbc;
	using TalveVo.Profiles;
	using System.Windows.Forms;

	/// <summary>
	/// Decides whether the results of printed orders are written back, and to which data source.
	/// </summary>
	public class PostBackDataSource : WizardPane
	{
		private readonly RadioButton radioButtonNone;
		private readonly RadioButton radioButtonSame;
		private readonly RadioButton radioButtonOther;

		public PostBackDataSource(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Postback_DataSource)
		{
			radioButtonNone = PaneLayout.At(new RadioButton(), 30, 48, 300);
			radioButtonNone.Text = "Do not post back";
			radioButtonSame = PaneLayout.At(new RadioButton(), 30, 70, 300);
			radioButtonSame.Text = "Post back to the same data source";
			// Same is the starting choice; the provider's stored PostbackEnabled is not read.
			radioButtonSame.Checked = true;
			radioButtonOther = PaneLayout.At(new RadioButton(), 30, 92, 300);
			radioButtonOther.Text = "Post back to a different data source";
			PaneLayout.Fill(this, panel1, textBoxWarning, "Post Back Data Source", 340, 165,
				PaneLayout.Instructions("After orders are printed, their tracking numbers, postage and dates can be written back to a database table.", 330, 38),
				radioButtonNone, radioButtonSame, radioButtonOther);
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			OdbcProvider provider = (OdbcProvider)LooseProfile.Provider;
			provider.PostbackEnabled = !radioButtonNone.Checked;
			if (radioButtonNone.Checked)
			{
				return WizardPaneId.EditProfileName;
			}
			// For postback operations OdbcSide creates an empty Postback mapping when the provider
			// has none.
			FieldMapping postback = PaneLayout.OdbcSide(LooseProfile, Operation);
			if (radioButtonSame.Checked)
			{
				// The postback side gets the result of Clone rather than the import's own data
				// source object.
				postback.DataSource = (OdbcDataSource)provider.Import.DataSource.Clone();
				return WizardPaneId.OdbcPostbackData;
			}
			return WizardPaneId.OdbcSetDataSource;
		}

		/// <summary>
		/// Also carries the provider settings that the mapping dialogs keep on the working profile.
		/// </summary>
		public override void SaveToProfile(Profile profile)
		{
			// The source is always the working profile, whichever profile is passed in.
			OdbcProvider source = (OdbcProvider)LooseProfile.Provider;
			OdbcProvider target = (OdbcProvider)profile.Provider;
			target.PostbackEnabled = !radioButtonNone.Checked;
			target.WeightUnit = source.WeightUnit;
			// OrderIdOptions is cloned rather than assigned, unlike the plain values around it.
			target.OrderIdOptions = (DataProviders.Odbc.OrderIdOptions)source.OrderIdOptions.Clone();
			target.MailDateFormat = source.MailDateFormat;
			target.PrintDateFormat = source.PrintDateFormat;
			target.UseSenderPhoneAsDefault = source.UseSenderPhoneAsDefault;
		}
	}
}
