/*
 * Two panes for a profile's name. EditProfileName asks for the name of a new profile, and
 * RenameProfilePane reuses its text box and checks with other wording and buttons, and leads to no
 * further pane. The entered name is trimmed before every use. IsValid rejects an empty name or one
 * that matches another profile, and the name reaches the working profile in GetNextForm or through
 * SaveToProfile.
 */
namespace TalveVo.UI.WizardPanes
{
	using System.Linq;
	using System.Windows.Forms;
	using TalveVo.Profiles;

	/// <summary>
	/// Names a new profile; the profile file is named after it.
	/// </summary>
	public class EditProfileName : WizardPane
	{
		protected TextBox textBoxName;

		public EditProfileName(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: this(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_New_Profile, "Profile Name",
				"Enter a name for this profile. The name identifies the profile when you import orders.")
		{
		}

		protected EditProfileName(WizardPaneId paneId, Profile looseProfile, WizardOperation operation, HelpId helpId, string title, string instructions)
			: base(paneId, looseProfile, operation, helpId)
		{
			textBoxName = PaneLayout.At(new TextBox(), 110, 53, 210);
			textBoxName.Name = "textBoxName";
			// With no name yet, the default is the provider's display prefix followed by "
			// Profile".
			textBoxName.Text = string.IsNullOrEmpty(looseProfile.Name) ? looseProfile.Provider.GetDisplayPrefix() + " Profile" : looseProfile.Name;
			PaneLayout.Fill(this, panel1, textBoxWarning, title, 330, 130,
				PaneLayout.Instructions(instructions, 320, 40), PaneLayout.FieldLabel("Profile Name:", 8, 56), textBoxName);
		}

		protected string ProfileName
		{
			get { return textBoxName.Text.Trim(); }
		}

		public override bool IsValid()
		{
			HideWarning();
			if (ProfileName.Length == 0)
			{
				ShowWarning("Please enter a name for the profile.");
				return false;
			}
			// Profiles with the working profile's own ID are skipped, so keeping a profile's
			// current name passes; any other profile whose name CompareProfileNames rates equal
			// (result 0) fails.
			if (ProfileManager.GetLatestSingleScanProfiles().Any(p => !p.HasId(LooseProfile.ID) && ProfileManager.CompareProfileNames(p.Name, ProfileName) == 0))
			{
				ShowWarning("Please choose another name. A profile with this name already exists.");
				return false;
			}
			return true;
		}

		public override NavigationButtons GetNavButtons(WizardOperation operation)
		{
			// Back is hidden for Manual-provider profiles; Next is always shown, while Done and
			// Save are not.
			return PaneLayout.Buttons(LooseProfile.Provider.ProviderType != ProviderType.Manual, true, false, false);
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			// The name goes onto the working profile here, before the next pane opens.
			LooseProfile.Name = ProfileName;
			return WizardPaneId.ReturnAddressHiddenPostage;
		}

		public override void SaveToProfile(Profile profile)
		{
			profile.Name = ProfileName;
		}
	}

	/// <summary>
	/// Renames an existing profile.
	/// </summary>
	public class RenameProfilePane : EditProfileName
	{
		public RenameProfilePane(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Rename_Profile, "Rename Profile",
				"Enter the new name for this profile.")
		{
		}

		public override NavigationButtons GetNavButtons(WizardOperation operation)
		{
			// A rename ends on this pane, so only Done is shown, besides Cancel and Help.
			return PaneLayout.Buttons(false, false, true, false);
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			return WizardPaneId.NOFORM;
		}
	}
}
