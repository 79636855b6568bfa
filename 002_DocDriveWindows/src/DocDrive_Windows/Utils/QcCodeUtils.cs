using QRCoder;
using System.Drawing;

namespace DocDrive_Windows.Utils
{
    public class QcCodeUtils
    {
        public static Bitmap GenertatorQrCode(string loginKey)
        {
            QRCodeGenerator qrGenerator = new QRCodeGenerator();
            QRCodeData qrCodeData = qrGenerator.CreateQrCode(loginKey, QRCodeGenerator.ECCLevel.M);
            QRCode qrCode = new QRCode(qrCodeData);
            return qrCode.GetGraphic(21);
        }
    }
}
