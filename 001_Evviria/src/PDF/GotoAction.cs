/*
 * Wraps a single Destination for a go-to action; the constructor and the setter keep the caller's
 * Destination object itself, not a copy.
 */
namespace Evviria.PDF
{
    /// <summary>
    /// Data of a go-to action.
    /// </summary>
    public sealed class GotoAction
    {
        private Destination m_destination;

        public GotoAction(Destination destination)
        {
            m_destination = destination;
        }

        public Destination destination
        {
            get { return m_destination; }
            set { m_destination = value; }
        }
    }
}
