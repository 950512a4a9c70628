using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TalveVo.UI
{
	/// <summary>
	/// NewProfileWizard: A wizard controller for creation of a new profile via the wizard.
	/// </summary>
	internal class NewProfileWizard : WizardController
	{
		/// <summary>
		/// Pane and operation the wizard opens on; Start uses them, so the shortest constructor
		/// begins at ChooseProfileType with no operation.
		/// </summary>
		private WizardPaneId paneId;
		private WizardOperation wizardOperation;
		public DataProviders.Odbc.OdbcDataSourceType DataSourceType;

		/// <summary>
		/// Constructs a new wizard controller.
		/// </summary>
		/// <param name="owner">The owner of this wizard.</param>
		public NewProfileWizard(IWin32Window owner, ProviderType type, bool isBatch)
			: this(owner, type, isBatch, WizardPaneId.ChooseProfileType, WizardOperation.None)
		{
		}
		public NewProfileWizard(IWin32Window owner, ProviderType type, bool isBatch, WizardPaneId paneid, WizardOperation wizardoperation)
			: this(owner, type, isBatch, paneid, wizardoperation, DataProviders.Odbc.OdbcDataSourceType.MsExcel)
		{
		}
		public NewProfileWizard(IWin32Window owner, ProviderType type, bool isBatch, WizardPaneId paneid, WizardOperation wizardoperation, DataProviders.Odbc.OdbcDataSourceType odbcsourcetype)
			: base(owner, WizardMode.New, isBatch)
		{
			// The wizard edits this working profile; GoSave builds a separate profile from the
			// crumbs, so this copy is never saved itself.
			base.LooseProfile = new Profiles.Profile(type);
			paneId = paneid;
			wizardOperation = wizardoperation;
			DataSourceType = odbcsourcetype;
		}

		//---------------------------------------------------------
		// Wizard navigation methods
		//---------------------------------------------------------

		/// <summary>
		/// Start the wizard at the beginning.
		/// </summary>
		public override void Start()
		{
			Start(paneId, wizardOperation);
		}

		/// <summary>
		/// The wizard is completed - save the data and exit
		/// </summary>
		public override void GoDone()
		{
			// An invalid pane leaves the wizard open and nothing is saved.
			if (CurrentPane.IsValid())
			{
				// every control has the ability to process form data -
				//  it's the control's job to verify that the data on the
				//  form is valid.
				GoSave();
				// Close only after GoSave returns, so a save that throws keeps the frame open.
				Frame.Close();
			}
		}

		/// <summary>
		/// Move to the next page of the wizard.
		/// </summary>
		/// <remarks>
		/// We override base.GoNext because we need to do some special processing when this function
		/// is called in response to a next button click from the WebStoreSelectType pane.
		/// </remarks>
		public override void GoNext()
		{
			WizardPaneId paneid = CurrentPane.FormId;

			// Before moving to next pane, we need to save the current pane data in the profile.

			if (paneid == WizardPaneId.WebStoreSelectType)
			{
				// Only a valid WebStoreSelectType pane creates a web store; an invalid one
				// advances without creating one.
				if (CurrentPane.IsValid())
				{
                    // The pane data must be in the profile before CreateNewWebStore reads its
                    // provider.
                    CurrentPane.SaveToProfile(base.LooseProfile);
                    if (CreateNewWebStore())
                    {
                        base.GoNext();
                    }
                    else
                    {
                        // A store that was not activated has already been removed, so the user is
                        // offered the cancel prompt instead of moving on.
                        GoCancel();
                    }
				}
				else
				{
					base.GoNext();
				}
			}
			else
			{
				base.GoNext();
			}
		}

		/// <summary>
		/// Cancel the wizard
		/// </summary>
		/// <remarks>
		/// We override base.GoCancel because we need to special processing when wizard is being canceled.
		/// </remarks>
		public override void GoCancel()
		{
			// The prompt and cleanup depend on the current pane's operation, not the operation the
			// wizard started with.
			WizardOperation op = CurrentPane.Operation;
			if (op == WizardOperation.WebStoreNewProfile)
			{
				DialogResult answer = MessageBox.Show(
					"Would you like to cancel creation of this web store?",
					"ShipDesk - Web Store Setup",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation);
				if (answer == DialogResult.Yes)
				{
					// Purge the new web store before closing.

					try
					{
						// The cast gives null for a non-web-store provider; the resulting
						// exception is logged below like any other removal failure.
						DataProviders.WebStores.WebStoreProvider wsp = base.LooseProfile.Provider as DataProviders.WebStores.WebStoreProvider;
						wsp.Remove();
					}
					catch (Exception e)
					{
						// Log the exception, which may occur if the user has not even fully created the Web Store yet.
						SmuiApi.LogMessage(e);
					}

					// The frame closes even if removal failed.
					Frame.Close();
				}
			}
			else
			{
				DialogResult answer = MessageBox.Show(
					"Would you like to cancel creation of this profile?",
					"ShipDesk - Profile Setup",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation);
				if (answer == DialogResult.Yes)
				{
					Frame.Close();
				}
			}
		}

		/// <summary>
		/// Create a new web store
		/// </summary>
		/// <remarks>A web store is represented by a special profile, so we are
		/// actually going to create a new profile here too.</remarks>
		private bool CreateNewWebStore()
        {
            // Create the web store.

            DataProviders.WebStores.WebStoreProvider wsp = base.LooseProfile.Provider as DataProviders.WebStores.WebStoreProvider;
            // The store must exist before GetSetupUrl can give its setup page.
            wsp.CreateWebStore();

            // Show a dialog box with IE to let the user connect an existing web store, create a new web store,
            // and update our local database.

            String url = wsp.GetSetupUrl();

            using (Form settings = new WebStoreCreate(url))
            {
                // Modal with Frame as owner, so the activation check below runs only after the
                // user closes the setup dialog.
                settings.ShowDialog(Frame);
            }

            // Check to see if the web store has been activated.  If it hasn't, remove it.

            bool storeEnabled = wsp.StoreEnabled();
            // Activation is read back after the dialog rather than taken from its result.
            if (storeEnabled)
            {
                // Refresh our copy of the web store profile from the server.

                base.LooseProfile.UpdateFromServer();
            }
            else
            {
                MessageBox.Show(
                    wsp.GetDisplayPrefix() + " Web Store was not created",
                    "ShipDesk - Web Store Setup",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                // Try to remove the web store.

                try
                {
                    SmuiApi.LogMessage("Removing web store ID " + wsp.StoreId);
                    // Removal failures are logged, not rethrown, so the method still returns false
                    // and the caller cancels.
                    wsp.Remove();
                }
                catch (Exception e)
                {
                    SmuiApi.LogMessage("Exception when removing store " + wsp.StoreId);
                    SmuiApi.LogMessage(e);
                }
            }

            return storeEnabled;
        }
		//---------------------------------------------------------

		/// <summary>
		/// Save this profile.
		/// </summary>
		public override void GoSave()
		{
			// Don't modify the original profile, because it is the master copy that
			//	we need to use later to make minor changes to.  If people make changes
			//	in the UI, then just apply the name.

			Profiles.Profile profile = new Profiles.Profile(base.LooseProfile.Provider.ProviderType);
			// Only the crumbs and a non-empty name are copied into the new profile.
			SaveCrumbsToProfile(profile);

			// An empty or null name keeps whatever name the crumbs gave.
			if (!String.IsNullOrEmpty(base.LooseProfile.Name))
			{
				profile.Name = base.LooseProfile.Name;
			}

			Profiles.ProfileManager.SaveProfile(profile);
		}
	}
}
