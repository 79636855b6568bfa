/*
 * Runs the login screen. It enables the login button only when the required fields are filled, and
 * it formats the typed key. It then sends the credentials, or a guest request, to AccountManager
 * inside a modal ProgressForm. The constructor applies per-product text and key-box rules before
 * the form loads. Load restores any kept key and decides whether the organization-code panel
 * shows; that visibility then decides whether LoginInfoIsValid needs an organization code. If the
 * session already holds an auth key, Shown hides the form and goes straight to the bookshelf. The
 * GuestLogin subscription is how a finished guest login swaps this form for the bookshelf form.
 */
using System;
using System.Windows.Forms;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Properties;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.CustomControl;
using MetroFramework.Controls;
using static DocDrive_Windows.Program;
using DocDrive_Windows.Operation;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows_Lib.Utils;

namespace DocDrive_Windows.UI.Main.Login
{
    public partial class frmLogin : CustomMetroForm, ISubscriber<GuestLogin>, ISubscriber<UserLoginEvent>
    {
        /// <summary>
        /// Expression-bodied, so each access reads MasterServices again rather than caching one
        /// instance.
        /// </summary>
        private static SessionManager SessionManager => Service.MasterServices.SessionManager;
        private static AccountManager AccountManager => Service.MasterServices.AccountManager;
        /// <summary>
        /// Alternates on clicks with the caret at the end of the key box, so every second such
        /// click selects the whole key.
        /// </summary>
        private bool _isClickTxtLoginKey;

        /// <summary>
        /// Applies resource texts and theme colours after InitializeComponent, so they override the
        /// designer values.
        /// </summary>
        public frmLogin()
        {
            InitializeComponent();
            UpdateResourceText();

            // A stored auth key means frmLogin_Shown will log in automatically. The form starts
            // minimized so it is never seen. Trim throws if AuthKey is null.
            if (!string.IsNullOrEmpty(SessionManager.CurrentSession.AuthKey.Trim()))
            {
                WindowState = FormWindowState.Minimized;
            }

            styleManager.Style = DocConfigValue.THEMES_BAR_COLOR;
            Style = DocConfigValue.THEMES_BAR_COLOR;

            btnLogin.BackColor = DocConfigValue.THEMES_COLOR;
            btnGuestAccess.BackColor = DocConfigValue.THEMES_COLOR;

            txtLoginKey.GotFocus += txtLoginKey_GotFocus;

            // Only GuestLogin is subscribed here; its handler swaps this form for the bookshelf
            // form.
            EventAggregator.SubsribeEvent<GuestLogin>(this);
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            txtLoginID.Focus();
            // Strips any hyphens from the key text as displayed before sending it.
            CheckLogin(txtLoginID.Text, txtLoginKey.Text.Replace("-", ""), metroTenalkey.Text, toggleKeepKey.Checked);
        }

