/*
 * Shows the user guide in an embedded web browser, navigating when the form loads to the URL from
 * APIManager.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Factory;
using DocDrive_Windows.WebAPI;
using System;
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.Setting
{
    public partial class frmUserGuild : CustomMetroForm
    {
        public frmUserGuild()
        {
            InitializeComponent();
            Icon = FormFactory.GetIconOfTarger();
        }

        private void frmUserGuild_Load(object sender, EventArgs e)
        {
            string url = APIManager.GetUserGuildURL();

            try
            {
                webBrowser.Navigate(url);
            }
            catch (Exception ex)
            {
                // Any exception from Navigate is shown in a message box, and the form then closes.
                MessageBox.Show(ex.Message);
                this.Close();
            }
        }
    }
}
