namespace DocDrive_Windows.UI.Main.Viewer
{
    partial class frmDictionaryViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList lstImgIconLarge;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDictionaryViewer));
            this.lstImgIconLarge = new System.Windows.Forms.ImageList(this.components);
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.title = new System.Windows.Forms.Label();
            this.commentary = new System.Windows.Forms.Label();
            this.backToDicList = new System.Windows.Forms.Label();
            this.OpenDicPage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.SuspendLayout();
            // 
            // lstImgIconLarge
            // 
            this.lstImgIconLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lstImgIconLarge.ImageStream")));
            this.lstImgIconLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.lstImgIconLarge.Images.SetKeyName(0, "front_pages.png");
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // title
            // 
            this.title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.title.Location = new System.Drawing.Point(23, 60);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(213, 438);
            this.title.TabIndex = 0;
            this.title.Click += new System.EventHandler(this.title_Click);
            // 
            // commentary
            // 
            this.commentary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commentary.Location = new System.Drawing.Point(242, 60);
            this.commentary.Name = "commentary";
            this.commentary.Size = new System.Drawing.Size(630, 438);
            this.commentary.TabIndex = 1;
            this.commentary.Click += new System.EventHandler(this.commentary_Click);
            // 
            // backToDicList
            // 
            this.backToDicList.AutoSize = true;
            this.backToDicList.Font = new System.Drawing.Font("MS UI Gothic", 15F);
            this.backToDicList.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.backToDicList.Location = new System.Drawing.Point(23, 30);
            this.backToDicList.Name = "backToDicList";
            this.backToDicList.Size = new System.Drawing.Size(140, 20);
            this.backToDicList.TabIndex = 2;
            this.backToDicList.Text = "検索結果に戻る";
            // 
            // OpenDicPage
            // 
            this.OpenDicPage.AutoSize = true;
            this.OpenDicPage.Font = new System.Drawing.Font("MS UI Gothic", 15F);
            this.OpenDicPage.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.OpenDicPage.Location = new System.Drawing.Point(778, 30);
            this.OpenDicPage.Margin = new System.Windows.Forms.Padding(0);
            this.OpenDicPage.Name = "OpenDicPage";
            this.OpenDicPage.Size = new System.Drawing.Size(94, 20);
            this.OpenDicPage.TabIndex = 3;
            this.OpenDicPage.Text = "My辞書を開く";
            // 
            // frmDictionaryViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(895, 516);
            this.Controls.Add(this.OpenDicPage);
            this.Controls.Add(this.backToDicList);
            this.Controls.Add(this.commentary);
            this.Controls.Add(this.title);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 185);
            this.Name = "frmDictionaryViewer";
            this.Padding = new System.Windows.Forms.Padding(20, 60, 20, 18);
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dictionary Results";
            this.TextAlign = MetroFramework.Forms.MetroFormTextAlign.Center;
            this.Deactivate += new System.EventHandler(this.frmDictionaryViewer_Deactivate);
            this.Load += new System.EventHandler(this.frmDictionaryViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public Evviria.PDF.Document Document { get; set; }
        public System.Collections.Generic.List<DocDrive_Windows.Model.WebResponse.DocumentResponse> docs { get; set; }
        private MetroFramework.Components.MetroStyleManager styleManager;
        private System.Windows.Forms.Label commentary;
        private System.Windows.Forms.Label title;
        private System.Windows.Forms.Label OpenDicPage;
        private System.Windows.Forms.Label backToDicList;
    }
}
