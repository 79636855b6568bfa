using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.IO;

namespace Evviria
{
  namespace PDF
  {
    /// <summary>A PDF document object.</summary>
    public sealed partial class Document
    {
        /// <summary> Close the PDF document and release all resource.</summary>
        public unsafe void Close()
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return ;
            }

            unsafe
            {
                _FSCRT_FILE* file;
                _FSPDF_ATTACHMENTS* pAttachments;
                int ret;

                pAttachments = (_FSPDF_ATTACHMENTS*)m_attachments;
                if (null != pAttachments)
                {
                    Import.Function.FSPDF_Attachments_Release(pAttachments);
                    m_attachments = null;
                }

                ret = Import.Function.FSPDF_Doc_Close(pointer);
                Import.Function.Util_SetErrorCodeFromGSDK(ret);
                if (0 == ret)
                {
                    file = (_FSCRT_FILE*)m_file;
                    if (null != file)
                    {
                        Import.Function.FSCRT_File_Release(file);
                        m_file = null;
                    }

                    pointer = 0;
                }
            }
        }
        /// <summary>Create a file attachment on an existing PDF document.</summary>
        /// <param name="fileInfo">The File to be attached to the PDF document object.</param>
        /// <param name="index">The index the attachment file owning in PDF document's attachments collection. Valid range: from 0 to the number of document's attachments.</param>
        /// <param name="isEmbedded">Whether or not the attachment file is embedded, for the normal file attachment, it's often set to be <c>true</c>.</param>
        /// <returns>The attachment.</returns>
        public Attachment CreateAttachment(System.IO.FileInfo fileInfo, int index, [MarshalAs(UnmanagedType.U1)] bool isEmbedded)
        {
            return CreateAttachmentImp(fileInfo, index, isEmbedded);
        }

        /// <summary> Get the native GSDK document handle.</summary>
        /// <returns>The document handle.</returns>
        public Int64 pointer
        {
            get { return m_handle; }
            set { m_handle = value; }
        }
        /// <summary>Load a page from a PDF document.</summary>
        /// <param name="index">The zero-based index of the page.Valid range: from 0 to (the number of document's pages - 1).</param>
        /// <param name="loadFlag">Page active flags. For details, please refer to the definition starting with "e_Load" in <paramref name="enum\_LoadType">enum&#95;LoadType</paramref>.</param>
        /// <param name="pause">A pause callback which is used when loading a huge page. If the application does not need to pause the parsing process, it can be null.</param>
        /// <returns>
        /// If the function succeeds, it returns a page object.
        /// <para>If the function fails, it returns null.</para>
        /// </returns>
        public unsafe Page LoadPage(int index, UInt32 loadFlag, Pause pause)
        {
            if ((loadFlag & 2u) != 0)
            {
                int ret = Import.Function.FSPDF_Page_LoadAnnots(0);
                Import.Function.Util_SetErrorCodeFromGSDK(ret);
                if (-9 != ret)
                {
                    return null;
                }
            }
            return LoadPageImp(index, loadFlag, pause);
        }

        private Int64 m_handle = 0;
        private unsafe _FSCRT_FILE* m_file;
        private unsafe _FSPDF_ATTACHMENTS* m_attachments;
    }
  }
}
