using System;

namespace Evviria
{
namespace PDF
{
    public sealed partial class Signature
    {
        // Signs into an engine file over the stream; the result is the engine's (0 when signed).
        private unsafe int SignImp(System.IO.Stream savefileStream, Evviria.Pause pause)
        {
            if (null == savefileStream)
            {
                return -9;
            }

            File file = new File();
            file.Create(savefileStream);
            if (0 == file.pointer)
            {
                return (int)Import.Function.gRet;
            }

            _FSCRT_PROGRESS* progress = null;
            int ret = Import.Function.FSPDF_Signature_StartSign((_FSPDF_SIGNATURE*)pointer, (_FSCRT_FILE*)file.pointer, &progress);
            ret = Document.ContinueProgress(ret, progress);
            Import.Function.FSCRT_File_Release((_FSCRT_FILE*)file.pointer);
            return ret;
        }

        // A signature verifies when the engine's verify job finishes.
        private unsafe bool VerifyImp(Evviria.Pause pause)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return false;
            }

            _FSCRT_PROGRESS* progress = null;
            int ret = Import.Function.FSPDF_Signature_StartVerify((_FSPDF_SIGNATURE*)pointer, &progress);
            ret = Document.ContinueProgress(ret, progress);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return 0 == ret;
        }
    }
}
}
