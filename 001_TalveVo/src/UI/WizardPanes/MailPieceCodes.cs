/*
 * Wizard pane for the mailpiece codes of an ODBC profile. The constructor fills the list from the
 * import or the postback MailpieceCodes map, as IsImportMapping decides. The save handler writes
 * the list back into that same map, saves the profile unless the operation is a new ODBC profile,
 * and closes the pane.
 */
using TalveVo.Properties;

namespace TalveVo.UI.WizardPanes {
  internal class MailPieceCodes : CodeMappingValues<Mailpiece> {
    #region Designer Stuff

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      groupBox1.SuspendLayout();
      panel1.SuspendLayout();
      SuspendLayout();

      textBox1.TabStop = false;
      textBox1.Text = "To add a mailpiece code, use the Add Mailpiece Code fields below.  To delete a code, select it in the table below and press the DELETE key on your keyboard.";
      groupBox1.Text = "Add Mailpiece Code";
      buttonHelp.Image = Resources.help;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(469, 325);
      Name = "DefineMailPieceCodes";
      Text = "Mailpiece Codes";

      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      ResumeLayout(false);
    }

    #endregion

    public MailPieceCodes(WizardPaneId paneId, Profiles.Profile profile, WizardOperation operation)
      : base(TalveVoBatch.Mailpieces, paneId, profile, operation,HelpId.Pro_Shipper_Wiz_Mail_Piece_Codes) {
      InitializeComponent();
      
      odbcProvider = profile.Provider as DataProviders.Odbc.OdbcProvider;

      listViewCodes.Columns[1].Text = "Mailpiece Codes";

      if(IsImportMapping()) {
        PopulateImportCodeMapping(odbcProvider.Import.MailpieceCodes);
      } else {
        PopulatePostbackCodeMapping(odbcProvider.Postback.MailpieceCodes);
      }
      
      PopulateDisplayNameCombo(TalveVoBatch.odbcEnums.ToArray());
    }

    protected override void buttonSave_Click(object sender, System.EventArgs e) {
      if(IsImportMapping()) {
        SaveToProfileImportMap(odbcProvider.Import.MailpieceCodes);
      } else {
        SaveToProfilePostbackMap(odbcProvider.Postback.MailpieceCodes);
      }

      // For a new ODBC profile nothing is saved here; for other operations LooseProfile is saved
      // at once.
      if(!OperationIsOdbcNewProfile()) {
        Profiles.ProfileManager.SaveProfile(LooseProfile);
      }
      Close();
    }
  }
}
