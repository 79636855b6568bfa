using DocDrive_Windows.DocConfig;

namespace DocDrive_Windows.UI.Main.Login
{
    partial class frmLogin
    {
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toggleKeepKey = new MetroFramework.Controls.MetroToggle();
            this.btnLogin = new MetroFramework.Controls.MetroButton();
            this.btnGuestAccess = new MetroFramework.Controls.MetroButton();
            this.lblKeepKey = new MetroFramework.Controls.MetroLabel();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.btnFastAccess = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.metroTenalkey = new MetroFramework.Controls.MetroTextBox();
            this.metroPanel1 = new MetroFramework.Controls.MetroPanel();
            this.lblLoginID = new MetroFramework.Controls.MetroLabel();
            this.lblLoginKey = new MetroFramework.Controls.MetroLabel();
            this.txtLoginID = new MetroFramework.Controls.MetroTextBox();
            this.txtLoginKey = new MetroFramework.Controls.MetroTextBox();
            this.btnQR = new MetroFramework.Controls.MetroButton();
            this.metroPanel2 = new MetroFramework.Controls.MetroPanel();
            this.tennntPanel = new MetroFramework.Controls.MetroPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.metroPanel1.SuspendLayout();
            this.metroPanel2.SuspendLayout();
            this.tennntPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::DocDrive_Windows.Properties.Resources.login_logo;
            this.pictureBox1.Location = new System.Drawing.Point(20, 65);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(536, 250);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // toggleKeepKey
            // 
            this.toggleKeepKey.AutoSize = true;
            this.toggleKeepKey.DisplayStatus = false;
            this.toggleKeepKey.Location = new System.Drawing.Point(341, 19);
            this.toggleKeepKey.Name = "toggleKeepKey";
            this.toggleKeepKey.Size = new System.Drawing.Size(50, 17);
            this.toggleKeepKey.TabIndex = 4;
            this.toggleKeepKey.Text = "Off";
            this.toggleKeepKey.UseSelectable = true;
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnLogin.Enabled = false;
            this.btnLogin.FontSize = MetroFramework.MetroButtonSize.Tall;
            this.btnLogin.ForeColor = System.Drawing.Color.White;
            this.btnLogin.Location = new System.Drawing.Point(45, 46);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(446, 66);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "&Login";
            this.btnLogin.Theme = MetroFramework.MetroThemeStyle.Light;
            this.btnLogin.UseCustomBackColor = true;
            this.btnLogin.UseCustomForeColor = true;
            this.btnLogin.UseSelectable = true;
            this.btnLogin.UseStyleColors = true;
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnGuestAccess
            // 
            this.btnGuestAccess.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnGuestAccess.FontSize = MetroFramework.MetroButtonSize.Tall;
            this.btnGuestAccess.ForeColor = System.Drawing.Color.White;
            this.btnGuestAccess.Location = new System.Drawing.Point(45, 129);
            this.btnGuestAccess.Name = "btnGuestAccess";
            this.btnGuestAccess.Size = new System.Drawing.Size(446, 66);
            this.btnGuestAccess.TabIndex = 3;
            this.btnGuestAccess.Text = "&Guest Access";
            this.btnGuestAccess.UseCustomBackColor = true;
            this.btnGuestAccess.UseCustomForeColor = true;
            this.btnGuestAccess.UseSelectable = true;
            this.btnGuestAccess.UseStyleColors = true;
            this.btnGuestAccess.UseVisualStyleBackColor = false;
            this.btnGuestAccess.Click += new System.EventHandler(this.btnGuestAccess_Click);
            // 
            // lblKeepKey
            // 
            this.lblKeepKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblKeepKey.AutoSize = true;
            this.lblKeepKey.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblKeepKey.Location = new System.Drawing.Point(46, 11);
            this.lblKeepKey.Name = "lblKeepKey";
            this.lblKeepKey.Size = new System.Drawing.Size(80, 25);
            this.lblKeepKey.TabIndex = 7;
            this.lblKeepKey.Text = "Keep Key";
            this.lblKeepKey.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblKeepKey.UseCustomBackColor = true;
            this.lblKeepKey.UseCustomForeColor = true;
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // btnFastAccess
            // 
            this.btnFastAccess.Location = new System.Drawing.Point(493, 37);
            this.btnFastAccess.Name = "btnFastAccess";
            this.btnFastAccess.Size = new System.Drawing.Size(75, 23);
            this.btnFastAccess.TabIndex = 9;
            this.btnFastAccess.Text = "FastAccess";
            this.btnFastAccess.UseVisualStyleBackColor = true;
            this.btnFastAccess.Visible = false;
            this.btnFastAccess.Click += new System.EventHandler(this.btnFastAccess_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // metroLabel1
            // 
            this.metroLabel1.AutoSize = true;
            this.metroLabel1.BackColor = System.Drawing.Color.Transparent;
            this.metroLabel1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel1.Location = new System.Drawing.Point(46, 14);
            this.metroLabel1.Name = "metroLabel1";
            this.metroLabel1.Size = new System.Drawing.Size(92, 25);
            this.metroLabel1.TabIndex = 11;
            this.metroLabel1.Text = "組織コード";
            this.metroLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.metroLabel1.UseCustomBackColor = true;
            // 
            // metroTenalkey
            // 
            this.metroTenalkey.CustomButton.Image = null;
            this.metroTenalkey.CustomButton.Location = new System.Drawing.Point(186, 1);
            this.metroTenalkey.CustomButton.Name = "";
            this.metroTenalkey.CustomButton.Size = new System.Drawing.Size(35, 35);
            this.metroTenalkey.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroTenalkey.CustomButton.TabIndex = 1;
            this.metroTenalkey.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.metroTenalkey.CustomButton.UseSelectable = true;
            this.metroTenalkey.CustomButton.Visible = false;
            this.metroTenalkey.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.metroTenalkey.Lines = new string[0];
            this.metroTenalkey.Location = new System.Drawing.Point(169, 8);
            this.metroTenalkey.Name = "metroTenalkey";
            this.metroTenalkey.PasswordChar = '\0';
            this.metroTenalkey.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTenalkey.SelectedText = "";
            this.metroTenalkey.ShortcutsEnabled = true;
            this.metroTenalkey.Size = new System.Drawing.Size(222, 37);
            this.metroTenalkey.TabIndex = 1;
            this.metroTenalkey.UseStyleColors = true;
            this.metroTenalkey.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.metroTenalkey.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.metroTenalkey.TextChanged += new System.EventHandler(this.metroTenalkey_TextChanged);
            // 
            // metroPanel1
            // 
            this.metroPanel1.Controls.Add(this.btnFastAccess);
            this.metroPanel1.Controls.Add(this.lblLoginID);
            this.metroPanel1.Controls.Add(this.lblLoginKey);
            this.metroPanel1.Controls.Add(this.txtLoginID);
            this.metroPanel1.Controls.Add(this.txtLoginKey);
            this.metroPanel1.Controls.Add(this.btnQR);
            this.metroPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.metroPanel1.HorizontalScrollbarBarColor = true;
            this.metroPanel1.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel1.HorizontalScrollbarSize = 10;
            this.metroPanel1.Location = new System.Drawing.Point(20, 315);
            this.metroPanel1.Name = "metroPanel1";
            this.metroPanel1.Size = new System.Drawing.Size(536, 103);
            this.metroPanel1.TabIndex = 0;
            this.metroPanel1.VerticalScrollbarBarColor = true;
            this.metroPanel1.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel1.VerticalScrollbarSize = 10;
            // 
            // lblLoginID
            // 
            this.lblLoginID.AutoSize = true;
            this.lblLoginID.BackColor = System.Drawing.Color.Transparent;
            this.lblLoginID.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblLoginID.Location = new System.Drawing.Point(46, 16);
            this.lblLoginID.Name = "lblLoginID";
            this.lblLoginID.Size = new System.Drawing.Size(75, 25);
            this.lblLoginID.TabIndex = 5;
            this.lblLoginID.Text = "Login ID";
            this.lblLoginID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblLoginID.UseCustomBackColor = true;
            // 
            // lblLoginKey
            // 
            this.lblLoginKey.AutoSize = true;
            this.lblLoginKey.BackColor = System.Drawing.Color.Transparent;
            this.lblLoginKey.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblLoginKey.Location = new System.Drawing.Point(46, 66);
            this.lblLoginKey.Name = "lblLoginKey";
            this.lblLoginKey.Size = new System.Drawing.Size(85, 25);
            this.lblLoginKey.TabIndex = 6;
            this.lblLoginKey.Text = "Login Key";
            this.lblLoginKey.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblLoginKey.UseCustomBackColor = true;
            // 
            // txtLoginID
            // 
            this.txtLoginID.CustomButton.Image = null;
            this.txtLoginID.CustomButton.Location = new System.Drawing.Point(186, 1);
            this.txtLoginID.CustomButton.Name = "";
            this.txtLoginID.CustomButton.Size = new System.Drawing.Size(35, 35);
            this.txtLoginID.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtLoginID.CustomButton.TabIndex = 1;
            this.txtLoginID.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtLoginID.CustomButton.UseSelectable = true;
            this.txtLoginID.CustomButton.Visible = false;
            this.txtLoginID.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.txtLoginID.Lines = new string[0];
            this.txtLoginID.Location = new System.Drawing.Point(169, 10);
            this.txtLoginID.MaxLength = 256;
            this.txtLoginID.Name = "txtLoginID";
            this.txtLoginID.PasswordChar = '\0';
            this.txtLoginID.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtLoginID.SelectedText = "";
            this.txtLoginID.SelectionLength = 0;
            this.txtLoginID.SelectionStart = 0;
            this.txtLoginID.ShortcutsEnabled = true;
            this.txtLoginID.Size = new System.Drawing.Size(222, 37);
            this.txtLoginID.TabIndex = 0;
            this.txtLoginID.UseSelectable = true;
            this.txtLoginID.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtLoginID.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.txtLoginID.TextChanged += new System.EventHandler(this.txtLoginID_TextChanged);
            this.txtLoginID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLoginID_KeyPress);
            // 
            // txtLoginKey
            // 
            this.txtLoginKey.BackColor = System.Drawing.Color.Yellow;
            this.txtLoginKey.CustomButton.Image = null;
            this.txtLoginKey.CustomButton.Location = new System.Drawing.Point(186, 1);
            this.txtLoginKey.CustomButton.Name = "";
            this.txtLoginKey.CustomButton.Size = new System.Drawing.Size(35, 35);
            this.txtLoginKey.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtLoginKey.CustomButton.TabIndex = 1;
            this.txtLoginKey.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtLoginKey.CustomButton.UseSelectable = true;
            this.txtLoginKey.CustomButton.Visible = false;
            this.txtLoginKey.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.txtLoginKey.Lines = new string[0];
            this.txtLoginKey.Location = new System.Drawing.Point(169, 60);
            this.txtLoginKey.MaxLength = 14;
            this.txtLoginKey.Name = "txtLoginKey";
            this.txtLoginKey.PasswordChar = '●';
            this.txtLoginKey.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtLoginKey.SelectedText = "";
            this.txtLoginKey.SelectionLength = 0;
            this.txtLoginKey.SelectionStart = 0;
            this.txtLoginKey.ShortcutsEnabled = true;
            this.txtLoginKey.Size = new System.Drawing.Size(222, 37);
            this.txtLoginKey.TabIndex = 1;
            this.txtLoginKey.UseSelectable = true;
            this.txtLoginKey.UseStyleColors = true;
            this.txtLoginKey.UseSystemPasswordChar = true;
            this.txtLoginKey.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtLoginKey.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.txtLoginKey.TextChanged += new System.EventHandler(this.txtLoginKey_TextChanged);
            this.txtLoginKey.Click += new System.EventHandler(this.txtLoginKey_Click);
            this.txtLoginKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLoginKey_KeyPress);
            this.txtLoginKey.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtLoginKey_KeyUp);
            this.txtLoginKey.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.txtLoginKey_MouseDoubleClick);
            // 
            // btnQR
            // 
            this.btnQR.Enabled = false;
            this.btnQR.FontSize = MetroFramework.MetroButtonSize.Medium;
            this.btnQR.Location = new System.Drawing.Point(397, 10);
            this.btnQR.Name = "btnQR";
            this.btnQR.Size = new System.Drawing.Size(94, 37);
            this.btnQR.TabIndex = 5;
            this.btnQR.Text = "QR";
            this.btnQR.UseSelectable = true;
            // 
            // metroPanel2
            // 
            if (DocConfigValue.GetTargetDoc() != Target.Taltavik)
            {
                this.metroPanel2.Controls.Add(this.lblKeepKey);
                this.metroPanel2.Controls.Add(this.toggleKeepKey);
            }
            this.metroPanel2.Controls.Add(this.btnLogin);
            this.metroPanel2.Controls.Add(this.btnGuestAccess);
            this.metroPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.metroPanel2.HorizontalScrollbarBarColor = true;
            this.metroPanel2.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel2.HorizontalScrollbarSize = 10;
            this.metroPanel2.Location = new System.Drawing.Point(20, 470);
            this.metroPanel2.Name = "metroPanel2";
            this.metroPanel2.Size = new System.Drawing.Size(536, 278);
            this.metroPanel2.TabIndex = 0;
            this.metroPanel2.VerticalScrollbarBarColor = true;
            this.metroPanel2.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel2.VerticalScrollbarSize = 10;
            // 
            // tennntPanel
            // 
            this.tennntPanel.Controls.Add(this.metroLabel1);
            this.tennntPanel.Controls.Add(this.metroTenalkey);
            this.tennntPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tennntPanel.HorizontalScrollbarBarColor = true;
            this.tennntPanel.HorizontalScrollbarHighlightOnWheel = false;
            this.tennntPanel.HorizontalScrollbarSize = 10;
            this.tennntPanel.Location = new System.Drawing.Point(20, 418);
            this.tennntPanel.Name = "tennntPanel";
            this.tennntPanel.Size = new System.Drawing.Size(536, 52);
            this.tennntPanel.TabIndex = 1;
            this.tennntPanel.VerticalScrollbarBarColor = true;
            this.tennntPanel.VerticalScrollbarHighlightOnWheel = false;
            this.tennntPanel.VerticalScrollbarSize = 10;
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(576, 768);
            this.Controls.Add(this.metroPanel2);
            this.Controls.Add(this.tennntPanel);
            this.Controls.Add(this.metroPanel1);
            this.Controls.Add(this.pictureBox1);
            this.DisplayHeader = false;
            this.MaximizeBox = false;
            this.Name = "frmLogin";
            this.Padding = new System.Windows.Forms.Padding(20, 65, 20, 20);
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLogin_FormClosing);
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.Shown += new System.EventHandler(this.frmLogin_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmLogin_KeyDown);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.frmLogin_PreviewKeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.metroPanel1.ResumeLayout(false);
            this.metroPanel1.PerformLayout();
            this.metroPanel2.ResumeLayout(false);
            this.metroPanel2.PerformLayout();
            this.tennntPanel.ResumeLayout(false);
            this.tennntPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private MetroFramework.Controls.MetroToggle toggleKeepKey;
        private MetroFramework.Controls.MetroButton btnLogin;
        private MetroFramework.Controls.MetroButton btnGuestAccess;
        private MetroFramework.Controls.MetroLabel lblKeepKey;
        private MetroFramework.Components.MetroStyleManager styleManager;
        private System.Windows.Forms.Button btnFastAccess;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        private MetroFramework.Controls.MetroTextBox metroTenalkey;
        private MetroFramework.Controls.MetroPanel metroPanel1;
        private MetroFramework.Controls.MetroPanel metroPanel2;
        private MetroFramework.Controls.MetroPanel tennntPanel;
        private MetroFramework.Controls.MetroLabel lblLoginID;
        private MetroFramework.Controls.MetroLabel lblLoginKey;
        private MetroFramework.Controls.MetroTextBox txtLoginID;
        private MetroFramework.Controls.MetroTextBox txtLoginKey;
        private MetroFramework.Controls.MetroButton btnQR;
    }
}
