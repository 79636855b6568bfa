namespace PDFReader_Demo_CSharp.Interface.GSDK
{
    public enum ErrorType
    {
        e_errSuccess = 0,
        e_errUnknownErrors = -1,
        e_errHandle = -2,
        e_errModule = -3,
        e_errRecover = -4,
        e_errOOM = -5,
        e_errPassword = -6,
        e_errFormat = -7,
        e_errIO = -8,
        e_errParam = -9,
        e_errLicense = -10,
        e_errCallBack = -11,
        e_errUnknownSH = -12,
        e_errWrongCert = -13,
        e_errNotFound = -14,
        e_errWrongObject = -15,
        e_errNotSupported = -16,
        e_errNotParsed = -17,
        e_errWrongState = -18,
        e_errOverflow = -19,
        e_errConflict = -20,
        e_errMissingContents = -21,
        e_errMemReBuilt = -22,
        e_errRecordNotFound = -23,
        e_itContinue = 1,
        e_itFinished = 2,
        e_itRollback = 3
    }
}
