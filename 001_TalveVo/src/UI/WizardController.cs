namespace TalveVo.UI
{
	using System;
	using System.Windows.Forms;


	using TalveVo.DataProviders.WebStores;
	using TalveVo.Profiles;

	public abstract class WizardController : WizardNavigator
	{
		protected WizardFrame Frame;
		protected Profile LooseProfile;
		protected readonly bool IsBatch;
		protected IWin32Window owner;
		protected readonly WizardMode Mode;
		internal readonly ManageProfiles.ProfileOperation profileOperation;

		protected WizardController(IWin32Window owner, WizardMode mode, bool isBatch)
		{
			this.Frame = new WizardFrame(this);
			this.owner = owner;
			this.Mode = mode;
			this.IsBatch = isBatch;

			// Only New and Edit are accepted. Any other mode throws, so profileOperation always
			// matches one of the two.
			switch (Mode)
			{
				case WizardMode.New:
					profileOperation = TalveVo.ManageProfiles.ProfileOperation.New;
					break;
				case WizardMode.Edit:
					profileOperation = TalveVo.ManageProfiles.ProfileOperation.Edit;
					break;
				default:
					throw new ArgumentException();
			}
		}

		private WizardPane GetPane(WizardPaneId paneId, WizardOperation operation)
		{
			switch (paneId)
			{
				case WizardPaneId.ReturnAddressHiddenPostage:
					return new WizardPanes.ReturnAddressHiddenPostage(paneId, LooseProfile, operation);

				case WizardPaneId.Done:
					return new WizardPanes.Done(paneId, LooseProfile, operation);

				case WizardPaneId.EditProfileName:
					return new WizardPanes.EditProfileName(paneId, LooseProfile, operation);

				case WizardPaneId.RenameProfile:
					return new WizardPanes.RenameProfilePane(paneId, LooseProfile, operation);

				case WizardPaneId.OdbcAdvanced:
					if (!TalveVo.DataProviders.Odbc.OdbcApi.OdbcControlPanel(Frame.Handle))
					{
						SmuiApi.LogMessage("Could not display the ODBC Control Panel");
					}
					// OdbcAdvanced never gets a pane of its own. It opens the system ODBC control
					// panel, then shows the select-existing pane under the OdbcSelectExisting id,
					// so the crumb records that id rather than OdbcAdvanced. If the control panel
					// fails, the failure is only logged and the wizard still goes on.
					return new WizardPanes.SelectExistingOdbcPane(WizardPaneId.OdbcSelectExisting, LooseProfile, operation);

				case WizardPaneId.OdbcConfirmConnection:
					return new WizardPanes.ConfirmOdbcConnection(paneId, LooseProfile, operation);

				case WizardPaneId.OdbcCreateNewProfile:
					return new WizardPanes.NewOdbcPane(paneId, LooseProfile, operation, this);

				case WizardPaneId.OdbcEditProfile:
					return new WizardPanes.EditOdbcProfile(paneId, LooseProfile, operation);

				case WizardPaneId.OdbcLocateDataSource:
					return new WizardPanes.LocateOdbcDataSource(paneId, LooseProfile, operation);

				case WizardPaneId.OdbcMapFields:
				case WizardPaneId.OdbcMapFieldsBatch:
					return new WizardPanes.MapFields(paneId, LooseProfile, operation);

				case WizardPaneId.OdbcPostbackData:
					return new WizardPanes.PostbackDataPane(paneId, LooseProfile, operation);

				case WizardPaneId.OdbcPostBackDataSource:
					return new WizardPanes.PostBackDataSource(paneId, LooseProfile, operation);

				case WizardPaneId.OdbcSelectExisting:
					return new WizardPanes.SelectExistingOdbcPane(paneId, LooseProfile, operation);

				case WizardPaneId.OdbcSetDataSource:
					return new WizardPanes.SetOdbcDataSource(paneId, LooseProfile, operation);

				case WizardPaneId.XmlEditProfile:
					return new WizardPanes.EditXmlProfile(paneId, LooseProfile, operation);

				case WizardPaneId.XmlSelectFile:
					return new WizardPanes.SelectXmlFile(paneId, LooseProfile, operation);

				case WizardPaneId.WebStoreSelectType:
					return new WizardPanes.SelectWebStoreType(paneId, LooseProfile, operation);

				case WizardPaneId.NOFORM:
				default:
					return null;
			}
		}


		protected virtual WizardPane CreatePane(WizardPaneId paneId, WizardOperation operation)
		{
			// GetPane returns null for NOFORM and for any id it does not handle. Turning that into
			// an exception here means LoadDialog never receives a null pane.
			WizardPane wizPane = GetPane(paneId, operation);
			if (wizPane == null)
			{
				throw new InvalidOperationException("No WizardPane for ID " + paneId);
			}

			wizPane.Mode = this.Mode;
			return wizPane;
		}

		public override void GoBack()
		{
			this.Crumbs.GoBack();
			this.Frame.LayoutDialog(this.Crumbs.Current);
		}

		public override void GoHelp()
		{
			// display help for current pane
			WizardPane currPane = this.CurrentPane;
			if (currPane != null)
			{
				currPane.GoHelp();
			}
		}

		public override void GoNext()
		{
			if (this.CurrentPane.IsValid())
			{
				this.Crumbs.GoNext();

				if (this.Crumbs.AtEnd)
				{
					WizardOperation nextFormOperation;
					// Only the last crumb decides where to go next. Its GetNextForm result and out
					// operation come from the pane's current state, so a choice made on that pane
					// changes the route.
					WizardPaneId newPaneId = this.Crumbs.Last.Pane.GetNextForm(out nextFormOperation);
					this.LoadDialog(newPaneId, nextFormOperation);
				}
				else
				{
					// If the advance pane selection is going to be the same as the current pane (even though we're
					// moving from a prior, previously committed form), then just up-date the current form anyway.
					// I.e., When a user navigates back and then selects a different option, save the option so the
					// data can be saved to the profile (for example).
					WizardOperation prevOperation;
					WizardPaneId newPaneId = this.Crumbs.Previous.Pane.GetNextForm(out prevOperation);
					// Reached only when the user went back and then forward again. If the previous
					// pane still leads to this same pane and operation, the existing crumb is
					// reused and the breadcrumb trail beyond it is kept. Otherwise the later
					// crumbs are pruned so the new path starts clean.
					if (CurrentPane.FormId == newPaneId && CurrentPane.Operation == prevOperation)
					{
						this.Frame.LayoutDialog(this.Crumbs.Current);

						if (Mode == WizardMode.Edit)
						{
							// If editing, repopulate the form with the new data
							this.CurrentPane.PopulateControlData();
						}
					}
					else 
					{
						// There is a new, unviewed path to follow
						this.Crumbs.PruneList();
						this.LoadDialog(newPaneId, prevOperation);
					}
				}
			}
		}


		/// <summary>
		/// Loads pane based on the paneId.
		/// </summary>
		/// <param name="paneId"></param>
		protected virtual void LoadDialog(WizardPaneId paneId, WizardOperation operation)
		{
			Crumb crumb = new Crumb();
			crumb.Pane = this.CreatePane(paneId, operation);
			crumb.Buttons = crumb.Pane.GetNavButtons(operation);

			this.Crumbs.Add(crumb);
			this.Frame.LayoutDialog(crumb);
		}

		public virtual void Start(WizardPaneId paneId, WizardOperation operation)
		{
			try
			{
				// The first pane is loaded before the modal frame opens, so the frame has a crumb
				// to lay out as soon as it is shown.
				LoadDialog(paneId, operation);
				Frame.ShowDialog(owner);
			}
			catch (Exception ex)
			{
				HandleWizardException(ex);
			}
		}

		protected void RestartAtFirstPane()
		{
			// Keeps just the first crumb and moves back to it, so the first pane is shown again
			// without being rebuilt.
			this.Crumbs.PruneList(1);
			this.Crumbs.GoFirst();
			this.Frame.LayoutDialog(this.Crumbs.Current);
		}

		protected void SaveCrumbsToProfile(Profile profile)
		{
			// Every crumb on the trail writes into the profile, including panes the user went past
			// without changing anything. Crumbs pruned by a changed path are not included, so
			// their stale values are never saved.
			foreach (Crumb crumb in this.Crumbs.Items)
			{
				crumb.Pane.SaveToProfile(profile);
			}
		}

		internal void HandleWizardException(Exception ex)
		{
			// Login and user-change failures get their own handling, keyed by the New or Edit
			// operation. Any other exception goes to the general handler. In every case the wizard
			// frame is closed afterwards.
			if (ex is LoginRequiredException)
			{
				TalveVo.ManageProfiles.LoginRequired(this.profileOperation);
			}
			else if (ex is UserChangedException)
			{
				TalveVo.ManageProfiles.UserChanged(this.profileOperation);
			}
			else
			{
				ManageProfiles.HandleException(this.profileOperation, ex);
			}
			Frame.Close();
		}


		#region WizardNavigator methods

		public abstract void Start();
		#endregion
	}

	#region WebStoreWizard
	/// <summary>
	/// This is the web store wizard which is passed the web store URL and
	/// launches the store's URL. When the user returns we we retrieve the
	/// URL from the web store if there is one and ask the use for the
	/// shipping method for the label.
	/// </summary>
	internal class EditWebStoreProfileWizard : WizardController
	{
		Profile prevProfile;

		public EditWebStoreProfileWizard(IWin32Window owner, Profile profile, bool isBatch) : base(owner, WizardMode.Edit, isBatch)
		{
			this.LooseProfile = profile;
			// Takes a copy of the profile as it was before the store edit page and the server
			// refresh could change it.
			this.prevProfile = (Profile)profile.Clone();
		}

		public override void Start()
		{
			// Assumes the profile's provider is a WebStoreProvider. Any other provider gives null
			// here, and the call on the next line then fails.
			WebStoreProvider wsp = this.LooseProfile.Provider as WebStoreProvider;

			string editUrl = wsp.GetEditUrl();

			using (Form editStoreForm = new WebStoreEdit(editUrl))
			{
				editStoreForm.ShowDialog(Frame);
			}

			// The above form puts up a WebStore site to help the user associate a webstore name with their default shipping account.
			// The form doesn't return anything useful (because it uses a browser), so try to refresh the profile from the server.  If that
			// succeeds, go to the (now modified) return address form.

			bool childFormAssumedSuccessful = true;
			if (childFormAssumedSuccessful)
			{
				// The store page gives no result back, so the profile is reloaded from the server
				// before the return-address pane reads it.
				this.LooseProfile.UpdateFromServer();
				Start(WizardPaneId.ReturnAddressHiddenPostage, WizardOperation.WebStoreEditProfile);
			}
		}

		public override void GoCancel()
		{
			this.Frame.Close();
		}

		public override void GoNext()
		{
			base.GoNext ();
		}

		public override void GoDone()
		{
			// The profile is written only when the current pane is valid. If it is not, the frame
			// stays open and nothing is saved.
			if (this.CurrentPane.IsValid())
			{
				this.SaveCrumbsToProfile(LooseProfile);
				ProfileManager.SaveProfile(LooseProfile);
				this.Frame.Close();
			}
		}
	}
	#endregion

}
