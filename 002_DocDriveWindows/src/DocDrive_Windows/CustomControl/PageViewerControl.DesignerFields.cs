namespace DocDrive_Windows.CustomControl
{
    partial class PageViewerControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

#if REPEATED_PIECE // older copy of InitializeComponent/Dispose in PageViewerControl.Designer.cs: left out of the build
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._mainPanel = new DocDrive_Windows.CustomControl.MyPanel();
            this._pbLeft = new System.Windows.Forms.PictureBox();
            this._pbRight = new System.Windows.Forms.PictureBox();
            this._imgMarkLeft = new System.Windows.Forms.PictureBox();
            this.mnuMenuRightClick = new MetroFramework.Controls.MetroContextMenu(this.components);
            this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHandTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDictionary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuBookmark = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditBookmark = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFullscreen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeaprator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuZoomReset = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHightLight = new MetroFramework.Controls.MetroContextMenu(this.components);
            this.mnuList = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBefore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNext = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClear = new System.Windows.Forms.ToolStripMenuItem();
            this._imgMarkRight = new System.Windows.Forms.PictureBox();
            this._mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgMarkLeft)).BeginInit();
            this.mnuMenuRightClick.SuspendLayout();
            this.mnuHightLight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._imgMarkRight)).BeginInit();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.AutoScroll = true;
            this._mainPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._mainPanel.Controls.Add(this._pbLeft);
            this._mainPanel.Controls.Add(this._pbRight);
            this._mainPanel.Controls.Add(this._imgMarkLeft);
            this._mainPanel.Controls.Add(this._imgMarkRight);
            this._mainPanel.ContextMenuStrip = this.mnuMenuRightClick;
            this._mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainPanel.ForeColor = System.Drawing.Color.White;
            this._mainPanel.Location = new System.Drawing.Point(0, 0);
            this._mainPanel.Margin = new System.Windows.Forms.Padding(2);
            this._mainPanel.Name = "_mainPanel";
            this._mainPanel.Size = new System.Drawing.Size(862, 510);
            this._mainPanel.TabIndex = 3;
            this._mainPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this._mainPanel_Scroll);
            this._mainPanel.MouseWheel += new System.Windows.Forms.MouseEventHandler(this._mainPanel_MouseWheel);
            this._mainPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._mainPanel_MouseDown);
            this._mainPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this._mainPanel_MouseUp);
            // 
            // _pbLeft
            // 
            this._pbLeft.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this._pbLeft.Location = new System.Drawing.Point(36, 60);
            this._pbLeft.Margin = new System.Windows.Forms.Padding(2);
            this._pbLeft.Name = "_pbLeft";
            this._pbLeft.Size = new System.Drawing.Size(600, 400);
            this._pbLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pbLeft.TabIndex = 17;
            this._pbLeft.TabStop = false;
            this._pbLeft.Paint += new System.Windows.Forms.PaintEventHandler(this._pbLeft_Paint);
            this._pbLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this._pbLeft_MouseDown);
            this._pbLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this._pbLeft_MouseMove);
            this._pbLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this._pbLeft_MouseUp);
            // 
            // _pbRight
            // 
            this._pbRight.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this._pbRight.Location = new System.Drawing.Point(469, 105);
            this._pbRight.Margin = new System.Windows.Forms.Padding(2);
            this._pbRight.Name = "_pbRight";
            this._pbRight.Size = new System.Drawing.Size(463, 332);
            this._pbRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pbRight.TabIndex = 18;
            this._pbRight.TabStop = false;
            this._pbRight.Paint += new System.Windows.Forms.PaintEventHandler(this._pbRight_Paint);
            this._pbRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this._pbRight_MouseDown);
            this._pbRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this._pbRight_MouseMove);
            this._pbRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this._pbRight_MouseUp);
            // 
            // _imgMarkLeft
            // 
            this._imgMarkLeft.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this._imgMarkLeft.Location = new System.Drawing.Point(344, 156);
            this._imgMarkLeft.Margin = new System.Windows.Forms.Padding(2);
            this._imgMarkLeft.Name = "_imgMarkLeft";
            this._imgMarkLeft.Size = new System.Drawing.Size(32, 34);
            this._imgMarkLeft.TabIndex = 16;
            this._imgMarkLeft.TabStop = false;
            this._imgMarkLeft.Visible = false;
            // 
            // mnuMenuRightClick
            // 
            this.mnuMenuRightClick.AccessibleDescription = "";
            this.mnuMenuRightClick.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnuMenuRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopy,
            this.mnuSelect,
            this.mnuHandTool,
            this.mnuSeparator5,
            this.mnuDictionary,
            this.mnuSeparator1,
            this.mnuBookmark,
            this.mnuSeparator4,
            this.mnuEditBookmark,
            this.mnuSearch,
            this.mnuFullscreen,
            this.mnuSeparator2,
            this.mnuZoomIn,
            this.mnuZoomOut,
            this.mnuSeaprator3,
            this.mnuZoomReset});
            this.mnuMenuRightClick.Name = "mnuMenuRightClick";
            this.mnuMenuRightClick.Size = new System.Drawing.Size(155, 270);
            this.mnuMenuRightClick.Opened += new System.EventHandler(this.mnuMenuRightClick_Opened);
            // 
            // mnuCopy
            // 
            this.mnuCopy.AccessibleDescription = "";
            this.mnuCopy.Name = "mnuCopy";
            this.mnuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.mnuCopy.Size = new System.Drawing.Size(154, 22);
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuSelect
            // 
            this.mnuSelect.AccessibleDescription = "";
            this.mnuSelect.Checked = true;
            this.mnuSelect.CheckOnClick = true;
            this.mnuSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSelect.Name = "mnuSelect";
            this.mnuSelect.Size = new System.Drawing.Size(154, 22);
            this.mnuSelect.Text = "選択ツール";
            this.mnuSelect.Click += new System.EventHandler(this.mnuSelect_Click);
            // 
            // mnuHandTool
            // 
            this.mnuHandTool.AccessibleDescription = "";
            this.mnuHandTool.CheckOnClick = true;
            this.mnuHandTool.Name = "mnuHandTool";
            this.mnuHandTool.Size = new System.Drawing.Size(154, 22);
            this.mnuHandTool.Text = "ハンドツール";
            this.mnuHandTool.Click += new System.EventHandler(this.mnuHandTool_Click);
            // 
            // mnuSeparator5
            // 
            this.mnuSeparator5.AccessibleDescription = "";
            this.mnuSeparator5.Name = "mnuSeparator5";
            this.mnuSeparator5.Size = new System.Drawing.Size(151, 6);
            // 
            // mnuDictionary
            // 
            this.mnuDictionary.AccessibleDescription = "";
            this.mnuDictionary.Name = "mnuDictionary";
            this.mnuDictionary.Size = new System.Drawing.Size(154, 22);
            this.mnuDictionary.Text = "単語帳に保存";
            this.mnuDictionary.Click += new System.EventHandler(this.mnuDictionary_Click);
            // 
            // mnuSeparator1
            // 
            this.mnuSeparator1.AccessibleDescription = "";
            this.mnuSeparator1.Name = "mnuSeparator1";
            this.mnuSeparator1.Size = new System.Drawing.Size(151, 6);
            // 
            // mnuBookmark
            // 
            this.mnuBookmark.AccessibleDescription = "";
            this.mnuBookmark.Name = "mnuBookmark";
            this.mnuBookmark.Size = new System.Drawing.Size(154, 22);
            this.mnuBookmark.Text = "ブックマーク";
            this.mnuBookmark.Click += new System.EventHandler(this.mnuBookmark_Click);
            // 
            // mnuSeparator4
            // 
            this.mnuSeparator4.AccessibleDescription = "";
            this.mnuSeparator4.Name = "mnuSeparator4";
            this.mnuSeparator4.Size = new System.Drawing.Size(151, 6);
            // 
            // mnuEditBookmark
            // 
            this.mnuEditBookmark.AccessibleDescription = "";
            this.mnuEditBookmark.Name = "mnuEditBookmark";
            this.mnuEditBookmark.Size = new System.Drawing.Size(154, 22);
            this.mnuEditBookmark.Text = "ブックマークを編集";
            this.mnuEditBookmark.Click += new System.EventHandler(this.mnuEditBookmark_Click);
            // 
            // mnuSearch
            // 
            this.mnuSearch.AccessibleDescription = "";
            this.mnuSearch.Name = "mnuSearch";
            this.mnuSearch.Size = new System.Drawing.Size(154, 22);
            this.mnuSearch.Text = "検索";
            this.mnuSearch.Click += new System.EventHandler(this.mnuSearch_Click);
            // 
            // mnuFullscreen
            // 
            this.mnuFullscreen.AccessibleDescription = "";
            this.mnuFullscreen.Name = "mnuFullscreen";
            this.mnuFullscreen.Size = new System.Drawing.Size(154, 22);
            this.mnuFullscreen.Text = "全画面";
            this.mnuFullscreen.Click += new System.EventHandler(this.mnuFullscreen_Click);
            // 
            // mnuSeparator2
            // 
            this.mnuSeparator2.AccessibleDescription = "";
            this.mnuSeparator2.Name = "mnuSeparator2";
            this.mnuSeparator2.Size = new System.Drawing.Size(151, 6);
            // 
            // mnuZoomIn
            // 
            this.mnuZoomIn.AccessibleDescription = "";
            this.mnuZoomIn.Name = "mnuZoomIn";
            this.mnuZoomIn.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.mnuZoomIn.Size = new System.Drawing.Size(154, 22);
            this.mnuZoomIn.Click += new System.EventHandler(this.mnuZoomIn_Click);
            // 
            // mnuZoomOut
            // 
            this.mnuZoomOut.AccessibleDescription = "";
            this.mnuZoomOut.Name = "mnuZoomOut";
            this.mnuZoomOut.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.mnuZoomOut.Size = new System.Drawing.Size(154, 22);
            this.mnuZoomOut.Click += new System.EventHandler(this.mnuZoomOut_Click);
            // 
            // mnuSeaprator3
            // 
            this.mnuSeaprator3.AccessibleDescription = "";
            this.mnuSeaprator3.Name = "mnuSeaprator3";
            this.mnuSeaprator3.Size = new System.Drawing.Size(151, 6);
            // 
            // mnuZoomReset
            // 
            this.mnuZoomReset.AccessibleDescription = "";
            this.mnuZoomReset.Name = "mnuZoomReset";
            this.mnuZoomReset.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.mnuZoomReset.Size = new System.Drawing.Size(154, 22);
            this.mnuZoomReset.Click += new System.EventHandler(this.mnuZoomReset_Click);
            // 
            // mnuHightLight
            // 
            this.mnuHightLight.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnuHightLight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuList,
            this.mnuBefore,
            this.mnuNext,
            this.mnuClear});
            this.mnuHightLight.Name = "mnuHightLight";
            this.mnuHightLight.Size = new System.Drawing.Size(110, 92);
            // 
            // mnuList
            // 
            this.mnuList.Name = "mnuList";
            this.mnuList.Size = new System.Drawing.Size(109, 22);
            // 
            // mnuBefore
            // 
            this.mnuBefore.Name = "mnuBefore";
            this.mnuBefore.Size = new System.Drawing.Size(109, 22);
            // 
            // mnuNext
            // 
            this.mnuNext.Name = "mnuNext";
            this.mnuNext.Size = new System.Drawing.Size(109, 22);
            // 
            // mnuClear
            // 
            this.mnuClear.Name = "mnuClear";
            this.mnuClear.Size = new System.Drawing.Size(109, 22);
            // 
            // _imgMarkRight
            // 
            this._imgMarkRight.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this._imgMarkRight.Location = new System.Drawing.Point(173, 27);
            this._imgMarkRight.Margin = new System.Windows.Forms.Padding(2);
            this._imgMarkRight.Name = "_imgMarkRight";
            this._imgMarkRight.Size = new System.Drawing.Size(32, 34);
            this._imgMarkRight.TabIndex = 15;
            this._imgMarkRight.TabStop = false;
            this._imgMarkRight.Visible = false;
            // 
            // PageViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mainPanel);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "PageViewerControl";
            this.Size = new System.Drawing.Size(862, 510);
            this.SizeChanged += new System.EventHandler(this.PageViewerControl_SizeChanged);
            this._mainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgMarkLeft)).EndInit();
            this.mnuMenuRightClick.ResumeLayout(false);
            this.mnuHightLight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._imgMarkRight)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
