/*
 * Encrypts a username and a password with AES in CBC mode and PKCS7 padding, then prints both
 * ciphertexts as Base64 to the console. The key is the SHA-256 hash of a fixed string, and the IV
 * is the UTF-8 bytes of another fixed string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

class GenCredentials
{
    static void GenerateKey()
    {
        // SHA-256 always gives 32 bytes, so the key is always AES-256 whatever the length of the
        // source string.
        byte[] keyBytes = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("<SIGNING_KEY_PLACEHOLDER>"));
        byte[] ivBytes = Encoding.UTF8.GetBytes("<IV-PLACEHOLDER>");
        using (var aes = System.Security.Cryptography.Aes.Create())
        {
            aes.Key = keyBytes;
            aes.IV = ivBytes;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            var enc = aes.CreateEncryptor();
            var ub = Encoding.UTF8.GetBytes("<USERNAME>");
            // The username and the password are each encrypted with the same encryptor, one
            // TransformFinalBlock call each.
            string user = Convert.ToBase64String(enc.TransformFinalBlock(ub, 0, ub.Length));
            var pb = Encoding.UTF8.GetBytes("<PASSWORD>");
            string pass = Convert.ToBase64String(enc.TransformFinalBlock(pb, 0, pb.Length));
            Console.WriteLine("User: " + user);
            Console.WriteLine("Pass: " + pass);
        }
    }
}
