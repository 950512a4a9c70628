namespace TalveVo.UI
{
	using System.Windows.Forms;

	/// <summary>
	/// A window showing a web page of the batch-shipping server.
	/// </summary>
	public class HtmlPane : Form
	{
		protected const int StandardWidth = 1000;
		protected const int StandardHeight = 650;
		protected WebBrowser webBrowser;

		public HtmlPane()
		{
			webBrowser = new WebBrowser();
			webBrowser.Dock = DockStyle.Fill;
			webBrowser.ScriptErrorsSuppressed = true;
			Controls.Add(webBrowser);
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
