/*
 * Shows the bundled licence text in a read-only, scrolling multiline box, with the title taken
 * from the localized resources.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Properties;
using DocDrive_Windows.Utils;
using System;

namespace DocDrive_Windows.UI.Main.Setting
{
    public partial class frmCopyright : CustomMetroForm
    {
        public frmCopyright()
        {
            InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.Icon = FormFactory.GetIconOfTarger();
            this.Text = TextResourceUtils.GetResourceByResourceName("Copyright");
        }

        private void frmCopyright_Load(object sender, EventArgs e)
        {
            // Newlines become CRLF because the Windows text box breaks lines only on \r\n.
            this.txtCopyright.Text = Resources.license.Replace("\n", "\r\n");
        }
    }
}
