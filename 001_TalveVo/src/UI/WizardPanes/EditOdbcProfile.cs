/*
 * Shows an ODBC profile's import (Data Origin) and postback data sources and field-map counts as
 * links, and lets the user jump to other wizard panes to edit each part. The constructor caches
 * the profile's provider as an OdbcProvider, then fills the labels through ReloadDialogData, which
 * reads from LooseProfile. Link clicks call the delegate stored by SetParentDialogDelegate, so it
 * must be set before any link is clicked. The two check boxes change the cached provider directly;
 * IsValid checks both field maps, SaveToProfile copies the postback flag, and GetNextForm always
 * moves to ReturnAddressHiddenPostage.
 */
using System;
using System.Text;
using System.Windows.Forms;
using TalveVo.Profiles;

namespace TalveVo.UI.WizardPanes {
   /// <summary>
   /// This form is displayed when the user clicks on 'Edit' the currently selected profile.
   /// It shows the summary of the profile and allows the user to edit the import and
   /// update data origins.
   /// </summary>
   public partial class EditOdbcProfile : WizardPane {
      /// <summary>
      /// Callback into the hosting dialog that loads another pane with a given operation; it stays
      /// null until SetParentDialogDelegate runs, and the link handlers call it without checking.
      /// </summary>
      private DelegateLoadDialog parentLoadDialogDelegate;
      /// <summary>
      /// Filled with an 'as' cast, so it is null when the profile's provider is not ODBC; IsValid
      /// and the handlers use it without a null check.
      /// </summary>
      private TalveVo.DataProviders.Odbc.OdbcProvider odbcProvider;

      public EditOdbcProfile(WizardPaneId paneId, TalveVo.Profiles.Profile profile,
                             WizardOperation operation) :
         base(paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Edit_Profile) {
         InitializeComponent();
         odbcProvider = profile.Provider as TalveVo.DataProviders.Odbc.OdbcProvider;
         ReloadDialogData();
         // Only OdbcEditProfile gives "Edit Profile"; any other operation is titled "Duplicate
         // Profile".
         this.Text = (operation == WizardOperation.OdbcEditProfile ? "Edit" : "Duplicate")
                     + " Profile";
      }

      /// <summary>
      /// Builds a one-line return address: the meter address, the static lines joined by ", " (for
      /// example "A", "B", "C" gives "A, B, C", and an empty list gives ""), or "(not set)".
      /// </summary>
      private string GetReturnAddress() {
         switch (LooseProfile.ReturnAddressMode) {
            case ReturnAddressMode.UsePostageMeterAddress:
               return TalveVoBatch.MeterAddressString;
            case ReturnAddressMode.UseStaticAddress:
               StringBuilder sb = new StringBuilder();
               string separator = "";
               foreach (string s in LooseProfile.ReturnAddress) {
                  sb.Append(separator);
                  sb.Append(s);
                  // The separator is empty only before the first line, so the result never starts
                  // with a comma.
                  if (separator.Length == 0) {
                     separator = ", ";
                  }
               }
               return sb.ToString();
            case ReturnAddressMode.NotSet:
            default:
               return "(not set)";
         }
      }

      /// <summary>
      /// Refreshes every label from LooseProfile; when that provider is not ODBC, only the profile
      /// name is updated.
      /// </summary>
      public void ReloadDialogData() {
         linkLabelProfileName.Text = LooseProfile.Name;
         if (LooseProfile.Provider is TalveVo.DataProviders.Odbc.OdbcProvider) {
            TalveVo.DataProviders.Odbc.OdbcProvider provider = LooseProfile.Provider as TalveVo.DataProviders.Odbc.OdbcProvider;

            // A non-empty DSN is shown; otherwise this falls back to the file DSN path, which may
            // itself be empty.
            if (provider.Import.DataSource.Dsn != null
                && provider.Import.DataSource.Dsn.Length > 0) {
               linkLabelDataOriginOdbc.Text = provider.Import.DataSource.Dsn;
            } else {
               linkLabelDataOriginOdbc.Text = provider.Import.DataSource.DataSourceFile;
            }
            linkLabelDataOriginMapping.Text =
               provider.Import.FieldMap.Count.ToString() + " fields mapped";

            // Postback counts as configured only when it exists and has a non-empty connection
            // string.
            if (provider.Postback != null
               && !string.IsNullOrEmpty(provider.Postback.DataSource.ConnectionString)) {

               if (provider.Postback.DataSource.Dsn != null
                   && provider.Postback.DataSource.Dsn.Length > 0) {
                  linkLabelDataPostbackOdbc.Text = provider.Postback.DataSource.Dsn;
               } else {
                  linkLabelDataPostbackOdbc.Text = provider.Postback.DataSource.DataSourceFile;
               }
               linkLabelDataPostbackMapping.Text =
                  provider.Postback.FieldMap.Count.ToString() + " fields mapped";
            } else {
               linkLabelDataPostbackOdbc.Text = "(not configured)";
               linkLabelDataPostbackMapping.Text = "(not configured)";
            }

            // Changing Checked here raises CheckedChanged when the value differs, which writes
            // PostbackEnabled back to odbcProvider.
            if (provider.PostbackEnabled) {
               groupBoxDataPostback.Enabled = true;
               checkBoxDataPostback.Checked = true;
            } else {
               groupBoxDataPostback.Enabled = false;
               checkBoxDataPostback.Checked = false;
            }

            // set the same checkbox
            checkBoxSame.Checked = (provider.Postback != null
               ? provider.Import.DataSource.ConnectionString == provider.Postback.DataSource.ConnectionString
               : false);
         }
      }


