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
			textBox1.Text = "To add a mail class code, use the Add Mail Class Code fields below.  To delete a code, select it in the table below and press the DELETE key on your keyboard.";
			textBox1.TabStop = false;
			groupBox1.Text = "Add Mail Class Code";
			Text = "Mail Class Codes";
			listViewCodes.Columns[1].Text = "Mail Class Codes";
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
			if (IsImportMapping())
			{
				SaveToProfileImportMap(odbcProvider.Import.MailClassCodes);
			}
			else
			{
				SaveToProfilePostbackMap(odbcProvider.Postback.MailClassCodes);
			}
			if (!OperationIsOdbcNewProfile())
			{
				ProfileManager.SaveProfile(LooseProfile);
			}
			Close();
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
			textBox1.Text = "To add a tracking service code, use the Add Tracking Service Code fields below.  To delete a code, select it in the table below and press the DELETE key on your keyboard.";
			textBox1.TabStop = false;
			groupBox1.Text = "Add Tracking Service Code";
			Text = "Tracking Service Codes";
			listViewCodes.Columns[1].Text = "Tracking Service Codes";
			odbcProvider = profile.Provider as DataProviders.Odbc.OdbcProvider;
			PopulateImportCodeMapping(odbcProvider.Import.TrackingServiceCodes);
			PopulateDisplayNameCombo(TalveVoBatch.TrackingServices.GetEnumValues());
		}

		protected override void buttonSave_Click(object sender, System.EventArgs e)
		{
			SaveToProfileImportMap(odbcProvider.Import.TrackingServiceCodes);
			if (!OperationIsOdbcNewProfile())
			{
				ProfileManager.SaveProfile(LooseProfile);
			}
			Close();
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
			textBox1.Text = "To add an order status code, use the Add Status Code fields below.  To delete a code, select it in the table below and press the DELETE key on your keyboard.";
			textBox1.TabStop = false;
			groupBox1.Text = "Add Status Code";
			Text = "Status Codes";
			listViewCodes.Columns[1].Text = "Status Codes";
			odbcProvider = profile.Provider as DataProviders.Odbc.OdbcProvider;
			PopulateImportCodeMapping(odbcProvider.Import.StatusCodes);
			PopulateDisplayNameCombo(TalveVoBatch.StatusCodes.GetEnumValues());
		}

		protected override void buttonSave_Click(object sender, System.EventArgs e)
		{
			SaveToProfileImportMap(odbcProvider.Import.StatusCodes);
			if (!OperationIsOdbcNewProfile())
			{
				ProfileManager.SaveProfile(LooseProfile);
			}
			Close();
		}
	}
}
