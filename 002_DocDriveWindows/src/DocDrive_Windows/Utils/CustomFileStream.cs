using static DocDrive_Windows.Service.MasterServices;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace DocDrive_Windows.Utils
{
    public class CustomFileStream : FileStream
    {
        public string path { get; set; }
        /// <summary>
        /// variable decryption key
        /// </summary>
        public string Key = String.Empty;
        /// <summary>
        /// stream holding the readable (decrypted) content
        /// </summary>
       public Stream _stream;

        public const string FILE_ENCRYPTED_HEADER = "encrypted";
        private string _simulatePath;

        /// <summary>
        /// Size of each block read and decrypted at a time.
        /// </summary>
        private const int MAX_BLOCK_SZIE = 1048576;

        /// <summary>
        /// Opens the file and prepares the stream to read from.
        /// </summary>
        /// <param name="path">Path to the encrypted file</param>
        /// <param name="key">Secret key for decryption</param>
        public CustomFileStream(string path, string key) : base(Model.Constant.CommonConst.BOOK_DIR + System.IO.Path.GetFileNameWithoutExtension(path) + ".tmp", FileMode.OpenOrCreate)
        {
            if (Service.MasterServices.SessionManager.IsGuest)
            {
                this.path = path;
                _stream = FileUtils.OpenFileFromPath(path);
                this.Key = key;
            }
            else
            {
                _simulatePath = Model.Constant.CommonConst.BOOK_DIR + System.IO.Path.GetFileNameWithoutExtension(path) + ".tmp";
                int code = path.LastIndexOf('.');

                string ext = path.Substring(code + 1, path.Length - 1 - code);

                FileInfo fi = new FileInfo(path);

                if (!path.ToLower().EndsWith("mp4.download") && !path.ToLower().EndsWith("mp4"))
                {
                    _stream = DecryptedFile(path, key);

                }
                this.path = path;
                this.Key = key;
            }
        }

        /// <summary>
        /// Reads bytes from the underlying stream
        /// </summary>
        /// <param name="array">Buffer</param>
        /// <param name="offset">Zero-based byte offset in array at which to begin storing the data read</param>
        /// <param name="count">Maximum number of bytes to be read</param>
        [System.Security.SecuritySafeCritical]
        public override int Read(byte[] array, int offset, int count)
        {
            return _stream.Read(array, offset, count);
        }

        /// <summary>
        /// Seeks the position in the underlying stream
        /// </summary>
        /// <param name="offset">Number of positions to seek</param>
        /// <param name="origin">Origin of the seek</param>
        [System.Security.SecuritySafeCritical]
        public override long Seek(long offset, SeekOrigin origin)
        {
            return _stream.Seek(offset, origin);
        }

        /// <summary>
        /// Closes the file stream
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public override void Close()
        {
            GC.Collect();
            base.Close();
            if (_stream != null)
            {
                _stream.Close();
                _stream.Dispose();
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Decrypts the file into a memory stream.
        /// </summary>
        /// <param name="path">Path to the encrypted file</param>
        /// <param name="key">Key used for decryption</param>
        /// <returns>Memory Stream containing decrypted data</returns>
        public Stream DecryptedFile(string path, string key)
        {
            Blowfish bf = new Blowfish(key);
            MemoryTributary mem = null;

            using (FileStream IN = File.Open(path, FileMode.Open))
            {
                byte[] block = new byte[MAX_BLOCK_SZIE];
                int blockLength = 0;
                mem = new MemoryTributary();

                while ((blockLength = IN.Read(block, 0, MAX_BLOCK_SZIE)) > 0)
                {
                    bf.Decipher(block, blockLength);
                    mem.Write(block, 0, blockLength);
                }
            }
            return mem;
        }
        private static byte[] readfile(string path)
        {
            using (FileStream IN = File.Open(path, FileMode.Open))
            {
                byte[] buffer = new byte[0x4000];
                using (MemoryStream ms = new MemoryStream())
                {
                    int read;
                    while ((read = IN.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, read);
                    }

                    return ms.ToArray();
                }

            }

        }
        public override long Length => _stream.Length;

        public Boolean EcryptedFile(string downloadedPath, string key)
        {

            try
            {
                using (FileStream IN = File.Open(path, FileMode.Open))
                {
                    byte[] data = new byte[0x4000];
                    Blowfish bf = new Blowfish(key);
                    if (File.Exists(downloadedPath))
                    {
                        FileUtils.deleteFileSafety(downloadedPath);
                    }
                    using (FileStream outWrite = new FileStream(downloadedPath, FileMode.OpenOrCreate))
                    {
                        while (IN.Read(data, 0, data.Length) > 0)
                        {
                            byte[] databyte = bf.Encipher(data);
                            outWrite.Write(databyte, 0, databyte.Length);
                            outWrite.Flush();
                        }
                    }

                }
                FileUtils.deleteFileSafety(path);
                return true;
            }
            catch (Exception e)
            {
                Close();
                Console.WriteLine(e);
                return false;
            }
        }

        private Boolean WriteFileWithHeader(string _p, byte[] fileByte)
        {
            try
            {
                string _pathDecrypted = this.path + "_encrypted";
                File.WriteAllBytes(_p, fileByte);
                FileUtils.deleteFileSafety(path);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false; ;
            }
        }

        private byte[] RemoveHeaderFile(byte[] fileByte)
        {
            byte[] wd = System.Text.Encoding.ASCII.GetBytes(FILE_ENCRYPTED_HEADER);
            return fileByte.Skip(wd.Length).ToArray();


        }

        public static Boolean CheckHeaderFile(string filePath)
        {
            try
            {
                byte[] fileByte = readfile(filePath);
                byte[] wd = System.Text.Encoding.ASCII.GetBytes(CustomFileStream.FILE_ENCRYPTED_HEADER);
                byte[] newbyte = fileByte.Take(wd.Length).ToArray();
                if (wd.SequenceEqual(newbyte))
                {
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }


        }

        public string CreateVideoFile()
        {
            try
            {
                string videoPath = GetPathFileDecrypted();
                using (FileStream outWrite = new FileStream(videoPath, FileMode.OpenOrCreate))
                {
                    _stream = DecryptedFile(path, Key);
                    _stream.Position = 0;
                    byte[] data = new byte[0x4000];
                    int read = 0;
                    while ((read = _stream.Read(data, 0, data.Length)) > 0)
                    {
                        outWrite.Write(data, 0, read);
                        outWrite.Flush();
                    }

                }
                FileInfo fileInfo = new FileInfo(videoPath);
                fileInfo.Attributes = FileAttributes.Hidden;
                return videoPath;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return null;
            }

        }

        private string GetPathFileDecrypted()
        {
            string _pathDecrypted = path.Replace("@AE", "@AD");
            if (File.Exists(_pathDecrypted))
            {
                FileUtils.deleteFileSafety(_pathDecrypted);

            }
            return _pathDecrypted;
        }

        internal void RemoveVideoFile(string pathFile)
        {
            if (pathFile != null)
            {
                FileUtils.deleteFileSafety(pathFile);

            }
        }
    }
}
