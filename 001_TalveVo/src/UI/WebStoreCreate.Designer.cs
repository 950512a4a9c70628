namespace TalveVo.UI
{
   partial class WebStoreCreate 
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region designer code

      private void InitializeComponent() {
         this.SuspendLayout();
         // 
         // WebStoreCreate
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(991, 622);
         this.Name = "WebStoreCreate";
         this.Text = "Add Web Store";
         this.ResumeLayout(false);
      }
      #endregion
   }
}
