namespace DocDrive_Windows.UI.Main.Viewer
{
    partial class frmDictionaryList
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDictionaryList));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lstImgIconLarge = new System.Windows.Forms.ImageList(this.components);
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.dictionaryList = new System.Windows.Forms.DataGridView();
            this.TITLE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COMMENTARY = new DataGridViewRichTextBox.DataGridViewRichTextBoxColumn();
            this.SHOWPAGE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PAGE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.docKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COMMENTARYTEXT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.listView = new DocDrive_Windows.Utils.ListView.LazyListView();
            this.editRichText = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dictionaryList)).BeginInit();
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
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.dictionaryList);
            this.panel1.Controls.Add(this.listView);
            this.panel1.Controls.Add(this.editRichText);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(20, 60);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(889, 358);
            this.panel1.TabIndex = 1;
            // 
            // dictionaryList
            // 
            this.dictionaryList.AllowUserToAddRows = false;
            this.dictionaryList.AllowUserToDeleteRows = false;
            this.dictionaryList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dictionaryList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dictionaryList.ColumnHeadersVisible = false;
            this.dictionaryList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TITLE,
            this.COMMENTARY,
            this.SHOWPAGE,
            this.PAGE,
            this.docKey,
            this.COMMENTARYTEXT});
            this.dictionaryList.Location = new System.Drawing.Point(-2, -2);
            this.dictionaryList.Name = "dictionaryList";
            this.dictionaryList.RowHeadersVisible = false;
            this.dictionaryList.RowTemplate.Height = 60;
            this.dictionaryList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dictionaryList.Size = new System.Drawing.Size(887, 358);
            this.dictionaryList.TabIndex = 1;
            this.dictionaryList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dictionaryList_CellClick);
            this.dictionaryList.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dictionaryList_CellPainting);
            // 
            // TITLE
            // 
            this.TITLE.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TITLE.DataPropertyName = "col1";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TITLE.DefaultCellStyle = dataGridViewCellStyle1;
            this.TITLE.FillWeight = 189.6907F;
            this.TITLE.Frozen = true;
            this.TITLE.HeaderText = "TITLE";
            this.TITLE.MinimumWidth = 180;
            this.TITLE.Name = "TITLE";
            this.TITLE.ReadOnly = true;
            this.TITLE.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.TITLE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.TITLE.Width = 180;
            // 
            // COMMENTARY
            // 
            this.COMMENTARY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.COMMENTARY.DataPropertyName = "col2";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.COMMENTARY.DefaultCellStyle = dataGridViewCellStyle2;
            this.COMMENTARY.FillWeight = 10.30928F;
            this.COMMENTARY.HeaderText = "COMMENTARY";
            this.COMMENTARY.MinimumWidth = 540;
            this.COMMENTARY.Name = "COMMENTARY";
            this.COMMENTARY.ReadOnly = true;
            this.COMMENTARY.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.COMMENTARY.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // SHOWPAGE
            // 
            this.SHOWPAGE.DataPropertyName = "col3";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SHOWPAGE.DefaultCellStyle = dataGridViewCellStyle3;
            this.SHOWPAGE.HeaderText = "SHOWPAGE";
            this.SHOWPAGE.Name = "SHOWPAGE";
            this.SHOWPAGE.ReadOnly = true;
            this.SHOWPAGE.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SHOWPAGE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SHOWPAGE.Width = 99;
            // 
            // PAGE
            // 
            this.PAGE.DataPropertyName = "col4";
            this.PAGE.HeaderText = "PAGE";
            this.PAGE.Name = "PAGE";
            this.PAGE.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.PAGE.Visible = false;
            // 
            // docKey
            // 
            this.docKey.DataPropertyName = "col5";
            this.docKey.HeaderText = "docKey";
            this.docKey.Name = "docKey";
            this.docKey.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.docKey.Visible = false;
            // 
            // COMMENTARYTEXT
            // 
            this.COMMENTARYTEXT.DataPropertyName = "col6";
            this.COMMENTARYTEXT.HeaderText = "COMMENTARYTEXT";
            this.COMMENTARYTEXT.Name = "COMMENTARYTEXT";
            this.COMMENTARYTEXT.ReadOnly = true;
            this.COMMENTARYTEXT.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.COMMENTARYTEXT.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.COMMENTARYTEXT.Visible = false;
            // 
            // listView
            // 
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.isWillRedraw = false;
            this.listView.KeyWord = null;
            this.listView.LabelWrap = false;
            this.listView.LargeImageList = this.lstImgIconLarge;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.OwnerDraw = true;
            this.listView.PagePreviousIndex = 0;
            this.listView.ShowGroups = false;
            this.listView.Size = new System.Drawing.Size(869, 421);
            this.listView.SmallImageList = this.lstImgIconLarge;
            this.listView.TabIndex = 0;
            this.listView.UpdateItemIndex = -1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Visible = false;
            // 
            // editRichText
            // 
            this.editRichText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editRichText.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.editRichText.Location = new System.Drawing.Point(-2, 317);
            this.editRichText.Name = "editRichText";
            this.editRichText.Size = new System.Drawing.Size(887, 39);
            this.editRichText.TabIndex = 3;
            this.editRichText.Text = "";
            // 
            // frmDictionaryList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(929, 436);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 185);
            this.Name = "frmDictionaryList";
            this.Padding = new System.Windows.Forms.Padding(20, 60, 20, 18);
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dictionary Results";
            this.TextAlign = MetroFramework.Forms.MetroFormTextAlign.Center;
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.frmDictionaryList_Deactivate);
            this.Load += new System.EventHandler(this.frmDictionaryList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dictionaryList)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ImageList lstImgIconLarge;
        private MetroFramework.Components.MetroStyleManager styleManager;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dictionaryList;
        private System.Windows.Forms.RichTextBox editRichText;
        public DocDrive_Windows.Utils.ListView.LazyListView listView;
        private System.Windows.Forms.DataGridViewTextBoxColumn TITLE;
        private DataGridViewRichTextBox.DataGridViewRichTextBoxColumn COMMENTARY;
        private System.Windows.Forms.DataGridViewTextBoxColumn SHOWPAGE;
        private System.Windows.Forms.DataGridViewTextBoxColumn PAGE;
        private System.Windows.Forms.DataGridViewTextBoxColumn docKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn COMMENTARYTEXT;
    }
}
