/*
 * Converts between UTF-8 text and GZip bytes. Compression gives null and decompression gives an
 * empty string when anything fails, and the exception is logged instead of thrown.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Policy;
using System.Text;

namespace backend.util
{
    public class GzipCompressUtil
    {
        private static ILog log = LogManager.GetLogger("GzipCompressUtil");
        public static byte[] GZipCompress(string msgText)
        {
            try
            {
                byte[] inputBytes = Encoding.UTF8.GetBytes(msgText);
                using (var ms = new MemoryStream())
                {
                    // The GZip stream must be disposed before ms.ToArray is called. Disposing
                    // flushes the last block and the GZip footer, so without that the bytes would
                    // be incomplete.
                    using (var gzipStream = new GZipStream(ms, CompressionMode.Compress))
                    {
                        gzipStream.Write(inputBytes, 0, inputBytes.Length);
                    }
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // For example, a null msgText makes GetBytes throw, and the caller receives null.
                return null;
            }
          
        }

        public static string GZipDecompress(byte[] data)
        {
            try
            {
                using (var compressedStream = new MemoryStream(data))
                using (var resultStream = new MemoryStream())
                {
                    using (var gzipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
                    {
                        gzipStream.CopyTo(resultStream);
                    }
                    byte[] decompressedBytes = resultStream.ToArray();
                    return Encoding.UTF8.GetString(decompressedBytes);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Data that is null or not valid GZip ends up here, so the caller cannot tell an
                // empty payload apart from a failure.
                return "";
            }
            
        }

    }
}
