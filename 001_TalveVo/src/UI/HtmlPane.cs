namespace TalveVo.UI
{
	using System;
	using System.Net;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	/// <summary>
	/// A window showing a web page of the batch-shipping server.
	/// </summary>
	public class HtmlPane : Form
	{
		protected const int StandardWidth = 1000;
		protected const int StandardHeight = 650;
		protected PageBrowser webBrowser;

		/// <summary>
		/// A web browser that remembers the page it was sent to.
		/// </summary>
		public class PageBrowser : WebBrowser
		{
			private Uri requestedUrl;

			public new Uri Url
			{
				get { return base.Url ?? requestedUrl; }
				set
				{
					requestedUrl = value;
					base.Url = value;
				}
			}
		}

		public HtmlPane()
		{
			webBrowser = new PageBrowser();
			webBrowser.Dock = DockStyle.Fill;
			webBrowser.ScriptErrorsSuppressed = true;
			Controls.Add(webBrowser);
			Button buttonClose = new Button();
			buttonClose.Text = "&Close";
			buttonClose.Dock = DockStyle.Bottom;
			buttonClose.DialogResult = DialogResult.OK;
			Controls.Add(buttonClose);
			CancelButton = buttonClose;
			StartPosition = FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// Mono's web browser has no engine here: the page is then fetched and shown as text.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Type.GetType("Mono.Runtime") == null || webBrowser.Document != null || webBrowser.Url == null)
			{
				return;
			}
			string page;
			try
			{
				using (WebClient client = new WebClient())
				{
					page = client.DownloadString(webBrowser.Url);
				}
			}
			catch (WebException ex)
			{
				page = ex.Message;
			}
			TextBox text = new TextBox();
			text.Multiline = true;
			text.ReadOnly = true;
			text.Dock = DockStyle.Fill;
			text.Text = webBrowser.Url + Environment.NewLine + Environment.NewLine
				+ WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(page, "<(br|/p|/h1|/div)[^>]*>", Environment.NewLine), "<[^>]+>", string.Empty));
			Controls.Remove(webBrowser);
			Controls.Add(text);
		}
	}
}