#endif

        private MyPanel _mainPanel;
        private System.Windows.Forms.PictureBox _pbLeft;
        private System.Windows.Forms.PictureBox _pbRight;
        private System.Windows.Forms.PictureBox _imgMarkLeft;
        private MetroFramework.Controls.MetroContextMenu mnuMenuRightClick;
        private System.Windows.Forms.ToolStripMenuItem mnuCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuHandTool;
        private System.Windows.Forms.ToolStripMenuItem mnuSelect;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator1;
        private System.Windows.Forms.PictureBox _imgMarkRight;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuZoomIn;
        private System.Windows.Forms.ToolStripMenuItem mnuZoomOut;
        private System.Windows.Forms.ToolStripSeparator mnuSeaprator3;
        private System.Windows.Forms.ToolStripMenuItem mnuZoomReset;
        private System.Windows.Forms.ToolStripMenuItem mnuBookmark;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuEditBookmark;
        private System.Windows.Forms.ToolStripMenuItem mnuSearch;
        private System.Windows.Forms.ToolStripMenuItem mnuFullscreen;
        private MetroFramework.Controls.MetroContextMenu mnuHightLight;
        private System.Windows.Forms.ToolStripMenuItem mnuList;
        private System.Windows.Forms.ToolStripMenuItem mnuBefore;
        private System.Windows.Forms.ToolStripMenuItem mnuNext;
        private System.Windows.Forms.ToolStripMenuItem mnuClear;
        private System.Windows.Forms.ToolStripMenuItem mnuDictionary;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator5;
    }
}
