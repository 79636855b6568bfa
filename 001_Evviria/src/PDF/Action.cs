using System;

namespace Evviria.PDF
{
    /// <summary>
    /// Base class for different actions.
    /// </summary>
    public sealed class Action
    {
        private ActionType m_type;

        private Object m_actionData;

        public Action()
        {
            m_type = ActionType.Unsupported;
        }

        /// <summary>
        /// Get action type.
        /// </summary>
        public ActionType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// Get data pointer depending on action type.
        /// </summary>
        /// <para><see cref="Evviria.PDF.JavascriptAction"/></para>
        /// <para><see cref="Evviria.PDF.RemoteGotoAction"/></para>
        /// <para><see cref="Evviria.PDF.GotoAction"/></para>
        /// <para><see cref="Evviria.PDF.LaunchAction"/></para>
        /// <para><see cref="Evviria.PDF.EmbeddedGotoAction"/></para>
        /// <para><see cref="Evviria.PDF.URIAction"/></para>
        /// <para><see cref="Evviria.PDF.HideAction"/></para>
        /// <para><see cref="Evviria.PDF.NamedAction"/></para>
        /// <para><see cref="Evviria.PDF.SubmitFormAction"/></para>
        /// <para><see cref="Evviria.PDF.ResetFormAction"/></para>
        /// <para><see cref="Evviria.PDF.ImportDataAction"/></para>
        public Object actionData
        {
            get { return m_actionData; }
            set { m_actionData = value; }
        }

    }
}
