/*
 * Holds the target string and a map-position flag of a URI action, both stored as given. The
 * string is not parsed or checked, so an empty or null Url is kept.
 */
namespace Evviria.PDF
{
    /// <summary>
    /// Data of a URI action.
    /// </summary>
    public sealed class URIAction
    {
        private string m_url;
        private bool m_mapPosition;

        public URIAction(string url, bool mapPosition)
        {
            m_url = url;
            m_mapPosition = mapPosition;
        }

        public string Url
        {
            get { return m_url; }
            set { m_url = value; }
        }

        public bool MapPosition
        {
            get { return m_mapPosition; }
            set { m_mapPosition = value; }
        }
    }
}
