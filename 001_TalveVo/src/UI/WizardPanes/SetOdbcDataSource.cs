/*
 * Offers the first choice of an ODBC setup step: use an existing data source or create a new one.
 * GetNextForm sends the wizard to the matching pane and passes the current operation through
 * unchanged. The two new-profile operations show Back, because this pane is reused for the
 * postback data source; other operations start here and show no Back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalveVo.Profiles;

namespace TalveVo.UI.WizardPanes
{
    public class SetOdbcDataSource : WizardPane
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton radioButtonCreateNew;
        private System.Windows.Forms.RadioButton radioButtonSelectExisting;
        private System.Windows.Forms.TextBox textBox1;

        public SetOdbcDataSource(WizardPaneId paneId, Profile looseProfile, WizardOperation operation) :
            base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Set_Odbc_DataSource)
        {
            InitializeComponent();
        }

        public override NavigationButtons GetNavButtons(WizardOperation operation)
        {
            NavigationButtons navButtons = new NavigationButtons();
            switch (operation)
            {
                case WizardOperation.OdbcNewProfile:
                // Both new-profile operations reach this pane after earlier steps, so they allow
                // going back.
                case WizardOperation.OdbcNewProfile_PostbackDataSource:     // <-- use same form to set datasource
                    navButtons.Back = true;
                    navButtons.Next = true;
                    navButtons.Cancel = true;
                    navButtons.Help = true;
                    navButtons.Done = false;
                    break;
                default:
                    navButtons.Next = true;
                    navButtons.Cancel = true;
                    navButtons.Help = true;
                    // For any other operation this pane is the first step, so Back is turned off.
                    navButtons.Back = false;
                    navButtons.Done = false;
                    break;
            }
            return navButtons;
        }

        public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
        {
            nextOperation = Operation;
            // "Select existing" is checked by default in InitializeComponent, so when the user
            // does not change the choice the wizard goes to OdbcSelectExisting.
            if (radioButtonSelectExisting.Checked)
                return WizardPaneId.OdbcSelectExisting;
            return WizardPaneId.OdbcCreateNewProfile;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.radioButtonCreateNew = new System.Windows.Forms.RadioButton();
            this.radioButtonSelectExisting = new System.Windows.Forms.RadioButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonCreateNew);
            this.panel1.Controls.Add(this.radioButtonSelectExisting);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Location = new System.Drawing.Point(13, 13);
            this.panel1.Size = new System.Drawing.Size(330, 155);
            this.panel1.Controls.SetChildIndex(this.textBox1, 0);
            this.panel1.Controls.SetChildIndex(this.radioButtonSelectExisting, 0);
            this.panel1.Controls.SetChildIndex(this.radioButtonCreateNew, 0);
            // 
            // radioButtonCreateNew
            // 
            this.radioButtonCreateNew.AutoSize = true;
            this.radioButtonCreateNew.Location = new System.Drawing.Point(37, 66);
            this.radioButtonCreateNew.Name = "radioButtonCreateNew";
            this.radioButtonCreateNew.Size = new System.Drawing.Size(147, 17);
            this.radioButtonCreateNew.TabIndex = 2;
            this.radioButtonCreateNew.Text = "Create a new data source";
            this.radioButtonCreateNew.UseVisualStyleBackColor = true;
            // 
            // radioButtonSelectExisting
            // 
            this.radioButtonSelectExisting.AutoSize = true;
            this.radioButtonSelectExisting.Checked = true;
            this.radioButtonSelectExisting.Location = new System.Drawing.Point(37, 48);
            this.radioButtonSelectExisting.Name = "radioButtonSelectExisting";
            this.radioButtonSelectExisting.Size = new System.Drawing.Size(200, 17);
            this.radioButtonSelectExisting.TabIndex = 1;
            this.radioButtonSelectExisting.TabStop = true;
            this.radioButtonSelectExisting.Text = "Select an existing ODBC data source";
            this.radioButtonSelectExisting.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(4, 4);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(313, 38);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Select existing ODBC data source or create a new data source (Microsoft Access, Excel, SQL Server, CSV, etc.)";
            // 
            // SetOdbcDataSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 180);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SetOdbcDataSource";
            this.Text = "Set ODBC Data Source";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
