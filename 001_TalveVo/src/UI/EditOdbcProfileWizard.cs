/*
 * Edits an existing ODBC profile from a hub pane, EditOdbcProfile, which opens a pane for one task
 * through LoadDialogCallback. Done or Save on that task pane saves and returns to the hub. A clone
 * of the profile taken at construction acts as a snapshot of what was last saved. RectifyProfile
 * updates it after each intermediate save, so later comparisons of names and connection strings
 * are made against saved values. Saving from the hub itself writes the profile and closes the
 * frame.
 */
using System.Windows.Forms;

using TalveVo;
using TalveVo.DataProviders.Odbc;
using TalveVo.Profiles;
using TalveVo.UI.WizardPanes;

namespace TalveVo.UI
{
    class EditOdbcProfileWizard : WizardController
    {
        /// <summary>
        /// Apart from its creation here, it is changed only in RectifyProfile, after an
        /// intermediate save.
        /// </summary>
        Profile prevProfile;
        /// <summary>
        /// Starts true, so closing is allowed until GoCancel clears it.
        /// </summary>
        bool closeAllowed = true;

        public EditOdbcProfileWizard(IWin32Window owner, Profile profile, bool isBatch)
            : base(owner, WizardMode.Edit, isBatch)
        {
            LooseProfile = profile;
            prevProfile = (Profile)profile.Clone();
        }
        public override void Start()
        {
            Start(WizardPaneId.OdbcEditProfile, WizardOperation.OdbcEditProfile);
        }
        /// <summary>
        /// Connects the hub pane to LoadDialogCallback so that choosing a task there loads its
        /// pane; other panes are returned unchanged.
        /// </summary>
        protected override WizardPane CreatePane(WizardPaneId form, WizardOperation operation)
        {
         
            WizardPane pane = base.CreatePane(form, operation);
            if (pane is EditOdbcProfile)
            {
                (pane as EditOdbcProfile).SetParentDialogDelegate(new DelegateLoadDialog(LoadDialogCallback));
            }
            return pane;
        }

        // next button
        public override void GoNext()
        {
            base.GoNext();
        }
        // cancel button
        public override void GoCancel()
        {
            // The last crumb's operation shows whether the user is on the hub, which closes the
            // wizard, or on a task pane, which goes back to the first pane without saving.
            if (Crumbs.Last.Pane.Operation == WizardOperation.OdbcEditProfile)
            {
                Frame.Close();
            }
            else
            {
                RestartAtFirstPane();
            }
            // Set in both branches; ContainerEditProfile_FormClosing then refuses the next close
            // once.
            closeAllowed = false;
        }

        public override void GoSave()
        {
            GoDone();
        }

        public override void GoDone()
        {
            // An invalid pane leaves the wizard where it is, with nothing saved.
            if (!CurrentPane.IsValid())
            {
                return;
            }

            // One crumb means the user is on the hub, so this is the final save. A deeper trail is
            // an intermediate save, after which the wizard returns to the hub.
            if (Crumbs.Count == 1)
            {
                SaveProfileData(false);
                Frame.Close();
            }
            else
            {
                SaveProfileData(true);
                RestartAtFirstPane();
            }
        }

        private void SaveProfileData(bool intermediateSave)
        {
            // Crumbs are written into LooseProfile first, so RectifyProfile compares the edited
            // values. The hub pane then reloads to show them, and the profile is saved last in
            // both cases.
            SaveCrumbsToProfile(LooseProfile);
            if (intermediateSave)
            {
                RectifyProfile(prevProfile, LooseProfile, Crumbs.Last.Pane.Operation);
                (Crumbs.First.Pane as EditOdbcProfile).ReloadDialogData();
            }
            ProfileManager.SaveProfile(LooseProfile);
        }

