/*
 * Lists the messages of the notification service (newest first as the server sends them): date and
 * title in a list, the selected message's body below it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Utils;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public class frmNotify : CustomMetroForm
    {
        private System.ComponentModel.IContainer components;
        private MetroFramework.Components.MetroStyleManager styleManager;
        private ListView lstMessages;
        private TextBox txtBody;
        private readonly List<Model.WebResponse.Notification> _messages;

        public frmNotify(List<Model.WebResponse.Notification> messages)
        {
            _messages = messages ?? new List<Model.WebResponse.Notification>();
            InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.Icon = FormFactory.GetIconOfTarger();
            this.Text = TextResourceUtils.GetResourceByResourceName("Notification");
            foreach (Model.WebResponse.Notification message in _messages)
            {
                ListViewItem item = new ListViewItem(message.created_at ?? "");
                item.SubItems.Add(message.title ?? "");
                item.Tag = message;
                lstMessages.Items.Add(item);
            }
            if (lstMessages.Items.Count > 0)
            {
                lstMessages.Items[0].Selected = true;
            }
        }

        private void lstMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstMessages.SelectedItems.Count == 0)
            {
                txtBody.Text = "";
                return;
            }
            Model.WebResponse.Notification message = (Model.WebResponse.Notification)lstMessages.SelectedItems[0].Tag;
            txtBody.Text = (message.body ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.lstMessages = new ListView();
            this.txtBody = new TextBox();
            this.SuspendLayout();
            this.styleManager.Owner = this;
            this.lstMessages.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lstMessages.FullRowSelect = true;
            this.lstMessages.HideSelection = false;
            this.lstMessages.Location = new Point(20, 60);
            this.lstMessages.MultiSelect = false;
            this.lstMessages.Name = "lstMessages";
            this.lstMessages.Size = new Size(560, 200);
            this.lstMessages.View = View.Details;
            this.lstMessages.Columns.Add("", 150);
            this.lstMessages.Columns.Add("", 400);
            this.lstMessages.HeaderStyle = ColumnHeaderStyle.None;
            this.lstMessages.SelectedIndexChanged += new EventHandler(this.lstMessages_SelectedIndexChanged);
            this.txtBody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBody.BackColor = Color.White;
            this.txtBody.Location = new Point(20, 270);
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.ReadOnly = true;
            this.txtBody.ScrollBars = ScrollBars.Vertical;
            this.txtBody.Size = new Size(560, 210);
            this.ClientSize = new Size(600, 500);
            this.Controls.Add(this.lstMessages);
            this.Controls.Add(this.txtBody);
            this.Name = "frmNotify";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
