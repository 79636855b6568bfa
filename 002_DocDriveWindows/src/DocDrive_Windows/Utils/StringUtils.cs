using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DocDrive_Windows_Lib.Utils
{
    public class StringUtils
    {
        private const string ELLIPSIS = "...";

        /// <summary>
        /// Same placeholder key template the text and index files use (TextPageUtils).
        /// </summary>
        private const string KEY_TEMPLATE = "@_ENCRYPTION_KEY_PLACEHOLDER_@";

        /// <summary>
        /// Writes a login key in display form, groups of four joined by "-": "ABCDEFGHIJKL" gives
        /// "ABCD-EFGH-IJKL". Dashes already in the text are dropped first.
        /// </summary>
        public static string ConvertToKeyFormat(string key)
        {
            string plain = (key ?? "").Replace("-", "");
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < plain.Length; i++)
            {
                if (i > 0 && i % 4 == 0)
                {
                    builder.Append("-");
                }
                builder.Append(plain[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Collapses every run of white space (line breaks, tabs, full-width spaces) into one space
        /// and trims the ends.
        /// </summary>
        public static string RemoveUselessSpace(string text)
        {
            if (text == null)
            {
                return "";
            }
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Shortens the text from its end, with "...", until it fits width pixels in font.
        /// </summary>
        public static string CutStringByWidth(string text, Font font, int width)
        {
            if (string.IsNullOrEmpty(text) || TextRenderer.MeasureText(text, font).Width <= width)
            {
                return text;
            }
            int length = text.Length;
            while (length > 0 && TextRenderer.MeasureText(text.Substring(0, length) + ELLIPSIS, font).Width > width)
            {
                length--;
            }
            return text.Substring(0, length) + ELLIPSIS;
        }

        /// <summary>
        /// Shortens the text in its middle, with "...", until it fits width pixels in font, so its
        /// start and its end (a file extension, say) stay readable.
        /// </summary>
        public static string CutMiddleString(string text, Font font, int width)
        {
            if (string.IsNullOrEmpty(text) || TextRenderer.MeasureText(text, font).Width <= width)
            {
                return text;
            }
            int head = (text.Length + 1) / 2;
            int tail = text.Length / 2;
            string result;
            do
            {
                if (head >= tail) head--; else tail--;
                result = text.Substring(0, head) + ELLIPSIS + text.Substring(text.Length - tail);
            }
            while (head + tail > 0 && TextRenderer.MeasureText(result, font).Width > width);
            return result;
        }

        /// <summary>
        /// Encrypts text with AES-256-CBC under SHA256 of the key template; the result is Base64
        /// of a random 16-byte IV followed by the cipher text.
        /// </summary>
        public static bool Encrypt_AES256(string text, out string encrypted)
        {
            encrypted = string.Empty;
            try
            {
                using (Aes aes = Aes.Create())
                using (SHA256 sha256 = SHA256.Create())
                {
                    aes.KeySize = 256;
                    aes.Mode = CipherMode.CBC;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.Key = sha256.ComputeHash(Encoding.UTF8.GetBytes(KEY_TEMPLATE));
                    aes.GenerateIV();
                    byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                    using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    {
                        byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                        byte[] output = new byte[aes.IV.Length + cipher.Length];
                        Buffer.BlockCopy(aes.IV, 0, output, 0, aes.IV.Length);
                        Buffer.BlockCopy(cipher, 0, output, aes.IV.Length, cipher.Length);
                        encrypted = Convert.ToBase64String(output);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }
    }
}
