using System;

namespace Evviria.PDF
{
    /// <summary>
    /// A class describing a default appearance.
    /// </summary>
    public sealed class DefaultAppearance
    {
        private UInt32 m_flags;
        private Font m_font;
        private float m_fontSize;
        private UInt32 m_textColor;
        private Matrix m_textMatrix;


        public DefaultAppearance(UInt32 flags, Font font, float fontsize, UInt32 textcolor, Matrix matrix)
        {
            m_flags = flags;
            m_font = font;
            m_fontSize = fontsize;
            m_textColor = textcolor;
            m_textMatrix = matrix;
        }

        /// <summary>
        /// Get the flags of default appearance. 
        /// </summary>
        ///<para><see cref="Evviria.PDF.DefaultAppearanceFlags"/></para>
        public UInt32 Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }
        /// <summary>
        /// Get the font object <see cref="Evviria.Font"/>.
        /// </summary>
        public Font Font
        {
            get { return m_font; }
            set { m_font = value; }
        }
        /// <summary>
        /// Get the font size. The units for font size are PDF points.
        /// </summary>
        public float FontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }
        /// <summary>
        /// Get the text color that will be used when display or print. 
        /// </summary>
        public UInt32 TextColor
        {
            get { return m_textColor; }
            set { m_textColor = value; }
        }
        /// <summary>
        /// Get the text display matrix.
        /// </summary>
        public Matrix TextMatrix
        {
            get { return m_textMatrix; }
            set { m_textMatrix = value; }
        }
    }
}
