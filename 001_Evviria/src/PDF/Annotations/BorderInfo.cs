using System;
using System.Collections.Generic;


using System.Runtime.CompilerServices;
namespace Evviria.PDF.Annotations
{
    /// <summary>
    /// Description of a border style for an annotation
    /// </summary>
    public sealed class BorderInfo
    {
        private UInt32 m_color;
        private float m_width;
        private BorderStyle m_style;
        private float m_intensity;
        private float m_dashPhase;
        private List<float> m_dashPatterns;
        /// <summary>
        /// Constructor. Creates a new BorderInfo.
        /// </summary>
        /// <param name="color">The border color.</param>
        /// <param name="width">The width.</param>
        /// <param name="style">The border style.</param>
        /// <param name="intensity">Cloud intensity parameter; meaningful only if the style is Cloud.</param>
        /// <param name="dashPhase">Dash phase parameter; meaningful only if the style is Dash.</param>
        /// <param name="dashPatterns">Dash patterns; meaningful only if the style is Dash. The list is copied.</param>
        public BorderInfo(UInt32 color,float width,BorderStyle style,float intensity,float dashPhase,List<float> dashPatterns)
        {
            m_color = color;
            m_width = width;
            m_style = style;
            m_intensity = intensity;
            m_dashPhase = dashPhase;
            if (null!= dashPatterns)
            {
                m_dashPatterns = new List<float>(dashPatterns);
            }
            else
            {
                m_dashPatterns = null;
            }
        }
       
        /// <summary>
        /// Get border's color. 
        /// </summary>
        public UInt32 Color
        {
            get { return m_color; }
            set { m_color = value; }
        }
        /// <summary>
        /// Get the width of the border.
        /// </summary>
        public float Width
        {
            get { return m_width; }
            set { m_width = value; }
        }
        /// <summary>
        /// <para><see cref="Evviria.PDF.Annotations.BorderStyle"/></para>
        /// </summary>
        public BorderStyle Style
        {
            get { return m_style; }
            set { m_style = value; }
        }
        /// <summary>
        /// Get the intensity of border.
        /// </summary>
        public float CloudIntensity
        {
            get { return m_intensity; }
            set { m_intensity = value; }
        }

        public float DashPhase
        {
            get { return m_dashPhase; }
            set { m_dashPhase = value; }
        }
        /// <summary>
        /// Get dash patterns; meaningful only if the style is Dash.
        /// </summary>
        public List<float> DashPatterns
        {
            get { return m_dashPatterns; }
            set { m_dashPatterns = value; }
        }

    }
}
