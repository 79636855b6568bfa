/*
 * Loads the PDF library with the stored license key and unlock code, and then registers the system
 * fonts. When the load fails, it builds error text from the library's last error code. Callers
 * receive only the boolean from Library.Load.
 */
using System;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Model.Constant;
using Evviria.PDF;
using Evviria.PDF.Annotations;

namespace DocDrive_Windows.Operation {
    public class EvviriaManager {

        public static String LICENSE_ID = "YOUR_EVVIRIA_LICENSE_ID";

        public static String UNLOCK_CODE = "YOUR_EVVIRIA_UNLOCK_CODE";

        public bool LoadEvviriaLibrary() {
            string key = LICENSE_ID;
            string sn = UNLOCK_CODE;
            // Fonts are registered only after Load succeeds, so LoadSystemFonts never runs on an
            // unloaded library.
            bool bRet = Evviria.Library.Load(key, sn);
            if (bRet)
                Evviria.Library.LoadSystemFonts();
            else {
                // error info
                Evviria.ErrorCode error = Evviria.Library.GetLastError();
                string errorInfo = "Fail to load Evviria PDF SDK library!";
                // Error codes other than the three license cases leave only the generic first line
                // of the message.
                switch (error) {
                    case Evviria.ErrorCode.LicenseInvalid:
                        errorInfo += "\r\nError: Input license key or code is invalid or inapplicable.";
                        break;
                    case Evviria.ErrorCode.LicenseExpired:
                        errorInfo += "\r\nError: Expired license.";
                        break;
                    case Evviria.ErrorCode.InputLicIsEmpty:
                        errorInfo += "\r\nError: Input license key or code is empty.";
                        break;
                    default:
                        break;
                }
            }

            return bRet;
        }

    }
}
