/*
 * Builds the settings popup with Information, mode labels and About, Log out and Report buttons.
 * On load, a signed-in user with a stored keep key sees a LoginKey label and the first part of
 * that key. A signed-in user without one sees no mode labels, and a guest keeps the designer text.
 * About only hides the popup, while Log out goes through AccountManager.
 */
using System;
using DocDrive_Windows.Utils;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.Factory;
namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public partial class frmPopupSetings : DocDrive_Windows.CustomControl.CustomMetroForm
    {
        #region Constructor

        public frmPopupSetings()
        {
            InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, this.styleManager);
            this.Icon = FormFactory.GetIconOfTarger();
        }

        #endregion Constructor

        private void UpdateTextResource()
        {
            this.lblMode.Text = TextResourceUtils.GetResourceByResourceName("Mode");
            this.lblGuest.Text = TextResourceUtils.GetResourceByResourceName("Guest");
            this.lblInfo.Text = TextResourceUtils.GetResourceByResourceName("Information");
            this.btnReportPrb.Text = TextResourceUtils.GetResourceByResourceName("Report a problem");
            this.btnLogOut.Text = TextResourceUtils.GetResourceByResourceName("Logout");
            this.btnAbout.Text = TextResourceUtils.GetResourceByResourceName("About");
        }

        /// <summary>
        /// Hides rather than closes, so the same instance can be shown again.
        /// </summary>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void btnLogOut_Click(object sender, EventArgs e)
        {
            AccountManager.Logout();
        }

        private void frmPopupSetings_Load(object sender, EventArgs e)
        {
            String keepKey = SessionManager.CurrentSession.KeepKey;
            if (!SessionManager.IsGuest)
            {
                if (!string.IsNullOrEmpty(keepKey))
                {
                    this.lblMode.Text = TextResourceUtils.GetResourceByResourceName("LoginKey");
                    // Splits on any ':' or '|' character and keeps the first piece, so a trimmed
                    // key "abc:|:def" shows "abc".
                    this.lblGuest.Text = keepKey.Trim().Split(":|:".ToCharArray())[0];
                }
                else
                {
                    this.lblMode.Visible = false;
                    this.lblGuest.Visible = false;
                }
            }
        }
    }
}
