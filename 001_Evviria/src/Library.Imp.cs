namespace Evviria
{
    public sealed partial class Library
    {
        /// <summary>
        /// Start the engine: create the manager, unlock with the licence, check the licence type,
        /// initialise the PDF module. Each failure finalizes what had started; GetLastError tells why.
        /// </summary>
        public static unsafe bool Load(string licenseId, string unlockCode)
        {
            if (string.IsNullOrEmpty(licenseId) || string.IsNullOrEmpty(unlockCode))
            {
                Module1.gRet = ErrorCode.InputLicIsEmpty;
                return false;
            }

            int ret = Module1.FSCRT_Library_CreateDefaultMgr();
            if (0 != ret)
            {
                Module1.Util_SetErrorCodeFromGSDK(ret);
                return false;
            }

            BStrHandle id;
            BStrHandle code;
            Module1.InitBStrFromString(&id, licenseId);
            Module1.InitBStrFromString(&code, unlockCode);
            ret = Module1.FSCRT_License_UnlockLibrary((_FSCRT_BSTR*)&id, (_FSCRT_BSTR*)&code);
            Module1.ClearBStr(&id);
            Module1.ClearBStr(&code);
            if (0 != ret)
            {
                Module1.Util_SetErrorCodeFromGSDK(ret);
                Module1.FSCRT_Library_DestroyMgr();
                return false;
            }

            int licenseType = 0;
            ret = Module1.FSCRT_License_GetType(&licenseType);
            if (0 != ret && 0 != licenseType && 1 != licenseType)
            {
                Module1.gRet = (2 == licenseType) ? ErrorCode.LicenseExpired : ErrorCode.LicenseInvalid;
                Module1.FSCRT_Library_DestroyMgr();
                return false;
            }

            ret = Module1.FSCRT_PDFModule_Initialize();
            Module1.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret)
            {
                Module1.FSCRT_Library_DestroyMgr();
                return false;
            }

            return true;
        }
    }
}
