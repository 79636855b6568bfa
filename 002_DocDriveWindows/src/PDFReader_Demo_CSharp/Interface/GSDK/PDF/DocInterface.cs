using System;
using System.Runtime.InteropServices;

namespace PDFReader_Demo_CSharp.Interface.GSDK.PDF
{
    internal class DocInterface
    {
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_LoadPDFDocument(IntPtr file, [MarshalAs(UnmanagedType.LPStr)] string password, int flag, ref IntPtr document);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ClosePDFDocument(IntPtr document);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_CountPages(IntPtr document, ref int pageCount);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetPage(IntPtr document, int pageIndex, ref IntPtr page);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_LoadForm(IntPtr document, ref IntPtr form);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_InitiateJavaScript(IntPtr document);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_DoJavaScriptAction(IntPtr document, int trigger);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_PageLabelToPageIndex(IntPtr document, bool ignoreCase,
            [MarshalAs(UnmanagedType.LPStr)] string pageLabel, ref int pageIndex);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VALLARO_PageIndexToPageLabel(IntPtr document, int pageIndex);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_File_CreateFromFileName([MarshalAs(UnmanagedType.LPStr)] string fileName, int fileMode, ref IntPtr file);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SavePDFDocument(IntPtr document, IntPtr file, int flag, ref IntPtr progress);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ProgressRelease(IntPtr progress);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_CreateFDFDocument(int fdfType, ref IntPtr fdfDocument);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_LoadFDFDocument(IntPtr file, ref IntPtr fdfDocument);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SaveFDFDocument(IntPtr fdfDocument, IntPtr file);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_CloseFDFDocument(IntPtr fdfDocument);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_PDFDoc_ExportAnnotsToFDFDoc(IntPtr document, IntPtr fdfDocument);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_FDFDoc_ExportAnnotsToPDFDoc(IntPtr fdfDocument, IntPtr document);
    }
}
