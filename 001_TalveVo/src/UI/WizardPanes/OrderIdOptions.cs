/*
 * Edits the order ID trimming options held by the profile's ODBC provider. The constructor copies
 * the current settings into the controls, and Save writes them back. A single checkbox sets both
 * the leading and the trailing whitespace flags, and a count whose checkbox is cleared is stored
 * as 0. The profile is saved through ProfileManager only outside the new-profile operation; during
 * that operation the values stay on the provider object.
 */
namespace TalveVo.UI.WizardPanes
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using TalveVo.DataProviders.Odbc;
    using TalveVo.Profiles;

    /// <summary>
    /// The Order ID options form. The normal controls for ODBC provider relevant to a specific profile are covered here.
    /// </summary>
    public class OrderIdOptions : WizardPane
    {
        /// <summary>
        /// Taken from profile.Provider with as, so the profile must carry an OdbcProvider or the
        /// constructor fails on its first read.
        /// </summary>
        private OdbcProvider odbcProvider;
        private IContainer components;
        private CheckBox checkBoxTrimLeading;
        private CheckBox checkBoxTrim;
        private TextBox textBox1;
        private NumericUpDown numericUpDownLeading;
        private NumericUpDown numericUpDownTrailing;
        private CheckBox checkBoxTrimTrailing;
        private Label label2;
        private Label label1;
        private Button buttonHelp;
        private Button buttonCancel;
        private Button buttonSave;

        public OrderIdOptions(WizardPaneId paneId, Profile profile, WizardOperation operation)
            : base(paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Order_Id_Options)
        {
            this.InitializeComponent();

            this.odbcProvider = profile.Provider as OdbcProvider;

            // Only the leading-whitespace flag feeds this box, while Save copies the box into both
            // flags.
            this.checkBoxTrim.Checked = this.odbcProvider.OrderIdOptions.TrimLeadingWhitespace;
            // A count of 0 or below leaves the checkbox cleared and the number box disabled as the
            // designer set it.
            if (this.odbcProvider.OrderIdOptions.NumberOfLeadingCharsToTrim > 0)
            {
                this.checkBoxTrimLeading.Checked = true;
                // Enabled is set here because setting Checked in code does not raise the Click
                // handler that enables the box for the user.
                this.numericUpDownLeading.Enabled = true;
                // The designer leaves the default 0 to 100 range, so a stored count above 100
                // throws on this assignment.
                this.numericUpDownLeading.Value = this.odbcProvider.OrderIdOptions.NumberOfLeadingCharsToTrim;
            }

            if (this.odbcProvider.OrderIdOptions.NumberOfTrailingCharsToTrim > 0)
            {
                this.checkBoxTrimTrailing.Checked = true;
                this.numericUpDownTrailing.Enabled = true;
                this.numericUpDownTrailing.Value = this.odbcProvider.OrderIdOptions.NumberOfTrailingCharsToTrim;
            }
        }

        /// <summary>
        /// Save, then close form.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            this.odbcProvider.OrderIdOptions.TrimLeadingWhitespace = this.checkBoxTrim.Checked;
            this.odbcProvider.OrderIdOptions.TrimTrailingWhitespace = this.checkBoxTrim.Checked;

            if (this.checkBoxTrimLeading.Checked)
            {
                // Example: leading checked with 3 stores 3, while leading cleared stores 0
                // whatever the box shows.
                this.odbcProvider.OrderIdOptions.NumberOfLeadingCharsToTrim = Convert.ToInt32(this.numericUpDownLeading.Value);
            }
            else
            {
                this.odbcProvider.OrderIdOptions.NumberOfLeadingCharsToTrim = 0;
            }

            if (this.checkBoxTrimTrailing.Checked)
            {
                this.odbcProvider.OrderIdOptions.NumberOfTrailingCharsToTrim = Convert.ToInt32(this.numericUpDownTrailing.Value);
            }
            else
            {
                this.odbcProvider.OrderIdOptions.NumberOfTrailingCharsToTrim = 0;
            }

            // During a new-profile wizard the values are only set on the provider and not saved
            // here.
            if (!this.OperationIsOdbcNewProfile())
            {
                ProfileManager.SaveProfile(this.LooseProfile);
            }
        }

        /// <summary>
        /// The help button was clicked.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            this.GoHelp();
        }

        /// <summary>
        /// User wants to enable/disable trim leading.
        /// </summary>
        private void checkBoxTrimLeading_Click(object sender, EventArgs e)
        {
            // Runs on user clicks, keeping the number box usable only while its checkbox is
            // ticked.
            this.numericUpDownLeading.Enabled = this.checkBoxTrimLeading.Checked;
        }

        /// <summary>
        /// User wants to enable/disable trim trailing.
        /// </summary>
        private void checkBoxTrimTrailing_Click(object sender, EventArgs e)
        {
            this.numericUpDownTrailing.Enabled = this.checkBoxTrimTrailing.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Save also carries DialogResult.OK, so on a modal form one click writes the values and
        /// closes the pane, while Cancel closes it without writing.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.checkBoxTrim = new CheckBox();
            this.checkBoxTrimLeading = new CheckBox();
            this.numericUpDownLeading = new NumericUpDown();
            this.checkBoxTrimTrailing = new CheckBox();
            this.numericUpDownTrailing = new NumericUpDown();
            this.label1 = new Label();
            this.label2 = new Label();
            this.buttonHelp = new Button();
            this.buttonCancel = new Button();
            this.buttonSave = new Button();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownLeading)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownTrailing)).BeginInit();
            this.SuspendLayout();

            // panel1
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.numericUpDownTrailing);
            this.panel1.Controls.Add(this.checkBoxTrimTrailing);
            this.panel1.Controls.Add(this.numericUpDownLeading);
            this.panel1.Controls.Add(this.checkBoxTrimLeading);
            this.panel1.Controls.Add(this.checkBoxTrim);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Size = new Size(348, 108);
            this.panel1.Controls.SetChildIndex(this.textBox1, 0);
            this.panel1.Controls.SetChildIndex(this.checkBoxTrim, 0);
            this.panel1.Controls.SetChildIndex(this.checkBoxTrimLeading, 0);
            this.panel1.Controls.SetChildIndex(this.numericUpDownLeading, 0);
            this.panel1.Controls.SetChildIndex(this.checkBoxTrimTrailing, 0);
            this.panel1.Controls.SetChildIndex(this.numericUpDownTrailing, 0);
            this.panel1.Controls.SetChildIndex(this.label1, 0);
            this.panel1.Controls.SetChildIndex(this.label2, 0);

            // textBox1
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Location = new Point(3, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(342, 13);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Set options for the Order ID field:";

            // checkBoxTrim
            this.checkBoxTrim.AutoSize = true;
            this.checkBoxTrim.Location = new Point(26, 22);
            this.checkBoxTrim.Name = "checkBoxTrim";
            this.checkBoxTrim.Size = new Size(273, 17);
            this.checkBoxTrim.TabIndex = 2;
            this.checkBoxTrim.Text = "Trim Order ID of leading and trailing white characters";
            this.checkBoxTrim.UseVisualStyleBackColor = true;

            // checkBoxTrimLeading
            this.checkBoxTrimLeading.AutoSize = true;
            this.checkBoxTrimLeading.Location = new Point(26, 45);
            this.checkBoxTrimLeading.Name = "checkBoxTrimLeading";
            this.checkBoxTrimLeading.Size = new Size(136, 17);
            this.checkBoxTrimLeading.TabIndex = 3;
            this.checkBoxTrimLeading.Text = "Trim Order Id of leading";
            this.checkBoxTrimLeading.UseVisualStyleBackColor = true;
            this.checkBoxTrimLeading.Click += new EventHandler(this.checkBoxTrimLeading_Click);

            // numericUpDownLeading
            this.numericUpDownLeading.Enabled = false;
            this.numericUpDownLeading.Location = new Point(168, 44);
            this.numericUpDownLeading.Name = "numericUpDownLeading";
            this.numericUpDownLeading.Size = new Size(41, 20);
            this.numericUpDownLeading.TabIndex = 4;

            // checkBoxTrimTrailing
            this.checkBoxTrimTrailing.AutoSize = true;
            this.checkBoxTrimTrailing.Location = new Point(26, 71);
            this.checkBoxTrimTrailing.Name = "checkBoxTrimTrailing";
            this.checkBoxTrimTrailing.Size = new Size(134, 17);
            this.checkBoxTrimTrailing.TabIndex = 5;
            this.checkBoxTrimTrailing.Text = "Trim Order ID of trailing";
            this.checkBoxTrimTrailing.UseVisualStyleBackColor = true;
            this.checkBoxTrimTrailing.Click += new EventHandler(this.checkBoxTrimTrailing_Click);

            // numericUpDownTrailing
            this.numericUpDownTrailing.Enabled = false;
            this.numericUpDownTrailing.Location = new Point(168, 70);
            this.numericUpDownTrailing.Name = "numericUpDownTrailing";
            this.numericUpDownTrailing.Size = new Size(41, 20);
            this.numericUpDownTrailing.TabIndex = 6;

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(215, 46);
            this.label1.Name = "label1";
            this.label1.Size = new Size(57, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "characters";

            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(215, 72);
            this.label2.Name = "label2";
            this.label2.Size = new Size(57, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "characters";

            // buttonHelp
            this.buttonHelp.Image = TalveVo.Properties.Resources.help;
            this.buttonHelp.ImageAlign = ContentAlignment.BottomRight;
            this.buttonHelp.Location = new Point(329, 137);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(22, 23);
            this.buttonHelp.TabIndex = 1;
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);

            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(248, 137);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;

            // buttonSave
            this.buttonSave.DialogResult = DialogResult.OK;
            this.buttonSave.Location = new Point(167, 137);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(75, 23);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = "&Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);

            // OrderIdOptions
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(372, 172);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonSave);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "OrderIdOptions";
            this.Text = "Order Id Options";
            this.Controls.SetChildIndex(this.buttonSave, 0);
            this.Controls.SetChildIndex(this.buttonHelp, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownLeading)).EndInit();
            ((ISupportInitialize)(this.numericUpDownTrailing)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
