using System;

namespace Evviria.PDF.Annotations
{
    /// <summary>
    /// The color of annotation icon.
    /// </summary>
    public sealed class ShadingColor
    {
        private UInt32 m_firstColor;      //The ARGB shading color
        public UInt32 FirstColor
        {
            get { return m_firstColor; }
            set { m_firstColor = value; }
        }
        private UInt32 m_secondColor;     //The ARGB shading color
        public UInt32 SecondColor
        {
            get { return m_secondColor; }
            set { m_secondColor = value; }
        }
    }
}
