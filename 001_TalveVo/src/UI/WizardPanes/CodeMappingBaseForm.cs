/*
 * Implements a wizard pane base where the user builds a two-column list of code mappings: a
 * free-form code in column 0 and a value picked from a drop-down in column 1. Add validates both
 * inputs, then rejects duplicates in one column, picked from the wizard operation through
 * IsImportMapping, before AddToListView appends the row. The Delete key removes every selected
 * row. Save does nothing here, and the Add, Save and list-building methods are virtual so a
 * derived pane can replace them. The three Operation checks sort the wizard operation into
 * new-profile, import and postback cases.
 */
namespace TalveVo.UI.WizardPanes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using TalveVo.Profiles;

    /// <summary>
    /// Base class for (Order Type, Package Type, And Delivery Type) mapping.
    /// </summary>
    public class CodeMappingBaseForm : WizardPane
    {
        private IContainer components;
        /// <summary>
        /// Each row holds two subitems, code then maps-to, and IsDuplicate reads them by that
        /// column index.
        /// </summary>
        protected ListView listViewCodes;
        protected TextBox textBox1;
        protected ColumnHeader columnHeaderCode;
        protected ColumnHeader columnHeader2;
        protected GroupBox groupBox1;
        protected Button buttonSave;
        protected Button buttonCancel;
        protected Button buttonHelp;
        protected Label label1;
        protected Button buttonAdd;
        protected ComboBox comboBoxMapsTo;
        protected TextBox textBoxNewCode;
        protected Label label2;

        /// <summary>
        /// Initializes a new instance of the CodeMappingBaseForm class.
        /// </summary>
        /// <remarks>Required for designer support.</remarks>
        public CodeMappingBaseForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the CodeMappingBaseForm class.
        /// </summary>
        /// <param name="paneId">Zero-based index of the pane id</param>
        /// <param name="looseProfile">The loose profile for these modifications</param>
        /// <param name="operation">The operation (what are we wanting to accomplish with this wizard).</param>
        /// <param name="helpId">Our help.</param>
        protected CodeMappingBaseForm(WizardPaneId paneId, Profile looseProfile, WizardOperation operation, HelpId helpId)
            : base(paneId, looseProfile, operation, helpId)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Adding a new mapping.
        /// </summary>
        protected virtual void buttonAdd_Click(object sender, EventArgs e)
        {
            // Both fields blank is treated as no request: it returns with no warning and leaves
            // any earlier warning showing.
            if (string.IsNullOrEmpty(this.textBoxNewCode.Text) && string.IsNullOrEmpty(this.comboBoxMapsTo.Text))
            {
                return;
            }

            // Clears the previous warning so that only the result of this attempt is shown.
            this.HideWarning();

            // new code is just free form so check it first
            if (string.IsNullOrEmpty(this.textBoxNewCode.Text))
            {
                this.ShowWarning("Cannot add the new value because the New Code field is empty.");
                return;
            }

            // The combo is a DropDownList, so a value exists only when an item is selected, and
            // SelectedIndex is tested rather than free text.
            if (this.comboBoxMapsTo.SelectedIndex < 0)
            {
                this.ShowWarning("Cannot add the new value because the Maps To field is empty.");
                return;
            }

            // dupe checking is by column per map type
            if (this.IsImportMapping())
            {
                // check the New Code values (column 0)
                if (this.IsDuplicate(this.textBoxNewCode.Text, 0))
                {
                    // Example: with a row A to X during an import operation, adding A to Y stops
                    // here, while B to X is accepted.
                    this.ShowWarning(string.Format("New Code value ({0}) is already mapped.", this.textBoxNewCode.Text));
                    return;
                }
            }
            else
            {
                // check the Maps To values (column 1)
                if (this.IsDuplicate(this.comboBoxMapsTo.Text, 1))
                {
                    // With the same row in any other operation, B to X stops here, while A to Y is
                    // accepted.
                    this.ShowWarning(string.Format("Maps To value ({0}) is already mapped.", this.comboBoxMapsTo.Text));
                    return;
                }
            }

            // Passes the code first and the maps-to value second, which keeps column 0 and column
            // 1 in line with the indexes IsDuplicate checks.
            this.AddToListView(this.textBoxNewCode.Text, this.comboBoxMapsTo.Text);
        }

        /// <summary>
        /// Duplicate checking for new values.
        /// </summary>
        /// <returns>true if duplicate, false if OK to proceed.</returns>
        protected bool IsDuplicate(string columnValue, int columnIdx)
        {
            // Scans every row and compares with ==, which is an exact, case-sensitive match, so a
            // and A are different values; an empty list returns false, and an index past a row's
            // two subitems throws.
            foreach (ListViewItem lvi in this.listViewCodes.Items)
            {
                // check for duplicates as provided by column index
                if (columnValue == lvi.SubItems[columnIdx].Text)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Add something to the UI on a per code basis.
        /// </summary>
        /// <param name="column1">Column 1 data</param>
        /// <param name="column2">Column 2 data</param>
        protected virtual void AddToListView(string column1, string column2)
        {
            ListViewItem lvi = new ListViewItem(new string[] {column1, column2});
            this.listViewCodes.Items.Add(lvi);
        }

        /// <summary>
        /// Empty and virtual, so Save writes nothing unless a derived pane overrides it.
        /// </summary>
        protected virtual void buttonSave_Click(object sender, EventArgs e)
        {
            // nothing to save in base
        }

        /// <summary>
        /// The help button was clicked.
        /// </summary>
        protected virtual void buttonHelp_Click(object sender, EventArgs e)
        {
            this.GoHelp();
        }

        /// <summary>
        /// A key down event was fired for the ListView control.
        /// </summary>
        private void listViewCodes_KeyDown(object sender, KeyEventArgs e)
        {
            // if the key pressed was delete, delete the selected items
            if (e.KeyCode == Keys.Delete && this.listViewCodes.SelectedItems.Count > 0)
            {
                // delete in descending order unless you want to re-adjust indexing!
                for (int i = this.listViewCodes.Items.Count - 1; i >= 0; i--)
                {
                    if (this.listViewCodes.Items[i].Selected)
                    {
                        this.listViewCodes.Items[i].Remove();
                    }
                }
            }
        }

        protected bool IsNewProfile()
        {
            // OdbcNewProfile and OdbcNewProfile_PostbackDataSource count as new profiles; each
            // also falls into one of the two mapping checks below.
            switch (this.Operation)
            {
                case WizardOperation.OdbcNewProfile:
                case WizardOperation.OdbcNewProfile_PostbackDataSource:
                    return true;

                default:
                    return false;
            }
        }

        protected bool IsImportMapping()
        {
            // OdbcNewProfile is both a new profile and an import mapping, so the duplicate check
            // in Add uses column 0 for it.
            switch (this.Operation)
            {
                case WizardOperation.OdbcNewProfile:
                case WizardOperation.OdbcEditProfile_DataOriginMapping:
                    return true;
                default:
                    return false;
            }
        }

        protected bool IsPostbackMapping()
        {
            // An operation outside these checks' cases makes all three return false, and Add then
            // checks duplicates on column 1.
            switch (this.Operation)
            {
                case WizardOperation.OdbcNewProfile_PostbackDataSource:
                case WizardOperation.OdbcEditProfile_DataPostbackMapping:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never assigns components, so this stays null unless
            // something else sets it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts the list and the input group inside panel1 from the base pane and puts Save, Cancel
        /// and Help on the form; it wires Delete, Add, Save and Help, while Cancel only sets
        /// DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.listViewCodes = new ListView();
            this.columnHeaderCode = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.groupBox1 = new GroupBox();
            this.buttonAdd = new Button();
            this.comboBoxMapsTo = new ComboBox();
            this.textBoxNewCode = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.buttonSave = new Button();
            this.buttonCancel = new Button();
            this.buttonHelp = new Button();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();

            // panel1
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.listViewCodes);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Size = new Size(445, 272);

            // textBox1
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Location = new Point(3, 3);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(439, 37);
            this.textBox1.TabIndex = 0;

            // listViewCodes
            this.listViewCodes.Columns.AddRange(new ColumnHeader[] { this.columnHeaderCode, this.columnHeader2 });
            this.listViewCodes.FullRowSelect = true;
            this.listViewCodes.Location = new Point(0, 46);
            this.listViewCodes.Name = "listViewCodes";
            this.listViewCodes.Size = new Size(440, 85);
            this.listViewCodes.TabIndex = 1;
            this.listViewCodes.UseCompatibleStateImageBehavior = false;
            this.listViewCodes.View = View.Details;
            this.listViewCodes.KeyDown += new KeyEventHandler(this.listViewCodes_KeyDown);

            // columnHeaderCode
            this.columnHeaderCode.Text = "Code";
            this.columnHeaderCode.Width = 200;

            // columnHeader2
            this.columnHeader2.Width = 236;

            // groupBox1
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Controls.Add(this.comboBoxMapsTo);
            this.groupBox1.Controls.Add(this.textBoxNewCode);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.ForeColor = Color.MediumBlue;
            this.groupBox1.Location = new Point(3, 137);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(436, 84);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";

            // buttonAdd
            this.buttonAdd.ForeColor = SystemColors.ControlText;
            this.buttonAdd.Location = new Point(355, 50);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(75, 23);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.Text = "&Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);

            // comboBoxMapsTo
            this.comboBoxMapsTo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMapsTo.FormattingEnabled = true;
            this.comboBoxMapsTo.Location = new Point(107, 52);
            this.comboBoxMapsTo.Name = "comboBoxMapsTo";
            this.comboBoxMapsTo.Size = new Size(239, 21);
            this.comboBoxMapsTo.TabIndex = 3;

            // textBoxNewCode
            this.textBoxNewCode.Location = new Point(107, 27);
            this.textBoxNewCode.Name = "textBoxNewCode";
            this.textBoxNewCode.Size = new Size(239, 20);
            this.textBoxNewCode.TabIndex = 2;

            // label2
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.DarkBlue;
            this.label2.Location = new Point(41, 55);
            this.label2.Name = "label2";
            this.label2.Size = new Size(60, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Maps To:";

            // label1
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.DarkBlue;
            this.label1.Location = new Point(32, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "New Code:";

            // buttonSave
            this.buttonSave.Location = new Point(264, 290);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(75, 23);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "&Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);

            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(345, 290);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;

            // buttonHelp
            this.buttonHelp.Image = TalveVo.Properties.Resources.help;
            this.buttonHelp.ImageAlign = ContentAlignment.BottomRight;
            this.buttonHelp.Location = new Point(426, 290);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(22, 23);
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);

            // CodeMappingBaseForm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(469, 325);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonHelp);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "CodeMappingBaseForm";
            this.Text = "CodeMappingBaseForm";
            this.Controls.SetChildIndex(this.buttonHelp, 0);
            this.Controls.SetChildIndex(this.buttonSave, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
