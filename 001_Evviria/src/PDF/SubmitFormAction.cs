/*
 * Holds the Attachment, the list of field names and the SubmitFormFlags value of a submit-form
 * action, with no checks between them.
 */
using System;
using System.Collections.Generic;

namespace Evviria.PDF
{
    /// <summary>
    /// Data of a submit-form action.
    /// </summary>
    public sealed class SubmitFormAction
    {
        private Attachment m_attachment;
        private List<string> m_fields;
        private SubmitFormFlags m_flags;

        /// <summary>
        /// Both the Attachment and the fields list are kept by reference. A null list stays null,
        /// and later changes to the caller's list show up here.
        /// </summary>
        public SubmitFormAction(Attachment attachment, List<string> fields, SubmitFormFlags flags)
        {
            m_attachment = attachment;
            m_fields = fields;
            m_flags = flags;
        }

        public Attachment Attachment
        {
            get { return m_attachment; }
            set { m_attachment = value; }
        }

        public List<string> Fields
        {
            get { return m_fields; }
            set { m_fields = value; }
        }

        public SubmitFormFlags Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }
    }
}
