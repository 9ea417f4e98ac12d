/*
 * Generates random uppercase strings and converts text to and from Base64 3DES ciphertext.
 * Encrypt3Des and Decrypt3Des share the same mode, key and IV defaults, so a value round-trips
 * only when both calls get the same arguments.
 */
using log4net;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace helper
{
    public class EncryptHelper
    {
        private static ILog log = LogManager.GetLogger("EncryptHelper");

        public static string Str_char(int Length)
        {
            char[] str = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };
            string strResult = "";
            int len = str.Length;
            using (RandomNumberGenerator Rd = RandomNumberGenerator.Create())
            {
                byte[] randomBytes = new byte[4];
                // Each character draws four bytes from the cryptographic generator and takes the
                // unsigned value modulo 26 to pick a letter. A Length of zero or less returns an
                // empty string.
                for (int i = 0; i < Length; i++)
                {
                    Rd.GetBytes(randomBytes);
                    int index = (int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)len);
                    strResult = strResult + str[index].ToString();
                }
            }
            return strResult;
        }

        public static string Encrypt3Des(string aStrString, CipherMode mode = CipherMode.ECB, string aStrKey = "REPLACE_WITH_24_BYTE_KEY", string iv = "12345678")
        {
            try
            {
                var DES = new TripleDESCryptoServiceProvider();
                DES.Mode = mode;
                DES.Padding = PaddingMode.PKCS7;
                // The key must encode to 16 or 24 bytes, and in CBC mode the IV to 8 bytes.
                // Otherwise a setter throws and the method returns an empty string.
                DES.Key = Encoding.UTF8.GetBytes(aStrKey);
                if (mode == CipherMode.CBC)
                {
                    DES.IV = Encoding.UTF8.GetBytes(iv);
                }
                ICryptoTransform DESEncrypt = DES.CreateEncryptor();

                byte[] Buffer = Encoding.UTF8.GetBytes(aStrString);
                // PKCS7 always adds padding, so even an empty input yields one 8-byte block; an
                // empty result therefore means failure.
                return Convert.ToBase64String(DESEncrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));
            }
            catch (Exception ex)
            {
                log.Error("encrypt password failed.", ex);
                return string.Empty;
            }
        }

        public static string Decrypt3Des(string aStrString, CipherMode mode = CipherMode.ECB, string aStrKey = "REPLACE_WITH_24_BYTE_KEY", string iv = "12345678")
        {
            ///====== 3DES Decrypt
            try
            {
                var DES = new TripleDESCryptoServiceProvider
                {
                    Key = Encoding.UTF8.GetBytes(aStrKey),
                    Mode = mode,
                    Padding = PaddingMode.PKCS7
                };
                if (mode == CipherMode.CBC)
                {
                    DES.IV = Encoding.UTF8.GetBytes(iv);
                }
                ICryptoTransform DESDecrypt = DES.CreateDecryptor();
                string result = "";
                // Invalid Base64, a wrong key and bad padding all reach the catch and return an
                // empty string, which is also the result of decrypting an empty input's
                // ciphertext.
                byte[] Buffer = Convert.FromBase64String(aStrString);
                result = Encoding.UTF8.GetString(DESDecrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));
                return result;
            }
            catch (Exception ex)
            {
                log.Error("decrypt password failed.", ex);
                return string.Empty;
            }
        }
    }
}
