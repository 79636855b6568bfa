/*
 * Builds a settings menu whose rows depend on the configured target and on whether the session is
 * a guest. The constructor localizes the texts, shows a QR code of the formatted login key if
 * there is one, and then strips rows with RemoveButton, which also shrinks the form. Every button
 * handler first calls sendSelectionAtMenuSettingEvent and then opens a dialog, a mail draft or a
 * web page. Logout closes any open viewer, logs out and raises onItemClick so the subscriber can
 * react.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Linq;
using DocDrive_Windows.Database;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.UI.Main.Setting;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public partial class frmSetings : DocDrive_Windows.CustomControl.CustomMetroForm
    {
        /// <summary>
        /// Stays null for the TorsaRo and eTextService targets, which hides the QR code and skips
        /// the resize below.
        /// </summary>
        string loginKey;
        public frmSetings()
        {
            InitializeComponent();
            var target = DocConfig.DocConfigValue.GetTargetDoc();
            switch (target)
            {
                case Target.TorsaRo:
                case Target.eTextService:
                    break;
                default:
                    loginKey = AccountManager.GetFormatedLoginKey();
                    break;
            }            
            Icon = Factory.FormFactory.GetIconOfTarger();

            UpdateTextResource();
            if(!string.IsNullOrEmpty(loginKey))
            {
                // MinimumSize height is 0 from InitializeComponent, so this asks for 395 by 230 to
                // leave room for the QR image.
                this.Size = new Size(395, this.MinimumSize.Height + 230);
                imgQrCode.Image = QcCodeUtils.GenertatorQrCode(loginKey);
            }
            else
            {
                imgQrCode.Visible = false;
            }
            // Runs before the removals, so it applies to every button, including those removed
            // next.
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            // Targets not listed here, apart from guest sessions, keep all rows.
            switch (target)
            {
                case Target.Main:
                    this.RemoveButton(btnAbout);
                    break;
                case Target.Taltavik:
                    this.RemoveButton(btnReportPrb);
                    this.RemoveButton(btnAbout);
                    break;
                case Target.eTextService:
                case Target.Zalvozo:
                case Target.TorsaRo:
                    this.RemoveButton(btnReportPrb);
                    this.RemoveButton(btnAbout);
                    this.RemoveButton(btnMergeAcc);
                    break;
            }

            if (SessionManager.IsGuest)
            {
                this.RemoveButton(btnMergeAcc);
            }

            // The version button shows the app version instead of the designer text, so its
            // analytics action carries the version string.
            this.metroButton1.Text = DocConfig.DocConfigValue.getAppVersion();
        }
        /// <summary>
        /// Hides a row without rebuilding the table. The row height must be read before it is
        /// zeroed, because the form shrinks by that amount; removing btnAbout from row 8 (46 px)
        /// makes the form 46 px shorter.
        /// </summary>
        private void RemoveButton(Button button)
        {
            var index = tableLayoutPanel1.GetRow(button);            
            tableLayoutPanel1.Controls.Remove(button);//remove button
            this.Height = this.Size.Height - (int)tableLayoutPanel1.RowStyles[index].Height;
            tableLayoutPanel1.RowStyles[index].Height = 0;
        }
        /// <summary>
        /// Replaces the designer's texts with localized resources looked up by key.
        /// </summary>
        void UpdateTextResource()
        {
            this.lblMode.Text = TextResourceUtils.GetResourceByResourceName("Mode");
            this.lblGuest.Text = TextResourceUtils.GetResourceByResourceName("Guest");
            this.lblInfo.Text = TextResourceUtils.GetResourceByResourceName("Information");
            this.btnReportPrb.Text = TextResourceUtils.GetResourceByResourceName("Report a problem");
            this.btnLogOut.Text = TextResourceUtils.GetResourceByResourceName("Logout");
            this.btnMergeAcc.Text = TextResourceUtils.GetResourceByResourceName("MergeAccount");            
            this.btnCopyRight.Text = TextResourceUtils.GetResourceByResourceName("Copyright");
            this.btnAbout.Text = TextResourceUtils.GetResourceByResourceName("AboutiTextViewer");
            this.btnHelp.Text = TextResourceUtils.GetResourceByResourceName("Help");
            this.btnPrivacyPolicy.Text = TextResourceUtils.GetResourceByResourceName("PrivacyPolicy");

            // Must come after the generic MergeAccount lookup, since it overwrites that text for
            // Taltavik only.
            if (DocConfigValue.GetTargetDoc() == Target.Taltavik)
            {
                this.btnMergeAcc.Text = TextResourceUtils.GetResourceByResourceName("MergeAccount_Taltavik");
            }
        }
        private void btnLogOut_Click(object sender, EventArgs e)
        {
            // The event carries the localized button text, so the logged action varies with the UI
            // language.
            sendSelectionAtMenuSettingEvent((sender as Button).Text);
            string logoutTitle = TextResourceUtils.GetResourceByResourceName("LogoutTitle");
            string logoutMessage = TextResourceUtils.GetResourceByResourceName("LogoutMessage");
            CustomControl.frmConfirmYesNo frm = new CustomControl.frmConfirmYesNo(logoutTitle, logoutMessage);
            
            if (frm.ShowDialog() == DialogResult.OK)
            {
                Form fViewer = null;
                // Only the first form named frmViewer is kept. It is closed after the loop,
                // because closing it inside the loop would change OpenForms while it is being
                // enumerated.
                foreach (Form fOpened in System.Windows.Forms.Application.OpenForms)
                {
                    if (fOpened.Name == "frmViewer")
                    {
                        fViewer = fOpened;
                        break;
                    }
                }
                if (fViewer != null)
                {
                    fViewer.Close();
                }
                
                // The button is disabled after logout so a second click cannot log out again
                // before the subscriber reacts.
                AccountManager.Logout();
                btnLogOut.Enabled = false;

                // The original sender and args are passed on; the event fires only when the user
                // confirms.
                onItemClick?.Invoke(sender, e);
            }
        }
        
        private void frmSetings_Load(object sender, EventArgs e)
        {
            // Signed-in users see their login ID from the first stored session row, read inside
            // SafeCall. Guests get both labels hidden instead.
            if (SessionManager.IsGuest == false)
            {
                lblMode.Text = TextResourceUtils.GetResourceByResourceName("loginIDLabel");
                DataContextService.SafeCall(() =>
                {
                    lblGuest.Text = DBHelper.GetCurrentContext().DBSessions.First().LoginID;
                });
            }
            else
            {
                lblMode.Visible = false;
                lblGuest.Visible = false;
            }
            // Subscribes to a static system event on each Load, so the form is re-centered on
            // screen when user preferences change.
            Microsoft.Win32.SystemEvents.UserPreferenceChanging += new Microsoft.Win32.UserPreferenceChangingEventHandler(SystemEvents_UserPreferenceChanging);
        }

        private void SystemEvents_UserPreferenceChanging(object sender, Microsoft.Win32.UserPreferenceChangingEventArgs e)
        {
            this.CenterToScreen();
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            sendSelectionAtMenuSettingEvent((sender as Button).Text);
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }

        private void btnReportPrb_Click(object sender, EventArgs e)
        {
            sendSelectionAtMenuSettingEvent((sender as Button).Text);
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            // Builds a mailto URI in which %0A encodes a line break, so the body starts with blank
            // lines followed by device, OS and app version lines.
            proc.StartInfo.FileName = "mailto:helpdesk@vendor.example" +
                                      "?subject=Inquire about DocDrive&body=%0A%0A%0A%0ADevice : Windows%0AOS : " + Environment.OSVersion.ToString() +
                                       "%0AApp version : " + DocDrive_Windows.DocConfig.DocConfigValue.getAppVersion();
            // Starting a mailto URI hands it to the default mail handler through the shell.
            proc.Start();
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            sendSelectionAtMenuSettingEvent((sender as Button).Text);
            // Opens the page in the default browser through the shell.
            System.Diagnostics.Process.Start("http://publisher.example/product.html");
        }
        private void btnPrivacyPolicy_Click(object sender, EventArgs e)
        {
            sendSelectionAtMenuSettingEvent((sender as Button).Text);
            System.Diagnostics.Process.Start("http://www.publisher.example/individual.php");
        }

        /// <summary>
        /// Raised only by btnLogOut_Click after a confirmed logout.
        /// </summary>
        public delegate void OnItemClick(object sender, EventArgs e);
        public event OnItemClick onItemClick;

        private void btnMergeAcc_Click(object sender, EventArgs e)
        {
            sendSelectionAtMenuSettingEvent((sender as Button).Text);
            // Passes this form to the merge dialog, which is shown modally over it.
            frmMergeAcc frm = new frmMergeAcc(this);
            frm.ShowDialog();
        }

        private void btnCopyRight_Click(object sender, EventArgs e)
        {
            sendSelectionAtMenuSettingEvent((sender as Button).Text);
            frmCopyright frmShowCopyright = new frmCopyright();
            frmShowCopyright.ShowDialog();
        }
        private void metroButton1_Click(object sender, EventArgs e)
        {
            sendSelectionAtMenuSettingEvent((sender as Button).Text);
            new frmUserGuild().ShowDialog();
        }

        /// <summary>
        /// Publishes two events through the aggregator for each button press: an analytics event
        /// and a log record. Both carry SELECTED_BUTTON plus the button text.
        /// </summary>
        void sendSelectionAtMenuSettingEvent(string controlText)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = DocConfig.HitType.@event,
                Action = GAEventAction.SELECTED_BUTTON + controlText,
                Category = GAEventCategory.SELECTION_AT_MENU_SETTING,
                Label = GAEventLabel.NULL,
                Value = null
            });
            // The log record takes login and org code from the current session, stamps the time in
            // UTC using DATE_FORMAT, and leaves unrelated fields as empty strings.
            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocDrive_Windows.DocConfig.DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECTION_AT_MENU_SETTING,
                Event = GAEventAction.SELECTED_BUTTON + controlText,
                os_version = DocDrive_Windows.DocConfig.DocConfigValue.getOSVersion(),
                app_version = DocDrive_Windows.DocConfig.DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = "",
                filter_name = "",
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
        }
    }
}
