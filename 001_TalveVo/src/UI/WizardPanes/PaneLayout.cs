namespace TalveVo.UI.WizardPanes
{
	using System.Drawing;
	using System.Windows.Forms;
	using TalveVo.DataProviders.Odbc;
	using TalveVo.Profiles;

	/// <summary>
	/// The controls and profile lookups the new panes share, in the style of the existing panes.
	/// </summary>
	internal static class PaneLayout
	{
		/// <summary>
		/// The read-only instruction text at the top of a pane.
		/// </summary>
		internal static TextBox Instructions(string text, int width, int height)
		{
			TextBox textBox = new TextBox();
			textBox.BorderStyle = BorderStyle.None;
			textBox.Location = new Point(4, 4);
			textBox.Multiline = true;
			textBox.Name = "textBox1";
			textBox.ReadOnly = true;
			textBox.Size = new Size(width, height);
			textBox.TabStop = false;
			textBox.Text = text;
			return textBox;
		}

		/// <summary>
		/// A bold dark-blue field label.
		/// </summary>
		internal static Label FieldLabel(string text, int x, int y)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			label.ForeColor = Color.DarkBlue;
			label.Location = new Point(x, y);
			label.Text = text;
			return label;
		}

		internal static T At<T>(T control, int x, int y, int width) where T : Control
		{
			control.Location = new Point(x, y);
			control.Width = width;
			return control;
		}

		/// <summary>
		/// Lays out panel1 with its controls and the warning box in its bottom 45 pixels.
		/// </summary>
		internal static void Fill(Form pane, Panel panel, TextBox warning, string title, int width, int height, params Control[] controls)
		{
			pane.SuspendLayout();
			panel.SuspendLayout();
			panel.Controls.AddRange(controls);
			panel.Size = new Size(width, height);
			warning.Location = new Point(0, height - 45);
			warning.Size = new Size(width, 45);
			pane.ClientSize = new Size(width + 25, height + 25);
			pane.FormBorderStyle = FormBorderStyle.FixedSingle;
			pane.Text = title;
			panel.ResumeLayout(false);
			panel.PerformLayout();
			pane.ResumeLayout(false);
		}

		/// <summary>
		/// The import side of an ODBC profile for the import operations, else the postback side.
		/// </summary>
		internal static FieldMapping OdbcSide(Profile profile, WizardOperation operation)
		{
			OdbcProvider provider = (OdbcProvider)profile.Provider;
			switch (operation)
			{
				case WizardOperation.OdbcNewProfile:
				case WizardOperation.OdbcEditProfile:
				case WizardOperation.OdbcEditProfile_DataOriginODBC:
				case WizardOperation.OdbcEditProfile_DataOriginMapping:
				case WizardOperation.OdbcEditProfile_ActivateProfile:
					return provider.Import;
				default:
					if (provider.Postback == null)
					{
						provider.Postback = new FieldMapping();
					}
					return provider.Postback;
			}
		}

		/// <summary>
		/// A button of a dialog pane, below its panel.
		/// </summary>
		internal static Button DialogButton(Form dialog, string text, int x, DialogResult result, System.EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			button.Location = new Point(x, dialog.ClientSize.Height - 35);
			button.Size = new Size(text.Length == 0 ? 22 : 75, 23);
			button.UseVisualStyleBackColor = true;
			if (click != null)
			{
				button.Click += click;
			}
			if (text.Length == 0)
			{
				button.Image = TalveVo.Properties.Resources.help;
			}
			dialog.Controls.Add(button);
			return button;
		}

		internal static NavigationButtons Buttons(bool back, bool next, bool done, bool save)
		{
			NavigationButtons navButtons = new NavigationButtons();
			navButtons.Back = back;
			navButtons.Next = next;
			navButtons.Done = done;
			navButtons.Save = save;
			navButtons.Cancel = true;
			navButtons.Help = true;
			return navButtons;
		}
	}
}
