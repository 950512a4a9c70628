/*
 * Creates a web store and then a profile for it. Start first creates the store and shows its setup
 * page in a modal dialog. Only if the store then reports enabled does the profile wizard open at
 * the return address and hidden postage pane. Done validates, saves through GoSave and closes,
 * while Cancel asks for confirmation first.
 */
using System;
using System.Windows.Forms;
using TalveVo.BatchShippingServer;
using TalveVo.DataProviders;
using TalveVo.DataProviders.WebStores;
using TalveVo.Profiles;

namespace TalveVo.UI
{
    internal class NewWebstoreWizard : WizardController
    {
        /// <summary>
        /// Holds the WebStoreTypeId of the chosen store type; it is read in the constructor and
        /// written to the provider before the store is created.
        /// </summary>
        string StoreType;

        public NewWebstoreWizard(IWin32Window owner, ProviderType type, WebStoreType storetype, bool isBatch) : base(owner, WizardMode.New, isBatch)
        {
            LooseProfile = new Profile(type);
            StoreType = storetype.WebStoreTypeId;
        }

        /// <summary>
        /// When creation fails, no pane is started, and CreateNewWebStore has already told the user
        /// and removed the store.
        /// </summary>
        public override void Start()
        {
            if (CreateNewWebStore())
            {
                Start(WizardPaneId.ReturnAddressHiddenPostage, WizardOperation.WebStoreNewProfile);
            }
        }

        /// <summary>
        /// An invalid pane keeps the wizard open; GoSave copies the crumbs into the profile before
        /// saving it.
        /// </summary>
        public override void GoDone()
        {
            if (CurrentPane.IsValid())
            {
                GoSave();
                Frame.Close();
            }
        }
        public override void GoSave()
        {
            SaveCrumbsToProfile(LooseProfile);
            ProfileManager.SaveProfile(LooseProfile);
        }

        public override void GoCancel()
        {
            WizardOperation operation = CurrentPane.Operation;
            // During store setup, confirming the cancel also removes the store created by
            // CreateNewWebStore. Removal errors are only logged so the window still closes.
            if (operation == WizardOperation.WebStoreNewProfile)
            {
                DialogResult result = MessageBox.Show( "Would you like to cancel creation of this web store?", "Rensarex - Web Store Setup", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        (this.LooseProfile.Provider as WebStoreProvider).Remove();
                    }
                    catch (Exception e)
                    {
                        SmuiApi.LogMessage(e);
                    }
                    Frame.Close();
                }
            }
            else
            {
                // Answering No in either branch leaves the wizard open and the store in place.
                DialogResult result = MessageBox.Show("Would you like to cancel creation of this profile?", "Rensarex - Profile Setup", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (result == DialogResult.Yes)
                {
                    Frame.Close();
                }
            }
        }

        /// <summary>
        /// StoreType must be set on the provider before CreateWebStore, and the setup URL is read
        /// after it. The enabled check runs only after the modal setup dialog closes. If the store
        /// is enabled, the profile is updated from the server; if not, a message is shown, the
        /// store is removed and any removal failure is logged instead of thrown.
        /// </summary>
        private bool CreateNewWebStore()
        {
            WebStoreProvider provider = LooseProfile.Provider as WebStoreProvider;
            provider.StoreType = StoreType;
            provider.CreateWebStore();
            string url = provider.GetSetupUrl();

            // The using block disposes the setup form once its modal dialog returns.
            using (Form f = new WebStoreCreate(url))
            {
                f.ShowDialog(Frame);
            }

            bool enabled = provider.StoreEnabled();
            if (enabled)
            {
                LooseProfile.UpdateFromServer();
            }
            else
            {
                MessageBox.Show(provider.GetDisplayPrefix() + " Web Store was not created", "Rensarex - Web Store Setup",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    SmuiApi.LogMessage("Removing web store ID " + provider.StoreId);
                    provider.Remove();
                }
                catch (Exception e)
                {
                    SmuiApi.LogMessage("Exception when removing store " + provider.StoreId);
                    SmuiApi.LogMessage(e);
                }
            }

            return enabled;
        }
    }
}
