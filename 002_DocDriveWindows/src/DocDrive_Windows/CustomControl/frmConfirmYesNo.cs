using System.Drawing;
using System.Windows.Forms;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Utils;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Message dialog with a title and a message: OK and Cancel, or only OK (okOnly).
    /// ShowDialog returns DialogResult.OK for OK.
    /// </summary>
    public class frmConfirmYesNo : CustomMetroForm
    {
        public Button btnOK;
        public Button btnCancel;
        private Label lblMessage;

        public frmConfirmYesNo(string title, string message) : this(title, message, false)
        {
        }

        public frmConfirmYesNo(string title, string message, bool okOnly)
        {
            Text = title;
            Icon = FormFactory.GetIconOfTarger();
            ClientSize = new Size(400, 173);
            Resizable = false;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            lblMessage = new Label { Text = message, AutoSize = false, TextAlign = ContentAlignment.MiddleCenter, Location = new Point(20, 60), Size = new Size(360, 60), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(100, 30), ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            btnCancel = new Button { Text = TextResourceUtils.GetResourceByResourceName("Cancel"), DialogResult = DialogResult.Cancel, Size = new Size(100, 30), ForeColor = Color.White, FlatStyle = FlatStyle.Flat, Visible = !okOnly };
            if (okOnly)
            {
                btnOK.Location = new Point((ClientSize.Width - btnOK.Width) / 2, 130);
            }
            else
            {
                btnOK.Location = new Point(ClientSize.Width / 2 - btnOK.Width - 10, 130);
                btnCancel.Location = new Point(ClientSize.Width / 2 + 10, 130);
            }
            Controls.Add(lblMessage);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = okOnly ? btnOK : btnCancel;
            ControlsUtils.InitColorButton(this);
        }
    }
}
