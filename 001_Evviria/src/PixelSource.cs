using System.Drawing.Imaging;

namespace Evviria
{
    /// <summary>
    /// A class indicating a pixel source
    /// </summary>
    public sealed class PixelSource
    {
        private PixelFormat m_format;
        private byte[] m_pixelBuffer;
        private int m_width;
        private int m_height;

        public PixelSource() { }
        /// <summary>
        /// PixelFormat of the source buffer
        /// </summary>
        public PixelFormat Format
        {
            get { return m_format; }
            set { m_format = value; }   
        }
        /// <summary>
        /// Source pixel buffer
        /// </summary>
        public byte[] PixelBuffer
        {
            get { return m_pixelBuffer; }
            set { m_pixelBuffer = value; }
        }
        /// <summary>
        /// Width of the bitmap (in pixels)
        /// </summary>
        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }
        /// <summary>
        /// Height of the bitmap (in pixels)
        /// </summary>
        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }


    }
}
