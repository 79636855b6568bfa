/*
 * Encrypts and decrypts byte arrays with BouncyCastle's Blowfish engine, padded to its 8-byte
 * block size; the single padded cipher is reused and re-initialised with the given key and
 * direction on every call, so each call handles one whole message.
 */
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace DocDrive_Windows.Utils
{
    public class BlowfishCrypter
    {
        private readonly IBlockCipher _blockCipher;
        private PaddedBufferedBlockCipher _cipher;

        public BlowfishCrypter()
        {
            _blockCipher = new BlowfishEngine();
            _cipher = new PaddedBufferedBlockCipher(_blockCipher);
        }

        public byte[] EncryptBytes(byte[] plainBytes, byte[] key)
        {
            _cipher.Init(true, new KeyParameter(key));
            return _cipher.DoFinal(plainBytes);
        }

        public byte[] DecryptBytes(byte[] encryptedBytes, byte[] key)
        {
            _cipher.Init(false, new KeyParameter(key));
            return _cipher.DoFinal(encryptedBytes);
        }
    }
}
