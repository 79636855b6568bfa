namespace Evviria
{
    public sealed class PointF
    {
        private float m_x;
        private float m_y;
        /// <summary>
        /// Constructor. Creates a new PointF with the given coordinates.
        /// </summary>
        /// <param name="x">The X-coordinate vectors. Unit: PDF position</param>
        /// <param name="y">The Y-coordinate vectors. Unit: PDF position</param>
        public PointF(float x, float y)
        {
            m_x = x;
            m_y = y;
        }
        /// <summary>
        /// Default constructor. The X is 0.0f, and Y is 0.0f.
        /// </summary>
        public PointF()
        {
            m_x = 0.0f;
            m_y = 0.0f;
        }
        /// <summary>
        /// Get the X-coordinate vectors.
        /// </summary>
        public float X
        {
            get { return m_x; }
            set { m_x = value; }
        }
        /// <summary>
        /// Get the Y-coordinate vectors.
        /// </summary>
        public float Y
        {
            get { return m_y; }
            set { m_y = value; }
        }


    }
}
