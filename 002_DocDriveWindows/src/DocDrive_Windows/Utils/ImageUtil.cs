using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Cover thumbnails cached on disk, encrypted with the document's key like the document.
    /// </summary>
    public class ImageUtil
    {
        public static byte[] ImageToByte2(Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public static void Ecrypt(byte[] data, string path, string key)
        {
            // the thumbnail folder, which a first sign-in never makes and the guest access deletes
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new Blowfish(key).Encipher(data));
        }

        public static Image Decrypt(string path, string key)
        {
            byte[] data = File.ReadAllBytes(path);
            new Blowfish(key).Decipher(data, data.Length);
            using (MemoryStream stream = new MemoryStream(data))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
