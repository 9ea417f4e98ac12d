/*
 * Gets a signature for a piece of device data from a remote signing service. GetSignatureInfo
 * builds a request from the data, serial number, a fixed app id and a timestamp. It sorts the
 * request's fields into a key=value&... string and signs that string with HMAC-SHA256 under the
 * app key. It then posts the request with that signature and Basic credentials, which
 * CredentialProtector decrypts with AES. On a success code it returns the service's sign; on any
 * other code it shows the service message on the UI thread. Any exception is logged and yields an
 * empty string.
 */
using frontend;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using util;
using static helper.HttpClientHelper;
using static model.URIs;

namespace backend.util
{
    public static class DeviceSignature
    {
        private static ILog log = log4net.LogManager.GetLogger("DeviceSignature");
        private const int SignAppId = 0;
        /// <summary>
        /// Maps the app id to its HMAC key. The lookup below uses SignAppId, so this dictionary
        /// must hold an entry for it.
        /// </summary>
        private static Dictionary<int, string> AppKey = new Dictionary<int, string>() { { SignAppId, "<APP_KEY>" } };
        private static string GetEncodedCredentials()
        {
            string username = CredentialProtector.DecryptUser();
            string password = CredentialProtector.DecryptPassword();

            // The credentials are joined as user:password and Base64-encoded for the Basic
            // Authorization header.
            byte[] byteCredentials = Encoding.UTF8.GetBytes(username + ":" + password);
            return Convert.ToBase64String(byteCredentials);
        }
        public static string GetSignatureInfo(string data, string sn)
        {
            string result = string.Empty;
            // Null or empty data returns an empty string without contacting the service.
            if (string.IsNullOrEmpty(data)) return result;
            try
            {
                // The timestamp comes from SystemCommon.TimeToTimestamp and is converted to int
                // with ToInt before it is stored in ts.
                int timeStamp = SystemCommon.TimeToTimestamp(DateTime.Now, false).ToInt();
                DeviceSignatureInfoRequest DeviceSignatureInfoRequest = new DeviceSignatureInfoRequest()
                {
                    appId = SignAppId.ToString(),
                    data = data,
                    sn = sn,
                    ts = timeStamp
                };
                string signatureInfo = string.Empty;
                string stringSign = string.Empty;
                string sn_appKey = string.Empty;
                AppKey.TryGetValue(SignAppId, out sn_appKey);
                var bytes = Encoding.UTF8.GetBytes(sn_appKey);
                // The request is serialized and read back as a string dictionary, then ordered by
                // key. With keys appId, data, sn and ts this gives appId=0&data=…&sn=…&ts=…, and
                // that exact text is what gets signed.
                stringSign = string.Join("&", JsonUtil.ToObject<Dictionary<string, string>>(JsonUtil.ToJson(DeviceSignatureInfoRequest)).OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value));

                using (var hmac = new System.Security.Cryptography.HMACSHA256(bytes))
                {
                    var hashBytes = hmac.ComputeHash(Encoding.UTF8.GetBytes(stringSign));
                    // BitConverter writes upper-case hex pairs joined by dashes. Removing the
                    // dashes leaves a 64-character hex string for the 32-byte HMAC.
                    signatureInfo = BitConverter.ToString(hashBytes).Replace("-", "");
                }
                Hashtable header = new Hashtable()
                {
                    {"Authorization", "Basic " + GetEncodedCredentials()},
                    {"signature", signatureInfo }
                };
                log.InfoFormat("The sign request is: {0}", JsonUtil.ToJson(DeviceSignatureInfoRequest));
                string signRespone = HttpPost(deviceSignatureURL + "/api/v1/sign", JsonUtil.ToJson(DeviceSignatureInfoRequest),header, "application/json"); ;
                var report = JsonUtil.ToObject<DeviceSignatureInfoResponse>(signRespone);
                log.InfoFormat("The respone from sign request is: {0}", JsonUtil.ToJson(report));
                // A code of 0 counts as success, and only then is data.sign returned. Any other
                // code leaves result empty.
                if (report.code.Equals(0))
                {
                    result = report.data.sign;
                }
                else
                {
                    // Dispatcher.Invoke runs the warning synchronously on the UI thread, so this
                    // call waits until that delegate has run.
                    Application.Current.Dispatcher.Invoke(
                        new Action(
                             delegate
                             {
                                 MsgBox.ShowWarning(report.msg);
                             })
                        );
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Any failure, whether network, JSON or a missing Application.Current, is logged
                // and gives an empty string, the same as a rejected request.
                return "";
            }
            return result;
        }
    }
    public class DeviceSignatureInfoResponse
    {
        public DeviceSignatureInfoResponse()
        {
            // data is created up front, so it is non-null unless the deserializer sets it to null.
            this.data = new DeviceSignatureInfo();
        }
        public int code { get; set; }
        public string msg { get; set; }
        public DeviceSignatureInfo data { get; set; }
    }
    public class DeviceSignatureInfo
    {
        public string appId { get; set; }
        public string sign { get; set; }
    }
    public class DeviceSignatureInfoRequest
    {

        public string appId { get; set; }
        public string data { get; set; }
        public string sn { get; set; }
        public int ts { get; set; }
    }
    public static class CredentialProtector
    {
        /// <summary>
        /// Hashing with SHA-256 always produces a 32-byte key, so the cipher runs as AES-256.
        /// </summary>
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("<SIGN_KEY_PLACEHOLDER>"));
        /// <summary>
        /// AES requires a 16-byte IV, so this string must encode to exactly 16 UTF-8 bytes or
        /// setting aes.IV throws.
        /// </summary>
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("<IV_PLACEHOLDER>");

        private const string EncryptedUser = "<ENCRYPTED_USER>";
        private const string EncryptedPass = "<ENCRYPTED_PASSWORD>";

        // Decrypt and return
        public static string DecryptUser() => Decrypt(EncryptedUser);
        public static string DecryptPassword() => Decrypt(EncryptedPass);

        private static string Decrypt(string cipherText)
        {
            // Null or empty input is returned unchanged instead of being decrypted.
            if (string.IsNullOrEmpty(cipherText)) return cipherText;

            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                aes.IV = IV;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                var decryptor = aes.CreateDecryptor();
                // The cipher text must be valid Base64, and it must decrypt with the key, IV and
                // PKCS7 padding above. Otherwise FromBase64String or TransformFinalBlock throws.
                var cipherBytes = Convert.FromBase64String(cipherText);
                var plainBytes = decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);

                return Encoding.UTF8.GetString(plainBytes);
            }
        }
    }
}
