using System.Collections.Generic;
using System.Drawing;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.WebResponse;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    partial class frmBookShelfUI
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBookShelfUI));
            this.tooltipMenu = new MetroFramework.Components.MetroToolTip();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.btnEditSort = new System.Windows.Forms.Button();
            this.btnNotify = new System.Windows.Forms.Button();
            this.btnSeting = new System.Windows.Forms.Button();
            this.btnDocument = new System.Windows.Forms.Button();
            this.btnMovies = new System.Windows.Forms.Button();
            this.btnTiles = new System.Windows.Forms.Button();
            this.btnBookMark = new System.Windows.Forms.Button();
            this.btnList = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnAll = new System.Windows.Forms.Button();
            this.btnCover = new System.Windows.Forms.Button();
            this.txtSearch = new MetroFramework.Controls.MetroTextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.search_select = new MetroFramework.Controls.MetroContextMenu(this.components);
            this.search_dictionary = new System.Windows.Forms.ToolStripMenuItem();
            this.search_normal = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myToast = new DocDrive_Windows.CustomControl.MyPanel();
            this.lblPageLoading = new System.Windows.Forms.Label();
            this.mainPanel = new DocDrive_Windows.CustomControl.MyPanel();
            this.ContainerPanel = new System.Windows.Forms.Panel();
            this.tabControl = new DocDrive_Windows.CustomControl.TabControlReplacement();
            this.imgLogo = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblOnlyDownload = new System.Windows.Forms.Label();
            this.toggleDisplayDownloaded = new MetroFramework.Controls.MetroToggle();
            this.MenuSortContent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuResetSort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBookshelfTabsRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuUserBookshelf = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.search_select.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.myToast.SuspendLayout();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogo)).BeginInit();
            this.panel2.SuspendLayout();
            this.MenuSortContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // tooltipMenu
            // 
            this.tooltipMenu.Style = MetroFramework.MetroColorStyle.Blue;
            this.tooltipMenu.StyleManager = this.styleManager;
            this.tooltipMenu.Theme = MetroFramework.MetroThemeStyle.Light;
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // btnEditSort
            // 
            this.btnEditSort.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            resources.ApplyResources(this.btnEditSort, "btnEditSort");
            this.btnEditSort.FlatAppearance.BorderSize = 0;
            this.btnEditSort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnEditSort.Name = "btnEditSort";
            this.tooltipMenu.SetToolTip(this.btnEditSort, resources.GetString("btnEditSort.ToolTip"));
            this.btnEditSort.UseVisualStyleBackColor = false;
            this.btnEditSort.Click += new System.EventHandler(this.btnEditSort_Click);
            // 
            // btnNotify
            // 
            this.btnNotify.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnNotify.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_message;
            resources.ApplyResources(this.btnNotify, "btnNotify");
            this.btnNotify.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnNotify.FlatAppearance.BorderSize = 0;
            this.btnNotify.Name = "btnNotify";
            this.tooltipMenu.SetToolTip(this.btnNotify, resources.GetString("btnNotify.ToolTip"));
            this.btnNotify.UseVisualStyleBackColor = false;
            this.btnNotify.Click += new System.EventHandler(this.btnNotify_Click);
            // 
            // btnSeting
            // 
            this.btnSeting.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnSeting.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_setting_boder;
            resources.ApplyResources(this.btnSeting, "btnSeting");
            this.btnSeting.FlatAppearance.BorderSize = 0;
            this.btnSeting.Name = "btnSeting";
            this.tooltipMenu.SetToolTip(this.btnSeting, resources.GetString("btnSeting.ToolTip"));
            this.btnSeting.UseVisualStyleBackColor = false;
            this.btnSeting.Click += new System.EventHandler(this.btnSeting_Click);
            // 
            // btnDocument
            // 
            this.btnDocument.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnDocument.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_document;
            resources.ApplyResources(this.btnDocument, "btnDocument");
            this.btnDocument.FlatAppearance.BorderSize = 0;
            this.btnDocument.Name = "btnDocument";
            this.tooltipMenu.SetToolTip(this.btnDocument, resources.GetString("btnDocument.ToolTip"));
            this.btnDocument.UseVisualStyleBackColor = false;
            this.btnDocument.Click += new System.EventHandler(this.btnDocument_Click);
            // 
            // btnMovies
            // 
            this.btnMovies.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnMovies.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_movie;
            resources.ApplyResources(this.btnMovies, "btnMovies");
            this.btnMovies.FlatAppearance.BorderSize = 0;
            this.btnMovies.Name = "btnMovies";
            this.tooltipMenu.SetToolTip(this.btnMovies, resources.GetString("btnMovies.ToolTip"));
            this.btnMovies.UseVisualStyleBackColor = false;
            this.btnMovies.Click += new System.EventHandler(this.btnMovies_Click);
            // 
            // btnTiles
            // 
            this.btnTiles.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnTiles.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_tile;
            resources.ApplyResources(this.btnTiles, "btnTiles");
            this.btnTiles.FlatAppearance.BorderSize = 0;
            this.btnTiles.Name = "btnTiles";
            this.tooltipMenu.SetToolTip(this.btnTiles, resources.GetString("btnTiles.ToolTip"));
            this.btnTiles.UseVisualStyleBackColor = false;
            this.btnTiles.Click += new System.EventHandler(this.btnTiles_Click);
            // 
            // btnBookMark
            // 
            this.btnBookMark.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnBookMark.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_bookmark_book;
            resources.ApplyResources(this.btnBookMark, "btnBookMark");
            this.btnBookMark.FlatAppearance.BorderSize = 0;
            this.btnBookMark.Name = "btnBookMark";
            this.tooltipMenu.SetToolTip(this.btnBookMark, resources.GetString("btnBookMark.ToolTip"));
            this.btnBookMark.UseVisualStyleBackColor = false;
            this.btnBookMark.Click += new System.EventHandler(this.btnBookMark_Click);
            // 
            // btnList
            // 
            this.btnList.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnList.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_list;
            resources.ApplyResources(this.btnList, "btnList");
            this.btnList.FlatAppearance.BorderSize = 0;
            this.btnList.Name = "btnList";
            this.tooltipMenu.SetToolTip(this.btnList, resources.GetString("btnList.ToolTip"));
            this.btnList.UseVisualStyleBackColor = false;
            this.btnList.Click += new System.EventHandler(this.btnList_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnRefresh.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_refresh;
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.Name = "btnRefresh";
            this.tooltipMenu.SetToolTip(this.btnRefresh, resources.GetString("btnRefresh.ToolTip"));
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnAll
            // 
            this.btnAll.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnAll.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_all;
            resources.ApplyResources(this.btnAll, "btnAll");
            this.btnAll.FlatAppearance.BorderSize = 0;
            this.btnAll.Name = "btnAll";
            this.tooltipMenu.SetToolTip(this.btnAll, resources.GetString("btnAll.ToolTip"));
            this.btnAll.UseVisualStyleBackColor = false;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnCover
            // 
            this.btnCover.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnCover.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_cover;
            resources.ApplyResources(this.btnCover, "btnCover");
            this.btnCover.FlatAppearance.BorderSize = 0;
            this.btnCover.Name = "btnCover";
            this.tooltipMenu.SetToolTip(this.btnCover, resources.GetString("btnCover.ToolTip"));
            this.btnCover.UseVisualStyleBackColor = false;
            this.btnCover.Click += new System.EventHandler(this.btnCover_Click);
            // 
            // txtSearch
            // 
            // 
            // 
            // 
            this.txtSearch.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.txtSearch.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.txtSearch.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.txtSearch.CustomButton.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("resource.Margin")));
            this.txtSearch.CustomButton.Name = "";
            this.txtSearch.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.txtSearch.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtSearch.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.txtSearch.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtSearch.CustomButton.UseSelectable = true;
            this.txtSearch.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            resources.ApplyResources(this.txtSearch, "txtSearch");
            this.txtSearch.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.txtSearch.Lines = new string[0];
            this.txtSearch.MaxLength = 32767;
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.PasswordChar = '\0';
            this.txtSearch.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtSearch.SelectedText = "";
            this.txtSearch.SelectionLength = 0;
            this.txtSearch.SelectionStart = 0;
            this.txtSearch.ShortcutsEnabled = true;
            this.tooltipMenu.SetToolTip(this.txtSearch, resources.GetString("txtSearch.ToolTip"));
            this.txtSearch.UseSelectable = true;
            this.txtSearch.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtSearch.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            this.txtSearch.Leave += new System.EventHandler(this.txtSearch_Leave);
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.FromArgb(0, 174, 219);
            this.btnSearch.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_search;
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.ContextMenuStrip = this.search_select;
            this.btnSearch.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.Name = "btnSearch";
            this.tooltipMenu.SetToolTip(this.btnSearch, resources.GetString("btnSearch.ToolTip"));
            this.btnSearch.UseVisualStyleBackColor = false;
            // 
            // search_select
            // 
            this.search_select.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.search_select.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.search_select.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.search_select.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.search_dictionary,
            this.search_normal});
            this.search_select.Name = "search_select";
            resources.ApplyResources(this.search_select, "search_select");
            this.search_select.Opening += new System.ComponentModel.CancelEventHandler(this.search_select_Opening);
            this.search_select.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.search_select_ItemClicked);
            // 
            // search_dictionary
            // 
            this.search_dictionary.Name = "search_dictionary";
            resources.ApplyResources(this.search_dictionary, "search_dictionary");
            // 
            // search_normal
            // 
            this.search_normal.Name = "search_normal";
            resources.ApplyResources(this.search_normal, "search_normal");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.myToast, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.mainPanel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnSearch, 13, 1);
            this.tableLayoutPanel1.Controls.Add(this.tabControl, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtSearch, 12, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnCover, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnAll, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnRefresh, 10, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnList, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnBookMark, 9, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnTiles, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnMovies, 7, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnDocument, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnSeting, 15, 1);
            this.tableLayoutPanel1.Controls.Add(this.imgLogo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnNotify, 14, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnEditSort, 16, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // myToast
            // 
            this.myToast.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.myToast, 17);
            this.myToast.Controls.Add(this.lblPageLoading);
            resources.ApplyResources(this.myToast, "myToast");
            this.myToast.IsAutoClose = false;
            this.myToast.Name = "myToast";
            this.myToast.Root = null;
            // 
            // lblPageLoading
            // 
            resources.ApplyResources(this.lblPageLoading, "lblPageLoading");
            this.lblPageLoading.Name = "lblPageLoading";
            // 
            // mainPanel
            // 
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.BackColor = System.Drawing.Color.White;
            this.mainPanel.BackgroundImage = global::DocDrive_Windows.Properties.Resources.shelf_cover_bg;
            this.tableLayoutPanel1.SetColumnSpan(this.mainPanel, 17);
            this.mainPanel.Controls.Add(this.ContainerPanel);
            this.mainPanel.IsAutoClose = false;
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Root = null;
            this.mainPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.mainPanel_Scroll);
            // 
            // ContainerPanel
            // 
            resources.ApplyResources(this.ContainerPanel, "ContainerPanel");
            this.ContainerPanel.BackColor = System.Drawing.Color.White;
            this.ContainerPanel.Name = "ContainerPanel";
            // 
            // tabControl
            // 
            this.tabControl.AllowDrop = true;
            this.tableLayoutPanel1.SetColumnSpan(this.tabControl, 17);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.Tag = false;
            this.tabControl.UseSelectable = true;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            this.tabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseDown);
            // 
            // imgLogo
            // 
            this.imgLogo.Image = global::DocDrive_Windows.Properties.Resources.login_logo;
            resources.ApplyResources(this.imgLogo, "imgLogo");
            this.imgLogo.Name = "imgLogo";
            this.tableLayoutPanel1.SetRowSpan(this.imgLogo, 3);
            this.imgLogo.TabStop = false;
            // 
            // panel2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel2, 6);
            this.panel2.Controls.Add(this.lblOnlyDownload);
            this.panel2.Controls.Add(this.toggleDisplayDownloaded);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // lblOnlyDownload
            // 
            resources.ApplyResources(this.lblOnlyDownload, "lblOnlyDownload");
            this.lblOnlyDownload.Name = "lblOnlyDownload";
            // 
            // toggleDisplayDownloaded
            // 
            resources.ApplyResources(this.toggleDisplayDownloaded, "toggleDisplayDownloaded");
            this.toggleDisplayDownloaded.DisplayStatus = false;
            this.toggleDisplayDownloaded.Name = "toggleDisplayDownloaded";
            this.toggleDisplayDownloaded.UseSelectable = true;
            this.toggleDisplayDownloaded.CheckStateChanged += new System.EventHandler(this.toggleDisplayDownloaded_CheckStateChanged);
            // 
            // MenuSortContent
            // 
            this.MenuSortContent.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MenuSortContent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSort,
            this.mnuResetSort});
            this.MenuSortContent.Name = "MenuSortContent";
            resources.ApplyResources(this.MenuSortContent, "MenuSortContent");
            // 
            // mnuSort
            // 
            this.mnuSort.Name = "mnuSort";
            resources.ApplyResources(this.mnuSort, "mnuSort");
            this.mnuSort.Click += new System.EventHandler(this.mnuSort_Click);
            // 
            // mnuResetSort
            // 
            this.mnuResetSort.Name = "mnuResetSort";
            resources.ApplyResources(this.mnuResetSort, "mnuResetSort");
            this.mnuResetSort.Click += new System.EventHandler(this.mnuResetSort_Click);
            // 
            // mnuBookshelfTabsRightClick
            // 
            this.mnuBookshelfTabsRightClick.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnuBookshelfTabsRightClick.Name = "mnuBookshelfTabRightClick";
            resources.ApplyResources(this.mnuBookshelfTabsRightClick, "mnuBookshelfTabsRightClick");
            // 
            // mnuUserBookshelf
            // 
            this.mnuUserBookshelf.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnuUserBookshelf.Name = "mnuUserBookshelf";
            resources.ApplyResources(this.mnuUserBookshelf, "mnuUserBookshelf");
            // 
            // frmBookShelfUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.Controls.Add(this.panel1);
            this.DisplayHeader = false;
            this.Name = "frmBookShelfUI";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.frmBookShelfUI_Activated);
            this.Load += new System.EventHandler(this.frmBookShelfUI_Load);
            this.Shown += new System.EventHandler(this.frmBookShelfUI_Shown);
            this.Resize += new System.EventHandler(this.frmBookShelfUI_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.search_select.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.myToast.ResumeLayout(false);
            this.myToast.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogo)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.MenuSortContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private class PagingSender
        {
            public System.Windows.Forms.TabPage tab;
            public int page;
            public ModeDisplay mode;
            public bool oriented;
            public Size screenSize;
            public List<DocumentResponse> docs;
        }

#if REPEATED_PIECE // repeat of the delegate in frmBookShelfUI.ShelfMenusAndGestures.cs: left out of the build
        private delegate void dlgformBringToFront();
#endif
    }
}
