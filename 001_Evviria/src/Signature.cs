using System;
using System.Windows;
using System.Runtime.InteropServices;

namespace Evviria
{
namespace PDF
{
    /// <summary>A signature object in a PDF document.</summary>
    public sealed partial class Signature
    {
        /// <summary>Verify signature.</summary>
        /// <param name="pause">If the application does not need to pause the parsing process, it can be null.</param>
        /// <returns><c>true</c> means verify success. <c>false</c> means verify failed.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Verify(Evviria.Pause pause)
        {
            return VerifyImp(pause);
        }
        /// <summary>Perform a digital signing on the document.</summary>
        /// <param name="savefileStream">An IO <see cref="System.IO.Stream"/> object where the signature will be written.</param>
        /// <param name="pause">If the application does not need to pause the parsing process, it can be null.</param>
        /// <returns><c>true</c> means sign success. <c>false</c> means sign failed.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Sign(System.IO.Stream savefileStream, Evviria.Pause pause)
        {
            int ret = Import.Function.FSPDF_Signature_StartSign(0, 0, 0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 != ret)
            {
                return false;
            }
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return false;
            }
            ret = SignImp(savefileStream, pause);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return (0 != ret) ? false : true;
        }
        /// <summary>Clear encryption info from the digital signing.</summary>
        public unsafe void ClearData()
        {
            int ret = Import.Function.FSPDF_Signature_ClearData(0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                if (0 == pointer)
                {
                    Import.Function.gRet = ErrorCode.InvaildHandle;
                    return ;
                }
                ret = Import.Function.FSPDF_Signature_ClearData(pointer);
                Import.Function.Util_SetErrorCodeFromGSDK(ret);
                if (0 == ret)
                {
                    Import.Function.FSPDF_Signature_InitValue(pointer);
                }    
            }
        }
        /// <summary>Get the preferred signature handler of the PDF document.</summary>
        /// <returns>The name of the preferred signature handler. The default value is empty.</returns>        
        public String GetPreferredFilter()
        {
            return Import.Function.Util_GetStringfromGSDK(pointer, 7);
        }
        /// <summary>Get the preferred signature encoding format of the PDF document.</summary>
        /// <returns>The name of the preferred signature encoding handler. The default value is empty.</returns>        
        public String GetPreferredSubFilter()
        {
            return Import.Function.Util_GetStringfromGSDK(pointer, 8);
        }
        /// <summary>Set the preferred signature handler of the PDF document.</summary>
        /// <param name="filter">The name of the preferred signature handler.<para>Note:</para><para>Generally, the value shall be Adobe.PPKLite, Entrust.PPKEF, CICI.SignIt, or VeriSign.PPKVS.</para><para>More signature filters maybe supported. For more details, please refer to the user guide or contact our technical support team.</para></param>
        public unsafe void SetPreferredFilter(String filter)
        {
            int ret = Import.Function.FSPDF_Signature_SetFilter(0, 0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                Import.Function.Util_SetString2GSDK(pointer, 7, filter);
            }
        }
        /// <summary>Set the preferred signature encoding format of the PDF document.</summary>
        /// <param name="subfilter">The name of the preferred signature encoding handler.<para>Note:</para><para>Generally, the value shall be adbe.x509.rsa_sha1 or adbe.pkcs7.detached.</para><para>More signature encoding formats maybe supported. For more details, please refer to the user guide or contact our technical support team.</para></param>
        public unsafe void SetPreferredSubFilter(String subfilter)
        {
            int ret = Import.Function.FSPDF_Signature_SetSubFilter(0, 0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                Import.Function.Util_SetString2GSDK(pointer, 8, subfilter);
            }
        }
        /// <summary>Set attribute flags to the signature annotation in document.</summary>
        /// <param name="flags">A series of <see cref="Annot"/> flags defined in enumeration <see cref="Annot.Flags"/>.</param>
        public unsafe void SetAnnotFlags(UInt32 flags)
        {
            int ret = Import.Function.FSPDF_Signature_SetFlags(0, 0u);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                if (0 == pointer)
                {
                    Import.Function.gRet = ErrorCode.InvaildHandle;
                    return ;
                }
                ret = Import.Function.FSPDF_Signature_SetFlags(pointer, flags);
                Import.Function.Util_SetErrorCodeFromGSDK(ret);
            }
        }
        /// <summary>Get the signer.</summary>
        /// <returns>Signer.</returns>
        public String GetSigner()
        {
            return Import.Function.Util_GetStringfromGSDK(pointer, 9);
        }
        /// <summary>Set the signer.</summary>
        /// <param name="signer">The signer’s name.</param>
        public unsafe void SetSigner(String signer)
        {
            int ret = Import.Function.FSPDF_Signature_SetSigner(0, 0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                Import.Function.Util_SetString2GSDK(pointer, 9, signer);
            }
        }
        /// <summary>Get the description of the location of the signer.</summary>
        /// <returns>Location.</returns>
        public String GetLocation()
        {
            return Import.Function.Util_GetStringfromGSDK(pointer, 10);
        }
        /// <summary>Set the description of the location of the signer.</summary>
        /// <param name="location">The signer's description of the location of the signature.</param>
        public unsafe void SetLocation(String location)
        {
            int ret = Import.Function.FSPDF_Signature_SetLocation(0, 0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                Import.Function.Util_SetString2GSDK(pointer, 10, location);
            }
        }
        /// <summary>Get the reason for signing.</summary>
        /// <returns>The reason for signing.</returns>
        public String GetReason()
        {
            return Import.Function.Util_GetStringfromGSDK(pointer, 11);
        }
        /// <summary>Set the reason for signing.</summary>
        /// <param name="reason">The reason for signing.</param>
        public unsafe void SetReason(String reason)
        {
            int ret = Import.Function.FSPDF_Signature_SetReason(0, 0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                Import.Function.Util_SetString2GSDK(pointer, 11, reason);
            }
        }
        /// <summary>Get the signer’s contact information.</summary>
        /// <returns>Signer’s contact information.</returns>
        public String GetContactInfo()
        {
            return Import.Function.Util_GetStringfromGSDK(pointer, 12);
        }
        /// <summary>Set the signer’s contact information.</summary>
        /// <param name="contactInfo">The signer’s contact information.</param>
        public unsafe void SetContactInfo(String contactInfo)
        {
            int ret = Import.Function.FSPDF_Signature_SetContactInfo(0, 0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                Import.Function.Util_SetString2GSDK(pointer, 12, contactInfo);
            }
        }
        /// <summary>Get the X.509-format DN of the signer.</summary>
        /// <returns>X.509 format DN of the signer.</returns>
        public String GetDistinguishedName()
        {
            return Import.Function.Util_GetStringfromGSDK(pointer, 13);
        }
        /// <summary>Set X.509 format DN of the signer.</summary>
        /// <param name="dn">X.509 format DN of the signer.</param>
        public unsafe void SetDistinguishedName(String dn)
        {
            int ret = Import.Function.FSPDF_Signature_SetDistinguishedName(0, 0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                Import.Function.Util_SetString2GSDK(pointer, 13, dn);
            }
        }
        /// <summary>Get the signature displayed text.</summary>
        /// <returns>The signature displayed text.</returns>
        public String GetText()
        {
            return Import.Function.Util_GetStringfromGSDK(pointer, 14);
        }
        /// <summary>Set the signature displayed text.</summary>
        /// <param name="text">The signature displayed text.</param>
        public unsafe void SetText(String text)
        {
            int ret = Import.Function.FSPDF_Signature_SetText(0, 0);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (-9 == ret)
            {
                Import.Function.Util_SetString2GSDK(pointer, 14, text);
            }
        }
        /// <summary>Get native GSDK signature handle.</summary>
        /// <returns>The signature's handle.</returns>
        public Int64 pointer
        {
            get { return m_handle; }
            set { m_handle = value; }
        }

        private Int64 m_handle;
    }
}
}
