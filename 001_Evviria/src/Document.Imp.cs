using System;
using System.IO;

namespace Evviria
{
  namespace PDF
  {
    public sealed partial class Document
    {
        /// <summary>Load a document from a stream, read through the stream's own Read/Seek/Length.</summary>
        public bool Load(System.IO.Stream stream, string password, UInt32 flags)
        {
            File file = new File();
            file.Create(stream);
            return LoadFromFile(file, password, flags);
        }

        /// <summary>Load a document from a file path.</summary>
        public bool LoadFromFilePath(string filePath, string password = null, UInt32 flags = 0)
        {
            if (null == filePath)
            {
                Import.Function.Util_SetErrorCodeFromGSDK(-9);
                return false;
            }

            File file = new File();
            file.Create(new FileInfo(filePath));
            return LoadFromFile(file, password, flags);
        }

        private unsafe bool LoadFromFile(File file, string password, UInt32 flags)
        {
            if (0 == file.pointer)
            {
                return false;
            }

            BStrHandle pwd;
            Import.Function.InitBStrFromString(&pwd, password);
            _FSCRT_DOCUMENT* doc = null;
            _FSCRT_PROGRESS* progress = null;
            int ret = Import.Function.FSPDF_Doc_StartLoadWithFlag((_FSCRT_FILE*)file.pointer, (_FSCRT_BSTR*)&pwd, flags, &doc, &progress);
            Import.Function.ClearBStr(&pwd);
            ret = ContinueProgress(ret, progress);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret || null == doc)
            {
                Import.Function.FSCRT_File_Release((_FSCRT_FILE*)file.pointer);
                return false;
            }

            m_file = (_FSCRT_FILE*)file.pointer;
            pointer = (Int64)doc;
            return true;
        }

        // Runs a started job (its start returned 0 and a progress) to its end; the result is 0 when it finished.
        internal static unsafe int ContinueProgress(int ret, _FSCRT_PROGRESS* progress)
        {
            if (0 == ret && null != progress)
            {
                do
                {
                    ret = Import.Function.FSCRT_Progress_Continue(progress, null);
                }
                while (1 == ret);
            }

            if (null != progress)
            {
                Import.Function.FSCRT_Progress_Release(progress);
            }

            return (2 == ret) ? 0 : ret;
        }

        /// <summary>Save the document to a new file.</summary>
        public unsafe bool SaveToFile(string filePath, UInt32 flags, Pause pause = null)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return false;
            }

            Int64 file = File.CreateFromFileName(filePath, 2U);
            if (0 == file)
            {
                return false;
            }

            _FSCRT_PROGRESS* progress = null;
            int ret = Import.Function.FSPDF_Doc_StartSaveToFile((_FSCRT_DOCUMENT*)pointer, (_FSCRT_FILE*)file, (int)flags, &progress);
            ret = ContinueProgress(ret, progress);
            Import.Function.FSCRT_File_Release((_FSCRT_FILE*)file);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return 0 == ret;
        }

        public unsafe int CountPages()
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return 0;
            }

            int count = 0;
            Import.Function.Util_SetErrorCodeFromGSDK(Import.Function.FSPDF_Doc_CountPages((_FSCRT_DOCUMENT*)pointer, &count));
            return count;
        }

        public unsafe Bookmark GetBookmarkRoot()
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return null;
            }

            _FSPDF_BOOKMARK* root = null;
            int ret = Import.Function.FSPDF_BookmarkEX_GetRoot((_FSCRT_DOCUMENT*)pointer, &root);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret || null == root)
            {
                return null;
            }

            Bookmark bookmark = new Bookmark();
            bookmark.pointer = (Int64)root;
            return bookmark;
        }

        // loadFlag: 1 parses the text only, 2 also loads the annotations.
        private unsafe Page LoadPageImp(int index, UInt32 loadFlag, Pause pause)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return null;
            }

            _FSCRT_PAGE* page = null;
            int ret = Import.Function.FSPDF_Doc_GetPage((_FSCRT_DOCUMENT*)pointer, index, &page);
            if (0 == ret)
            {
                _FSCRT_PROGRESS* progress = null;
                ret = Import.Function.FSPDF_Page_StartParse(page, loadFlag & 1U, &progress);
                ret = ContinueProgress(ret, progress);
            }

            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret || null == page)
            {
                return null;
            }

            Page result = new Page();
            result.pointer = (Int64)page;
            if (0 != (loadFlag & 2U))
            {
                result.LoadAnnots();
            }

            return result;
        }

        private unsafe Attachment CreateAttachmentImp(System.IO.FileInfo fileInfo, int index, bool isEmbedded)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return null;
            }
            else if (null == fileInfo)
            {
                Import.Function.Util_SetErrorCodeFromGSDK(-9);
                return null;
            }

            _FSCRT_DOCUMENT* doc = (_FSCRT_DOCUMENT*)pointer;
            int ret = 0;
            if (null == m_attachments)
            {
                _FSPDF_ATTACHMENTS* attachments = null;
                ret = Import.Function.FSPDF_Doc_LoadAttachments(doc, &attachments);
                m_attachments = attachments;
            }

            _FSPDF_ATTACHMENT* attachment = null;
            if (0 == ret)
            {
                ret = Import.Function.FSPDF_Attachment_Create(doc, &attachment);
            }

            if (0 == ret)
            {
                BStrHandle name;
                Import.Function.InitBStrFromString(&name, fileInfo.FullName);
                ret = Import.Function.FSPDF_Attachment_SetFileName(attachment, (_FSCRT_BSTR*)&name, isEmbedded ? 1 : 0);
                Import.Function.ClearBStr(&name);
            }

            if (0 == ret && isEmbedded)
            {
                Int64 file = File.CreateFromFileName(fileInfo.FullName, 1U);
                ret = (0 == file) ? -8 : Import.Function.FSPDF_Attachment_SetFile(attachment, (_FSCRT_FILE*)file);
                Import.Function.FSCRT_File_Release((_FSCRT_FILE*)file);
            }

            if (0 == ret)
            {
                ret = Import.Function.FSPDF_Attachments_InsertAttachment(m_attachments, index, attachment);
            }

            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret)
            {
                if (null != attachment)
                {
                    Import.Function.FSPDF_Attachment_Release(doc, attachment);
                }

                return null;
            }

            Attachment result = new Attachment();
            result.pointer = (Int64)attachment;
            return result;
        }
    }
  }
}
