/*
 * Holds the Attachment of an import-data action by reference, so its native pointer stays shared
 * with the caller.
 */
namespace Evviria.PDF
{
    /// <summary>
    /// Data of an import-data action.
    /// </summary>
    public sealed class ImportDataAction
    {
        private Attachment m_attachment;

        public ImportDataAction(Attachment attachment)
        {
            m_attachment = attachment;
        }

        public Attachment Attachment
        {
            get { return m_attachment; }
            set { m_attachment = value; }
        }
    }
}
