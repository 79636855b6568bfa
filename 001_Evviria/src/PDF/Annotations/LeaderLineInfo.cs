namespace Evviria.PDF.Annotations
{
    /// <summary>
    /// Leader line information.
    /// </summary>
    public sealed class LeaderLineInfo
    {
        private float m_length;
        private float m_extension;
        private float m_offset;
        /// <summary>
        /// Constructor. Creates a LeaderLineInfo.
        /// </summary>
        /// <param name="length">The length of leader line.</param>
        /// <param name="extension">The length of leader line extensions.</param>
        /// <param name="offset">The length of leader line offsets.</param>
        public LeaderLineInfo(float length,float extension,float offset)
        {
            m_length = length;
            m_extension = extension;
            m_offset = offset;
        }
       
        /// <summary>
        /// Get the length of leader line. 
        /// </summary>
        public float Length
        {
            get { return m_length; }
            set { m_length = value; }
        }
        /// <summary>
        /// Get the length of leader line extensions.
        /// </summary>
        public float Extension
        {
            get { return m_extension; }
            set { m_extension = value; }
        }
        /// <summary>
        /// Get the length of leader line offsets.
        /// </summary>
        public float Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }
    }
}
