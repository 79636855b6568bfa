using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Memo of a page mark, a marker or a shape's text. With a marker image the marker's colour is shown;
    /// for a marker that is already stuck on the page the memo can also remove it (Unstick).
    /// DialogResult is OK after Save and after Unstick; getReturnMemo tells which.
    /// </summary>
    public partial class frmMemo : CustomMetroForm
    {
        private StateMarker _returnMemo = StateMarker.None;

        /// <summary>
        /// Memo of a page mark or of a shape.
        /// </summary>
        public frmMemo(string text) : this(text, true, null)
        {
        }

        /// <summary>
        /// Memo of a marker.
        /// </summary>
        /// <param name="text">The memo text</param>
        /// <param name="isNew">true while the marker is being stuck; false for a stuck marker, which can be removed here</param>
        /// <param name="marker">Image of the marker's colour</param>
        public frmMemo(string text, bool isNew, Image marker)
        {
            InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.Icon = FormFactory.GetIconOfTarger();
            this.Text = TextResourceUtils.GetResourceByResourceName("Edit");
            btnSave.Text = TextResourceUtils.GetResourceByResourceName("Done");
            btnDelete.Text = TextResourceUtils.GetResourceByResourceName("Delete");
            btnCancel.Text = TextResourceUtils.GetResourceByResourceName("Cancel");

            txtMemo.Text = text ?? "";
            pbMarker.Image = marker;
            pbMarker.Visible = marker != null;
            btnDelete.Visible = marker != null && !isNew;
        }

        /// <summary>
        /// The memo text.
        /// </summary>
        public string getTextMemo
        {
            get { return txtMemo.Text; }
        }

        /// <summary>
        /// What the user chose: Save, Unstick (remove the marker) or None.
        /// </summary>
        public StateMarker getReturnMemo
        {
            get { return _returnMemo; }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            _returnMemo = StateMarker.Save;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            _returnMemo = StateMarker.Unstick;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _returnMemo = StateMarker.None;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmMemo_Shown(object sender, EventArgs e)
        {
            txtMemo.Focus();
            txtMemo.SelectionStart = txtMemo.Text.Length;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.pbMarker = new System.Windows.Forms.PictureBox();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMarker)).BeginInit();
            this.SuspendLayout();
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // pbMarker
            // 
            this.pbMarker.Location = new System.Drawing.Point(23, 63);
            this.pbMarker.Name = "pbMarker";
            this.pbMarker.Size = new System.Drawing.Size(32, 32);
            this.pbMarker.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbMarker.TabStop = false;
            // 
            // txtMemo
            // 
            this.txtMemo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMemo.Location = new System.Drawing.Point(63, 63);
            this.txtMemo.MaxLength = 1000;
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMemo.Size = new System.Drawing.Size(354, 150);
            this.txtMemo.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(327, 225);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 30);
            this.btnSave.TabIndex = 1;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Location = new System.Drawing.Point(63, 225);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 30);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(231, 225);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmMemo
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(440, 275);
            this.Controls.Add(this.pbMarker);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMemo";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TextAlign = MetroFramework.Forms.MetroFormTextAlign.Center;
            this.Shown += new System.EventHandler(this.frmMemo_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMarker)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MetroFramework.Components.MetroStyleManager styleManager;
        private System.Windows.Forms.PictureBox pbMarker;
        private System.Windows.Forms.TextBox txtMemo;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnCancel;
    }
}
