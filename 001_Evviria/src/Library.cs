namespace Evviria
{
    ///<summary>
    ///A class that provides a few library-level methods.
    ///</summary>
    public sealed partial class Library
    {
        ///<summary>
        ///Obtain the result of the last method invocation.
        ///</summary>
        public static ErrorCode GetLastError()
        {
            return Module1.gRet;
        }
        /// <summary>
        /// Unload the PDF SDK. It must be called before exit. 
        /// </summary>
        public static void Unload()
        {
            int ret = Module1.FSCRT_PDFModule_Finalize();
            Module1.Util_SetErrorCodeFromGSDK(ret);
            if (ret == 0)
            {
                Module1.FSCRT_Library_DestroyMgr();
            }

        }
        /// <summary>
        /// Load system fonts.
        /// </summary>
        public static void LoadSystemFonts()
        {
           Module1.Util_SetErrorCodeFromGSDK(Module1.FSCRT_Library_LoadSystemFonts());

        }
         /// <summary>
        /// set the provider to provide icons and related information of annotation
        /// </summary>
        /// <param name="iconProvider">provide icons and related information of annotation</param>
        public static void SetAnnotIconProvider(Evviria.PDF.Annotations.AnnotIconProvider iconProvider)
        {
            Module1.FSPDF_AnnotUtil_SetIconProvider(iconProvider);
        }
    }
}
