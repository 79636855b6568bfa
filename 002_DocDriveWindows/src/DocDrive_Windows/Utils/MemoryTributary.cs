using System.IO;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// In-memory stream that holds a decrypted document (CustomFileStream.DecryptedFile).
    /// </summary>
    public class MemoryTributary : MemoryStream
    {
    }
}
