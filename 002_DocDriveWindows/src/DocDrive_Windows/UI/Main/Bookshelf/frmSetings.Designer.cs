namespace DocDrive_Windows.UI.Main.Bookshelf
{
    partial class frmSetings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MetroFramework.Controls.MetroButton btnAbout;
        private MetroFramework.Controls.MetroButton btnLogOut;
        private MetroFramework.Controls.MetroButton btnReportPrb;
        private MetroFramework.Controls.MetroButton btnMergeAcc;
        private MetroFramework.Controls.MetroLabel lblGuest;
        private MetroFramework.Controls.MetroLabel lblMode;
        private MetroFramework.Controls.MetroLabel lblInfo;
        private MetroFramework.Controls.MetroButton metroButton1;
        private System.Windows.Forms.PictureBox imgQrCode;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetings));
            this.btnAbout = new MetroFramework.Controls.MetroButton();
            this.metroButton1 = new MetroFramework.Controls.MetroButton();
            this.btnLogOut = new MetroFramework.Controls.MetroButton();
            this.btnReportPrb = new MetroFramework.Controls.MetroButton();
            this.btnMergeAcc = new MetroFramework.Controls.MetroButton();
            this.lblGuest = new MetroFramework.Controls.MetroLabel();
            this.lblMode = new MetroFramework.Controls.MetroLabel();
            this.lblInfo = new MetroFramework.Controls.MetroLabel();
            this.imgQrCode = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCopyRight = new MetroFramework.Controls.MetroButton();
            this.btnHelp = new MetroFramework.Controls.MetroButton();
            this.btnPrivacyPolicy = new MetroFramework.Controls.MetroButton();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.imgQrCode)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAbout
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnAbout, 2);
            this.btnAbout.Location = new System.Drawing.Point(60, 451);
            this.btnAbout.Margin = new System.Windows.Forms.Padding(60, 3, 3, 3);
            this.btnAbout.MinimumSize = new System.Drawing.Size(235, 37);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(235, 37);
            this.btnAbout.TabIndex = 0;
            this.btnAbout.TabStop = false;
            this.btnAbout.Text = "iTexビューアについて";
            this.btnAbout.UseSelectable = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            //
            //metroButton1
            //
            this.tableLayoutPanel1.SetColumnSpan(this.metroButton1, 2);
            this.metroButton1.Location = new System.Drawing.Point(60, 497);
            this.metroButton1.Margin = new System.Windows.Forms.Padding(60, 3, 3, 3);
            this.metroButton1.MinimumSize = new System.Drawing.Size(235, 37);
            this.metroButton1.Name = "metroButton1";
            this.metroButton1.Size = new System.Drawing.Size(235, 37);
            this.metroButton1.TabIndex = 0;
            this.metroButton1.TabStop = false;
            this.metroButton1.Text = "1.1";
            this.metroButton1.UseSelectable = true;
            this.metroButton1.Click += new System.EventHandler(this.metroButton1_Click);
            // 
            // btnLogOut
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnLogOut, 2);
            this.btnLogOut.Location = new System.Drawing.Point(60, 571);
            this.btnLogOut.Margin = new System.Windows.Forms.Padding(60, 3, 3, 3);
            this.btnLogOut.MinimumSize = new System.Drawing.Size(235, 37);
            this.btnLogOut.Name = "btnLogOut";
            this.btnLogOut.Size = new System.Drawing.Size(235, 37);
            this.btnLogOut.TabIndex = 0;
            this.btnLogOut.TabStop = false;
            this.btnLogOut.Text = "LogOut";
            this.btnLogOut.UseSelectable = true;
            this.btnLogOut.Click += new System.EventHandler(this.btnLogOut_Click);
            // 
            // btnReportPrb
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnReportPrb, 2);
            this.btnReportPrb.Location = new System.Drawing.Point(60, 359);
            this.btnReportPrb.Margin = new System.Windows.Forms.Padding(60, 3, 3, 3);
            this.btnReportPrb.MinimumSize = new System.Drawing.Size(235, 37);
            this.btnReportPrb.Name = "btnReportPrb";
            this.btnReportPrb.Size = new System.Drawing.Size(235, 37);
            this.btnReportPrb.TabIndex = 0;
            this.btnReportPrb.TabStop = false;
            this.btnReportPrb.Text = "ヘルプ";
            this.btnReportPrb.UseSelectable = true;
            this.btnReportPrb.Click += new System.EventHandler(this.btnReportPrb_Click);
            // 
            // btnMergeAcc
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnMergeAcc, 2);
            this.btnMergeAcc.Location = new System.Drawing.Point(60, 313);
            this.btnMergeAcc.Margin = new System.Windows.Forms.Padding(60, 3, 3, 3);
            this.btnMergeAcc.MinimumSize = new System.Drawing.Size(235, 37);
            this.btnMergeAcc.Name = "btnMergeAcc";
            this.btnMergeAcc.Size = new System.Drawing.Size(235, 37);
            this.btnMergeAcc.TabIndex = 0;
            this.btnMergeAcc.TabStop = false;
            this.btnMergeAcc.Text = "MergeAccount";
            this.btnMergeAcc.UseSelectable = true;
            this.btnMergeAcc.Click += new System.EventHandler(this.btnMergeAcc_Click);
            // 
            // lblGuest
            // 
            this.lblGuest.AutoSize = true;
            this.lblGuest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGuest.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblGuest.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblGuest.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblGuest.Location = new System.Drawing.Point(153, 46);
            this.lblGuest.Name = "lblGuest";
            this.lblGuest.Size = new System.Drawing.Size(199, 46);
            this.lblGuest.TabIndex = 2;
            this.lblGuest.Text = "Guest";
            this.lblGuest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMode.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblMode.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblMode.Location = new System.Drawing.Point(3, 46);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(144, 46);
            this.lblMode.TabIndex = 2;
            this.lblMode.Text = "Login key";
            this.lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblInfo
            //
            this.lblInfo.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblInfo, 2);
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblInfo.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.lblInfo.Location = new System.Drawing.Point(3, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(349, 46);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "Information";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imgQrCode
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.imgQrCode, 2);
            this.imgQrCode.Location = new System.Drawing.Point(62, 95);
            this.imgQrCode.Margin = new System.Windows.Forms.Padding(62, 3, 5, 3);
            this.imgQrCode.MinimumSize = new System.Drawing.Size(230, 212);
            this.imgQrCode.Name = "imgQrCode";
            this.imgQrCode.Size = new System.Drawing.Size(230, 212);
            this.imgQrCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgQrCode.TabIndex = 5;
            this.imgQrCode.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.imgQrCode, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblInfo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnLogOut, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.metroButton1, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.btnAbout, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblMode, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblGuest, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnReportPrb, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnCopyRight, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnMergeAcc, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnHelp, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnPrivacyPolicy, 0, 7);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(20, 30);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 13;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(355, 644);
            this.tableLayoutPanel1.TabIndex = 2;
            //
            //btnCopyRight
            //
            this.btnCopyRight.Location = new System.Drawing.Point(60, 405);
            this.btnCopyRight.Margin = new System.Windows.Forms.Padding(60, 3, 3, 3);
            this.btnCopyRight.MinimumSize = new System.Drawing.Size(235, 37);
            this.btnCopyRight.Name = "btnCopyRight";
            this.btnCopyRight.Size = new System.Drawing.Size(235, 37);
            this.btnCopyRight.TabIndex = 0;
            this.btnCopyRight.TabStop = false;
            this.btnCopyRight.Text = "コピーライト";
            this.btnCopyRight.UseSelectable = true;
            this.btnCopyRight.Click += new System.EventHandler(this.btnCopyRight_Click);
            //
            //btnHelp
            //
            this.btnHelp.Location = new System.Drawing.Point(60, 489);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(60, 3, 3, 3);
            this.btnHelp.MinimumSize = new System.Drawing.Size(235, 40);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(235, 40);
            this.btnHelp.TabIndex = 0;
            this.btnHelp.TabStop = false;
            this.btnHelp.Text = "ヘルプ";
            this.btnHelp.UseSelectable = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            //
            // btnPrivacyPolicy
            //
            this.btnPrivacyPolicy.Location = new System.Drawing.Point(60, 539);
            this.btnPrivacyPolicy.Margin = new System.Windows.Forms.Padding(60, 3, 3, 3);
            this.btnPrivacyPolicy.MinimumSize = new System.Drawing.Size(235, 40);
            this.btnPrivacyPolicy.Name = "btnPrivacyPolicy";
            this.btnPrivacyPolicy.Size = new System.Drawing.Size(235, 40);
            this.btnPrivacyPolicy.TabIndex = 0;
            this.btnPrivacyPolicy.TabStop = false;
            this.btnPrivacyPolicy.Text = "プライバシーポリシー";
            this.btnPrivacyPolicy.UseSelectable = true;
            this.btnPrivacyPolicy.Click += new System.EventHandler(this.btnPrivacyPolicy_Click);
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // frmSetings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(395, 692);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DisplayHeader = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(395, 0);
            this.Name = "frmSetings";
            this.Padding = new System.Windows.Forms.Padding(20, 30, 20, 18);
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Style = MetroFramework.MetroColorStyle.Default;
            this.Load += new System.EventHandler(this.frmSetings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imgQrCode)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private MetroFramework.Controls.MetroButton btnCopyRight;
        private MetroFramework.Controls.MetroButton btnHelp;
        private MetroFramework.Controls.MetroButton btnPrivacyPolicy;
        private MetroFramework.Components.MetroStyleManager styleManager;

        #endregion
    }
}
