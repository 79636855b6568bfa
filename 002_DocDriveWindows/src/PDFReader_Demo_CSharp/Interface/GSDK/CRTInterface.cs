using System;
using System.Runtime.InteropServices;

namespace PDFReader_Demo_CSharp.Interface.GSDK
{
    public class CRTInterface
    {
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_CreateMgr(bool useDefMgr);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_UnlockLibrary(
            [MarshalAs(UnmanagedType.LPStr)] string licenseID,
            [MarshalAs(UnmanagedType.LPStr)] string unlockCode);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void VALLARO_FinalizeLibrary();

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_LicenseGetType(ref int type);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_InitPDFModule();

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_FinalizePDFModule();

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SetAppHander();

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VALLARO_OpenFileW_Win([MarshalAs(UnmanagedType.LPWStr)] string fileName);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VALLARO_GetStream();

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_WriteToStream(IntPtr stream, IntPtr buffer, int count);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_AbortFileData(IntPtr stream);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VALLARO_Create_FSCRT_File(IntPtr stream);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_CloseFile(IntPtr file);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ProgressContinue(IntPtr progress);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_CreateBitmap(int width, int height, int format, IntPtr buffer, int stride, ref IntPtr bitmap);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_FillBitmapRect(IntPtr bitmap, uint color, int left, int top, int right, int bottom);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetBitmapSize(IntPtr bitmap);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetBitmapBuffer(IntPtr bitmap, ref IntPtr buffer);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ReleaseBitmap(IntPtr bitmap, IntPtr buffer);
    }
}
