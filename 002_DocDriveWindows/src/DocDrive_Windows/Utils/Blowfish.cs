using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Blowfish in ECB mode over BouncyCastle, keyed by SHA1 of the UTF-8 bytes of a document's key
    /// (as TextPageUtils keys the index files): the cipher of downloaded documents and movies. It works on whole 8-byte blocks and leaves a
    /// shorter tail as it is, so cipher text and plain text have the same length and a file can be
    /// handled a buffer at a time (CustomFileStream reads 1 MB blocks).
    /// </summary>
    public class Blowfish
    {
        private const int BLOCK_SIZE = 8;

        private readonly BlowfishEngine _encryptor = new BlowfishEngine();

        private readonly BlowfishEngine _decryptor = new BlowfishEngine();

        public Blowfish(string key)
        {
            KeyParameter keyParameter;
            using (SHA1 sha1 = SHA1.Create())
            {
                keyParameter = new KeyParameter(sha1.ComputeHash(Encoding.UTF8.GetBytes(key)));
            }
            _encryptor.Init(true, keyParameter);
            _decryptor.Init(false, keyParameter);
        }

        /// <summary>
        /// Deciphers the first length bytes of data in place.
        /// </summary>
        public void Decipher(byte[] data, int length)
        {
            for (int i = 0; i + BLOCK_SIZE <= length; i += BLOCK_SIZE)
            {
                _decryptor.ProcessBlock(data, i, data, i);
            }
        }

        /// <summary>
        /// Returns data enciphered; data itself is left unchanged.
        /// </summary>
        public byte[] Encipher(byte[] data)
        {
            byte[] result = (byte[])data.Clone();
            for (int i = 0; i + BLOCK_SIZE <= result.Length; i += BLOCK_SIZE)
            {
                _encryptor.ProcessBlock(data, i, result, i);
            }
            return result;
        }
    }
}
