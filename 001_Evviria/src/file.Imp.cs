using System;
using System.IO;

namespace Evviria
{
    internal sealed partial class File
    {
        // An engine file read through the stream's own Length/Seek/Read; the engine releases the
        // handler (and with it the stream's handle) when the file is released.
        private unsafe void CreateGSDKFile(System.IO.Stream stream)
        {
            _FSCRT_FILEHANDLER handler;
            m_pFileRW = Import.Function.Util_CreateFileHandler(stream, &handler);
            if (null == m_pFileRW)
            {
                Import.Function.Util_SetErrorCodeFromGSDK(-5);
                return;
            }

            _FSCRT_FILE* file = null;
            int ret = Import.Function.FSCRT_File_Create(&handler, &file);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret)
            {
                Import.Function.ReleaseFileHandler(m_pFileRW, 1U);
                m_pFileRW = null;
                return;
            }

            m_handle = (Int64)file;
        }

        // An engine file opened by path: mode 1 reads an existing file.
        private unsafe void CreateGSDKFile(System.IO.FileInfo fileInfo)
        {
            m_handle = CreateFromFileName(fileInfo.FullName, 1U);
        }

        // mode 1 reads an existing file, mode 2 creates (or truncates) one to write.
        internal static unsafe Int64 CreateFromFileName(string path, uint mode)
        {
            BStrHandle name;
            Import.Function.InitBStrFromString(&name, path);
            _FSCRT_FILE* file = null;
            int ret = Import.Function.FSCRT_File_CreateFromFileName((_FSCRT_BSTR*)&name, mode, &file);
            Import.Function.ClearBStr(&name);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? (Int64)file : 0;
        }
    }
}