      /// <summary>
      /// The operation argument is ignored; this pane always offers Done, Next and Help, and hides
      /// Cancel, Back and Save.
      /// </summary>
      public override NavigationButtons GetNavButtons(WizardOperation operation) {
         NavigationButtons nb = new NavigationButtons();

         nb.Done = true;
         nb.Help = true;
         nb.Cancel = false;
         nb.Next = true;
         nb.Back = false;
         nb.Save = false;
         return nb;
      }

      /// <summary>
      /// The first failing check shows its warning and returns false; the postback field map is
      /// only checked while postback is enabled.
      /// </summary>
      public override bool IsValid() {
         HideWarning();
         if (odbcProvider.Import.FieldMap.Count == 0) {
            ShowWarning("Please create a field map in the Data Origin section.");
            return false;
         }
         if (odbcProvider.PostbackEnabled && odbcProvider.Postback.FieldMap.Count == 0) {
            ShowWarning("Please create a field map in the Data Postback section.");
            return false;
         }
         return true; // passed validation
      }

      /// <summary>
      /// Only the postback flag is copied, and it is taken from the check box rather than from
      /// odbcProvider.
      /// </summary>
      public override void SaveToProfile(TalveVo.Profiles.Profile profile) {
         (profile.Provider as TalveVo.DataProviders.Odbc.OdbcProvider).PostbackEnabled =
            checkBoxDataPostback.Checked;
         HideWarning();
      }

      /// <summary>
      /// The current operation is passed on unchanged.
      /// </summary>
      public override WizardPaneId GetNextForm(out WizardOperation nextOperation) {
         nextOperation = this.Operation;
         return WizardPaneId.ReturnAddressHiddenPostage;
      }

      #region external functions
      public void SetParentDialogDelegate(DelegateLoadDialog parentDialogDelegate) {
         parentLoadDialogDelegate = parentDialogDelegate;
      }
      #endregion

      #region private functions

