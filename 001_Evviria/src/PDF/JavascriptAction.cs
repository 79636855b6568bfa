/*
 * Holds the script text of a JavaScript action as a plain string, stored as given with no null or
 * empty check.
 */
namespace Evviria.PDF
{
    /// <summary>
    /// Data of a JavaScript action.
    /// </summary>
    public sealed class JavascriptAction
    {
        private string m_javascript;

        public JavascriptAction(string javascript)
        {
            m_javascript = javascript;
        }

        public string Javascript
        {
            get { return m_javascript; }
            set { m_javascript = value; }
        }
    }
}
