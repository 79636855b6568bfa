namespace DocDrive_Windows.UI.Main.Setting
{
    partial class frmCopyright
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
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.txtCopyright = new MetroFramework.Controls.MetroTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.SuspendLayout();
            // 
            // styleManager
            // 
            this.styleManager.Owner = null;
            // 
            // txtCopyright
            // 
            this.txtCopyright.CustomButton.Image = null;
            this.txtCopyright.CustomButton.Location = new System.Drawing.Point(342, 2);
            this.txtCopyright.CustomButton.Name = "";
            this.txtCopyright.CustomButton.Size = new System.Drawing.Size(615, 615);
            this.txtCopyright.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtCopyright.CustomButton.TabIndex = 1;
            this.txtCopyright.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtCopyright.CustomButton.UseSelectable = true;
            this.txtCopyright.CustomButton.Visible = false;
            this.txtCopyright.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCopyright.Lines = new string[0];
            this.txtCopyright.Location = new System.Drawing.Point(20, 60);
            this.txtCopyright.MaxLength = 32767;
            this.txtCopyright.Multiline = true;
            this.txtCopyright.Name = "txtCopyright";
            this.txtCopyright.PasswordChar = '\0';
            this.txtCopyright.ReadOnly = true;
            this.txtCopyright.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtCopyright.SelectedText = "";
            this.txtCopyright.SelectionLength = 0;
            this.txtCopyright.SelectionStart = 0;
            this.txtCopyright.ShortcutsEnabled = true;
            this.txtCopyright.Size = new System.Drawing.Size(960, 620);
            this.txtCopyright.TabIndex = 0;
            this.txtCopyright.TabStop = false;
            this.txtCopyright.UseSelectable = true;
            this.txtCopyright.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtCopyright.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // frmCopyright
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.txtCopyright);
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.Name = "frmCopyright";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.Text = "コピーライト";
            this.TextAlign = MetroFramework.Forms.MetroFormTextAlign.Center;
            this.Load += new System.EventHandler(this.frmCopyright_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.ResumeLayout(false);
        }

        private MetroFramework.Components.MetroStyleManager styleManager;
        private MetroFramework.Controls.MetroTextBox txtCopyright;
    }
}
