using System;
using System.IO;

namespace Evviria
{
    internal sealed partial class File
    {
        /// <summary>Create a File with Stream.</summary>
        /// <param name="stream">A IO stream.</param>
        public void Create(System.IO.Stream stream)
        {
            if (null == stream)
            {
                Import.Function.Util_SetErrorCodeFromGSDK(-9);
                return ;
            }
            CreateGSDKFile(stream);
        }

        /// <summary>Create a File with FileInfo.</summary>
        /// <param name="file">A IO FileInfo.</param>
        public void Create(System.IO.FileInfo file)
        {
            if (null == file)
            {
                Import.Function.Util_SetErrorCodeFromGSDK(-9);
                return ;
            }
            CreateGSDKFile(file);
        }

        /*access to gsdk native file handle*/
        public Int64 pointer { get { return m_handle; } set { m_handle = value; } }

        public unsafe File()
        {
            m_handle = 0;
            m_pFileRW = null;
        }

        private Int64 m_handle;
        private unsafe CFS_FileHandler* m_pFileRW;
    }
}
