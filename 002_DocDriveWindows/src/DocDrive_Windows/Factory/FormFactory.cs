using System.Drawing;
using System.Windows.Forms;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.Login;
using DocDrive_Windows.UI.Main.Viewer;

namespace DocDrive_Windows.Factory
{
    /// <summary>
    /// Hands out the program's main windows, one of each: login, bookshelf and viewer. A window
    /// that has been closed (disposed) or released is made anew on the next request. Also gives the
    /// window icon of the build's target.
    /// </summary>
    public static class FormFactory
    {
        private static frmLogin _loginForm;
        private static frmBookShelfUI _bookShelfForm;
        private static frmViewer _bookViewerForm;
        private static Form _currentForm;
        private static Icon _icon;

        /// <summary>The main window the user worked in last (SwitchForm).</summary>
        public static Form CurrentForm
        {
            get { return _currentForm; }
        }

        public static Form GetLoginForm()
        {
            if (_loginForm == null || _loginForm.IsDisposed)
            {
                _loginForm = new frmLogin();
            }
            return _loginForm;
        }

        /// <summary>
        /// The bookshelf window; a new one is built with bookShelf when given, else it loads the
        /// shelves itself.
        /// </summary>
        public static Form GetBookShelfForm(BookShelfResponse bookShelf = null)
        {
            if (_bookShelfForm == null || _bookShelfForm.IsDisposed)
            {
                _bookShelfForm = bookShelf != null ? new frmBookShelfUI(bookShelf) : new frmBookShelfUI();
                // After a sign-in the hidden login form is still the main window: it closes with the bookshelf.
                _bookShelfForm.FormClosed += (sender, e) => { if (_loginForm != null && !_loginForm.Visible) _loginForm.Close(); };
            }
            return _bookShelfForm;
        }

        public static Form GetBookViewerForm()
        {
            if (_bookViewerForm == null || _bookViewerForm.IsDisposed)
            {
                _bookViewerForm = new frmViewer();
            }
            return _bookViewerForm;
        }

        /// <summary>The viewer is closing: the next GetBookViewerForm makes a new one.</summary>
        public static void ReleaseBookViewForm()
        {
            if (_currentForm == _bookViewerForm)
            {
                _currentForm = null;
            }
            _bookViewerForm = null;
        }

        /// <summary>A video window is closing: it is no longer the current window.</summary>
        public static void ReleaseVideoForm()
        {
            if (_currentForm is frmVideo)
            {
                _currentForm = null;
            }
        }

        /// <summary>Records the window the user has switched to.</summary>
        public static void SwitchForm(Form form)
        {
            _currentForm = form;
        }

        /// <summary>Window icon of the target: made from the target's logo.</summary>
        public static Icon GetIconOfTarger()
        {
            if (_icon == null)
            {
                Image logo;
                switch (DocConfigValue.GetTargetDoc())
                {
                    case Target.eTextService:
                        logo = Properties.Resources.loginlogo_etextservice;
                        break;
                    case Target.TorsaRo:
                        logo = Properties.Resources.loginlogo_torsaro;
                        break;
                    case Target.Taltavik:
                        logo = Properties.Resources.loginlogo_taltavik;
                        break;
                    default:
                        logo = Properties.Resources.login_logo;
                        break;
                }
                using (Bitmap bitmap = new Bitmap(logo, 32, 32))
                {
                    _icon = Icon.FromHandle(bitmap.GetHicon());
                }
            }
            return _icon;
        }
    }
}
