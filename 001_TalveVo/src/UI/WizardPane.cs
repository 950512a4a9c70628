namespace TalveVo.UI
{
	using System.Drawing;
	using System.Windows.Forms;
	using TalveVo.Profiles;

	/// <summary>
	/// Base of every wizard pane. The frame shows only the pane's panel1; the dialog panes are
	/// shown as forms of their own.
	/// </summary>
	public class WizardPane : Form
	{
		protected Panel panel1;
		protected TextBox textBoxWarning;
		private readonly HelpId helpId;

		/// <summary>
		/// Builds panel1 and textBoxWarning, so the derived InitializeComponent can use them.
		/// </summary>
		public WizardPane()
		{
			panel1 = new Panel();
			panel1.Location = new Point(12, 12);
			panel1.Name = "panel1";
			textBoxWarning = new TextBox();
			textBoxWarning.BorderStyle = BorderStyle.None;
			textBoxWarning.ForeColor = Color.DarkRed;
			textBoxWarning.Multiline = true;
			textBoxWarning.ReadOnly = true;
			textBoxWarning.TabStop = false;
			textBoxWarning.Visible = false;
			textBoxWarning.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			textBoxWarning.Name = "textBoxWarning";
			panel1.Controls.Add(textBoxWarning);
			Controls.Add(panel1);
		}

		public WizardPane(WizardPaneId paneId, Profile looseProfile, WizardOperation operation, HelpId helpId)
			: this()
		{
			FormId = paneId;
			LooseProfile = looseProfile;
			Operation = operation;
			this.helpId = helpId;
		}

		/// <summary>
		/// The panel the wizard frame hosts.
		/// </summary>
		public Panel MainPanel
		{
			get { return panel1; }
		}

		public WizardPaneId FormId { get; private set; }

		public WizardOperation Operation { get; private set; }

		public WizardMode Mode { get; set; }

		/// <summary>
		/// The wizard's working profile.
		/// </summary>
		protected Profile LooseProfile { get; private set; }

		public virtual bool IsValid()
		{
			return true;
		}

		public virtual WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = Operation;
			return WizardPaneId.NOFORM;
		}

		public virtual NavigationButtons GetNavButtons(WizardOperation operation)
		{
			NavigationButtons navButtons = new NavigationButtons();
			navButtons.Back = true;
			navButtons.Next = true;
			navButtons.Cancel = true;
			navButtons.Help = true;
			return navButtons;
		}

		/// <summary>
		/// Reloads the controls from the working profile.
		/// </summary>
		public virtual void PopulateControlData()
		{
		}

		/// <summary>
		/// Writes this pane's values into the given profile.
		/// </summary>
		public virtual void SaveToProfile(Profile profile)
		{
		}

		public void GoHelp()
		{
			SmuiApi.DisplayHelp((int)helpId);
		}

		protected void ShowWarning(string warning)
		{
			textBoxWarning.Text = warning;
			textBoxWarning.Visible = true;
		}

		protected void HideWarning()
		{
			textBoxWarning.Text = string.Empty;
			textBoxWarning.Visible = false;
		}

		/// <summary>
		/// True while a new ODBC profile is being made and is not yet on disk.
		/// </summary>
		protected bool OperationIsOdbcNewProfile()
		{
			return Operation == WizardOperation.OdbcNewProfile || Operation == WizardOperation.OdbcNewProfile_PostbackDataSource;
		}
	}
}
