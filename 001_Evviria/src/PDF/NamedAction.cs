/*
 * Holds the name string of a named action. The constructor and the namedAction property write the
 * same field without validation.
 */
namespace Evviria.PDF
{
    /// <summary>
    /// Data of a named action.
    /// </summary>
    public sealed class NamedAction
    {
        private string m_namedAction;

        public NamedAction(string namedAction)
        {
            m_namedAction = namedAction;
        }

        public string namedAction
        {
            get { return m_namedAction; }
            set { m_namedAction = value; }
        }
    }
}
