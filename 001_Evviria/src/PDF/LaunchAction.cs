/*
 * Holds the data of a launch action: an Attachment, four strings (file name, default path,
 * operation and parameters) and a new-window flag. Nothing here checks which fields are set, so
 * any combination can be built, including one where every value is null.
 */
namespace Evviria.PDF
{
    /// <summary>
    /// Data of a launch action.
    /// </summary>
    public sealed class LaunchAction
    {
        private Attachment m_attachment;
        private string m_fileName;
        private string m_defaultPath;
        private string m_operation;
        private string m_parameters;
        private bool m_newWindow;

        /// <summary>
        /// Arguments are stored without copying, so the Attachment remains the caller's object and
        /// shares its native pointer.
        /// </summary>
        public LaunchAction(Attachment attachment, string fileName, string defaultPath, string operation, string parameters, bool newWindow)
        {
            m_attachment = attachment;
            m_fileName = fileName;
            m_defaultPath = defaultPath;
            m_operation = operation;
            m_parameters = parameters;
            m_newWindow = newWindow;
        }

        public Attachment Attachment
        {
            get { return m_attachment; }
            set { m_attachment = value; }
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public string DefaultPath
        {
            get { return m_defaultPath; }
            set { m_defaultPath = value; }
        }

        public string Operation
        {
            get { return m_operation; }
            set { m_operation = value; }
        }

        public string Parameters
        {
            get { return m_parameters; }
            set { m_parameters = value; }
        }

        public bool NewWindow
        {
            get { return m_newWindow; }
            set { m_newWindow = value; }
        }
    }
}
