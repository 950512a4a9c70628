using System;
using System.Windows.Forms;

namespace TalveVo.UI.WizardPanes
{
    public partial class EditOdbcProfile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxDataOrigin;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkLabelDataOriginMapping;
        private System.Windows.Forms.LinkLabel linkLabelDataOriginOdbc;
        private System.Windows.Forms.GroupBox groupBoxDataPostback;
        private System.Windows.Forms.LinkLabel linkLabelDataPostbackMapping;
        private System.Windows.Forms.LinkLabel linkLabelDataPostbackOdbc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxSame;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.LinkLabel linkLabelProfileName;
        private System.Windows.Forms.CheckBox checkBoxDataPostback;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxDataOrigin = new System.Windows.Forms.GroupBox();
            this.linkLabelDataOriginMapping = new System.Windows.Forms.LinkLabel();
            this.linkLabelDataOriginOdbc = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxDataPostback = new System.Windows.Forms.GroupBox();
            this.checkBoxSame = new System.Windows.Forms.CheckBox();
            this.linkLabelDataPostbackMapping = new System.Windows.Forms.LinkLabel();
            this.linkLabelDataPostbackOdbc = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxDataPostback = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabelProfileName = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.groupBoxDataOrigin.SuspendLayout();
            this.groupBoxDataPostback.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.linkLabelProfileName);
            this.panel1.Controls.Add(this.groupBoxDataOrigin);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.checkBoxDataPostback);
            this.panel1.Controls.Add(this.groupBoxDataPostback);
            this.panel1.Location = new System.Drawing.Point(13, 13);
            this.panel1.Size = new System.Drawing.Size(393, 362);
            this.panel1.Controls.SetChildIndex(this.textBoxWarning, 0);
            this.panel1.Controls.SetChildIndex(this.groupBoxDataPostback, 0);
            this.panel1.Controls.SetChildIndex(this.checkBoxDataPostback, 0);
            this.panel1.Controls.SetChildIndex(this.textBox1, 0);
            this.panel1.Controls.SetChildIndex(this.label1, 0);
            this.panel1.Controls.SetChildIndex(this.groupBoxDataOrigin, 0);
            this.panel1.Controls.SetChildIndex(this.linkLabelProfileName, 0);
            // 
            // textBoxWarning
            // 
            this.textBoxWarning.Location = new System.Drawing.Point(0, 317);
            this.textBoxWarning.Size = new System.Drawing.Size(393, 45);
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(3, 3);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(341, 32);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Modify the name below.  To edit one of the settings, click on one of the desired" +
                " links below.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DarkBlue;
            this.label1.Location = new System.Drawing.Point(16, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Profile Name:";
            // 
            // groupBoxDataOrigin
            // 
            this.groupBoxDataOrigin.Controls.Add(this.linkLabelDataOriginMapping);
            this.groupBoxDataOrigin.Controls.Add(this.linkLabelDataOriginOdbc);
            this.groupBoxDataOrigin.Controls.Add(this.label3);
            this.groupBoxDataOrigin.Controls.Add(this.label2);
            this.groupBoxDataOrigin.ForeColor = System.Drawing.Color.Blue;
            this.groupBoxDataOrigin.Location = new System.Drawing.Point(3, 69);
            this.groupBoxDataOrigin.Name = "groupBoxDataOrigin";
            this.groupBoxDataOrigin.Size = new System.Drawing.Size(376, 77);
            this.groupBoxDataOrigin.TabIndex = 3;
            this.groupBoxDataOrigin.TabStop = false;
            this.groupBoxDataOrigin.Text = "Data Origin";
            // 
            // linkLabelDataOriginMapping
            // 
            this.linkLabelDataOriginMapping.AutoSize = true;
            this.linkLabelDataOriginMapping.Location = new System.Drawing.Point(100, 49);
            this.linkLabelDataOriginMapping.Name = "linkLabelDataOriginMapping";
            this.linkLabelDataOriginMapping.Size = new System.Drawing.Size(157, 13);
            this.linkLabelDataOriginMapping.TabIndex = 6;
            this.linkLabelDataOriginMapping.TabStop = true;
            this.linkLabelDataOriginMapping.Text = "<put Data Origin mapping here>";
            this.linkLabelDataOriginMapping.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDataOriginMapping_LinkClicked);
            // 
            // linkLabelDataOriginOdbc
            // 
            this.linkLabelDataOriginOdbc.AutoEllipsis = true;
            this.linkLabelDataOriginOdbc.Location = new System.Drawing.Point(100, 24);
            this.linkLabelDataOriginOdbc.Name = "linkLabelDataOriginOdbc";
            this.linkLabelDataOriginOdbc.Size = new System.Drawing.Size(171, 13);
            this.linkLabelDataOriginOdbc.TabIndex = 5;
            this.linkLabelDataOriginOdbc.TabStop = true;
            this.linkLabelDataOriginOdbc.Text = "<put Data Origin ODBC data here>";
            this.linkLabelDataOriginOdbc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDataOriginOdbc_LinkClicked);
            this.linkLabelDataOriginOdbc.MouseHover += new System.EventHandler(this.linkLabelDataOriginOdbc_MouseHover);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.DarkBlue;
            this.label3.Location = new System.Drawing.Point(37, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Mapping:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.DarkBlue;
            this.label2.Location = new System.Drawing.Point(20, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "ODBC Data:";
            // 
            // groupBoxDataPostback
            // 
            this.groupBoxDataPostback.Controls.Add(this.checkBoxSame);
            this.groupBoxDataPostback.Controls.Add(this.linkLabelDataPostbackMapping);
            this.groupBoxDataPostback.Controls.Add(this.linkLabelDataPostbackOdbc);
            this.groupBoxDataPostback.Controls.Add(this.label4);
            this.groupBoxDataPostback.Controls.Add(this.label5);
            this.groupBoxDataPostback.Location = new System.Drawing.Point(3, 152);
            this.groupBoxDataPostback.Name = "groupBoxDataPostback";
            this.groupBoxDataPostback.Size = new System.Drawing.Size(376, 77);
            this.groupBoxDataPostback.TabIndex = 7;
            this.groupBoxDataPostback.TabStop = false;
            // 
            // checkBoxSame
            // 
            this.checkBoxSame.AutoSize = true;
            this.checkBoxSame.Location = new System.Drawing.Point(299, 23);
            this.checkBoxSame.Name = "checkBoxSame";
            this.checkBoxSame.Size = new System.Drawing.Size(51, 17);
            this.checkBoxSame.TabIndex = 7;
            this.checkBoxSame.Text = "same";
            this.checkBoxSame.UseVisualStyleBackColor = true;
            this.checkBoxSame.Click += new System.EventHandler(this.checkBoxSame_Click);
            // 
            // linkLabelDataPostbackMapping
            // 
            this.linkLabelDataPostbackMapping.AutoSize = true;
            this.linkLabelDataPostbackMapping.Location = new System.Drawing.Point(100, 49);
            this.linkLabelDataPostbackMapping.Name = "linkLabelDataPostbackMapping";
            this.linkLabelDataPostbackMapping.Size = new System.Drawing.Size(175, 13);
            this.linkLabelDataPostbackMapping.TabIndex = 6;
            this.linkLabelDataPostbackMapping.TabStop = true;
            this.linkLabelDataPostbackMapping.Text = "<put Data Postback mapping here>";
            this.linkLabelDataPostbackMapping.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDataPostbackMapping_LinkClicked);
            // 
            // linkLabelDataPostbackOdbc
            // 
            this.linkLabelDataPostbackOdbc.AutoEllipsis = true;
            this.linkLabelDataPostbackOdbc.Location = new System.Drawing.Point(100, 24);
            this.linkLabelDataPostbackOdbc.Name = "linkLabelDataPostbackOdbc";
            this.linkLabelDataPostbackOdbc.Size = new System.Drawing.Size(189, 13);
            this.linkLabelDataPostbackOdbc.TabIndex = 5;
            this.linkLabelDataPostbackOdbc.TabStop = true;
            this.linkLabelDataPostbackOdbc.Text = "<put Data Postback ODBC data here>";
            this.linkLabelDataPostbackOdbc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDataPostbackOdbc_LinkClicked);
            this.linkLabelDataPostbackOdbc.MouseHover += new System.EventHandler(this.linkLabelDataPostbackOdbc_MouseHover);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.DarkBlue;
            this.label4.Location = new System.Drawing.Point(37, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Mapping:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.DarkBlue;
            this.label5.Location = new System.Drawing.Point(20, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "ODBC Data:";
            // 
            // checkBoxDataPostback
            // 
            this.checkBoxDataPostback.AutoSize = true;
            this.checkBoxDataPostback.ForeColor = System.Drawing.Color.Blue;
            this.checkBoxDataPostback.Location = new System.Drawing.Point(13, 150);
            this.checkBoxDataPostback.Name = "checkBoxDataPostback";
            this.checkBoxDataPostback.Size = new System.Drawing.Size(97, 17);
            this.checkBoxDataPostback.TabIndex = 8;
            this.checkBoxDataPostback.Text = "Data Postback";
            this.checkBoxDataPostback.UseVisualStyleBackColor = true;
            this.checkBoxDataPostback.CheckedChanged += new System.EventHandler(this.checkBoxDataPostback_CheckedChanged);
            // 
            // linkLabelProfileName
            // 
            this.linkLabelProfileName.AutoSize = true;
            this.linkLabelProfileName.Location = new System.Drawing.Point(105, 38);
            this.linkLabelProfileName.Name = "linkLabelProfileName";
            this.linkLabelProfileName.Size = new System.Drawing.Size(233, 13);
            this.linkLabelProfileName.TabIndex = 10;
            this.linkLabelProfileName.TabStop = true;
            this.linkLabelProfileName.Text = "<put the profile name here with a tool tip helper>";
            this.linkLabelProfileName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelProfileName_LinkClicked);
            this.linkLabelProfileName.MouseHover += new System.EventHandler(this.linkLabelProfileName_MouseHover);
            // 
            // EditOdbcProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 319);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "EditOdbcProfile";
            this.Text = "Edit ODBC Profile";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxDataOrigin.ResumeLayout(false);
            this.groupBoxDataOrigin.PerformLayout();
            this.groupBoxDataPostback.ResumeLayout(false);
            this.groupBoxDataPostback.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
