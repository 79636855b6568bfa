namespace Evviria
{
    public sealed class RectF
    {
        private float m_left;         
        private float m_top;             
        private float m_right;            
        private float m_bottom;
        /// <summary>
        /// Constructor. Creates a new RectF with the given coordinates.
        /// </summary>
        /// <param name="left">Rectangle left. It represents the distance between left line and y-axis. Unit: PDF position</param>
        /// <param name="top">Rectangle top. It represents the distance between top line and x-axis. Unit: PDF position</param>
        /// <param name="right">Rectangle right. </param>
        /// <param name="bottom">Rectangle bottom.</param>
        public RectF(float left, float top, float right, float bottom)
        {
            m_left = left;
            m_top = top;
            m_right = right;
            m_bottom = bottom;
        }
        /// <summary>
        /// Default constructor. The left is 0.0f, top is 0.0f, right is 0.0f, and bottom is 0.0f.
        /// </summary>
        public RectF()
        {
            m_left = 0.0f;
            m_top = 0.0f;
            m_right = 0.0f;
            m_bottom = 0.0f;
        }
        /// <summary>
        /// Get the left coordinate of target rectangle
        /// </summary>
        public float Left
        {
            get { return m_left; }
            set { m_left = value; }
        }
        /// <summary>
        /// Get the top coordinate of target rectangle
        /// </summary>
        public float Top
        {
            get { return m_top; }
            set { m_top = value; }
        }
        /// <summary>
        /// Get the right coordinate of target rectangle
        /// </summary>
        public float Right
        {
            get { return m_right; }
            set { m_right = value; }
        }
        /// <summary>
        /// Get the bottom coordinate of target rectangle
        /// </summary>
        public float Bottom
        {
            get { return m_bottom; }
            set { m_bottom = value; }
        }
    }
}
