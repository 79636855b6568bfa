/*
 * Shows the About page in an embedded web browser. The page is loaded when the form opens, from
 * the URL that APIManager supplies.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Utils;
using DocDrive_Windows.WebAPI;
using System;
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.Setting
{
    public partial class frmAbout : CustomMetroForm
    {
        public frmAbout()
        {
            InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.Icon = FormFactory.GetIconOfTarger();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            string url = APIManager.GetAboutURL();
            // A null or empty URL shows a message and closes the form instead of navigating.
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    webBrowser.Navigate(url);
                }
                catch (Exception ex)
                {
                    // If Navigate throws, its message is shown and the form closes.
                    MessageBox.Show(ex.Message);
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show("Can't load page");
                this.Close();
            }
        }
    }
}
