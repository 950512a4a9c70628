/*
 * A small notice dialog: Fill lays out one instruction in panel1, and two buttons sit below it: an
 * OK button that is the accept button, and a help button.
 */
namespace TalveVo.UI.WizardPanes
{
	using System.Windows.Forms;
	using TalveVo.Profiles;

	/// <summary>
	/// Tells the user that the columns were matched automatically.
	/// </summary>
	public class AutoMatchingDone : WizardPane
	{
		public AutoMatchingDone(WizardPaneId paneId, Profile profile, WizardOperation operation)
			: base(paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Auto_Matching_Done)
		{
			PaneLayout.Fill(this, panel1, textBoxWarning, "Auto-Matching Done", 330, 60,
				PaneLayout.Instructions("Auto-matching is done. Please review the matched fields and map any remaining ones.", 320, 40));
			// Fill leaves the client area at 355 by 85 (the 330 by 60 panel plus 25); raising it
			// to 120 first puts the buttons at y 85, since DialogButton places them 35 pixels
			// above the bottom.
			ClientSize = new System.Drawing.Size(355, 120);
			AcceptButton = PaneLayout.DialogButton(this, "&OK", 236, DialogResult.OK, null);
			PaneLayout.DialogButton(this, string.Empty, 317, DialogResult.None, delegate { GoHelp(); });
		}
	}
}
