using System.IO;
using System.IO.Compression;

namespace SchemeEditorSystem
{
    /// <summary>
    /// Сжатие архива схемы для записи в устройство (Deflate)
    /// </summary>
    public class ZIPCompressor
    {
        /// <summary>
        /// This writes raw Deflate data with no zip or gzip header, and Decompress expects the same
        /// format. A null array throws.
        /// </summary>
        public byte[] Compress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                // Deflate is disposed before ToArray because it writes its final block on dispose.
                // The MemoryStream closed along with it can still be read by ToArray.
                using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress))
                {
                    deflate.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public byte[] Decompress(byte[] data)
        {
            using (MemoryStream input = new MemoryStream(data))
            using (DeflateStream deflate = new DeflateStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                deflate.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