        private void btnGuestAccess_Click(object sender, EventArgs e)
        {
            // The book folder is cleared only when online; offline, the existing folder is left as
            // it is.
            if (Connection.CheckNet())
            {
                FileUtils.DeleteAllFilesAndFolders(CommonConst.BOOK_DIR);
            }

            // Wait blocks the ProgressForm's delegate until the guest login task finishes.
            Form form = new ProgressForm(x => AccountManager.LoginAsGuest(x).Wait(), TextResourceUtils.GetResourceByResourceName("Loading"));
            form.ShowDialog();
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {            
            var keepKeyLogin = SessionManager.CurrentSession.IsKeepKey;
            // IsKeepKey is nullable; only an explicit true restores the saved fields, while null
            // or false clears the stored key.
            if (keepKeyLogin != null && keepKeyLogin.Value)
            {
                var keepKey = SessionManager.CurrentSession.KeepKey;
                // Splits on each ':' and '|' character and drops empty pieces, so "a:|:b" gives
                // ["a","b"] and the organization code becomes "b". Fewer than two pieces leaves it
                // empty.
                var keepKeyString = keepKey.Split(":|:".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                txtLoginKey.Text = SessionManager.CurrentSession.Login_Key;
                metroTenalkey.Text = keepKeyString.Length >= 2 ? keepKeyString[1] : "";
                txtLoginID.Text = SessionManager.CurrentSession.LoginID;

                toggleKeepKey.Checked = true;
                // Forces the button on even if the TextChanged handlers fired by the assignments
                // above left it disabled.
                btnLogin.Enabled = true;
            }
            else
            {
                SessionManager.SaveKey("", "", "", false);
            }

            // 入力ボックスFocus設定
            txtLoginID.Focus();

            // Two targets keep the organization-code panel; the others hide it. Because the panel
            // is hidden, LoginInfoIsValid stops requiring metroTenalkey.
            switch (DocConfigValue.GetTargetDoc())
            {
                case Target.Main:
                    pictureBox1.Image = Resources.login_logo;
                    tennntPanel.Visible = false;
                    break;
                case Target.eTextService:
                    pictureBox1.Image = Resources.loginlogo_etextservice;
                    break;
                case Target.Zalvozo:                    
                    tennntPanel.Visible = false;
                    break;
                case Target.TorsaRo:
                    pictureBox1.Image = Resources.loginlogo_torsaro;
                    break;
                case Target.Taltavik:
                    pictureBox1.Image = Resources.loginlogo_taltavik;
                    tennntPanel.Visible = false;
                    break;
                default:
                    tennntPanel.Visible = false;
                    break;
            }

            // The Beta product hides the organization-code panel whatever the target.
            if (DocConfigValue.GetProductDoc() == Product.Beta)
            {
                tennntPanel.Visible = false;
            }
        }

        /// <summary>
        /// In Production, two targets keep the designer's masked key box with a 99-character limit
        /// and a "Password" label. Every other case unmasks the box and caps it at 14 characters.
        /// </summary>
        private void UpdateResourceText()
        {
            
            lblLoginID.Text = TextResourceUtils.GetResourceByResourceName("loginIDLabel");

            if (DocConfigValue.GetProductDoc() == Product.Production)
            {
                switch (DocConfigValue.GetTargetDoc())
                {
                    case Target.eTextService:
                    case Target.TorsaRo:
                        lblLoginKey.Text = TextResourceUtils.GetResourceByResourceName("Password");
                        txtLoginKey.MaxLength = 99;
                        break;
                    default:
                        txtLoginKey.PasswordChar = '\0';
                        txtLoginKey.MaxLength = 14;
                        txtLoginKey.UseSystemPasswordChar = false;
                        lblLoginKey.Text = TextResourceUtils.GetResourceByResourceName("LoginKey");
                        break;
                }
                
            }
            else
            {
                txtLoginKey.PasswordChar = '\0';
                txtLoginKey.MaxLength = 14;
                txtLoginKey.UseSystemPasswordChar = false;
                lblLoginKey.Text = TextResourceUtils.GetResourceByResourceName("LoginKey");
            }

            lblKeepKey.Text = TextResourceUtils.GetResourceByResourceName("keepKey");
            btnLogin.Text = TextResourceUtils.GetResourceByResourceName("Login");
            btnGuestAccess.Text= TextResourceUtils.GetResourceByResourceName("GuestAccess");

            metroLabel1.Text = TextResourceUtils.GetResourceByResourceName("OrgCode");


        }
        //暗証キーチェック
        private void txtLoginKey_TextChanged(object sender, EventArgs e)
        {
            // LoginInfoIsValid at the end of this handler recomputes Enabled, so its rule
            // (organization code needed only when the panel is visible) is the one that holds.
            btnLogin.Enabled = IsInputted(txtLoginID.Text) && IsInputted(txtLoginKey.Text) && IsInputted(metroTenalkey.Text);

            // convert login key
            if (DocConfigValue.GetProductDoc() == Product.Production)
            {
                switch (DocConfigValue.GetTargetDoc())
                {
                    case Target.eTextService:
                    case Target.TorsaRo:
                        break;
                    default:
                        // Reformats the key as it is typed for every case except the two password
                        // targets in Production.
                        txtLoginKey.Text = DocDrive_Windows_Lib.Utils.StringUtils.ConvertToKeyFormat(txtLoginKey.Text);
                        break;
                }
            }
            else
            {
                txtLoginKey.Text = DocDrive_Windows_Lib.Utils.StringUtils.ConvertToKeyFormat(txtLoginKey.Text);
            }

            // Assigning Text moves the caret back to the start, so it is put back at the end to
            // keep typing natural.
            txtLoginKey.Select(txtLoginKey.Text.Length, 0);
            LoginInfoIsValid();
        }

        private void txtLoginID_TextChanged(object sender, EventArgs e)
        {
            txtLoginID.Select(txtLoginID.Text.Length, 0);
            LoginInfoIsValid();
        }

        /// <summary>
        /// Offline, no login is attempted and an error dialog is shown instead; online, the login
        /// runs inside a modal progress dialog.
        /// </summary>
        private void CheckLogin(string loginID, string loginKey, string org_code, bool isKeepKey)
        {
            if (Connection.CheckNet())
            {
                Form form = new ProgressForm(x => AccountManager.Login(x, loginID, loginKey, org_code, isKeepKey), TextResourceUtils.GetResourceByResourceName("Loading"));
                form.ShowDialog();
            }
            else
            {
                Form form = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Error"), TextResourceUtils.GetResourceByResourceName("NoInternetConnection"), true);
                form.ShowDialog();
            }
        }

        private void frmLogin_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter sends the key text as displayed, hyphens included, and does not check
            // btnLogin.Enabled.
            if (e.KeyCode == Keys.Return)
            {
                CheckLogin(txtLoginID.Text, txtLoginKey.Text, metroTenalkey.Text, toggleKeepKey.Checked);
            }
        }

        private void frmLogin_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                CheckLogin(txtLoginID.Text, txtLoginKey.Text, metroTenalkey.Text, toggleKeepKey.Checked);
            }
        }