        /// <summary>
        /// Brings the snapshot in line with what was just saved, chosen by the task pane's
        /// operation; operations not listed leave it unchanged.
        /// </summary>
        private void RectifyProfile(Profile prevProfile, Profile looseProfile, WizardOperation operation)
        {
            OdbcProvider prevOdbcProvider = prevProfile.Provider as OdbcProvider;
            OdbcProvider looseOdbcProvider = looseProfile.Provider as OdbcProvider;
            switch (operation)
            {
                case WizardOperation.OdbcEditProfile_RenameProfile:
                    // On a real rename, the entry under the old name is removed from
                    // ProfileManager and the snapshot takes the new name, so a second rename is
                    // compared against it.
                    if(ProfileManager.CompareProfileNames(prevProfile.Name,looseProfile.Name) != 0)
                    {
                        ProfileManager.RemoveProfile(prevProfile);
                        prevProfile.Name = looseProfile.Name;
                    }
                    break;
                case WizardOperation.OdbcEditProfile_DataOriginODBC:
                    // A new import connection string makes the old table, field map and code
                    // tables useless. Both profiles drop them, and the snapshot takes the new data
                    // source.
                    if (prevOdbcProvider.Import.DataSource.ConnectionString != looseOdbcProvider.Import.DataSource.ConnectionString)
                    {
                        looseOdbcProvider.Import.FieldMap.Clear();
                        looseOdbcProvider.Import.MailpieceCodes.Clear();
                        looseOdbcProvider.Import.MailClassCodes.Clear();
                        looseOdbcProvider.Import.TrackingServiceCodes.Clear();
                        looseOdbcProvider.Import.StatusCodes.Clear();
                        looseOdbcProvider.Import.DataSource.TableName = string.Empty;
                        prevOdbcProvider.Import.DataSource = (OdbcDataSource)looseOdbcProvider.Import.DataSource.Clone();
                        prevOdbcProvider.Import.FieldMap.Clear();
                        prevOdbcProvider.Import.MailpieceCodes.Clear();
                        prevOdbcProvider.Import.MailClassCodes.Clear();
                        prevOdbcProvider.Import.TrackingServiceCodes.Clear();
                        prevOdbcProvider.Import.StatusCodes.Clear();
                    }
                    break;
                case WizardOperation.OdbcEditProfile_DataOriginMapping:
                    // A mapping edit leaves the connection alone, so only the snapshot's field map
                    // is replaced with the saved entries.
                    prevOdbcProvider.Import.FieldMap.Clear();
                    foreach (OdbcFieldId id in looseOdbcProvider.Import.FieldMap.Keys)
                    {
                        prevOdbcProvider.Import.FieldMap.Add(id, looseOdbcProvider.Import.FieldMap[id]);
                    }
                    break;
                case WizardOperation.OdbcEditProfile_DataPostbackODBC:
                    // Only a new postback connection makes the old table, field map and codes
                    // meaningless; prevProfile holds a copy, so the connection strings are compared.
                    if (prevOdbcProvider.Postback.DataSource.ConnectionString != looseOdbcProvider.Postback.DataSource.ConnectionString)
                    {
                        looseOdbcProvider.Postback.FieldMap.Clear();
                        looseOdbcProvider.Postback.MailpieceCodes.Clear();
                        looseOdbcProvider.Postback.MailClassCodes.Clear();
                        looseOdbcProvider.Postback.DataSource.TableName = string.Empty;
                        prevOdbcProvider.Postback.DataSource = (OdbcDataSource)looseOdbcProvider.Postback.DataSource.Clone();
                        prevOdbcProvider.Postback.FieldMap.Clear();
                        prevOdbcProvider.Postback.MailpieceCodes.Clear();
                        prevOdbcProvider.Postback.MailClassCodes.Clear();
                    }
                    break;
                case WizardOperation.OdbcEditProfile_DataPostbackMapping:
                    // The same replacement as the import mapping, applied to the postback field
                    // map.
                    prevOdbcProvider.Postback.FieldMap.Clear();
                    foreach (OdbcFieldId id in looseOdbcProvider.Postback.FieldMap.Keys)
                    {
                        prevOdbcProvider.Postback.FieldMap.Add(id, looseOdbcProvider.Postback.FieldMap[id]);
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Advances Crumbs before loading the chosen pane, so that pane follows the hub in the
        /// crumb trail that GoDone counts.
        /// </summary>
        public void LoadDialogCallback(WizardPaneId paneId, WizardOperation operation)
        {
            Crumbs.GoNext();
            LoadDialog(paneId, operation);
        }
        /// <summary>
        /// Refuses the close while closeAllowed is false and then sets the flag back to true, so
        /// only one attempt is blocked.
        /// </summary>
        private void ContainerEditProfile_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !closeAllowed;
            closeAllowed = true;
        }
    }
}
