using System;
using System.IO;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Opens downloaded documents as readable (decrypted) streams and closes them again.
    /// </summary>
    public class FileStreamManager
    {
        /// <summary>
        /// Opens the document at path, decrypted with the document's key; null when it cannot be
        /// opened. Every caller opens an existing file (FileMode.Open).
        /// </summary>
        public static CustomFileStream GetFileStream(string path, FileMode mode, string key)
        {
            try
            {
                return new CustomFileStream(path, key);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return null;
            }
        }

        /// <summary>
        /// Closes the stream and removes the placeholder file it held open.
        /// </summary>
        public static void CloseFileStream(CustomFileStream stream)
        {
            if (stream == null)
            {
                return;
            }
            string placeholder = stream.Name;
            stream.Close();
            FileUtils.deleteFileSafety(placeholder);
        }
    }
}
