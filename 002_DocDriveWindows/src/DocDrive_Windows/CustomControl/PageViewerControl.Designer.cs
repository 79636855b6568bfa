using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl.Shape;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using Evviria.PDF;
using ContextMenuStrip = System.Windows.Forms.ContextMenuStrip;
using Timer = System.Threading.Timer;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;
using System.Drawing;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Model;
using MetroFramework.Controls;
using DocDrive_Windows.Utils.Shape;
using System.Threading;
using System.Resources;
using Parser;
using DocDrive_Windows.UI.Main;
using DocDrive_Windows.Utils.Worker;
using System.ComponentModel;

namespace DocDrive_Windows.CustomControl
{
    partial class PageViewerControl
    {
        private void mnuDictionary_Click(object sender, EventArgs e)
        {
            var keyword = m_textSelection.GetChars();
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.DICTIONARY,
                Category = GAEventCategory.KEYWORD,
                Label = keyword.Trim()
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = Service.MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = Service.MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.KEYWORD,
                Event = GAEventAction.DICTIONARY,
                app_version = DocConfigValue.getAppVersion(),
                os_version = DocConfigValue.getOSVersion(),
                tenant_name = "",
                label_title = "",
                mode = "",
                stack_trace = "",
                keyword = keyword.Trim(),
                filter_name = "",
                document_name = "",
                page_label = "",
                pageIndex = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT)
            });

            keyword = keyword.Replace("\r", "");
            keyword = keyword.Replace("\n", "");
            keyword = keyword.Replace("\r\n", "");
            _frmViewer.SearchValue = keyword.Trim();
            SearchFullText(keyword.Trim(), SearchBackgroundWorker.SearchType.DICTION);
        }

        private void mnuSearch_Click(object sender, EventArgs e)
        {
            var keyword = m_textSelection.GetChars();
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.SEARCH,
                Category = GAEventCategory.KEYWORD,
                Label = keyword.Trim()
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = Service.MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = Service.MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.KEYWORD,
                Event = GAEventAction.SEARCH,
                app_version = DocConfigValue.getAppVersion(),
                os_version = DocConfigValue.getOSVersion(),
                tenant_name = "",
                label_title = "",
                mode = "",
                stack_trace = "",
                keyword = keyword.Trim(),
                filter_name = "",
                document_name = "",
                page_label = "",
                pageIndex = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT)
            });

            _frmViewer.SearchValue = keyword;
            SearchText(keyword);
        }

        public string GetPageLabelOfIndex(int pageIndex)
        {
            var page = listPageLabel.FirstOrDefault(d => d.id == pageIndex);
            if (page == null) return (pageIndex + 1).ToString();
            if (page.pageLabel == "") return (pageIndex + 1).ToString();
            else return page.pageLabel;
        }

        public int GetIndexOfPageLabel(string pageLabel)
        {
            var page = listPageLabel.FirstOrDefault(d => d.pageLabel == pageLabel);
            if (page == null) return -1;
            else return page.id;
        }

        private void _mainPanel_Click(object sender, EventArgs e)
        {
            ShapeUtils.RemoveSelectShape(_mainPanel, _documentResponse);
        }

        private void _mainPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (!(e.Control is LineBase)) return;
            LineBase obj = (LineBase)e.Control;
            //remove child control
            if (obj.shapeText != null)
            {
                _mainPanel.Controls.Remove(obj.shapeText);
            }
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mnuMenuRightClick = new MetroFramework.Controls.MetroContextMenu(this.components);
            this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuZoomReset = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeaprator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHandTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDictionary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditBookmark = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBookmark = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFullscreen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHightLight = new MetroFramework.Controls.MetroContextMenu(this.components);
            this.mnuList = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBefore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNext = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClear = new System.Windows.Forms.ToolStripMenuItem();
            this._mainPanel = new DocDrive_Windows.CustomControl.MyPanel();
            this._imgMarkRight = new System.Windows.Forms.PictureBox();
            this._imgMarkLeft = new System.Windows.Forms.PictureBox();
            this._pbRight = new System.Windows.Forms.PictureBox();
            this._pbLeft = new System.Windows.Forms.PictureBox();
            this.mnuMenuRightClick.SuspendLayout();
            this.mnuHightLight.SuspendLayout();
            this._mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._imgMarkRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgMarkLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // mnuMenuRightClick
            // 
            this.mnuMenuRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopy,
            this.mnuSeparator1,
            this.mnuZoomIn,
            this.mnuZoomOut,
            this.mnuZoomReset,
            this.mnuSeaprator3,
            this.mnuHandTool,
            this.mnuSelect,
            this.mnuDictionary,
            this.mnuSeparator5,
            this.mnuSearch,
            this.mnuSeparator2,
            this.mnuEditBookmark,
            this.mnuBookmark,
            this.mnuSeparator4,
            this.mnuFullscreen});
            this.mnuMenuRightClick.Name = "mnuMenuRightClick";
            this.mnuMenuRightClick.Size = new System.Drawing.Size(157, 248);
            this.mnuMenuRightClick.Opening += new System.ComponentModel.CancelEventHandler(mnuMenuRightClick_Opening);
            // 
            // mnuCopy
            // 
            this.mnuCopy.Name = "mnuCopy";
            this.mnuCopy.ShortcutKeyDisplayString = "Ctrl＋Ｃ";
            this.mnuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.mnuCopy.Size = new System.Drawing.Size(156, 22);
            this.mnuCopy.Text = "コピー";
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopyMenuItem_Click);
            // 
            // mnuSeparator1
            // 
            this.mnuSeparator1.Name = "mnuSeparator1";
            this.mnuSeparator1.Size = new System.Drawing.Size(153, 6);
            // 
            // mnuZoomIn
            // 
            this.mnuZoomIn.Name = "mnuZoomIn";
            this.mnuZoomIn.ShortcutKeyDisplayString = "Ctrl＋＋";
            this.mnuZoomIn.ShortcutKeys = ((System.Windows.Forms.Keys)(((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.F17) 
            | System.Windows.Forms.Keys.Control)));
            this.mnuZoomIn.Size = new System.Drawing.Size(156, 22);
            this.mnuZoomIn.Click += new System.EventHandler(this.mnuZoomIn_Click);
            // 
            // mnuZoomOut
            // 
            this.mnuZoomOut.Name = "mnuZoomOut";
            this.mnuZoomOut.ShortcutKeyDisplayString = "Ctrl＋－";
            this.mnuZoomOut.ShortcutKeys = ((System.Windows.Forms.Keys)(((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.F17) 
            | System.Windows.Forms.Keys.Control)));
            this.mnuZoomOut.Size = new System.Drawing.Size(156, 22);
            this.mnuZoomOut.Click += new System.EventHandler(this.mnuZoomOut_Click);
            // 
            // mnuZoomReset
            // 
            this.mnuZoomReset.Name = "mnuZoomReset";
            this.mnuZoomReset.ShortcutKeyDisplayString = "Ctrl＋０";
            this.mnuZoomReset.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.ShiftKey | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.mnuZoomReset.Size = new System.Drawing.Size(156, 22);
            this.mnuZoomReset.Click += new System.EventHandler(this.mnuZoomReset_Click);
            // 
            // mnuSeaprator3
            // 
            this.mnuSeaprator3.Name = "mnuSeaprator3";
            this.mnuSeaprator3.Size = new System.Drawing.Size(153, 6);
            // 
            // mnuHandTool
            // 
            this.mnuHandTool.Enabled = false;
            this.mnuHandTool.Name = "mnuHandTool";
            this.mnuHandTool.Size = new System.Drawing.Size(156, 22);
            this.mnuHandTool.Text = "&Hand tool";
            this.mnuHandTool.Visible = false;
            this.mnuHandTool.Click += new System.EventHandler(this.mnuHandTool_Click);
            // 
            // mnuSelect
            // 
            this.mnuSelect.Enabled = false;
            this.mnuSelect.Name = "mnuSelect";
            this.mnuSelect.Size = new System.Drawing.Size(156, 22);
            this.mnuSelect.Text = "&Select";
            this.mnuSelect.Visible = false;
            this.mnuSelect.Click += new System.EventHandler(this.mnuSelect_Click);
            // 
            // mnuDictionary
            // 
            this.mnuDictionary.Name = "mnuDictionary";
            this.mnuDictionary.Size = new System.Drawing.Size(156, 22);
            this.mnuDictionary.Text = "&Dictionary";
            this.mnuDictionary.Visible = false;
            this.mnuDictionary.Click += new System.EventHandler(this.mnuDictionary_Click);
            // 
            // mnuSeparator5
            // 
            this.mnuSeparator5.Name = "mnuSeparator5";
            this.mnuSeparator5.Size = new System.Drawing.Size(153, 6);
            // 
            // mnuSearch
            // 
            this.mnuSearch.Name = "mnuSearch";
            this.mnuSearch.Size = new System.Drawing.Size(156, 22);
            this.mnuSearch.Text = "&Search";
            this.mnuSearch.Visible = false;
            this.mnuSearch.Click += new System.EventHandler(this.mnuSearch_Click);
            // 
            // mnuSeparator2
            // 
            this.mnuSeparator2.Name = "mnuSeparator2";
            this.mnuSeparator2.Size = new System.Drawing.Size(153, 6);
            // 
            // mnuEditBookmark
            // 
            this.mnuEditBookmark.Name = "mnuEditBookmark";
            this.mnuEditBookmark.Size = new System.Drawing.Size(156, 22);
            this.mnuEditBookmark.Click += new System.EventHandler(this.mnuEditBookmark_Click);
            // 
            // mnuBookmark
            // 
            this.mnuBookmark.Name = "mnuBookmark";
            this.mnuBookmark.Size = new System.Drawing.Size(156, 22);
            this.mnuBookmark.Text = "ブックマーク";
            this.mnuBookmark.Click += new System.EventHandler(this.mnuBookmark_Click);
            // 
            // mnuSeparator4
            // 
            this.mnuSeparator4.Name = "mnuSeparator4";
            this.mnuSeparator4.Size = new System.Drawing.Size(153, 6);
            // 
            // mnuFullscreen
            // 
            this.mnuFullscreen.Name = "mnuFullscreen";
            this.mnuFullscreen.Size = new System.Drawing.Size(156, 22);
            this.mnuFullscreen.Click += new System.EventHandler(this.mnuFullscreen_Click);
            // 
            // mnuHightLight
            // 
            this.mnuHightLight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuList,
            this.mnuBefore,
            this.mnuNext,
            this.mnuClear});
            this.mnuHightLight.Name = "mnuHightLight";
            this.mnuHightLight.Size = new System.Drawing.Size(109, 92);
            this.mnuHightLight.Opening += new System.ComponentModel.CancelEventHandler(mnuHightLight_Opening);
            // 
            // mnuList
            // 
            this.mnuList.Name = "mnuList";
            this.mnuList.Size = new System.Drawing.Size(108, 22);
            this.mnuList.Text = "List";
            this.mnuList.Click += new System.EventHandler(mnuList_Click);
            // 
            // mnuBefore
            // 
            this.mnuBefore.Name = "mnuBefore";
            this.mnuBefore.Size = new System.Drawing.Size(108, 22);
            this.mnuBefore.Text = "Before";
            this.mnuBefore.Click += new System.EventHandler(mnuBefore_Click);
            // 
            // mnuNext
            // 
            this.mnuNext.Name = "mnuNext";
            this.mnuNext.Size = new System.Drawing.Size(108, 22);
            this.mnuNext.Text = "Next";
            this.mnuNext.Click += new System.EventHandler(mnuNext_Click);
            // 
            // mnuClear
            // 
            this.mnuClear.Name = "mnuClear";
            this.mnuClear.Size = new System.Drawing.Size(108, 22);
            this.mnuClear.Text = "Clear";
            this.mnuClear.Click += new System.EventHandler(mnuClear_Click);
            // 
            // _mainPanel
            // 
            this._mainPanel.AutoScroll = true;
            this._mainPanel.AutoSize = true;
            this._mainPanel.BackColor = System.Drawing.SystemColors.Control;
            this._mainPanel.Controls.Add(this._imgMarkRight);
            this._mainPanel.Controls.Add(this._imgMarkLeft);
            this._mainPanel.Controls.Add(this._pbRight);
            this._mainPanel.Controls.Add(this._pbLeft);
            this._mainPanel.Dock = DockStyle.Fill;
            this._mainPanel.IsAutoClose = false;
            this._mainPanel.Location = new System.Drawing.Point(0, 0);
            this._mainPanel.Margin = new Padding(0);
            this._mainPanel.Name = "_mainPanel";
            this._mainPanel.Root = null;
            this._mainPanel.Size = new System.Drawing.Size(150, 150);
            this._mainPanel.TabIndex = 0;
            this._mainPanel.SizeChanged += new System.EventHandler(_mainPanel_Resize);
            this._mainPanel.Click += new EventHandler(_mainPanel_Click);
            this._mainPanel.ControlRemoved += new ControlEventHandler(_mainPanel_ControlRemoved);
            // 
            // _imgMarkRight
            // 
            this._imgMarkRight.BackColor = System.Drawing.Color.Transparent;
            this._imgMarkRight.Image = global::DocDrive_Windows.Properties.Resources.marked_right;
            this._imgMarkRight.Location = new System.Drawing.Point(107, 0);
            this._imgMarkRight.Name = "_imgMarkRight";
            this._imgMarkRight.Size = new System.Drawing.Size(43, 42);
            this._imgMarkRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._imgMarkRight.TabIndex = 2;
            this._imgMarkRight.TabStop = false;
            this._imgMarkRight.Visible = false;
            // 
            // _imgMarkLeft
            // 
            this._imgMarkLeft.BackColor = System.Drawing.Color.Transparent;
            this._imgMarkLeft.Image = global::DocDrive_Windows.Properties.Resources.marked_left;
            this._imgMarkLeft.Location = new System.Drawing.Point(0, 0);
            this._imgMarkLeft.Name = "_imgMarkLeft";
            this._imgMarkLeft.Size = new System.Drawing.Size(43, 42);
            this._imgMarkLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._imgMarkLeft.TabIndex = 2;
            this._imgMarkLeft.TabStop = false;
            this._imgMarkLeft.Visible = false;
            // 
            // _pbRight
            // 
            this._pbRight.BackColor = System.Drawing.Color.White;
            this._pbRight.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._pbRight.Location = new System.Drawing.Point(26, 85);
            this._pbRight.Margin = new Padding(0);
            this._pbRight.Name = "_pbRight";
            this._pbRight.Size = new System.Drawing.Size(100, 50);
            this._pbRight.TabIndex = 1;
            this._pbRight.TabStop = false;
            this._pbRight.Visible = false;
            this._pbRight.MouseDown += new System.Windows.Forms.MouseEventHandler(_pbRight_MouseDown);
            this._pbRight.MouseMove += new System.Windows.Forms.MouseEventHandler(_pbRight_MouseMove);
            this._pbRight.MouseUp += new MouseEventHandler(_pbRight_MouseUp);
            // 
            // _pbLeft
            // 
            this._pbLeft.BackColor = System.Drawing.Color.White;
            this._pbLeft.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._pbLeft.Location = new System.Drawing.Point(26, 29);
            this._pbLeft.Margin = new Padding(0);
            this._pbLeft.Name = "_pbLeft";
            this._pbLeft.Size = new System.Drawing.Size(100, 50);
            this._pbLeft.TabIndex = 0;
            this._pbLeft.TabStop = false;
            this._pbLeft.Visible = false;
            this._pbLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(_pbLeft_MouseDown);
            this._pbLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(_pbLeft_MouseMove);
            this._pbLeft.MouseUp += new MouseEventHandler(_pbLeft_MouseUp);
            // 
            // PageViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mainPanel);
            this.Name = "PageViewerControl";
            this.mnuMenuRightClick.ResumeLayout(false);
            this.mnuHightLight.ResumeLayout(false);
            this._mainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._imgMarkRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgMarkLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
