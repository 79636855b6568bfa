/*
 * Exposes the native library's calls from CRTInterface as static methods, and adds one instance
 * path that turns a .NET Stream into a native file handle. openFileBySteam calls WriteToFile up to
 * three times and passes the first non-zero result to VALLARO_Create_FSCRT_File. Each attempt gets
 * a native stream object and copies the Stream into it in 10000-byte chunks through a pinned
 * buffer. While copying, it polls the shared DownloadAll.Instance.isInterrupted flag and aborts
 * the native data when the flag is set.
 */
using DocDrive_Windows.Utils.Download;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace PDFReader_Demo_CSharp.BLLayer
{
    internal class Base
    {
        public static int createMgr(bool useDefMgr)
        {
            return Interface.GSDK.CRTInterface.VALLARO_CreateMgr(useDefMgr);
        }

        public static int unlockLibrary(string strLicenseID, string strUnlockCode)
        {
            return Interface.GSDK.CRTInterface.VALLARO_UnlockLibrary(strLicenseID, strUnlockCode);
        }

        public static void finalizeLibrary()
        {
            Interface.GSDK.CRTInterface.VALLARO_FinalizeLibrary();
        }

        public static int getLicenseType(ref int type)
        {
            return Interface.GSDK.CRTInterface.VALLARO_LicenseGetType(ref type);
        }

        public static int initPDFModule()
        {
            return Interface.GSDK.CRTInterface.VALLARO_InitPDFModule();
        }

        public static int finalizePDFModule()
        {
            return Interface.GSDK.CRTInterface.VALLARO_FinalizePDFModule();
        }

        public static IntPtr openFileW_win(string strFileName)
        {
            return Interface.GSDK.CRTInterface.VALLARO_OpenFileW_Win(strFileName);
        }

        /// <summary>
        /// Returns IntPtr.Zero in three cases: the stream is empty, all three copy attempts fail,
        /// or the native file cannot be created from the copied data. The stream must support
        /// Length and Position.
        /// </summary>
        public IntPtr openFileBySteam(Stream memStream)
        {
            if (memStream.Length <= 0)
            {
                return IntPtr.Zero;
            }
            IntPtr Temp = IntPtr.Zero;
            // Counts down 3, 2, 1, so at most three attempts are made, stopping at the first
            // non-zero handle. Once the download is interrupted, every attempt returns zero.
            for (int i = 3; i > 0; i--)
            {
                Temp = WriteToFile(memStream);
                if (Temp != IntPtr.Zero)
                    break;
            }
            if (Temp != IntPtr.Zero)
            {
                IntPtr file = Interface.GSDK.CRTInterface.VALLARO_Create_FSCRT_File(Temp);
                if (file != IntPtr.Zero)
                {
                    return file;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Rewinds the stream to 0 and copies all of it into a native stream object, which it
        /// returns. It returns IntPtr.Zero if interrupted or if the bytes read differ from the
        /// stream's Length.
        /// </summary>
        private IntPtr WriteToFile(Stream memStream)
        {
            IntPtr data = Interface.GSDK.CRTInterface.VALLARO_GetStream();
            byte[] ReadBuf = new Byte[10000];

            byte[] writebuf = new Byte[10000];
            // ReadBuf is pinned so its address stays fixed while native code reads from it. Each
            // return path frees the handle first, which is why the interrupt branch frees it
            // before returning.
            GCHandle pinnedArray = GCHandle.Alloc(ReadBuf, GCHandleType.Pinned);
            IntPtr pointer = pinnedArray.AddrOfPinnedObject();
            memStream.Position = 0;
            int totalCount = 0; //the total count of is writed.
            int count = 0; // the write buffer len .
            while ((count = memStream.Read(writebuf, 0, writebuf.Length)) > 0)
            {
                if (DownloadAll.Instance.isInterrupted != false)
                {
                    Interface.GSDK.CRTInterface.VALLARO_AbortFileData(data);
                    pinnedArray.Free();
                    return IntPtr.Zero;
                }
                // Only the first count bytes of the pinned copy are passed on. For example, a
                // 25000-byte stream goes out as 10000, 10000 and 5000.
                writebuf.CopyTo(ReadBuf, 0);
                Interface.GSDK.CRTInterface.VALLARO_WriteToStream(data, pointer, count);
                totalCount += count;
            }
            ReadBuf = null;
            pinnedArray.Free();
            // A mismatch means Read delivered fewer or more bytes than Length reported. The
            // partial native data is then aborted, not returned.
            if (totalCount != memStream.Length && data != IntPtr.Zero)
            {
                Interface.GSDK.CRTInterface.VALLARO_AbortFileData(data);
                return IntPtr.Zero;
            }
            return data;
        }

        public static int closeFile(IntPtr file)
        {
            return Interface.GSDK.CRTInterface.VALLARO_CloseFile(file);
        }

        public static int setAppHander()
        {
            return Interface.GSDK.CRTInterface.VALLARO_SetAppHander();
        }

        public static int progressContinue(IntPtr progress)
        {
            return Interface.GSDK.CRTInterface.VALLARO_ProgressContinue(progress);
        }
    }
}
