/*
 * Describes a jump target as a page index, a zoom mode and a list of float parameters. GotoAction,
 * RemoteGotoAction and EmbeddedGotoAction carry this data.
 */
using System.Collections.Generic;

namespace Evviria.PDF
{
    /// <summary>
    /// A destination in a document: a page, a zoom mode and its parameters.
    /// </summary>
    public sealed class Destination
    {
        private int m_pageIndex;
        private ZoomMode m_zoomMode;
        private List<float> m_params;

        public Destination(int pageIndex, ZoomMode zoomMode, List<float> @params)
        {
            m_pageIndex = pageIndex;
            m_zoomMode = zoomMode;
            m_params = null;
            // The list is copied, so later edits to the caller's list do not reach this object,
            // and null stays null. The Params setter, by contrast, stores the given list itself.
            if (null != @params)
            {
                m_params = new List<float>(@params);
            }
        }

        public int PageIndex
        {
            get { return m_pageIndex; }
            set { m_pageIndex = value; }
        }

        public ZoomMode ZoomMode
        {
            get { return m_zoomMode; }
            set { m_zoomMode = value; }
        }

        public List<float> Params
        {
            get { return m_params; }
            set { m_params = value; }
        }
    }
}
