namespace DocDrive_Windows.UI.Main.Viewer
{
    partial class frmSearchListBookViewer
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList lstImgIconLarge;
        public DocDrive_Windows.Utils.ListView.LazyListView listView;
        private MetroFramework.Components.MetroStyleManager styleManager;
        private System.Windows.Forms.Panel panel1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearchListBookViewer));
            this.lstImgIconLarge = new System.Windows.Forms.ImageList(this.components);
            this.listView = new DocDrive_Windows.Utils.ListView.LazyListView();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstImgIconLarge
            // 
            this.lstImgIconLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.lstImgIconLarge.ImageSize = new System.Drawing.Size(64, 64);
            this.lstImgIconLarge.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // listView
            // 
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.isWillRedraw = false;
            this.listView.KeyWord = null;
            this.listView.LargeImageList = this.lstImgIconLarge;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.OwnerDraw = true;
            this.listView.PagePreviousIndex = 0;
            this.listView.ShowGroups = false;
            this.listView.Size = new System.Drawing.Size(774, 345);
            this.listView.SmallImageList = this.lstImgIconLarge;
            this.listView.TabIndex = 0;
            this.listView.UpdateItemIndex = -1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ScrollToEnd += new System.Windows.Forms.ScrollEventHandler(this.listView_ScrollToEnd);
            this.listView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
            this.listView.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.SizeChanged += new System.EventHandler(this.listView_SizeChanged);
            this.listView.Click += new System.EventHandler(this.listView_Click);
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.listView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(20, 65);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(778, 349);
            this.panel1.TabIndex = 1;
            // 
            // frmSearchListBookViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(818, 434);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 200);
            this.Name = "frmSearchListBookViewer";
            this.Padding = new System.Windows.Forms.Padding(20, 65, 20, 20);
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search Results";
            this.TextAlign = MetroFramework.Forms.MetroFormTextAlign.Center;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Deactivate += new System.EventHandler(this.frmSearchListBookViewer_Deactivate);
            this.Load += new System.EventHandler(this.frmSearchListBookViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