        // Create custom function to copy/cut/paste combination of key
        // https://www.codeproject.com/KB/edit/CustomShortcutsTextBox.aspx
        // add ctrl + a key for full select text box
        private void txtLoginKey_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects the whole key; Handled stays false, so the key event is still passed
            // on.
            if (e.Control && e.KeyCode == Keys.A) 
            {
                if (sender != null)
                {
                    ((MetroTextBox)sender).SelectAll();
                }
                e.Handled = false;
            }
        }

        /// <summary>
        /// async void, because it is an event handler. A stored auth key skips the manual login:
        /// the form hides, the key is applied, the book folder is created, and the bookshelves are
        /// fetched.
        /// </summary>
        private async void frmLogin_Shown(object sender, EventArgs e)
        {
            txtLoginID.Focus();
            var authKey = SessionManager.CurrentSession.AuthKey;
            if (!string.IsNullOrEmpty(authKey.Trim()))
            {
                Hide();
                AccountManager.ForceLogin(authKey);

                // 書籍フォルダ作成
                FileUtils.CreateFolder(CommonConst.BOOK_DIR);
                
                await new BookshelfManager().GetBookShelves(this);
            }
        }

        /// <summary>
        /// The button is hidden in the designer. It opens a chosen PDF in a viewer, using a
        /// DocumentResponse with fixed fields.
        /// </summary>
        private void btnFastAccess_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName="";
            openFileDialog.Filter = "*.pdf|*.pdf";
            if (openFileDialog.ShowDialog(this) != DialogResult.OK) return;

            frmViewer frmViewer = new frmViewer(openFileDialog.FileName);
            var doc = new DocumentResponse
            {
                file = "test",
                ext = "pdf",
                key = "",
                name = "test",

            };

            frmViewer.AddTabToTablist(doc,null);
            frmViewer.Show();
            frmViewer.BringToFront();
            frmViewer.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Null, empty and whitespace-only values all count as not entered; for example, "  " gives
        /// false.
        /// </summary>
        private bool IsInputted(String value)
        {
            if (value == null) return false;

            return string.IsNullOrEmpty(value.Trim()) == false;
        }

        /// <summary>
        /// With the panel hidden, ID "a", key "b" and an empty organization code still enable the
        /// button; with the panel visible, the same input leaves it disabled.
        /// </summary>
        private void LoginInfoIsValid()
        {
            btnLogin.Enabled = IsInputted(txtLoginID.Text) && IsInputted(txtLoginKey.Text) 
                                && ((tennntPanel.Visible && IsInputted(metroTenalkey.Text)) || (!tennntPanel.Visible)); ;
        }

        private void txtLoginKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter logs in only when the button is enabled, using the same hyphen-stripped key as
            // the button click.
            if (e.KeyChar == (char)Keys.Enter && btnLogin.Enabled)
            {
                CheckLogin(txtLoginID.Text, txtLoginKey.Text.Replace("-", ""), metroTenalkey.Text, toggleKeepKey.Checked);
            }
        }

        private void txtLoginID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter && btnLogin.Enabled)
            {
                CheckLogin(txtLoginID.Text, txtLoginKey.Text.Replace("-", ""), metroTenalkey.Text, toggleKeepKey.Checked);
            }
        }

        private void txtLoginKey_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            txtLoginKey.SelectAll();
        }

        private void txtLoginKey_GotFocus(object sender, EventArgs e)
        {
            txtLoginKey.SelectAll();
        }

        /// <summary>
        /// Any selection, or a caret away from the end, resets the toggle. With the caret at the
        /// end and the flag false, a click leaves the caret there and sets the flag; the next such
        /// click selects all and clears it.
        /// </summary>
        private void txtLoginKey_Click(object sender, EventArgs e)
        {
            if (txtLoginKey.SelectionLength != 0)
            {
                _isClickTxtLoginKey = false;
            }
            else if (txtLoginKey.SelectionStart != txtLoginKey.Text.Length)
            {
                _isClickTxtLoginKey = false;
            }
            else
            {
                if (_isClickTxtLoginKey)
                {
                    txtLoginKey.SelectAll();
                }
                else
                {
                    txtLoginKey.SelectionStart = txtLoginKey.Text.Length;
                }

                _isClickTxtLoginKey = !_isClickTxtLoginKey;
            }
        }

        private void ToggleKeepKey_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the toggle state straight to the session.
            SessionManager.SaveKeepKeyState(toggleKeepKey.Checked);
        }

        public void OnEventHandler(GuestLogin e)
        {
            // Invoke runs the swap on the form's UI thread and blocks the publisher until it
            // completes.
            Invoke(new Action(() =>
            {
                FormFactory.GetLoginForm().Hide();             
                FormFactory.GetBookShelfForm(e.BookShelfData).Show();
            }));
        }

        public void OnEventHandler(UserLoginEvent e)
        {
            Invoke(new Action(() =>
            {
                // Hides the form obtained from FormFactory, not necessarily this instance.
                FormFactory.GetLoginForm().Hide();
            }));
        }

        private void frmLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        public void form_ShowDialog(frmConfirmYesNo dialog)
        {
            // Called from another thread, the method re-invokes itself through dlgShowDialog so
            // the dialog opens on the UI thread, modal over this form.
            if (InvokeRequired)
            {
                Invoke(new dlgShowDialog(
                form_ShowDialog), dialog);
            }
            else
            {
                dialog.ShowDialog(this);
            }
        }
        private delegate void dlgShowDialog(frmConfirmYesNo dialog);

        private void metroTenalkey_TextChanged(object sender, EventArgs e)
        {
            // Re-runs validation because the organization code counts toward enabling login while
            // its panel is visible.
            LoginInfoIsValid();
        }
    }
}
