using System;

namespace Evviria
{
    /// <summary>
    /// A class which wraps a font object.
    /// </summary>
    public sealed class Font
    {
        private Int64 m_pFontData;

        public Font() { }

        /// <summary>
        /// Release the font object.
        /// </summary>
        /// <returns>True means success, false means fail.</returns>
        public bool Release()
        {
            Int64 font = m_pFontData;
            if (font == 0)
            {
                Module1.gRet = ErrorCode.InvaildHandle;
                return false;
            }
            int ret = Module1.FSCRT_Font_Release(font);
            if (ret == 0)
                m_pFontData = 0;
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return ret == 0;
        }
        /// <summary>
        /// Get/Set the custom data pointer
        /// </summary>
        public Int64 pointer
        {
            get { return m_pFontData; }
            set { m_pFontData = value; }
        }
    }
}