      #region event handling
      /// <summary>
      /// Each link passes its own WizardOperation so the pane that opens knows which part of the
      /// profile is being edited.
      /// </summary>
      private void linkLabelDataOriginOdbc_LinkClicked(object sender,
                                                       LinkLabelLinkClickedEventArgs e) {
         // open up to the point where we can change the origin ODBC data
         parentLoadDialogDelegate(WizardPaneId.OdbcSetDataSource,
                                  WizardOperation.OdbcEditProfile_DataOriginODBC);
      }
      private void linkLabelDataOriginMapping_LinkClicked(object sender,
                                                          LinkLabelLinkClickedEventArgs e) {
         // open up to the point where we can change the origin field mapping
         parentLoadDialogDelegate(WizardPaneId.OdbcMapFields,
                                  WizardOperation.OdbcEditProfile_DataOriginMapping);
      }
      private void linkLabelDataPostbackOdbc_LinkClicked(object sender,
                                                        LinkLabelLinkClickedEventArgs e) {
         // open up to the point where we can change the postback ODBC data
         parentLoadDialogDelegate(WizardPaneId.OdbcSetDataSource,
            WizardOperation.OdbcEditProfile_DataPostbackODBC);
      }
      /// <summary>
      /// Returns without doing anything when there is no postback or its connection string is null;
      /// an empty string still opens the pane.
      /// </summary>
      private void linkLabelDataPostbackMapping_LinkClicked(object sender,
                                                            LinkLabelLinkClickedEventArgs e) {
         // open up to the point where we can change the postback field mapping
         if (odbcProvider.Postback == null) return;
         // An empty connection string passes this check; only null stops it.
         if (odbcProvider.Postback.DataSource.ConnectionString == null) return;
         parentLoadDialogDelegate(WizardPaneId.OdbcPostbackData,
                                  WizardOperation.OdbcEditProfile_DataPostbackMapping);
      }
      /// <summary>
      /// Uses the same DSN-then-file choice as ReloadDialogData, but reads odbcProvider and shows
      /// "(not configured)" when nothing is set.
      /// </summary>
      private void linkLabelDataPostbackOdbc_MouseHover(object sender, EventArgs e) {
         string postbackDataString = null;
         if (odbcProvider.Postback != null)
         {
            if (odbcProvider.Postback.DataSource.Dsn != null
                 && odbcProvider.Postback.DataSource.Dsn.Length > 0)
            {
               postbackDataString = odbcProvider.Postback.DataSource.Dsn;
            }
            else
            {
               postbackDataString = odbcProvider.Postback.DataSource.DataSourceFile;
            }
         }
         if (String.IsNullOrEmpty(postbackDataString)) postbackDataString = "(not configured)";
         // The tooltip stays for 5000 ms.
         toolTip.Show(postbackDataString, linkLabelDataPostbackOdbc, 5000);
      }

      /// <summary>
      /// Import always exists here, so unlike the postback tooltip there is no null check on it.
      /// </summary>
      private void linkLabelDataOriginOdbc_MouseHover(object sender, EventArgs e) {
         string importDataString;
         if (odbcProvider.Import.DataSource.Dsn != null
              && odbcProvider.Import.DataSource.Dsn.Length > 0)
         {
            importDataString = odbcProvider.Import.DataSource.Dsn;
         }
         else
         {
            importDataString = odbcProvider.Import.DataSource.DataSourceFile;
         }
         if (String.IsNullOrEmpty(importDataString)) importDataString = "(not configured)";
         toolTip.Show(importDataString, linkLabelDataOriginOdbc, 5000);
      }

      /// <summary>
      /// Unchecking does nothing: the postback settings stay as they are, and nothing is removed.
      /// </summary>
      private void checkBoxSame_Click(object sender, EventArgs e) {
         // link postback to import
         if (checkBoxSame.Checked) {
            // don't replace the postback fieldmap if the postback connection string already exists and is the same as import.
            // Otherwise Postback becomes Import.Clone(); the reload then recomputes the same box by
            // comparing connection strings.
            if (odbcProvider.Postback == null
               || String.IsNullOrEmpty(odbcProvider.Postback.DataSource.ConnectionString)
               || odbcProvider.Import.DataSource.ConnectionString != odbcProvider.Postback.DataSource.ConnectionString)
               odbcProvider.Postback = (TalveVo.DataProviders.Odbc.FieldMapping)odbcProvider.Import.Clone();
            // The reload sets the box again from the connection-string comparison, so it stays
            // checked only when the two strings match.
            ReloadDialogData();
         }
      }

      private void linkLabelProfileName_LinkClicked(object sender,
                                                    LinkLabelLinkClickedEventArgs e) {
         // open up the rename profile dialog
         parentLoadDialogDelegate(WizardPaneId.RenameProfile,
                                   WizardOperation.OdbcEditProfile_RenameProfile);
      }

      private void linkLabelProfileName_MouseHover(object sender, EventArgs e) {
         toolTip.Show(LooseProfile.Name, linkLabelProfileName, 5000); // ms
      }

      /// <summary>
      /// Keeps the provider flag and the group box's enabled state in step with the check box.
      /// </summary>
      private void checkBoxDataPostback_CheckedChanged(object sender, EventArgs e) {
         odbcProvider.PostbackEnabled = checkBoxDataPostback.Checked;
         groupBoxDataPostback.Enabled = checkBoxDataPostback.Checked;
         // Turning postback on with no postback object creates an empty FieldMapping, so later
         // reads of Postback.FieldMap, as in IsValid, find an object; turning it off leaves
         // Postback in place.
         if (odbcProvider.PostbackEnabled && odbcProvider.Postback == null)
            odbcProvider.Postback = new TalveVo.DataProviders.Odbc.FieldMapping();
      }
      #endregion

      #endregion
   }
}
