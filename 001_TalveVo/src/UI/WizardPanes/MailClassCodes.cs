/*
 * Three code-mapping dialogs over the profile's ODBC provider. Mail class codes use the import or
 * the postback map, depending on IsImportMapping. Tracking service and order status codes use
 * import maps only. Each constructor words the dialog and fills the list from the stored map. The
 * combo gets each host value that has a display name. Save hands the maps to SaveAndClose.
 */
namespace TalveVo.UI.WizardPanes
{
	using TalveVo.Profiles;

	/// <summary>
	/// Maps the user's mail class codes, for the import or the postback side.
	/// </summary>
	internal class MailClassCodes : CodeMappingValues<MailClassMapping>
	{
		public MailClassCodes(WizardPaneId paneId, Profile profile, WizardOperation operation)
			: base(TalveVoBatch.MailClasses, paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Mail_Class_Codes)
		{
			Describe("Mail Class");
			// With "as", a provider that is not an OdbcProvider gives null, and the next map
			// access throws NullReferenceException.
			odbcProvider = profile.Provider as DataProviders.Odbc.OdbcProvider;
			if (IsImportMapping())
			{
				PopulateImportCodeMapping(odbcProvider.Import.MailClassCodes);
			}
			else
			{
				PopulatePostbackCodeMapping(odbcProvider.Postback.MailClassCodes);
			}
			PopulateDisplayNameCombo(TalveVoBatch.MailClasses.GetEnumValues());
		}

		protected override void buttonSave_Click(object sender, System.EventArgs e)
		{
			// Both maps are passed; SaveAndClose writes the postback map only when this is not an
			// import mapping.
			SaveAndClose(odbcProvider.Import.MailClassCodes, odbcProvider.Postback.MailClassCodes);
		}
	}

	/// <summary>
	/// Maps the user's tracking service codes of imported orders.
	/// </summary>
	internal class TrackingCodesPane : CodeMappingValues<int>
	{
		public TrackingCodesPane(WizardPaneId paneId, Profile profile, WizardOperation operation)
			: base(TalveVoBatch.TrackingServices, paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Define_Tracking_Codes)
		{
			Describe("Tracking Service");
			odbcProvider = profile.Provider as DataProviders.Odbc.OdbcProvider;
			PopulateImportCodeMapping(odbcProvider.Import.TrackingServiceCodes);
			PopulateDisplayNameCombo(TalveVoBatch.TrackingServices.GetEnumValues());
		}

		protected override void buttonSave_Click(object sender, System.EventArgs e)
		{
			// A null postback map makes SaveAndClose always write the import map.
			SaveAndClose(odbcProvider.Import.TrackingServiceCodes, null);
		}
	}

	/// <summary>
	/// Maps the user's order status codes; only unprinted orders are imported.
	/// </summary>
	internal class StatusCodesPane : CodeMappingValues<OrderStatus>
	{
		public StatusCodesPane(WizardPaneId paneId, Profile profile, WizardOperation operation)
			: base(TalveVoBatch.StatusCodes, paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Status_Codes)
		{
			Describe("Status");
			odbcProvider = profile.Provider as DataProviders.Odbc.OdbcProvider;
			PopulateImportCodeMapping(odbcProvider.Import.StatusCodes);
			PopulateDisplayNameCombo(TalveVoBatch.StatusCodes.GetEnumValues());
		}

		protected override void buttonSave_Click(object sender, System.EventArgs e)
		{
			SaveAndClose(odbcProvider.Import.StatusCodes, null);
		}
	}
}
