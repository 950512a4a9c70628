using System.Windows.Forms;
using TalveVo.DataProviders;
using TalveVo.Profiles;

namespace TalveVo.UI
{
    /// <summary>
    /// Edit wizard for XML import profiles, starting at the XML edit pane.
    /// </summary>
    internal class EditXmlProfileWizard : WizardController
    {
        private Profile prevProfile;

        public EditXmlProfileWizard(IWin32Window owner, Profile profile, bool isBatch)
            : base(owner, WizardMode.Edit, isBatch)
        {
            LooseProfile = profile;
            // Snapshot taken before any pane can change the profile.
            prevProfile = (Profile) profile.Clone();
        }

        public override void GoCancel()
        {
            // Closes without saving. The file pane writes its path into the provider when Next is
            // pressed, so the snapshot's provider is put back; the other panes write only on Done.
            LooseProfile.Provider = prevProfile.Provider;
            Frame.Close();
        }

        /// <summary>
        /// Saves only when the current pane validates; otherwise the wizard stays open.
        /// </summary>
        public override void GoDone()
        {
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
            Start(WizardPaneId.XmlEditProfile, WizardOperation.XmlEditProfile);
        }
    }
}
