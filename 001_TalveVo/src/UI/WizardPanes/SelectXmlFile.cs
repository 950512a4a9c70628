/*
 * Provides the XML file page of the wizard in two forms that share one layout: SelectXmlFile for a
 * new profile and EditXmlProfile for an existing one. EditXmlProfile passes its own help topic,
 * title and instructions through the protected constructor. Both forms seed the box from the
 * working profile's XmlPath and check the trimmed path with XmlProvider. Both also save the path
 * to the working profile before naming the next pane.
 */
namespace TalveVo.UI.WizardPanes
{
	using System.Windows.Forms;
	using TalveVo.DataProviders.Xml;
	using TalveVo.Profiles;

	/// <summary>
	/// Selects the XML order file of a new XML profile.
	/// </summary>
	public class SelectXmlFile : WizardPane
	{
		protected readonly TextBox textBoxFile;

		public SelectXmlFile(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: this(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Select_Xml_File, "Select XML File",
				"Select the XML file that holds your orders, in the batch XML format or the DAZzle format.")
		{
		}

		protected SelectXmlFile(WizardPaneId paneId, Profile looseProfile, WizardOperation operation, HelpId helpId, string title, string instructions)
			: base(paneId, looseProfile, operation, helpId)
		{
			textBoxFile = PaneLayout.At(new TextBox(), 8, 68, 250);
			textBoxFile.Name = "textBoxFile";
			// The working profile's provider must be an XmlProvider, or this cast throws.
			textBoxFile.Text = ((XmlProvider)looseProfile.Provider).XmlPath;
			Button buttonBrowse = PaneLayout.At(new Button(), 264, 66, 75);
			buttonBrowse.Text = "&Browse...";
			buttonBrowse.Click += buttonBrowse_Click;
			PaneLayout.Fill(this, panel1, textBoxWarning, title, 345, 150,
				PaneLayout.Instructions(instructions, 335, 36), PaneLayout.FieldLabel("XML File:", 8, 48), textBoxFile, buttonBrowse);
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "XML files|*.xml|All files|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					textBoxFile.Text = dialog.FileName;
				}
			}
		}

		public override bool IsValid()
		{
			HideWarning();
			string message = XmlProvider.GetValidationMessage(textBoxFile.Text.Trim());
			// An empty validation message means the path passed; any other text is shown as the
			// warning.
			if (message.Length > 0)
			{
				ShowWarning(message);
				return false;
			}
			return true;
		}

		public override NavigationButtons GetNavButtons(WizardOperation operation)
		{
			return PaneLayout.Buttons(false, true, false, false);
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			// Saving here puts the trimmed path on the working profile before the wizard moves on
			// to the name page.
			SaveToProfile(LooseProfile);
			return WizardPaneId.EditProfileName;
		}

		public override void SaveToProfile(Profile profile)
		{
			((XmlProvider)profile.Provider).XmlPath = textBoxFile.Text.Trim();
		}
	}

	/// <summary>
	/// The first page of an XML profile's edit wizard: the profile's order file.
	/// </summary>
	public class EditXmlProfile : SelectXmlFile
	{
		public EditXmlProfile(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Edit_Xml_Profile, "Edit Profile",
				"Profile \"" + looseProfile.Name + "\" imports orders from this XML file. Click Next for the profile options.")
		{
		}

		public override NavigationButtons GetNavButtons(WizardOperation operation)
		{
			return PaneLayout.Buttons(false, true, true, false);
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			SaveToProfile(LooseProfile);
			// Editing goes on to the return address options instead of the name page.
			return WizardPaneId.ReturnAddressHiddenPostage;
		}
	}
}
