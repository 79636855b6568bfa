/*
 * Holds a remote go-to action as a file name, a destination name and a Destination object.
 */
namespace Evviria.PDF
{
    /// <summary>
    /// Data of a remote go-to action.
    /// </summary>
    public sealed class RemoteGotoAction
    {
        private string m_fileName;
        private string m_destName;
        private Destination m_destData;

        /// <summary>
        /// The Destination is kept by reference, so later changes made to it through PageIndex or
        /// Params also show up here.
        /// </summary>
        public RemoteGotoAction(string fileName, string destName, Destination destData)
        {
            m_fileName = fileName;
            m_destName = destName;
            m_destData = destData;
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public string DestName
        {
            get { return m_destName; }
            set { m_destName = value; }
        }

        public Destination DestData
        {
            get { return m_destData; }
            set { m_destData = value; }
        }
    }
}
