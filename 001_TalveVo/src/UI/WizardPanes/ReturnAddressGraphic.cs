/*
 * Runs a small modal dialog for the return address graphic. The caller seeds it with
 * ChangeGraphic, the user may browse for a file, and OK copies the check box and path into
 * UseGraphic and GraphicPath, which the caller reads after the dialog closes.
 */
namespace TalveVo.UI.WizardPanes
{
	using System.Windows.Forms;
	using TalveVo.Profiles;

	/// <summary>
	/// Chooses the graphic printed beside the return address. The host's graphic is offered when
	/// none is chosen yet.
	/// </summary>
	public class ReturnAddressGraphic : WizardPane
	{
		private readonly CheckBox checkBoxUseGraphic;
		private readonly TextBox textBoxFile;

		public ReturnAddressGraphic(WizardPaneId paneId, Profile profile, WizardOperation operation)
			: base(paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Return_Address_Graphic)
		{
			checkBoxUseGraphic = PaneLayout.At(new CheckBox(), 8, 44, 300);
			checkBoxUseGraphic.Text = "Use a return address graphic";
			textBoxFile = PaneLayout.At(new TextBox(), 8, 72, 250);
			textBoxFile.Name = "textBoxFile";
			Button buttonBrowse = PaneLayout.At(new Button(), 264, 70, 75);
			buttonBrowse.Text = "&Browse...";
			buttonBrowse.Click += buttonBrowse_Click;
			PaneLayout.Fill(this, panel1, textBoxWarning, "Return Address Graphic", 345, 110,
				PaneLayout.Instructions("Select the graphic to print beside the return address.", 335, 36), checkBoxUseGraphic, textBoxFile, buttonBrowse);
			ClientSize = new System.Drawing.Size(370, 170);
			PaneLayout.DialogButton(this, "&OK", 170, DialogResult.OK, buttonOK_Click);
			CancelButton = PaneLayout.DialogButton(this, "&Cancel", 251, DialogResult.Cancel, null);
			// The third dialog button has no text and opens this pane's help topic.
			PaneLayout.DialogButton(this, string.Empty, 332, DialogResult.None, delegate { GoHelp(); });
		}

		public string GraphicPath { get; private set; }

		public bool UseGraphic { get; private set; }

		/// <summary>
		/// Seeds the dialog; Cancel keeps these values.
		/// </summary>
		public void ChangeGraphic(bool useGraphic, string graphicPath)
		{
			UseGraphic = useGraphic;
			GraphicPath = graphicPath;
			checkBoxUseGraphic.Checked = useGraphic;
			// Only the text box falls back to the host's graphic path, while GraphicPath keeps the
			// value passed in until OK is clicked.
			textBoxFile.Text = string.IsNullOrEmpty(graphicPath) ? TalveVoBatch.ReturnAddressGraphicPath : graphicPath;
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Image files|*.bmp;*.gif;*.jpg;*.jpeg;*.png|All files|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					textBoxFile.Text = dialog.FileName;
					// Choosing a file also ticks the check box, so OK keeps the new path.
					checkBoxUseGraphic.Checked = true;
				}
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			UseGraphic = checkBoxUseGraphic.Checked;
			// With the box unticked, the path is cleared even if the text box still holds one.
			GraphicPath = UseGraphic ? textBoxFile.Text.Trim() : string.Empty;
		}
	}
}
