using System.Windows.Forms;
using DocDrive_Windows.Model;
using DocDrive_Windows.DocConfig;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Interface IControls.
    /// </summary>
    interface IControl
    {
        /// <summary>
        /// Root Control.
        /// </summary>
        Control Root { get; set; }

    }
}
