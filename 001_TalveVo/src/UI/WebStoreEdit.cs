using System;

namespace TalveVo.UI
{
   /// <summary>
   /// This form shows the web page for editing a web store.
   /// </summary>
   public partial class WebStoreEdit : HtmlPane {
      /// <summary>
      /// public constructor for the web store edit form
      /// </summary>
      /// <param name="url">the url to go to, including session information</param>
      public WebStoreEdit(string url) {
         InitializeComponent();
         // new Uri throws on a null or relative url, so callers must pass an absolute address.
         webBrowser.Url = new Uri(url);
         this.Size = new System.Drawing.Size(StandardWidth, StandardHeight);
      }
   }
}
