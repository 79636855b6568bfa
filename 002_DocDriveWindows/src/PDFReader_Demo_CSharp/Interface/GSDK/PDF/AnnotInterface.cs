using System;
using System.Runtime.InteropServices;

namespace PDFReader_Demo_CSharp.Interface.GSDK.PDF
{
    internal class AnnotInterface
    {
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SetAnnotProperties(IntPtr annot);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SetAnnotBorder(IntPtr annot);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_AnnotResetAP(IntPtr annot);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SetHighlightAnnotProperties(IntPtr annot, float left, float top, float right, float bottom);
    }
}
