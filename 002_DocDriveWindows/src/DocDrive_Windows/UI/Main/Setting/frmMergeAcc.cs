/*
 * Lets the user merge a second account by entering its ID and login key, then reloads the
 * bookshelf. Each keystroke re-checks both boxes, and the merge button is enabled only when both
 * have text and the key fills its maximum length. A click runs the request inside a modal progress
 * dialog. The account manager then calls back either with a response, whose code picks the message
 * shown, or with a URL and error text. On code 200 the parent and this form are hidden, the
 * bookshelf is refreshed and this form closes.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using MetroFramework.Components;
using MetroFramework.Controls;
using System;
using System.Threading;
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.Setting
{
    public class frmMergeAcc : CustomMetroForm
    {
        /// <summary>
        /// Owner form from the constructor; it is hidden after a successful merge, so only the
        /// reload progress dialog stays visible.
        /// </summary>
        private Form _parent;

        private System.ComponentModel.IContainer components;
        private MetroLabel lblMergeAccount;
        private MetroButton btnMerge;
        private MetroTextBox txtMergedKey;
        private MetroTextBox txtMergedID;
        private MetroStyleManager styleManager;
        private OpenFileDialog openFileDialog;

        public frmMergeAcc(Form parent)
        {
            _parent = parent;
            InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.UpdateResourceText();
            this.Icon = FormFactory.GetIconOfTarger();
        }

        private void UpdateResourceText()
        {
            this.lblMergeAccount.Text = TextResourceUtils.GetResourceByResourceName("MergeAccount");
            this.txtMergedID.WaterMark = TextResourceUtils.GetResourceByResourceName("loginIDLabel");
            this.txtMergedKey.WaterMark = TextResourceUtils.GetResourceByResourceName("LoginKey");
            this.btnMerge.Text = TextResourceUtils.GetResourceByResourceName("DoMerge");

            // For the Taltavik target the label and button get their own texts, replacing the ones
            // set just above; the watermarks stay shared.
            if (DocConfigValue.GetTargetDoc() == Target.Taltavik)
            {
                this.lblMergeAccount.Text = TextResourceUtils.GetResourceByResourceName("MergeAccount_Taltavik");
                this.btnMerge.Text = TextResourceUtils.GetResourceByResourceName("DoMerge_Taltavik");
            }
        }

        private void txtLoginKey_TextChanged(object sender, EventArgs e)
        {
            btnMerge.Enabled = IsInputted(txtMergedID.Text) && IsInputted(txtMergedKey.Text);
            // The key is rewritten in display format on every change; the button state set just
            // above is then overridden by LoginInfoIsValid.
            this.txtMergedKey.Text = DocDrive_Windows_Lib.Utils.StringUtils.ConvertToKeyFormat(txtMergedKey.Text);
            // Setting Text moves the caret to the start, so it is put back at the end to let
            // typing continue.
            this.txtMergedKey.Select(this.txtMergedKey.Text.Length, 0);

            this.LoginInfoIsValid();
        }

        private void txtLoginID_TextChanged(object sender, EventArgs e)
        {
            this.txtMergedID.Select(this.txtMergedID.Text.Length, 0);
            LoginInfoIsValid();
        }

        /// <summary>
        /// Null, empty and whitespace-only text count as not entered; for example "  " trims to ""
        /// and gives false.
        /// </summary>
        private bool IsInputted(string value)
        {
            if (value == null) return false;
            return !string.IsNullOrEmpty(value.Trim());
        }

        private void LoginInfoIsValid()
        {
            // InitializeComponent sets the key's MaxLength to 14, so a 13-character key keeps the
            // button disabled even when both boxes have text.
            if (IsInputted(txtMergedID.Text) && IsInputted(txtMergedKey.Text)
                && this.txtMergedKey.Text.Length == this.txtMergedKey.MaxLength)
            {
                btnMerge.Enabled = true;
            }
            else
            {
                btnMerge.Enabled = false;
            }
        }

        private void btnMerge_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the request runs, so a second click can't start
            // another one; both error paths turn it back on.
            btnMerge.Enabled = false;
            var successfully = new Action<AccessRespone>(this.MergedAccountSuccessfully);
            var fail = new Action<string, string>(this.MergedAccountFail);
            // Dashes are removed before sending, so a key shown as ABCD-EFGH-IJKL is sent as
            // ABCDEFGHIJKL.
            this.CheckMergeAccount(this.txtMergedID.Text, this.txtMergedKey.Text.Replace("-", ""), successfully, fail);
        }

        private void MergedAccountSuccessfully(AccessRespone respone)
        {
            this.InvokeSetValue(() =>
            {
                string message;
                // Codes 200, 802, 803 and 900 map to fixed localized messages; any other code
                // shows the message text from the response itself.
                switch (respone.code)
                {
                    case 200:
                        message = TextResourceUtils.GetResourceByResourceName("mergeAcc_message_success");
                        break;
                    case 802:
                        message = TextResourceUtils.GetResourceByResourceName("mergeAcc_message_apiVersion");
                        break;
                    case 803:
                        message = TextResourceUtils.GetResourceByResourceName("mergeAcc_message_clientVersion");
                        break;
                    case 900:
                        message = TextResourceUtils.GetResourceByResourceName("mergeAcc_message_fail");
                        break;
                    default:
                        message = respone.message;
                        break;
                }

                if (respone.code == 200)
                {
                    frmConfirmYesNo confirm = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Success"), message, true);
                    confirm.ShowDialog(this);

                    this._parent.Hide();
                    this.Hide();
                    // Hiding a modal dialog closes it on Windows; under Mono only its DialogResult
                    // closes it, which enables the bookshelf (its owner) again.
                    this._parent.DialogResult = DialogResult.OK;
                    new ProgressForm((dialog) =>
                    {
                        frmBookShelfUI bookshelf = (frmBookShelfUI)FormFactory.GetBookShelfForm(Utils.Download.DownloadAll.Instance.bookShelf);
                        // The refresh is posted with BeginInvoke, so it runs on this form's UI
                        // thread rather than inside the progress callback.
                        this.BeginInvoke(new Action(bookshelf.RefreshBookShelf));
                    }, TextResourceUtils.GetResourceByResourceName("Loading")).ShowDialog();
                    this.Close();
                    return;
                }

                frmConfirmYesNo confirmYesNo = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Error"), message, true);
                confirmYesNo.ShowDialog(this);
                // A response other than 200 leaves the form open with the button re-enabled, so
                // the user can correct the input and retry.
                btnMerge.Enabled = true;
            });
        }

        /// <summary>
        /// When called on the UI thread the action runs at once; otherwise it is queued with
        /// BeginInvoke and this returns without waiting. Exceptions raised here are caught and
        /// ignored.
        /// </summary>
        public void InvokeSetValue(Action action)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(action);
                }
                else
                {
                    action.Invoke();
                }
            }
            catch (Exception) { }
        }

        private void MergedAccountFail(string url, string err)
        {
            MessageBox.Show(this, string.Format("Error call {0}\n{1}", url, err));
            btnMerge.Enabled = true;
        }

        /// <summary>
        /// The progress dialog's work pauses 500 ms, starts MergeAccount with both callbacks and
        /// waits on the returned task; the result reaches the form only through those callbacks.
        /// </summary>
        private void CheckMergeAccount(string mergedID, string mergedKey, Action<AccessRespone> callbackSuccess, Action<string, string> callbackFail)
        {
            new ProgressForm((dialog) =>
            {
                Thread.Sleep(500);
                var t = DocDrive_Windows.Service.MasterServices.AccountManager.MergeAccount(mergedID, mergedKey, callbackSuccess, callbackFail);
                t.Wait();
            }, TextResourceUtils.GetResourceByResourceName("Loading")).ShowDialog();
        }

        private void frmMergeAcc_FormClosing(object sender, FormClosingEventArgs e)
        {
            frmMergeAcc dialog = new frmMergeAcc(this);
            dialog.Close();
        }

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
            this.lblMergeAccount = new MetroFramework.Controls.MetroLabel();
            this.btnMerge = new MetroFramework.Controls.MetroButton();
            this.txtMergedKey = new MetroFramework.Controls.MetroTextBox();
            this.txtMergedID = new MetroFramework.Controls.MetroTextBox();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMergeAccount
            // 
            this.lblMergeAccount.BackColor = System.Drawing.Color.Transparent;
            this.lblMergeAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMergeAccount.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblMergeAccount.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.lblMergeAccount.Location = new System.Drawing.Point(39, 37);
            this.lblMergeAccount.Name = "lblLoginKey";
            this.lblMergeAccount.Size = new System.Drawing.Size(222, 25);
            this.lblMergeAccount.TabIndex = 0;
            this.lblMergeAccount.Text = "MergeAccount";
            this.lblMergeAccount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMergeAccount.UseCustomBackColor = true;
            // 
            // btnMerge
            // 
            this.btnMerge.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnMerge.Enabled = false;
            this.btnMerge.FontSize = MetroFramework.MetroButtonSize.Tall;
            this.btnMerge.ForeColor = System.Drawing.Color.White;
            this.btnMerge.Location = new System.Drawing.Point(39, 270);
            this.btnMerge.Name = "btnLogin";
            this.btnMerge.Size = new System.Drawing.Size(222, 45);
            this.btnMerge.TabIndex = 2;
            this.btnMerge.Text = "Do Merge";
            this.btnMerge.Theme = MetroFramework.MetroThemeStyle.Light;
            this.btnMerge.UseCustomBackColor = true;
            this.btnMerge.UseCustomForeColor = true;
            this.btnMerge.UseSelectable = true;
            this.btnMerge.UseStyleColors = true;
            this.btnMerge.UseVisualStyleBackColor = false;
            this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
            // 
            // txtMergedKey
            // 
            this.txtMergedKey.BackColor = System.Drawing.Color.Yellow;
            this.txtMergedKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMergedKey.CustomButton.Image = null;
            this.txtMergedKey.CustomButton.Location = new System.Drawing.Point(186, 1);
            this.txtMergedKey.CustomButton.Name = "";
            this.txtMergedKey.CustomButton.Size = new System.Drawing.Size(35, 35);
            this.txtMergedKey.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtMergedKey.CustomButton.TabIndex = 1;
            this.txtMergedKey.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtMergedKey.CustomButton.UseSelectable = true;
            this.txtMergedKey.CustomButton.Visible = false;
            this.txtMergedKey.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.txtMergedKey.Lines = new string[0];
            this.txtMergedKey.Location = new System.Drawing.Point(39, 138);
            this.txtMergedKey.MaxLength = 14;
            this.txtMergedKey.Name = "txtLoginKey";
            this.txtMergedKey.PasswordChar = '\0';
            this.txtMergedKey.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtMergedKey.SelectedText = "";
            this.txtMergedKey.SelectionLength = 0;
            this.txtMergedKey.SelectionStart = 0;
            this.txtMergedKey.ShortcutsEnabled = true;
            this.txtMergedKey.Size = new System.Drawing.Size(222, 37);
            this.txtMergedKey.TabIndex = 0;
            this.txtMergedKey.UseSelectable = true;
            this.txtMergedKey.WaterMark = "Login key";
            this.txtMergedKey.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtMergedKey.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.txtMergedKey.TextChanged += new System.EventHandler(this.txtLoginKey_TextChanged);
            // 
            // txtMergedID
            // 
            this.txtMergedID.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtMergedID.CustomButton.Image = null;
            this.txtMergedID.CustomButton.Location = new System.Drawing.Point(186, 1);
            this.txtMergedID.CustomButton.Name = "";
            this.txtMergedID.CustomButton.Size = new System.Drawing.Size(35, 35);
            this.txtMergedID.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtMergedID.CustomButton.TabIndex = 1;
            this.txtMergedID.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtMergedID.CustomButton.UseSelectable = true;
            this.txtMergedID.CustomButton.Visible = false;
            this.txtMergedID.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.txtMergedID.Lines = new string[0];
            this.txtMergedID.Location = new System.Drawing.Point(39, 90);
            this.txtMergedID.MaxLength = 256;
            this.txtMergedID.Name = "txtLoginID";
            this.txtMergedID.PasswordChar = '\0';
            this.txtMergedID.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtMergedID.SelectedText = "";
            this.txtMergedID.SelectionLength = 0;
            this.txtMergedID.SelectionStart = 0;
            this.txtMergedID.ShortcutsEnabled = true;
            this.txtMergedID.Size = new System.Drawing.Size(222, 37);
            this.txtMergedID.TabIndex = 0;
            this.txtMergedID.UseSelectable = true;
            this.txtMergedID.WaterMark = "Login ID";
            this.txtMergedID.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtMergedID.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.txtMergedID.TextChanged += new System.EventHandler(this.txtLoginID_TextChanged);
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // frmMergeAcc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(300, 350);
            this.Controls.Add(this.lblMergeAccount);
            this.Controls.Add(this.txtMergedID);
            this.Controls.Add(this.txtMergedKey);
            this.Controls.Add(this.btnMerge);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMergeAcc";
            this.Padding = new System.Windows.Forms.Padding(20, 65, 20, 20);
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMergeAcc_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
