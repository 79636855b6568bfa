using System;

namespace Evviria.PDF
{
    /// <summary>
    /// A class which indicates an attachment object.
    /// </summary>
    public sealed class Attachment
    {
        private Int64 m_pAttachmentData;

        public Attachment() { }

        /// <summary>
        /// Get/Set the custom data pointer
        /// </summary>
        public Int64 pointer
        {
            get { return m_pAttachmentData; }
            set { m_pAttachmentData = value; }
        }
    }
}
