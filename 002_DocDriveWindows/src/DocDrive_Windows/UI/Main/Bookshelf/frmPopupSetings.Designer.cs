namespace DocDrive_Windows.UI.Main.Bookshelf
{
    partial class frmPopupSetings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPopupSetings));
            this.metroPanel1 = new MetroFramework.Controls.MetroPanel();
            this.btnAbout = new MetroFramework.Controls.MetroButton();
            this.btnLogOut = new MetroFramework.Controls.MetroButton();
            this.btnReportPrb = new MetroFramework.Controls.MetroButton();
            this.lblGuest = new MetroFramework.Controls.MetroLabel();
            this.lblMode = new MetroFramework.Controls.MetroLabel();
            this.lblInfo = new MetroFramework.Controls.MetroLabel();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.metroPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.SuspendLayout();
            // 
            // metroPanel1
            // 
            this.metroPanel1.Controls.Add(this.btnAbout);
            this.metroPanel1.Controls.Add(this.btnLogOut);
            this.metroPanel1.Controls.Add(this.btnReportPrb);
            this.metroPanel1.Controls.Add(this.lblGuest);
            this.metroPanel1.Controls.Add(this.lblMode);
            this.metroPanel1.Controls.Add(this.lblInfo);
            this.metroPanel1.HorizontalScrollbarBarColor = true;
            this.metroPanel1.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel1.HorizontalScrollbarSize = 10;
            this.metroPanel1.Location = new System.Drawing.Point(23, 24);
            this.metroPanel1.Name = "metroPanel1";
            this.metroPanel1.Size = new System.Drawing.Size(237, 281);
            this.metroPanel1.TabIndex = 0;
            this.metroPanel1.VerticalScrollbarBarColor = true;
            this.metroPanel1.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel1.VerticalScrollbarSize = 10;
            // 
            // btnAbout
            // 
            this.btnAbout.Location = new System.Drawing.Point(1, 197);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(234, 42);
            this.btnAbout.TabIndex = 3;
            this.btnAbout.Text = "About";
            this.btnAbout.UseSelectable = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnLogOut
            // 
            this.btnLogOut.Location = new System.Drawing.Point(2, 149);
            this.btnLogOut.Name = "btnLogOut";
            this.btnLogOut.Size = new System.Drawing.Size(234, 40);
            this.btnLogOut.TabIndex = 3;
            this.btnLogOut.Text = "LogOut";
            this.btnLogOut.UseSelectable = true;
            this.btnLogOut.Click += new System.EventHandler(this.btnLogOut_Click);
            // 
            // btnReportPrb
            // 
            this.btnReportPrb.Location = new System.Drawing.Point(1, 100);
            this.btnReportPrb.Name = "btnReportPrb";
            this.btnReportPrb.Size = new System.Drawing.Size(235, 37);
            this.btnReportPrb.TabIndex = 3;
            this.btnReportPrb.Text = "Report a Problem";
            this.btnReportPrb.UseSelectable = true;
            // 
            // lblGuest
            // 
            this.lblGuest.AutoSize = true;
            this.lblGuest.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblGuest.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblGuest.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblGuest.Location = new System.Drawing.Point(89, 58);
            this.lblGuest.Name = "lblGuest";
            this.lblGuest.Size = new System.Drawing.Size(57, 25);
            this.lblGuest.TabIndex = 2;
            this.lblGuest.Text = "Guest";
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblMode.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblMode.Location = new System.Drawing.Point(1, 58);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(59, 25);
            this.lblMode.TabIndex = 2;
            this.lblMode.Text = "Mode";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblInfo.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.lblInfo.Location = new System.Drawing.Point(68, 14);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(114, 25);
            this.lblInfo.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "Information";
            this.lblInfo.Theme = MetroFramework.MetroThemeStyle.Light;
            this.lblInfo.UseStyleColors = true;
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // frmPopupSetings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(293, 352);
            this.Controls.Add(this.metroPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPopupSetings";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmPopupSetings_Load);
            this.metroPanel1.ResumeLayout(false);
            this.metroPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private MetroFramework.Controls.MetroPanel metroPanel1;
        private MetroFramework.Controls.MetroButton btnReportPrb;
        private MetroFramework.Controls.MetroLabel lblMode;
        private MetroFramework.Controls.MetroButton btnAbout;
        private MetroFramework.Controls.MetroButton btnLogOut;
        private MetroFramework.Controls.MetroLabel lblGuest;
        private MetroFramework.Controls.MetroLabel lblInfo;
        private MetroFramework.Components.MetroStyleManager styleManager;

    }
}
