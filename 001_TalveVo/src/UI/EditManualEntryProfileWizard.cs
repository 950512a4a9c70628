/*
 * Runs the edit wizard for an existing manual-entry profile, starting at the return address and
 * hidden postage pane. Done saves and closes, while Cancel closes without calling the save.
 */
using System.Windows.Forms;
using TalveVo.DataProviders;
using TalveVo.Profiles;

namespace TalveVo.UI
{
    internal class EditManualEntryProfileWizard : WizardController
    {
        private Profile prevProfile;

        public EditManualEntryProfileWizard(IWin32Window owner, Profile profile, bool isBatch) : base(owner, WizardMode.Edit, isBatch)
        {
            LooseProfile = profile;
            prevProfile = (Profile) profile.Clone();
        }

        public override void GoCancel()
        {
            Frame.Close();
        }

        public override void GoDone()
        {
            // An invalid pane keeps the wizard open. Otherwise the crumbs are written into the
            // profile before it is saved, so the save includes the wizard's edits.
            if (CurrentPane.IsValid())
            {
                SaveCrumbsToProfile(LooseProfile);
                ProfileManager.SaveProfile(LooseProfile);
                Frame.Close();
            }
        }

        public override void GoNext()
        {
            base.GoNext();
        }

        public override void Start()
        {
            Start(WizardPaneId.ReturnAddressHiddenPostage, WizardOperation.ManualEntryEditProfile);
        }
    }
}
