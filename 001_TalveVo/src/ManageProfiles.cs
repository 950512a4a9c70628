/*
 * The profile manager dialog lists the batch or single-scan profiles and starts a wizard to create
 * or edit one, or removes one after the user confirms. Each wizard runs modally through Run, and
 * the list is then rebuilt by rescanning the profiles folder, so changes saved by a wizard show
 * up. The position of the chosen source in Sources decides which new-profile wizard NewProfile
 * starts, while the provider's runtime type decides which edit wizard EditSelected starts. The
 * static message helpers take a ProfileOperation and use it as an index into the Verbs and
 * PastVerbs tables.
 */
namespace TalveVo
{
	using System;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using TalveVo.DataProviders.Odbc;
	using TalveVo.DataProviders.WebStores;
	using TalveVo.DataProviders.Xml;
	using TalveVo.Profiles;
	using TalveVo.UI;

	/// <summary>
	/// The profile manager window: lists the batch or single-scan profiles and starts the wizards
	/// that make, edit and remove them.
	/// </summary>
	internal class ManageProfiles : Form
	{
		/// <summary>
		/// The member order must match Verbs and PastVerbs, which are indexed by (int)op; for
		/// example Remove is 2, which gives "remove" and "removed".
		/// </summary>
		internal enum ProfileOperation
		{
			New,
			Edit,
			Remove
		}

		private const string Caption = "Rensarex - Manage Profiles";

		/// <summary>
		/// NewProfile's switch depends on this order: index 0 is ODBC, 1 is XML, 2 is Web Store,
		/// and anything else is Manual Entry.
		/// </summary>
		private static readonly string[] Sources = { "ODBC Data Source", "XML File", "Web Store", "Manual Entry" };

		private readonly bool isBatch;
		private readonly ListView listViewProfiles;
		private readonly ComboBox comboBoxSource;
		private readonly Button buttonNew, buttonEdit, buttonRemove, buttonHelp, buttonClose;

		internal ManageProfiles(bool isBatch, bool noBatchProfileYet)
		{
			this.isBatch = isBatch;
			Text = isBatch ? "Manage Batch Profiles" : "Manage Profiles";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 330);

			TextBox textBox1 = new TextBox();
			textBox1.BorderStyle = BorderStyle.None;
			textBox1.Multiline = true;
			textBox1.ReadOnly = true;
			textBox1.TabStop = false;
			textBox1.Location = new Point(12, 12);
			textBox1.Size = new Size(536, 32);
			textBox1.Text = noBatchProfileYet
				? "You have no batch profile yet. To import orders in a batch, choose where your orders come from and click New."
				: "Select a profile and click Edit or Remove, or choose where your orders come from and click New.";
			// Red text marks the prompt shown when the user has no batch profile yet.
			if (noBatchProfileYet)
			{
				textBox1.ForeColor = Color.DarkRed;
			}

			listViewProfiles = new ListView();
			listViewProfiles.View = View.Details;
			listViewProfiles.FullRowSelect = true;
			listViewProfiles.HideSelection = false;
			listViewProfiles.MultiSelect = false;
			listViewProfiles.Location = new Point(12, 50);
			listViewProfiles.Size = new Size(400, 268);
			listViewProfiles.Columns.Add("Name", 170);
			listViewProfiles.Columns.Add("Source", 110);
			listViewProfiles.Columns.Add("Status", 116);
			listViewProfiles.DoubleClick += delegate { EditSelected(); };

			comboBoxSource = new ComboBox();
			comboBoxSource.DropDownStyle = ComboBoxStyle.DropDownList;
			// Batch mode offers only the first three sources, so Manual Entry can't be picked for
			// a batch profile; this matches IsBatchProfile, which accepts only ODBC, XML and
			// web-store providers.
			comboBoxSource.Items.AddRange(isBatch ? Sources.Take(3).ToArray() : Sources);
			comboBoxSource.SelectedIndex = 0;
			comboBoxSource.Location = new Point(420, 50);
			comboBoxSource.Size = new Size(128, 21);

			buttonNew = AddButton("&New...", 77, delegate { NewProfile(); });
			buttonEdit = AddButton("&Edit...", 106, delegate { EditSelected(); });
			buttonRemove = AddButton("&Remove", 135, delegate { RemoveSelected(); });
			buttonHelp = AddButton("&Help", 266, delegate { SmuiApi.DisplayHelp((int)HelpId.Pro_Shipper_Wiz_Manage_Profile); });
			buttonClose = AddButton("&Close", 295, delegate { Close(); });
			// Because CancelButton is this button, pressing Esc clicks it, and the dialog closes
			// with OK just as it does on a click.
			buttonClose.DialogResult = DialogResult.OK;
			CancelButton = buttonClose;

			Controls.AddRange(new Control[] { textBox1, listViewProfiles, comboBoxSource });
			// The list is filled last because RefreshList sets the Enabled state of buttonEdit and
			// buttonRemove, so those buttons must already exist.
			RefreshList();
		}

		private Button AddButton(string text, int top, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Location = new Point(420, top);
			button.Size = new Size(128, 23);
			button.UseVisualStyleBackColor = true;
			button.Click += click;
			Controls.Add(button);
			return button;
		}

