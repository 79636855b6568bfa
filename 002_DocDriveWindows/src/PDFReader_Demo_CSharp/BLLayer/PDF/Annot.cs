/*
 * Keeps one native annotation handle and forwards each call to the matching AnnotInterface
 * function, returning its integer status unchanged. The constructor stores the handle as given, so
 * a zero handle reaches the native calls.
 */
using PDFReader_Demo_CSharp.Interface.GSDK.PDF;
using System;

namespace PDFReader_Demo_CSharp.BLLayer.PDF
{
    public class Annot
    {
        private IntPtr m_annot = IntPtr.Zero;

        public Annot(IntPtr annot)
        {
            m_annot = annot;
        }

        public int SetAnnotProperties()
        {
            return AnnotInterface.VALLARO_SetAnnotProperties(m_annot);
        }

        public int SetAnnotBorder()
        {
            return AnnotInterface.VALLARO_SetAnnotBorder(m_annot);
        }

        public int resetAp()
        {
            return AnnotInterface.VALLARO_AnnotResetAP(m_annot);
        }

        /// <summary>
        /// The highlight rectangle is passed in left, top, right, bottom order, the same order the
        /// page functions use for rectangles.
        /// </summary>
        public int SetHighLightAnnotProperties(float left, float top, float right, float bottom)
        {
            return AnnotInterface.VALLARO_SetHighlightAnnotProperties(m_annot, left, top, right, bottom);
        }
    }
}
