/*
 * Holds a list of field names and a hide flag for a hide action.
 */
using System.Collections.Generic;

namespace Evviria.PDF
{
    /// <summary>
    /// Data of a hide action.
    /// </summary>
    public sealed class HideAction
    {
        private List<string> m_fields;
        private bool m_hide;

        public HideAction(List<string> fields, bool hide)
        {
            m_fields = null;
            // The constructor copies the list, so later edits by the caller do not reach it, while
            // the Fields setter stores the given list as is. A null list stays null.
            if (null != fields)
            {
                m_fields = new List<string>(fields);
            }
            m_hide = hide;
        }

        public List<string> Fields
        {
            get { return m_fields; }
            set { m_fields = value; }
        }

        public bool Hide
        {
            get { return m_hide; }
            set { m_hide = value; }
        }
    }
}
