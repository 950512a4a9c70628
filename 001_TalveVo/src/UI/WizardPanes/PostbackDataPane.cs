namespace TalveVo.UI.WizardPanes
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using TalveVo.DataProviders.Odbc;
	using TalveVo.Profiles;

	/// <summary>
	/// Maps the results of printed orders to the columns of the postback table. OrderId is the
	/// column that finds the row to write.
	/// </summary>
	public class PostbackDataPane : WizardPane
	{
		/// <summary>
		/// Sets the order of the rows in the field panel, one label and dropdown per entry, 26
		/// pixels apart. With 25 entries the last row starts at y 628, far past the 230-pixel
		/// panel, so the panel scrolls. A repeated entry would throw on fieldCombos.Add.
		/// </summary>
		private static readonly OdbcFieldId[] PostbackFields =
		{
			OdbcFieldId.OrderId, OdbcFieldId.TransactionId, OdbcFieldId.TrackingNumber, OdbcFieldId.PostageAmount,
			OdbcFieldId.CostCode, OdbcFieldId.MailDate, OdbcFieldId.PrintDate, OdbcFieldId.InsuranceFee,
			OdbcFieldId.InsuredValue, OdbcFieldId.Weight, OdbcFieldId.Mailpiece, OdbcFieldId.MailClass, OdbcFieldId.Status,
			OdbcFieldId.RecipientFullName, OdbcFieldId.RecipientFirstName, OdbcFieldId.RecipientLastName,
			OdbcFieldId.RecipientCompany, OdbcFieldId.RecipientAddress1, OdbcFieldId.RecipientAddress2,
			OdbcFieldId.RecipientCity, OdbcFieldId.RecipientState, OdbcFieldId.RecipientZip, OdbcFieldId.RecipientCountry,
			OdbcFieldId.RecipientPhone, OdbcFieldId.RecipientEmail
		};

		private readonly OdbcProvider odbcProvider;
		private readonly DataSourceInfo dataSourceInfo;
		private readonly ComboBox comboBoxDbTables;
		/// <summary>
		/// Keyed by field, so IsValid, MappedFields and SaveToProfile reach a field's dropdown
		/// directly, while LoadColumns refills all of them together.
		/// </summary>
		private readonly Dictionary<OdbcFieldId, ComboBox> fieldCombos = new Dictionary<OdbcFieldId, ComboBox>();
		private readonly TextBox textBoxMailDateFormat;
		private readonly TextBox textBoxPrintDateFormat;

		public PostbackDataPane(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Postback_Data)
		{
			// Kept so the date format boxes can be seeded and SaveToProfile can copy the working
			// profile's weight unit. The cast throws InvalidCastException for any other provider
			// type.
			odbcProvider = (OdbcProvider)looseProfile.Provider;
			FieldMapping postback = PaneLayout.OdbcSide(looseProfile, operation);

			comboBoxDbTables = PaneLayout.At(new ComboBox(), 110, 44, 250);
			comboBoxDbTables.Name = "comboBoxDbTables";
			comboBoxDbTables.DropDownStyle = ComboBoxStyle.DropDownList;
			// The handler also runs when the constructor sets SelectedIndex, and that is how the
			// dropdowns get their columns before the stored mapping is applied.
			comboBoxDbTables.SelectedIndexChanged += delegate { LoadColumns(); };

			Panel panelFields = PaneLayout.At(new Panel(), 0, 72, 380);
			panelFields.Height = 230;
			panelFields.AutoScroll = true;
			panelFields.BorderStyle = BorderStyle.FixedSingle;
			for (int i = 0; i < PostbackFields.Length; i++)
			{
				Label label = new Label();
				label.Text = PostbackFields[i].ToString();
				// Row i puts the label at y 7 + 26i and its dropdown at y 4 + 26i, so row 2 lands
				// at 59 and 56.
				label.Location = new Point(4, 7 + 26 * i);
				label.AutoSize = true;
				ComboBox combo = PaneLayout.At(new ComboBox(), 150, 4 + 26 * i, 200);
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
				combo.Name = "comboBox" + PostbackFields[i];
				fieldCombos.Add(PostbackFields[i], combo);
				panelFields.Controls.Add(label);
				panelFields.Controls.Add(combo);
			}

			// Each code button opens its pane modally on the working profile and operation. The
			// buttons sit at x 0, 95 and 190.
			Button buttonMailpiece = CodeButton("Mailpiece...", 0, delegate { ShowDialog(new MailPieceCodes(WizardPaneId.OdbcMailpieceCodes, LooseProfile, Operation)); });
			Button buttonMailClass = CodeButton("Mail Class...", 95, delegate { ShowDialog(new MailClassCodes(WizardPaneId.OdbcMailClassCodes, LooseProfile, Operation)); });
			Button buttonWeight = CodeButton("Weight...", 190, delegate { ShowDialog(new DefineWeightUnit(WizardPaneId.OdbcWeightUnit, LooseProfile, Operation)); });
			textBoxMailDateFormat = PaneLayout.At(new TextBox(), 110, 340, 150);
			textBoxMailDateFormat.Text = odbcProvider.MailDateFormat;
			textBoxPrintDateFormat = PaneLayout.At(new TextBox(), 110, 366, 150);
			textBoxPrintDateFormat.Text = odbcProvider.PrintDateFormat;

			PaneLayout.Fill(this, panel1, textBoxWarning, "Postback Data", 380, 440,
				PaneLayout.Instructions("Choose the table and a column for each result of a printed order. The Order ID column finds the row to update.", 370, 36),
				PaneLayout.FieldLabel("Table:", 8, 47), comboBoxDbTables, panelFields, buttonMailpiece, buttonMailClass, buttonWeight,
				PaneLayout.FieldLabel("Mail Date:", 8, 343), textBoxMailDateFormat,
				PaneLayout.FieldLabel("Print Date:", 8, 369), textBoxPrintDateFormat);

			dataSourceInfo = new DataSourceInfo(postback.DataSource.ConnectionString);
			try
			{
				// If listing fails, the warning is shown and the table list stays empty, so no
				// stored table can be selected and IsValid asks for one.
				dataSourceInfo.GetTableNames(true);
				comboBoxDbTables.Items.AddRange(dataSourceInfo.TableNames.ToArray());
			}
			catch (Exception e)
			{
				SmuiApi.LogMessage(e);
				ShowWarning("The tables of the data source could not be listed: " + e.Message);
			}
			comboBoxDbTables.SelectedIndex = comboBoxDbTables.FindStringExact(postback.DataSource.TableName ?? string.Empty);
			foreach (KeyValuePair<OdbcFieldId, string> mapping in postback.FieldMap)
			{
				ComboBox combo;
				// Stored fields that have no dropdown here are skipped. A stored column the table
				// no longer has gives index -1, which counts as unmapped.
				if (fieldCombos.TryGetValue(mapping.Key, out combo))
				{
					combo.SelectedIndex = combo.FindStringExact(mapping.Value);
				}
			}
		}

		private Button CodeButton(string text, int x, EventHandler click)
		{
			Button button = PaneLayout.At(new Button(), x, 308, 90);
			button.Text = text;
			button.Click += click;
			return button;
		}

		private static void ShowDialog(WizardPane dialog)
		{
			// ShowDialog blocks until the child pane closes. A form shown modally is not disposed
			// when it closes, so it is disposed here.
			dialog.ShowDialog();
			dialog.Dispose();
		}

		private void LoadColumns()
		{
			string[] columns = new[] { "<none>" }.Concat(dataSourceInfo.TableColumns(comboBoxDbTables.Text)).ToArray();
			foreach (ComboBox combo in fieldCombos.Values)
			{
				combo.Items.Clear();
				combo.Items.AddRange(columns);
			}
		}

		private IEnumerable<OdbcFieldId> MappedFields
		{
			get { return fieldCombos.Where(f => f.Value.SelectedIndex > 0).Select(f => f.Key); }
		}

		public override bool IsValid()
		{
			HideWarning();
			FieldMapping postback = PaneLayout.OdbcSide(LooseProfile, Operation);
			if (comboBoxDbTables.SelectedIndex < 0)
			{
				ShowWarning("Please select a Database Table.");
				return false;
			}
			if (!MappedFields.Contains(OdbcFieldId.OrderId))
			{
				ShowWarning("Please map the Order ID to a field in the database table.");
				return false;
			}
			// OrderId is known to be mapped by this point, so a count below 2 means nothing else
			// would be written back; OrderId plus TrackingNumber passes.
			if (MappedFields.Count() < 2)
			{
				ShowWarning("Please map at least one value to post back besides the Order ID.");
				return false;
			}
			// Codes are required only for mapped fields, so an unmapped Mailpiece passes even with
			// no codes.
			if (MappedFields.Contains(OdbcFieldId.Mailpiece) && postback.MailpieceCodes.Count == 0)
			{
				ShowWarning("Please create mapping codes for the Mailpiece by clicking on the Mailpiece button.");
				return false;
			}
			if (MappedFields.Contains(OdbcFieldId.MailClass) && postback.MailClassCodes.Count == 0)
			{
				ShowWarning("Please create mapping codes for the Mail Class by clicking on the Mail Class button.");
				return false;
			}
			return true;
		}

		public override NavigationButtons GetNavButtons(WizardOperation operation)
		{
			bool isNew = operation == WizardOperation.OdbcNewProfile_PostbackDataSource;
			return PaneLayout.Buttons(isNew, isNew, false, !isNew);
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			// Only the new-profile postback flow moves on, to the profile name page; every other
			// operation gets NOFORM. Nothing is saved to the working profile at this step.
			return Operation == WizardOperation.OdbcNewProfile_PostbackDataSource ? WizardPaneId.EditProfileName : WizardPaneId.NOFORM;
		}

		public override void SaveToProfile(Profile profile)
		{
			FieldMapping source = PaneLayout.OdbcSide(LooseProfile, Operation);
			// The clones below keep the saved profile from sharing the working profile's data
			// source and code maps.
			FieldMapping target = PaneLayout.OdbcSide(profile, Operation);
			OdbcProvider provider = (OdbcProvider)profile.Provider;
			provider.PostbackEnabled = true;
			provider.MailDateFormat = textBoxMailDateFormat.Text.Trim();
			provider.PrintDateFormat = textBoxPrintDateFormat.Text.Trim();
			provider.WeightUnit = odbcProvider.WeightUnit;
			target.DataSource = (OdbcDataSource)source.DataSource.Clone();
			// The table name is taken from the dropdown's text, not from the cloned data source.
			target.DataSource.TableName = comboBoxDbTables.Text;
			target.MailpieceCodes = (StringMap)source.MailpieceCodes.Clone();
			target.MailClassCodes = (StringMap)source.MailClassCodes.Clone();
			FieldIdMap fieldMap = new FieldIdMap();
			foreach (OdbcFieldId field in MappedFields)
			{
				fieldMap.Add(field, fieldCombos[field].Text);
			}
			target.FieldMap = fieldMap;
		}
	}
}
