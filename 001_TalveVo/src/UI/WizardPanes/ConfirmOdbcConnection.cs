/*
 * Shows an editable connection string built from the profile's ODBC import or postback data
 * source, lets the user test it or reset it, and writes the trimmed text back to that same data
 * source. The constructor reads the data source and fills the text box, remembering the generated
 * string for Reset. Which of the two data sources is read and written depends on the wizard
 * operation, and the same split of operations is used for reading and for saving. The new-profile
 * operations move on to another pane and store the string as they leave; every other operation
 * ends the wizard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalveVo.Profiles;
using TalveVo.DataProviders.Odbc;

namespace TalveVo.UI.WizardPanes
{
    public class ConfirmOdbcConnection : WizardPane
    {
        /// <summary>
        /// The string generated by BuildConnectionString, kept so Reset can undo the user's edits;
        /// it stays null until the constructor has run PopulateControlData.
        /// </summary>
        private string origConnectionString = null;
        /// <summary>
        /// Taken from the profile with an "as" cast, so it is null when the provider is not an
        /// OdbcProvider; PopulateControlData and GetNextForm dereference it without checking.
        /// </summary>
        private OdbcProvider odbcProvider;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button buttonTestConnection;
        private System.Windows.Forms.TextBox textBoxConnectionString;
        private System.Windows.Forms.Button buttonReset;

        public ConfirmOdbcConnection(WizardPaneId paneId, Profile profile, WizardOperation operation) :
            base(paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Confirm_Connection)
        {
            InitializeComponent();
            odbcProvider = profile.Provider as OdbcProvider;
            // Must follow InitializeComponent, because BuildConnectionString writes into
            // textBoxConnectionString.
            PopulateControlData();
        }

        public override void PopulateControlData()
        {
            // The four import operations read the import data source; any other operation, such as
            // OdbcNewProfile_PostbackDataSource, reads the postback one.
            switch (Operation)
            {
                case WizardOperation.OdbcNewProfile:
                case WizardOperation.OdbcEditProfile:
                case WizardOperation.OdbcEditProfile_DataOriginODBC:
                case WizardOperation.OdbcEditProfile_DataOriginMapping:
                    BuildConnectionString(odbcProvider.Import.DataSource);
                    break;
                default:
                    BuildConnectionString(odbcProvider.Postback.DataSource);
                    break;
            }
        }

        private void BuildConnectionString(OdbcDataSource dataSource)
        {
            string connectionString;
            switch (dataSource.DataSourceType)
            {
                case OdbcDataSourceType.MsExcel:
                    // The driver that handles the newer workbook formats is tried first; if a test
                    // connection with it fails, the older driver string is used without testing it
                    // again.
                    connectionString = CreateExcelConnectionString(dataSource, "Microsoft Excel Driver (*.xls, *.xlsx, *.xlsm, *.xlsb)", "Excel 12.0");
                    if (!DataSourceInfo.TestConnectionString(connectionString))
                        connectionString = CreateExcelConnectionString(dataSource, "Microsoft Excel Driver (*.xls)", "Excel 8.0");
                    break;
                case OdbcDataSourceType.CsvFile:
                    // Doubled braces in the format emit literal braces. For example, file data.csv
                    // with column headers gives DBQ=data.csv and HDR=Yes.
                    connectionString = String.Format("Driver={{Microsoft Text Driver (*.txt; *.csv)}};DBQ={0};Extended Properties='text;HDR={1};FMT=Delimited';Readonly=0;",
                        dataSource.DataSourceFile, (dataSource.HasColumnHeaders ? "Yes" : "No"));
                    break;
                case OdbcDataSourceType.MsAccess:
                    connectionString = String.Format("Driver={{Microsoft Access Driver (*.mdb)}};DBQ={0};Readonly=0;",
                        dataSource.DataSourceFile);
                    break;
                case OdbcDataSourceType.MsAccess2007:
                    connectionString = String.Format("Driver={{Microsoft Access Driver (*.mdb, *.accdb)}};DBQ={0};Readonly=0;",
                        dataSource.DataSourceFile);
                    break;
                default:
                    // An unknown source type leaves the box empty, so IsValid blocks moving on
                    // until the user types a string.
                    connectionString = "";
                    break;
            }
            textBoxConnectionString.Text = connectionString;
            origConnectionString = connectionString;
        }

        private static string CreateExcelConnectionString(OdbcDataSource dataSource, string driverName, string excelVersion)
        {
            // The triple braces give a literal brace around the driver name. For example, "Excel
            // 8.0" with no headers gives Extended Properties='Excel 8.0;HDR=No'.
            string connectionString = String.Format(
                "Driver={{{0}}};DBQ={1};Extended Properties='{2};HDR={3}';Readonly=0;",
                driverName, dataSource.DataSourceFile, excelVersion, (dataSource.HasColumnHeaders ? "Yes" : "No"));
            return connectionString;
        }

        #region override methods

        public override NavigationButtons GetNavButtons(WizardOperation operation)
        {
            NavigationButtons navButtons = new NavigationButtons();
            // The two new-profile operations get Next because GetNextForm sends them to a further
            // pane; all others get Done, matching the NOFORM result.
            switch (operation)
            {
                case WizardOperation.OdbcNewProfile:
                case WizardOperation.OdbcNewProfile_PostbackDataSource:
                    navButtons.Next = true;
                    navButtons.Done = false;
                    break;
                default:
                    navButtons.Done = true;
                    navButtons.Next = false;
                    break;
            }
            navButtons.Back = true;
            navButtons.Cancel = true;
            navButtons.Help = true;
            navButtons.Save = false;

            return navButtons;
        }
        
        public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
        {
            // The operation is passed through unchanged to the next pane.
            nextOperation = Operation;

            if (Operation == WizardOperation.OdbcNewProfile)
            {
                // The trimmed string is stored when leaving the pane, so the field-mapping pane
                // works with the confirmed string.
                odbcProvider.Import.DataSource.ConnectionString = textBoxConnectionString.Text.Trim();
                return WizardPaneId.OdbcMapFields;
            }
            else if (Operation == WizardOperation.OdbcNewProfile_PostbackDataSource)
            {
                odbcProvider.Postback.DataSource.ConnectionString = textBoxConnectionString.Text.Trim();
                return WizardPaneId.OdbcPostbackData;
            }
            else
            {
                // Edit operations end here; their string is written by SaveToProfile instead.
                return WizardPaneId.NOFORM;
            }
        }

        public override void SaveToProfile(Profile profile)
        {
            OdbcProvider provider = profile.Provider as OdbcProvider;
            // Uses the same operation split as PopulateControlData, so the string is saved to the
            // data source it was built from.
            switch (Operation)
            {
                case WizardOperation.OdbcNewProfile:
                case WizardOperation.OdbcEditProfile:
                case WizardOperation.OdbcEditProfile_DataOriginODBC:
                case WizardOperation.OdbcEditProfile_DataOriginMapping:
                    provider.Import.DataSource.ConnectionString = textBoxConnectionString.Text.Trim();
                    break;
                default:
                    provider.Postback.DataSource.ConnectionString = textBoxConnectionString.Text.Trim();
                    break;
            }
        }

        #endregion

        private void buttonTestConnection_Click(object sender, EventArgs e)
        {
            string message;
            MessageBoxIcon icon;
            bool allowConnect;
            using(new WaitCursor())
            {
                // The untrimmed text is tested, while GetNextForm and SaveToProfile store the
                // trimmed text.
                allowConnect = DataSourceInfo.TestConnectionString(textBoxConnectionString.Text);
            }
            if (allowConnect)
            {
                message = "Success! The connection string successfully connected to your data source.";
                icon = MessageBoxIcon.Asterisk;
            }
            else
            {
                message = "Problem: The connection string could not connect to your data source.";
                icon = MessageBoxIcon.Exclamation;
            }
            MessageBox.Show(message, "Rensarex - Test Connection String", MessageBoxButtons.OK, icon);
        }

        public override bool IsValid()
        {
            HideWarning();
            // The text is trimmed first, so a box holding only spaces counts as empty and shows
            // the warning.
            if ( String.Compare(textBoxConnectionString.Text.Trim(), "") == 0 )
            {
                ShowWarning("Please enter a connection string for the data source.");
                return false;
            }
            return true;
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Restores the string generated when the pane was populated, discarding any edits.
            textBoxConnectionString.Text = origConnectionString;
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
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxConnectionString = new System.Windows.Forms.TextBox();
            this.buttonTestConnection = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonReset);
            this.panel1.Controls.Add(this.buttonTestConnection);
            this.panel1.Controls.Add(this.textBoxConnectionString);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Size = new System.Drawing.Size(358, 191);
            this.panel1.Controls.SetChildIndex(this.textBox1, 0);
            this.panel1.Controls.SetChildIndex(this.label1, 0);
            this.panel1.Controls.SetChildIndex(this.textBoxConnectionString, 0);
            this.panel1.Controls.SetChildIndex(this.buttonTestConnection, 0);
            this.panel1.Controls.SetChildIndex(this.buttonReset, 0);
            this.panel1.Controls.SetChildIndex(this.textBoxWarning, 0);
            // 
            // textBoxWarning
            // 
            this.textBoxWarning.Location = new System.Drawing.Point(0, 146);
            this.textBoxWarning.Size = new System.Drawing.Size(358, 45);
            this.textBoxWarning.TabIndex = 5;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(3, 3);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(352, 53);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "This is the OLE-DB connection string that Rensarex will use to connect to the database (advanced users can change if necessary).  Click Next to confirm.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DarkBlue;
            this.label1.Location = new System.Drawing.Point(3, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Connection String:";
            // 
            // textBoxConnectionString
            // 
            this.textBoxConnectionString.Location = new System.Drawing.Point(6, 75);
            this.textBoxConnectionString.Name = "textBoxConnectionString";
            this.textBoxConnectionString.Size = new System.Drawing.Size(339, 20);
            this.textBoxConnectionString.TabIndex = 2;
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.Location = new System.Drawing.Point(229, 101);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(116, 23);
            this.buttonTestConnection.TabIndex = 4;
            this.buttonTestConnection.Text = "&Test Connection...";
            this.buttonTestConnection.UseVisualStyleBackColor = true;
            this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(146, 101);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 3;
            this.buttonReset.Text = "&Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // ConfirmOdbcConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 215);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ConfirmOdbcConnection";
            this.Text = "Confirm Connection";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
