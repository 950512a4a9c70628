/*
 * Edits a profile's return address choice, sender phone, hidden postage, return address graphic,
 * email notification, postback and packing slip text. The constructor loads the profile into the
 * controls while the initializing flag is set, and moves or drops the optional rows. IsValid
 * checks the return address and phone, and SaveToProfile writes the controls back. The packing
 * slip message box uses a hint mode: it shows gray italic placeholder text while it is empty and
 * unfocused. Focus events toggle that mode, and typed text is filtered and counted against the
 * length limits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TalveVo.UI.WizardPanes
{
	public class ReturnAddressHiddenPostage : WizardPane
	{
		/// <summary>
		/// Placeholder text for the message box while hint mode is on. SaveToProfile writes an
		/// empty string in hint mode, so this text is never stored.
		/// </summary>
		private const string PackingSlipHintMessage = "Optional (Batch window feature only)";
		private const FontStyle PackingSlipHintFontStyle = FontStyle.Italic;
		private readonly Color PackingSlipHintColor = Color.Gray;
		/// <summary>
		/// Applied as MaxLength in the constructor and used as the base for the remaining-character
		/// labels.
		/// </summary>
		private const int PackingSlipMaxCompanyNameLength = 40;
		private const int PackingSlipMaxMessageLength = 160;

		/// <summary>
		/// PackingSlipEnabled copies the profile's SupportsPackingSlips. PackingSlipHintMode is
		/// true while the message box shows the placeholder instead of user text.
		/// </summary>
		private bool PackingSlipEnabled, PackingSlipHintMode;
		/// <summary>
		/// Hold the box's color and font from before hint mode is entered, and restore them when it
		/// is left.
		/// </summary>
		private Color PackingSlipSaveColor = Color.Empty;
		private Font PackingSlipSaveFont;


		/// <summary>
		/// The graphic settings live in these fields rather than in a control. Only the graphic
		/// dialog changes them, and SaveToProfile copies them to the profile.
		/// </summary>
		private string graphicPath;
		private bool useGraphic;
		/// <summary>
		/// Digits only, taken from the masked phone box by set_phone_number.
		/// </summary>
		private string phone_number;
		private bool PostbackCheckboxEnabled;
		private bool EmailNotificationEnabled;
		/// <summary>
		/// True only inside the constructor, so that loading a checked postback value does not
		/// trigger the warning in checkBoxPostback_CheckedChanged.
		/// </summary>
		private bool initializing;

		private const int ToolTipDuration = 5000;

		/// <summary>
		/// Removed from the message text in TextChanged, because KeyDown only blocks typed keys and
		/// not pasted text.
		/// </summary>
		private char[] packing_slip_textbox_filter_chars = new char[]{'\r','\n','\t'}; //disallowable characters

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxDefaultValues;
		private System.Windows.Forms.RadioButton radioButtonUsePostageMeterAddress;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.RadioButton radioButtonUseBelowAddress;
		private System.Windows.Forms.TextBox textBoxReturnAddress;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label labelSetGraphic;
		private System.Windows.Forms.PictureBox pictureBoxGraphic;
		private System.Windows.Forms.CheckBox checkBoxHiddenPostage;
		private System.Windows.Forms.TextBox textBoxMeterAddress;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.MaskedTextBox textBoxSenderPhone;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxSendEmailNotification;
		private System.Windows.Forms.Label labelSendEmailNotifications;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelHiddenPostage;
		private System.Windows.Forms.GroupBox groupBoxPackingSlipMessage;
		private System.Windows.Forms.TextBox textBoxPackingSlipMessage;
		private System.Windows.Forms.Label labelPackingSlipMessageStatus;
		private System.Windows.Forms.CheckBox checkBoxPostback;
		private System.Windows.Forms.Label labelPostback;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxPackingSlipCompanyName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelPackingSlipCompanyNameStatus;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
			this.groupBoxDefaultValues = new System.Windows.Forms.GroupBox();
			this.checkBoxPostback = new System.Windows.Forms.CheckBox();
			this.labelPostback = new System.Windows.Forms.Label();
			this.checkBoxSendEmailNotification = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.labelHiddenPostage = new System.Windows.Forms.Label();
			this.labelSendEmailNotifications = new System.Windows.Forms.Label();
			this.checkBoxHiddenPostage = new System.Windows.Forms.CheckBox();
			this.pictureBoxGraphic = new System.Windows.Forms.PictureBox();
			this.textBoxSenderPhone = new System.Windows.Forms.MaskedTextBox();
			this.labelSetGraphic = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBoxMeterAddress = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxReturnAddress = new System.Windows.Forms.TextBox();
			this.radioButtonUseBelowAddress = new System.Windows.Forms.RadioButton();
			this.radioButtonUsePostageMeterAddress = new System.Windows.Forms.RadioButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxPackingSlipMessage = new System.Windows.Forms.GroupBox();
			this.labelPackingSlipCompanyNameStatus = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxPackingSlipCompanyName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.labelPackingSlipMessageStatus = new System.Windows.Forms.Label();
			this.textBoxPackingSlipMessage = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.groupBoxDefaultValues.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxGraphic)).BeginInit();
			this.groupBoxPackingSlipMessage.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBoxPackingSlipMessage);
			this.panel1.Controls.Add(this.groupBoxDefaultValues);
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Size = new System.Drawing.Size(375, 601);
			this.panel1.Controls.SetChildIndex(this.textBox1, 0);
			this.panel1.Controls.SetChildIndex(this.groupBoxDefaultValues, 0);
			this.panel1.Controls.SetChildIndex(this.groupBoxPackingSlipMessage, 0);
			this.panel1.Controls.SetChildIndex(this.textBoxWarning, 0);
			// 
			// textBoxWarning
			// 
			this.textBoxWarning.Location = new System.Drawing.Point(0, 556);
			this.textBoxWarning.Size = new System.Drawing.Size(375, 45);
			this.textBoxWarning.TabIndex = 3;
			// 
			// textBox1
			// 
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Location = new System.Drawing.Point(3, 3);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(363, 45);
			this.textBox1.TabIndex = 0;
			this.textBox1.TabStop = false;
			this.textBox1.Text = "Customize your labels with the below items.";
			// 
			// groupBoxDefaultValues
			// 
			this.groupBoxDefaultValues.Controls.Add(this.checkBoxPostback);
			this.groupBoxDefaultValues.Controls.Add(this.labelPostback);
			this.groupBoxDefaultValues.Controls.Add(this.checkBoxSendEmailNotification);
			this.groupBoxDefaultValues.Controls.Add(this.label4);
			this.groupBoxDefaultValues.Controls.Add(this.labelHiddenPostage);
			this.groupBoxDefaultValues.Controls.Add(this.labelSendEmailNotifications);
			this.groupBoxDefaultValues.Controls.Add(this.checkBoxHiddenPostage);
			this.groupBoxDefaultValues.Controls.Add(this.pictureBoxGraphic);
			this.groupBoxDefaultValues.Controls.Add(this.textBoxSenderPhone);
			this.groupBoxDefaultValues.Controls.Add(this.labelSetGraphic);
			this.groupBoxDefaultValues.Controls.Add(this.textBox2);
			this.groupBoxDefaultValues.Controls.Add(this.textBoxMeterAddress);
			this.groupBoxDefaultValues.Controls.Add(this.label1);
			this.groupBoxDefaultValues.Controls.Add(this.textBoxReturnAddress);
			this.groupBoxDefaultValues.Controls.Add(this.radioButtonUseBelowAddress);
			this.groupBoxDefaultValues.Controls.Add(this.radioButtonUsePostageMeterAddress);
			this.groupBoxDefaultValues.ForeColor = System.Drawing.Color.Black;
			this.groupBoxDefaultValues.Location = new System.Drawing.Point(3, 31);
			this.groupBoxDefaultValues.Name = "groupBoxDefaultValues";
			this.groupBoxDefaultValues.Size = new System.Drawing.Size(369, 324);
			this.groupBoxDefaultValues.TabIndex = 1;
			this.groupBoxDefaultValues.TabStop = false;
			this.groupBoxDefaultValues.Text = "Default Record Values";
			// 
			// checkBoxPostback
			// 
			this.checkBoxPostback.AutoEllipsis = true;
			this.checkBoxPostback.ForeColor = System.Drawing.Color.Black;
			this.checkBoxPostback.Location = new System.Drawing.Point(116, 282);
			this.checkBoxPostback.Name = "checkBoxPostback";
			this.checkBoxPostback.Size = new System.Drawing.Size(215, 34);
			this.checkBoxPostback.TabIndex = 14;
			this.checkBoxPostback.Text = "Postback order details when manually marking as printed";
			this.checkBoxPostback.UseVisualStyleBackColor = true;
			this.checkBoxPostback.CheckedChanged += new System.EventHandler(this.checkBoxPostback_CheckedChanged);
			// 
			// labelPostback
			// 
			this.labelPostback.AutoSize = true;
			this.labelPostback.ForeColor = System.Drawing.Color.Black;
			this.labelPostback.Location = new System.Drawing.Point(6, 293);
			this.labelPostback.Name = "labelPostback";
			this.labelPostback.Size = new System.Drawing.Size(55, 13);
			this.labelPostback.TabIndex = 13;
			this.labelPostback.Text = "Postback:";
			// 
			// checkBoxSendEmailNotification
			// 
			this.checkBoxSendEmailNotification.AutoSize = true;
			this.checkBoxSendEmailNotification.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.checkBoxSendEmailNotification.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.checkBoxSendEmailNotification.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxSendEmailNotification.ForeColor = System.Drawing.Color.Black;
			this.checkBoxSendEmailNotification.Location = new System.Drawing.Point(116, 263);
			this.checkBoxSendEmailNotification.Name = "checkBoxSendEmailNotification";
			this.checkBoxSendEmailNotification.Size = new System.Drawing.Size(137, 17);
			this.checkBoxSendEmailNotification.TabIndex = 12;
			this.checkBoxSendEmailNotification.Text = "Send email notifications";
			this.checkBoxSendEmailNotification.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.Color.Black;
			this.label4.Location = new System.Drawing.Point(6, 209);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(52, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "Graphics:";
			// 
			// labelHiddenPostage
			// 
			this.labelHiddenPostage.AutoSize = true;
			this.labelHiddenPostage.ForeColor = System.Drawing.Color.Black;
			this.labelHiddenPostage.Location = new System.Drawing.Point(6, 237);
			this.labelHiddenPostage.Name = "labelHiddenPostage";
			this.labelHiddenPostage.Size = new System.Drawing.Size(86, 13);
			this.labelHiddenPostage.TabIndex = 9;
			this.labelHiddenPostage.Text = "Hidden Postage:";
			// 
			// labelSendEmailNotifications
			// 
			this.labelSendEmailNotifications.AutoSize = true;
			this.labelSendEmailNotifications.ForeColor = System.Drawing.Color.Black;
			this.labelSendEmailNotifications.Location = new System.Drawing.Point(6, 265);
			this.labelSendEmailNotifications.Name = "labelSendEmailNotifications";
			this.labelSendEmailNotifications.Size = new System.Drawing.Size(35, 13);
			this.labelSendEmailNotifications.TabIndex = 11;
			this.labelSendEmailNotifications.Text = "Email:";
			// 
			// checkBoxHiddenPostage
			// 
			this.checkBoxHiddenPostage.AutoSize = true;
			this.checkBoxHiddenPostage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxHiddenPostage.ForeColor = System.Drawing.Color.Black;
			this.checkBoxHiddenPostage.Location = new System.Drawing.Point(116, 235);
			this.checkBoxHiddenPostage.Name = "checkBoxHiddenPostage";
			this.checkBoxHiddenPostage.Size = new System.Drawing.Size(120, 17);
			this.checkBoxHiddenPostage.TabIndex = 10;
			this.checkBoxHiddenPostage.Text = "Hide Postage Value";
			this.checkBoxHiddenPostage.UseVisualStyleBackColor = true;
			// 
			// pictureBoxGraphic
			// 
			this.pictureBoxGraphic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxGraphic.Image = global::TalveVo.Properties.Resources.graphics_browse;
			this.pictureBoxGraphic.Location = new System.Drawing.Point(116, 206);
			this.pictureBoxGraphic.Name = "pictureBoxGraphic";
			this.pictureBoxGraphic.Size = new System.Drawing.Size(19, 18);
			this.pictureBoxGraphic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxGraphic.TabIndex = 1;
			this.pictureBoxGraphic.TabStop = false;
			this.pictureBoxGraphic.Click += new System.EventHandler(this.pictureBoxGraphic_Click);
			this.pictureBoxGraphic.MouseHover += new System.EventHandler(this.pictureBoxGraphic_MouseHover);
			// 
			// textBoxSenderPhone
			// 
			this.textBoxSenderPhone.Location = new System.Drawing.Point(116, 177);
			this.textBoxSenderPhone.Mask = "(999) 000-0000";
			this.textBoxSenderPhone.Name = "textBoxSenderPhone";
			this.textBoxSenderPhone.Size = new System.Drawing.Size(84, 20);
			this.textBoxSenderPhone.TabIndex = 6;
			// 
			// labelSetGraphic
			// 
			this.labelSetGraphic.AutoSize = true;
			this.labelSetGraphic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelSetGraphic.ForeColor = System.Drawing.Color.Black;
			this.labelSetGraphic.Location = new System.Drawing.Point(149, 209);
			this.labelSetGraphic.Name = "labelSetGraphic";
			this.labelSetGraphic.Size = new System.Drawing.Size(120, 13);
			this.labelSetGraphic.TabIndex = 8;
			this.labelSetGraphic.Text = "Return Address Graphic";
			// 
			// textBox2
			// 
			this.textBox2.BackColor = System.Drawing.SystemColors.Control;
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox2.Location = new System.Drawing.Point(40, 137);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(323, 28);
			this.textBox2.TabIndex = 4;
			this.textBox2.TabStop = false;
			this.textBox2.Text = "Note: If Return Address data is loaded from the Data Source, it will override thes" +
    "e default Return Address settings";
			// 
			// textBoxMeterAddress
			// 
			this.textBoxMeterAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxMeterAddress.Location = new System.Drawing.Point(182, 21);
			this.textBoxMeterAddress.Name = "textBoxMeterAddress";
			this.textBoxMeterAddress.ReadOnly = true;
			this.textBoxMeterAddress.Size = new System.Drawing.Size(181, 13);
			this.textBoxMeterAddress.TabIndex = 1;
			this.textBoxMeterAddress.TabStop = false;
			this.textBoxMeterAddress.MouseHover += new System.EventHandler(this.textBoxMeterAddress_MouseHover);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(6, 181);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Sender Phone #:";
			// 
			// textBoxReturnAddress
			// 
			this.textBoxReturnAddress.Location = new System.Drawing.Point(40, 65);
			this.textBoxReturnAddress.Multiline = true;
			this.textBoxReturnAddress.Name = "textBoxReturnAddress";
			this.textBoxReturnAddress.Size = new System.Drawing.Size(323, 66);
			this.textBoxReturnAddress.TabIndex = 3;
			// 
			// radioButtonUseBelowAddress
			// 
			this.radioButtonUseBelowAddress.AutoSize = true;
			this.radioButtonUseBelowAddress.ForeColor = System.Drawing.SystemColors.ControlText;
			this.radioButtonUseBelowAddress.Location = new System.Drawing.Point(22, 42);
			this.radioButtonUseBelowAddress.Name = "radioButtonUseBelowAddress";
			this.radioButtonUseBelowAddress.Size = new System.Drawing.Size(117, 17);
			this.radioButtonUseBelowAddress.TabIndex = 2;
			this.radioButtonUseBelowAddress.TabStop = true;
			this.radioButtonUseBelowAddress.Text = "Use Below Address";
			this.radioButtonUseBelowAddress.UseVisualStyleBackColor = true;
			// 
			// radioButtonUsePostageMeterAddress
			// 
			this.radioButtonUsePostageMeterAddress.AutoSize = true;
			this.radioButtonUsePostageMeterAddress.ForeColor = System.Drawing.SystemColors.ControlText;
			this.radioButtonUsePostageMeterAddress.Location = new System.Drawing.Point(22, 19);
			this.radioButtonUsePostageMeterAddress.Name = "radioButtonUsePostageMeterAddress";
			this.radioButtonUsePostageMeterAddress.Size = new System.Drawing.Size(160, 17);
			this.radioButtonUsePostageMeterAddress.TabIndex = 0;
			this.radioButtonUsePostageMeterAddress.TabStop = true;
			this.radioButtonUsePostageMeterAddress.Text = "Use Postage Meter Address:";
			this.radioButtonUsePostageMeterAddress.UseVisualStyleBackColor = true;
			// 
			// groupBoxPackingSlipMessage
			// 
			this.groupBoxPackingSlipMessage.Controls.Add(this.labelPackingSlipCompanyNameStatus);
			this.groupBoxPackingSlipMessage.Controls.Add(this.label3);
			this.groupBoxPackingSlipMessage.Controls.Add(this.textBoxPackingSlipCompanyName);
			this.groupBoxPackingSlipMessage.Controls.Add(this.label2);
			this.groupBoxPackingSlipMessage.Controls.Add(this.labelPackingSlipMessageStatus);
			this.groupBoxPackingSlipMessage.Controls.Add(this.textBoxPackingSlipMessage);
			this.groupBoxPackingSlipMessage.Location = new System.Drawing.Point(4, 366);
			this.groupBoxPackingSlipMessage.Name = "groupBoxPackingSlipMessage";
			this.groupBoxPackingSlipMessage.Size = new System.Drawing.Size(368, 180);
			this.groupBoxPackingSlipMessage.TabIndex = 2;
			this.groupBoxPackingSlipMessage.TabStop = false;
			this.groupBoxPackingSlipMessage.Text = "Packing Slip (Batch only)";
			// 
			// labelPackingSlipCompanyNameStatus
			// 
			this.labelPackingSlipCompanyNameStatus.AutoSize = true;
			this.labelPackingSlipCompanyNameStatus.Location = new System.Drawing.Point(36, 58);
			this.labelPackingSlipCompanyNameStatus.Name = "labelPackingSlipCompanyNameStatus";
			this.labelPackingSlipCompanyNameStatus.Size = new System.Drawing.Size(125, 13);
			this.labelPackingSlipCompanyNameStatus.TabIndex = 3;
			this.labelPackingSlipCompanyNameStatus.Text = "nnn Characters Available";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(11, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Message";
			// 
			// textBoxPackingSlipCompanyName
			// 
			this.textBoxPackingSlipCompanyName.Location = new System.Drawing.Point(39, 36);
			this.textBoxPackingSlipCompanyName.MaxLength = 40;
			this.textBoxPackingSlipCompanyName.Name = "textBoxPackingSlipCompanyName";
			this.textBoxPackingSlipCompanyName.Size = new System.Drawing.Size(323, 20);
			this.textBoxPackingSlipCompanyName.TabIndex = 1;
			this.textBoxPackingSlipCompanyName.TextChanged += new System.EventHandler(this.textBoxPackingSlipCompanyName_TextChanged);
			this.textBoxPackingSlipCompanyName.MouseHover += new System.EventHandler(this.textBoxPackingSlipCompanyName_MouseHover);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(220, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Company Name (8.5\" x 11\" packing slip only)";
			// 
			// labelPackingSlipMessageStatus
			// 
			this.labelPackingSlipMessageStatus.AutoSize = true;
			this.labelPackingSlipMessageStatus.Location = new System.Drawing.Point(36, 158);
			this.labelPackingSlipMessageStatus.Name = "labelPackingSlipMessageStatus";
			this.labelPackingSlipMessageStatus.Size = new System.Drawing.Size(125, 13);
			this.labelPackingSlipMessageStatus.TabIndex = 6;
			this.labelPackingSlipMessageStatus.Text = "nnn Characters Available";
			// 
			// textBoxPackingSlipMessage
			// 
			this.textBoxPackingSlipMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxPackingSlipMessage.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxPackingSlipMessage.Location = new System.Drawing.Point(39, 93);
			this.textBoxPackingSlipMessage.MaxLength = 160;
			this.textBoxPackingSlipMessage.Multiline = true;
			this.textBoxPackingSlipMessage.Name = "textBoxPackingSlipMessage";
			this.textBoxPackingSlipMessage.Size = new System.Drawing.Size(323, 62);
			this.textBoxPackingSlipMessage.TabIndex = 5;
			this.textBoxPackingSlipMessage.TextChanged += new System.EventHandler(this.textBoxPackingSlipMessage_TextChanged);
			this.textBoxPackingSlipMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPackingSlipMessage_KeyDown);
			this.textBoxPackingSlipMessage.Leave += new System.EventHandler(this.textBoxPackingSlipMessage_Leave);
			this.textBoxPackingSlipMessage.Enter += new System.EventHandler(this.textBoxPackingSlipMessage_Enter);
			// 
			// ReturnAddressHiddenPostage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(399, 625);
			this.Name = "ReturnAddressHiddenPostage";
			this.Text = "Profile Options";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupBoxDefaultValues.ResumeLayout(false);
			this.groupBoxDefaultValues.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxGraphic)).EndInit();
			this.groupBoxPackingSlipMessage.ResumeLayout(false);
			this.groupBoxPackingSlipMessage.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Puts the label at next, then centers the control vertically on the label's midpoint,
		/// keeping the control's X. Example: label Y=265 with height 13 gives mid 265+6=271; a
		/// control of height 17 goes to Y=271-8=263.
		/// </summary>
		private void PositionPair( Point next, Label label, Control control )
		{
			label.Location = next;
			int v_mid_label = label.Location.Y + label.Height / 2;
			control.Location = new Point( control.Location.X,
				v_mid_label - control.Height / 2 );
		}

		#endregion


		public ReturnAddressHiddenPostage( WizardPaneId paneId, TalveVo.Profiles.Profile looseProfile, WizardOperation operation ) : base( paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Return_Address_Hidden_Postage )
		{
			// Set before InitializeComponent so that every CheckedChanged raised while loading
			// sees it; finally clears it even if loading throws.
			initializing = true;
			try
			{
				InitializeComponent();

				// dynamically reposition the optional email notification and postback rows,
				// shrinking the layout for each row that is not shown
				{
					// Optional rows start 28 pixels below the Hidden Postage label. Each hidden
					// row shrinks the group box, moves the packing slip group up and shrinks
					// MainPanel by 28, so two hidden rows remove 56 pixels.
					Point next = labelHiddenPostage.Location;
					next.Y += 28;

					EmailNotificationEnabled = SmuiApi.IsEmailNotificationAppCapEnabled();
					if( EmailNotificationEnabled )
					{
						PositionPair( next,
							labelSendEmailNotifications, checkBoxSendEmailNotification );
						next.Y += 28;
					}
					else
					{
						groupBoxDefaultValues.Height -= 28;
						Point loc = groupBoxPackingSlipMessage.Location;
						loc.Y -= 28;
						groupBoxPackingSlipMessage.Location = loc;
						MainPanel.Height -= 28;
					}

					// The postback row is shown only for web store profiles. If the email row was
					// hidden, next was not advanced, so postback takes the email row's slot.
					PostbackCheckboxEnabled = looseProfile.IsWebStore;
					if( PostbackCheckboxEnabled )
					{
						PositionPair( next,
							labelPostback, checkBoxPostback );
						next.Y += 28;
					}
					else
					{
						groupBoxDefaultValues.Height -= 28;
						Point loc = groupBoxPackingSlipMessage.Location;
						loc.Y -= 28;
						groupBoxPackingSlipMessage.Location = loc;
						MainPanel.Height -= 28;
					}
				}

				// Without packing slip support the group is hidden, the panel loses its height and
				// both texts are cleared, so SaveToProfile stores empty strings.
				PackingSlipEnabled = looseProfile.SupportsPackingSlips;
				groupBoxPackingSlipMessage.Visible = PackingSlipEnabled;
				if( PackingSlipEnabled )
				{
					textBoxPackingSlipCompanyName.MaxLength = PackingSlipMaxCompanyNameLength;
					textBoxPackingSlipMessage.MaxLength = PackingSlipMaxMessageLength;

					textBoxPackingSlipCompanyName.Text = looseProfile.PackingSlipCompanyName;

					textBoxPackingSlipMessage.Text = looseProfile.PackingSlipMessage;

					// Setting Text above already ran TextChanged with hint mode off, so loaded
					// text was filtered. An empty message then switches to the placeholder.
					SetPackingSlipHintMode( textBoxPackingSlipMessage.Text.Length == 0 );
				}
				else
				{
					MainPanel.Height -= groupBoxPackingSlipMessage.Height;

					textBoxPackingSlipCompanyName.Text = string.Empty;
					textBoxPackingSlipMessage.Text = string.Empty;
				}

				// Any other mode leaves both radio buttons unchecked, and SaveToProfile then
				// writes NotSet.
				switch( looseProfile.ReturnAddressMode )
				{
					case TalveVo.Profiles.ReturnAddressMode.UsePostageMeterAddress:
						radioButtonUsePostageMeterAddress.Checked = true;
						break;
					case TalveVo.Profiles.ReturnAddressMode.UseStaticAddress:
						radioButtonUseBelowAddress.Checked = true;
						textBoxReturnAddress.Lines = looseProfile.ReturnAddress.ToArray();
						break;
				}

				textBoxMeterAddress.Text = TalveVoBatch.MeterAddressString;
				textBoxSenderPhone.Text = looseProfile.SenderPhoneNumber;
				set_phone_number( textBoxSenderPhone.Text );

				checkBoxHiddenPostage.Checked = looseProfile.UseHiddenPostage;
				useGraphic = looseProfile.UseReturnAddressGraphic;
				graphicPath = looseProfile.ReturnAddressGraphicPath;
				checkBoxSendEmailNotification.Checked = looseProfile.SendEmailNotification;
				checkBoxPostback.Checked = looseProfile.PostbackManuallyUpdatedWebStoreOrders;

				// Applies the optional rows' visibility and fills both remaining-character labels.
				UpdateFormStatus();
			}
			finally
			{
				initializing = false;
			}
		}
   
		// ----- WizardPane overrides -----

		public override NavigationButtons GetNavButtons( WizardOperation operation )
		{
			NavigationButtons navButtons = new NavigationButtons();
			// Back is hidden for web store edit/new and manual entry edit.
			navButtons.Back = ( operation != WizardOperation.WebStoreEditProfile
				&& operation != WizardOperation.WebStoreNewProfile
				&& operation != WizardOperation.ManualEntryEditProfile );
			navButtons.Help = true;
			navButtons.Next = false;
			navButtons.Done = true;
			navButtons.Save = false;
			switch ( operation )
			{
				// Cancel is hidden only for ODBC profile edits.
				case WizardOperation.OdbcEditProfile:
				{
					navButtons.Cancel = false;
					break;
				}
				default:
				{
					navButtons.Cancel = true;
					break;
				}
			}

			return navButtons;
		}

		public override bool IsValid()
		{
			// Clears any warning from an earlier attempt before checking again.
			HideWarning();
			// A static address needs at least one line that is not blank after trimming.
			if ( radioButtonUseBelowAddress.Checked )
			{
				bool hasEntry = false;
				foreach ( string line in textBoxReturnAddress.Lines )
				{
					if ( line.Trim().Length > 0 )
					{
						hasEntry = true;
						break;
					}
				}

				if ( !hasEntry )
				{
					ShowWarning( "Please enter a return address." );
					return false;
				}
			}

			set_phone_number( textBoxSenderPhone.Text );
			string ph = get_phone_number();
			// An empty phone is accepted; otherwise exactly 10 digits are required. The mask makes
			// the area code optional, so "(   ) 555-1234" yields 7 digits and is rejected.
			if( ph != null && ph.Length > 0 && ph.Length != 10 )
			{
				ShowWarning( "Please supply a 10 digit phone number" );
				textBoxSenderPhone.Focus();
				return false;
			}

			return true;
		}

		public override void SaveToProfile( TalveVo.Profiles.Profile profile )
		{
			// Blank lines are trimmed away. If every line is blank, the profile's address and mode
			// are left unchanged; IsValid rejects that case before a save.
			if ( radioButtonUseBelowAddress.Checked )
			{
				List<string> lines = new List<string>();
				string line;
				foreach ( string l in textBoxReturnAddress.Lines )
				{
					line = l.Trim();
					if ( line.Length > 0 )
					{
						lines.Add( line );
					}
				}
				if ( lines.Count > 0 )
				{
					profile.ReturnAddress.Clear();
					profile.ReturnAddressMode =
						TalveVo.Profiles.ReturnAddressMode.UseStaticAddress;
					foreach ( string l in lines )
					{
						profile.ReturnAddress.Add( l );
					}
				}
			}
			else
			{
				profile.ReturnAddress.Clear();
				// With neither radio button checked, the mode becomes NotSet.
				if ( radioButtonUsePostageMeterAddress.Checked )
				{
					profile.ReturnAddressMode =
						TalveVo.Profiles.ReturnAddressMode.UsePostageMeterAddress;
				}
				else
				{
					profile.ReturnAddressMode =
						TalveVo.Profiles.ReturnAddressMode.NotSet;
				}
			}

			set_phone_number( textBoxSenderPhone.Text );
			profile.SenderPhoneNumber = get_phone_number();

			profile.UseHiddenPostage = checkBoxHiddenPostage.Checked;
			profile.UseReturnAddressGraphic = useGraphic;
			profile.ReturnAddressGraphicPath = graphicPath;
			profile.SendEmailNotification = checkBoxSendEmailNotification.Checked;
			profile.PostbackManuallyUpdatedWebStoreOrders = checkBoxPostback.Checked;

			if( PackingSlipEnabled )
			{
				profile.PackingSlipCompanyName	= textBoxPackingSlipCompanyName.Text;
				// In hint mode the box holds the placeholder, so an empty message is stored
				// instead.
				profile.PackingSlipMessage		= PackingSlipHintMode ? string.Empty : textBoxPackingSlipMessage.Text;
			}
			else
			{
				profile.PackingSlipCompanyName	= string.Empty;
				profile.PackingSlipMessage		= string.Empty;
			}
		}

		private void textBoxMeterAddress_MouseHover( object sender, EventArgs e )
		{
			// Shows the full meter address, because the read-only box has no border and is only
			// 181 pixels wide.
			toolTip.Show( textBoxMeterAddress.Text, textBoxMeterAddress, ToolTipDuration );
		}

		private void pictureBoxGraphic_Click( object sender, EventArgs e )
		{
			// The dialog starts from the current graphic settings, and its results go into the
			// fields only. The profile changes only in SaveToProfile.
			ReturnAddressGraphic rag = new ReturnAddressGraphic(
				WizardPaneId.ReturnAddressGraphic, LooseProfile, Operation );
			rag.ChangeGraphic( useGraphic, graphicPath );
			rag.ShowDialog();
			rag.Dispose();
			graphicPath = rag.GraphicPath;
			useGraphic = rag.UseGraphic;
		}

		private void pictureBoxGraphic_MouseHover( object sender, EventArgs e )
		{
			string path;
			if ( useGraphic )
			{
				path = graphicPath;
			}
			else
			{
				// Shown instead of the path when the graphic is turned off.
				path = "(Disabled)";
			}

			toolTip.Show( path, pictureBoxGraphic, ToolTipDuration );
		}

		/// <summary>
		/// Keeps only ASCII digits, dropping mask punctuation and prompt characters. For example,
		/// "(555) 123-4567" becomes "5551234567".
		/// </summary>
		private string extract_phone_number( string masked_phone_number )
		{
			StringBuilder sb = new StringBuilder();
			for ( int i = 0; i < masked_phone_number.Length; i++ )
			{
				if ( masked_phone_number[i] >= '0' && masked_phone_number[i] <= '9' )
				{
					sb.Append( masked_phone_number[i] );
				}
			}
			return sb.ToString();
		}

		private void set_phone_number( string phonenumber )
		{
			phone_number = extract_phone_number( phonenumber );
		}

		public string get_phone_number()
		{
			return phone_number;
		}

		private void textBoxPackingSlipMessage_TextChanged(object sender, EventArgs e)
		{
			/*
			 * Strip out banned characters in .NET Text-Box as follows:
			 * 
			 * If user types any banned characters (or cut & pastes them in) we
			 * simply strip none-displayed characters out and reposition cursor for
			 * the user (instead of massing around with complicated .NET key filtering
			 * code, which doesn't always work as expected -- and cut/paste will
			 * foil that method since via .NET keys can't be monitored for a CTRL-V paste).
			 * 
			 * These restrictions are necessary since we don't want the
			 * user poking any new lines into the text.
			 */
			if (PackingSlipHintMode == false)		//but don't look while expecting the hint message and in hint mode
			{
				// Skipped in hint mode, because the placeholder is set by code. Pieces between
				// filtered characters are joined with single spaces, and pieces that are only
				// whitespace are dropped: "Hi\r\n\r\nthere" becomes "Hi there". Assigning Text
				// raises TextChanged again, but no filter characters remain, so the second pass
				// only updates the counts.
				if (textBoxPackingSlipMessage.Text.IndexOfAny(packing_slip_textbox_filter_chars) != -1)
				{
					int save_cursor_position = textBoxPackingSlipMessage.SelectionStart;		//try to grab a copy of the old cursor position

					StringBuilder sb = new StringBuilder();
					string[] parsed_pieces = textBoxPackingSlipMessage.Text.Split(packing_slip_textbox_filter_chars, StringSplitOptions.RemoveEmptyEntries);
					foreach (string str in parsed_pieces)
					{
						if (str.Trim().Length > 0)
						{
							if (sb.Length > 0)
							{
								sb.Append(" ");
							}
							sb.Append(str);
						}
					}

					textBoxPackingSlipMessage.Text = sb.ToString();

					//replace cursor back where it started before operation
					textBoxPackingSlipMessage.SelectionStart = save_cursor_position;
					textBoxPackingSlipMessage.SelectionLength = 0;
				}
			}

			UpdateFormStatus();
		}

		private void textBoxPackingSlipCompanyName_TextChanged( object sender, EventArgs e )
		{
			UpdateFormStatus();
		}

		private void UpdateFormStatus()
		{
			{
				// Visibility is re-applied on every call from the flags set in the constructor.
				bool enabled = EmailNotificationEnabled;
				labelSendEmailNotifications.Visible = enabled;
				labelSendEmailNotifications.Enabled = enabled;
				checkBoxSendEmailNotification.Visible = enabled;
				checkBoxSendEmailNotification.Enabled = enabled;
			}

			{
				bool enabled = PostbackCheckboxEnabled;
				labelPostback.Visible = enabled;
				labelPostback.Enabled = enabled;
				checkBoxPostback.Visible = enabled;
				checkBoxPostback.Enabled = enabled;
			}

			UpdatePackingSlipCompanyNameStatus();
			UpdatePackingSlipMessageStatus();
		}

		private void SetPackingSlipHintMode( bool mode )
		{
			// Acts only on a real change, so repeated Enter or Leave events cannot overwrite the
			// saved color and font with the hint style. Text is assigned while the old flag value
			// still holds. The counter is therefore refreshed again after the flag is updated.
			if( mode != PackingSlipHintMode )
			{
				if( mode )
				{
					textBoxPackingSlipMessage.Text = PackingSlipHintMessage;
					PackingSlipSaveColor = textBoxPackingSlipMessage.ForeColor;
					textBoxPackingSlipMessage.ForeColor = PackingSlipHintColor;
					PackingSlipSaveFont = textBoxPackingSlipMessage.Font;
					textBoxPackingSlipMessage.Font = new Font( textBoxPackingSlipMessage.Font, PackingSlipHintFontStyle );
				}
				else
				{
					textBoxPackingSlipMessage.Text = string.Empty;
					textBoxPackingSlipMessage.ForeColor = PackingSlipSaveColor;
					textBoxPackingSlipMessage.Font = PackingSlipSaveFont;
				}

				PackingSlipHintMode = mode;
				UpdatePackingSlipMessageStatus();
			}
		}

		private void UpdatePackingSlipCompanyNameStatus()
		{
			UpdateRemainingCharacters(
				false,
				textBoxPackingSlipCompanyName,
				labelPackingSlipCompanyNameStatus,
				PackingSlipMaxCompanyNameLength
			);
		}

		private void UpdatePackingSlipMessageStatus()
		{
			UpdateRemainingCharacters(
				PackingSlipHintMode,
				textBoxPackingSlipMessage,
				labelPackingSlipMessageStatus,
				PackingSlipMaxMessageLength
			);
		}

		private static void UpdateRemainingCharacters( bool hintMode, TextBox textBox, Label label, int maxLength )
		{
			// In hint mode the placeholder counts as zero characters. With a maximum of 160, 158
			// characters give "2 Characters Available", 159 give "1 Character Available" and 160
			// give "No Characters Available".
			int remain = maxLength - ( hintMode ? 0 : textBox.Text.Length );
			
			label.Text =
				remain == 0
				? "No Characters Available"
				: remain == 1
				? "1 Character Available"
				: string.Format( "{0} Characters Available", remain );
		}

		private void textBoxPackingSlipMessage_KeyDown( object sender, KeyEventArgs e )
		{
			// Return and Ctrl+I, Ctrl+J and Ctrl+M (the tab, line feed and carriage return control
			// keys) are suppressed so no line breaks are typed. K and L fall through with no
			// effect.
			switch( e.KeyCode )
			{
				case Keys.I:
				case Keys.J:
				case Keys.M:
				{
				  if( e.Control )
					e.SuppressKeyPress = true;
				  break;
				}
				case Keys.K:
				case Keys.L:
				  break;
				case Keys.Return:
				  e.SuppressKeyPress = true;
				  break;
			  }
		}

		private void textBoxPackingSlipMessage_Enter( object sender, EventArgs e )
		{
			// Focus removes the placeholder and restores the saved style before typing begins.
			SetPackingSlipHintMode( false );
		}

		private void textBoxPackingSlipMessage_Leave( object sender, EventArgs e )
		{
			// Leaving an empty box brings the placeholder back.
			SetPackingSlipHintMode( textBoxPackingSlipMessage.Text.Length == 0 );
		}

		private void checkBoxPostback_CheckedChanged( object sender, EventArgs e )
		{
			// Only a user check outside loading shows the warning. A false answer unchecks the
			// box, which raises this handler again with Checked false, so it does nothing further.
			if( initializing == false
				&& checkBoxPostback.Checked
				&& false == SmuiApi.PostbackWarningNag( this.Handle ) )
			{
				checkBoxPostback.Checked = false;
			}
		}

		private void textBoxPackingSlipCompanyName_MouseHover( object sender, EventArgs e )
		{
			// Shows the whole company name as a tooltip for the same duration as the other hovers.
			toolTip.Show( textBoxPackingSlipCompanyName.Text, textBoxPackingSlipCompanyName, ToolTipDuration );
		}
	}
}