		private void RefreshList()
		{
			listViewProfiles.Items.Clear();
			// Both getters rescan the folder, so files added or changed outside this dialog appear
			// on every refresh.
			Profile[] profiles = isBatch ? ProfileManager.GetLatestBatchProfiles() : ProfileManager.GetLatestSingleScanProfiles();
			foreach (Profile profile in profiles.OrderBy(p => p.Name, StringComparer.CurrentCultureIgnoreCase))
			{
				string source = profile.Provider == null ? string.Empty : profile.Provider.GetDisplayPrefix();
				ListViewItem item = new ListViewItem(new string[] { profile.Name, source, profile.GetStatus().ToString() });
				item.Tag = profile;
				listViewProfiles.Items.Add(item);
			}
			// With an empty list, Edit and Remove are disabled; otherwise the first row is
			// selected, so SelectedProfile isn't null until the user clears the selection.
			buttonEdit.Enabled = buttonRemove.Enabled = listViewProfiles.Items.Count > 0;
			if (listViewProfiles.Items.Count > 0)
			{
				listViewProfiles.Items[0].Selected = true;
			}
		}

		private Profile SelectedProfile
		{
			get { return listViewProfiles.SelectedItems.Count == 0 ? null : (Profile)listViewProfiles.SelectedItems[0].Tag; }
		}

		/// <summary>
		/// Starts the new-profile wizard for the chosen source.
		/// </summary>
		private void NewProfile()
		{
			WizardController wizard;
			// An index outside 0 to 2, which includes Manual Entry at 3, falls to the manual-entry
			// wizard.
			switch (comboBoxSource.SelectedIndex)
			{
				case 0:
					wizard = new NewProfileWizard(this, ProviderType.Odbc, isBatch, WizardPaneId.OdbcSetDataSource, WizardOperation.OdbcNewProfile);
					break;
				case 1:
					wizard = new NewProfileWizard(this, ProviderType.Xml, isBatch, WizardPaneId.XmlSelectFile, WizardOperation.None);
					break;
				case 2:
					wizard = new NewProfileWizard(this, ProviderType.WebStore, isBatch, WizardPaneId.WebStoreSelectType, WizardOperation.None);
					break;
				default:
					wizard = new NewProfileWizard(this, ProviderType.Manual, isBatch, WizardPaneId.EditProfileName, WizardOperation.None);
					break;
			}
			Run(wizard);
		}

		/// <summary>
		/// Starts the edit wizard that fits the selected profile's source.
		/// </summary>
		private void EditSelected()
		{
			Profile profile = SelectedProfile;
			if (profile == null)
			{
				return;
			}
			WizardController wizard;
			// Anything that isn't ODBC, XML or a web store, including a profile with a null
			// Provider, opens the manual-entry editor.
			if (profile.Provider is OdbcProvider)
			{
				wizard = new EditOdbcProfileWizard(this, profile, isBatch);
			}
			else if (profile.Provider is XmlProvider)
			{
				wizard = new EditXmlProfileWizard(this, profile, isBatch);
			}
			else if (profile.Provider is WebStoreProvider)
			{
				wizard = new EditWebStoreProfileWizard(this, profile, isBatch);
			}
			else
			{
				wizard = new EditManualEntryProfileWizard(this, profile, isBatch);
			}
			Run(wizard);
		}

		/// <summary>
		/// The wizard handles its own exception, and the list is rebuilt whether Start succeeded,
		/// failed or was cancelled.
		/// </summary>
		private void Run(WizardController wizard)
		{
			try
			{
				wizard.Start();
			}
			catch (Exception e)
			{
				wizard.HandleWizardException(e);
			}
			RefreshList();
		}

		private void RemoveSelected()
		{
			Profile profile = SelectedProfile;
			if (profile == null)
			{
				return;
			}
			DialogResult answer = MessageBox.Show(this,
				"Would you like to remove the profile \"" + profile.Name + "\"?", Caption,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (answer != DialogResult.Yes)
			{
				return;
			}
			try
			{
				// The provider is removed before the file is deleted, so if Provider.Remove
				// throws, the profile file stays on disk and the error is reported.
				profile.Provider.Remove();
				ProfileManager.RemoveProfile(profile);
			}
			catch (Exception e)
			{
				HandleException(ProfileOperation.Remove, e);
			}
			RefreshList();
		}

		private static readonly string[] Verbs = { "create", "edit", "remove" };
		private static readonly string[] PastVerbs = { "created", "edited", "removed" };

		/// <summary>
		/// The wizards call these static helpers too, so they pass no owner window to MessageBox.
		/// </summary>
		internal static void LoginRequired(ProfileOperation op)
		{
			MessageBox.Show("Please sign in before you " + Verbs[(int)op] + " a web store profile.", Caption,
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		internal static void UserChanged(ProfileOperation op)
		{
			MessageBox.Show("The signed-in user changed, so the profile could not be " + PastVerbs[(int)op] + ". Please try again.", Caption,
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		internal static void HandleException(ProfileOperation op, Exception ex)
		{
			// The exception is logged before its message is shown to the user.
			SmuiApi.LogMessage(ex);
			MessageBox.Show("The profile could not be " + PastVerbs[(int)op] + ".\r\n\r\n" + ex.Message, Caption,
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
	}
}
