/*
 * Runs the profile wizard straight at the batch field-mapping pane to activate an ODBC profile.
 * GoSave writes the crumbs into the profile and saves it only when the current pane is valid,
 * while GoCancel closes without saving.
 */
using System.Windows.Forms;

using TalveVo.Profiles;
using TalveVo.DataProviders.Odbc;

namespace TalveVo.UI
{
    class ActivateOdbcProfileWizard : WizardController
    {
        Profile prevProfile;
        /// <summary>
        /// Run returns this flag after Start; only a validated save sets it to true.
        /// </summary>
        bool completed;

        public ActivateOdbcProfileWizard(IWin32Window owner, Profile profile, bool isBatch)
            : base(owner, WizardMode.Edit, isBatch)
        {
            LooseProfile = profile;
            prevProfile = (Profile)profile.Clone();
            completed = false;
        }
        public override void Start()
        {
            Start(WizardPaneId.OdbcMapFieldsBatch, WizardOperation.OdbcEditProfile_ActivateProfile);
        }
        public override void GoSave()
        {
            if(CurrentPane.IsValid())
            {
                SaveCrumbsToProfile(LooseProfile);
                ProfileManager.SaveProfile(LooseProfile);
                completed = true;
                Frame.Close();
            }
        }
        public override void GoCancel()
        {
            completed = false;
            Frame.Close();
        }
        public static bool Run(IWin32Window owner, Profile profile, bool isBatch)
        {
            ActivateOdbcProfileWizard wiz = new ActivateOdbcProfileWizard(owner, profile, isBatch);
            wiz.Start();
            return wiz.completed;
        }
    }
}
