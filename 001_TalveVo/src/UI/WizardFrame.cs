namespace TalveVo.UI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The wizard window: it hosts the current pane's panel above a row of six buttons, each
	/// handing on to the navigator. Cancel and Done leave closing to the controllers.
	/// </summary>
	public class WizardFrame : Form
	{
		private const int Spacing = 12;
		private readonly WizardNavigator navigator;
		private readonly Button buttonBack, buttonNext, buttonDone, buttonSave, buttonCancel, buttonHelp;
		private readonly FlowLayoutPanel buttonRow;
		private Crumb hosted;
		private bool closeRequested;

		public WizardFrame(WizardNavigator navigator)
		{
			this.navigator = navigator;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			buttonRow = new FlowLayoutPanel();
			buttonRow.FlowDirection = FlowDirection.RightToLeft;
			buttonRow.Dock = DockStyle.Bottom;
			buttonRow.Height = 23 + 2 * Spacing;
			buttonRow.Padding = new Padding(Spacing - 3, Spacing - 3, Spacing - 3, 0);
			buttonHelp = AddButton(string.Empty, delegate { navigator.GoHelp(); });
			buttonHelp.Image = TalveVo.Properties.Resources.help;
			buttonHelp.Width = 22;
			buttonCancel = AddButton("&Cancel", delegate { navigator.GoCancel(); });
			buttonSave = AddButton("&Save", delegate { navigator.GoSave(); });
			buttonDone = AddButton("&Done", delegate { navigator.GoDone(); });
			buttonNext = AddButton("&Next >", delegate { navigator.GoNext(); });
			buttonBack = AddButton("< &Back", delegate { navigator.GoBack(); });
			Controls.Add(buttonRow);
		}

		private Button AddButton(string text, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Size = new Size(75, 23);
			button.UseVisualStyleBackColor = true;
			button.Click += click;
			buttonRow.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// Shows the crumb's pane panel, caption and buttons; the panel shown before goes back to
		/// its own pane.
		/// </summary>
		public void LayoutDialog(Crumb crumb)
		{
			SuspendLayout();
			if (hosted != null)
			{
				Controls.Remove(hosted.Pane.MainPanel);
				hosted.Pane.Controls.Add(hosted.Pane.MainPanel);
			}
			hosted = crumb;
			if (crumb != null)
			{
				Panel panel = crumb.Pane.MainPanel;
				panel.Location = new Point(Spacing, Spacing);
				Controls.Add(panel);
				RedoLayout(panel);
				Text = crumb.Pane.Text;
				ClientSize = new Size(Math.Max(panel.Width + 2 * Spacing, 6 * 81 + 2 * Spacing), panel.Height + Spacing + buttonRow.Height);
				NavigationButtons buttons = crumb.Buttons ?? new NavigationButtons();
				buttonBack.Visible = buttons.Back;
				buttonNext.Visible = buttons.Next;
				buttonDone.Visible = buttons.Done;
				buttonSave.Visible = buttons.Save;
				buttonCancel.Visible = buttons.Cancel;
				buttonHelp.Visible = buttons.Help;
			}
			ResumeLayout(true);
		}

		/// <summary>
		/// Mono wraps a multiline text box added to a shown window at its default width until
		/// the text is set again, and shows a scrolling panel's scroll bars only once the panel
		/// is laid out again.
		/// </summary>
		private static void RedoLayout(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				control.PerformLayout();
				TextBox textBox = control as TextBox;
				if (textBox != null && textBox.Multiline)
				{
					string text = textBox.Text;
					textBox.Text = string.Empty;
					textBox.Text = text;
				}
				RedoLayout(control);
			}
		}

		/// <summary>
		/// Closes the wizard; only the controllers call this.
		/// </summary>
		public new void Close()
		{
			closeRequested = true;
			base.Close();
		}

		/// <summary>
		/// A user closing the window cancels, as the Cancel button does.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!closeRequested && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				navigator.GoCancel();
			}
			base.OnFormClosing(e);
		}
	}
}
