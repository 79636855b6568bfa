using System;
using System.Runtime.InteropServices;

namespace PDFReader_Demo_CSharp.Interface.GSDK.PDF
{
    internal class FormFillerInterface
    {
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_BeginFormFiller(IntPtr form, ref IntPtr formFiller, IntPtr clientData);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SetFormFillerHighlightColor(IntPtr formFiller, int fieldType, int color);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ShowFormFillerHL(IntPtr formFiller, bool show);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_EndFormFiller(IntPtr formFiller);
    }
}
