/*
 * Plain holder for an embedded go-to action, one of the types Action.actionData may hold. It keeps
 * the head of an EmbeddedGotoActionTarget chain, an Attachment, a Destination, a destination name
 * and a new-window flag.
 */
namespace Evviria.PDF
{
    /// <summary>
    /// Data of an embedded go-to action.
    /// </summary>
    public sealed class EmbeddedGotoAction
    {
        private EmbeddedGotoActionTarget m_target;
        private Attachment m_attachment;
        private Destination m_destData;
        private string m_destName;
        private bool m_newWindow;

        /// <summary>
        /// Every argument is stored as given, with no copies or null checks, so the caller's target
        /// chain and Destination remain shared with this object.
        /// </summary>
        public EmbeddedGotoAction(EmbeddedGotoActionTarget target, Attachment attachment, Destination destData, string destName, bool newWindow)
        {
            m_target = target;
            m_attachment = attachment;
            m_destData = destData;
            m_destName = destName;
            m_newWindow = newWindow;
        }

        public EmbeddedGotoActionTarget Target
        {
            get { return m_target; }
            set { m_target = value; }
        }

        public Attachment Attachment
        {
            get { return m_attachment; }
            set { m_attachment = value; }
        }

        public Destination DestData
        {
            get { return m_destData; }
            set { m_destData = value; }
        }

        public string DestName
        {
            get { return m_destName; }
            set { m_destName = value; }
        }

        public bool NewWindow
        {
            get { return m_newWindow; }
            set { m_newWindow = value; }
        }
    }
}
