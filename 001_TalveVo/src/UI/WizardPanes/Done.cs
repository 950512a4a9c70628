/*
 * The last page of a wizard. Its text names the working profile as it stood when the pane was
 * built.
 */
namespace TalveVo.UI.WizardPanes
{
	using TalveVo.Profiles;

	/// <summary>
	/// The closing page of a wizard.
	/// </summary>
	public class Done : WizardPane
	{
		public Done(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Done)
		{
			PaneLayout.Fill(this, panel1, textBoxWarning, "Done", 330, 120,
				PaneLayout.Instructions("Your profile \"" + looseProfile.Name + "\" is set up. Click Done to save it.", 320, 40));
		}

		public override NavigationButtons GetNavButtons(WizardOperation operation)
		{
			// Back and Done only; Buttons always adds Cancel and Help.
			return PaneLayout.Buttons(true, false, true, false);
		}
	}
}
