/*
 * Holds the field names and an integer flags value of a reset-form action.
 */
using System;
using System.Collections.Generic;

namespace Evviria.PDF
{
    /// <summary>
    /// Data of a reset-form action.
    /// </summary>
    public sealed class ResetFormAction
    {
        private List<string> m_fields;
        private int m_flags;

        /// <summary>
        /// Unlike HideAction, this constructor does not copy the fields list. The caller's list is
        /// kept, so adding to it afterwards also changes this action.
        /// </summary>
        public ResetFormAction(List<string> fields, int flags)
        {
            m_fields = fields;
            m_flags = flags;
        }

        public List<string> Fields
        {
            get { return m_fields; }
            set { m_fields = value; }
        }

        public int Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }
    }
}
