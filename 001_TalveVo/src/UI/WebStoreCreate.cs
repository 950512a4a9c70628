using System;
using System.Windows.Forms;
using System.Drawing;

namespace TalveVo.UI
{
   /// <summary>
   /// This form shows the web page for adding a web store.
   /// </summary>
   public partial class WebStoreCreate : HtmlPane {
      /// <summary>
      /// The public constructor for the WebStoreCreate form.
      /// </summary>
      /// <param name="url">the url to go to</param>
      public WebStoreCreate(string url) {
         InitializeComponent();
         webBrowser.Url = new Uri(url);
         // Set after InitializeComponent so the standard pane size replaces the designer's 991 x
         // 622 client size.
         this.Size = new System.Drawing.Size(StandardWidth, StandardHeight);
      }
   }
}
