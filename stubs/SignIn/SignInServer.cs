// Plain stand-in for the remote sign-in service that FormLogin calls (not the real service):
// an HttpListener on 127.0.0.1 that answers the login endpoints (".../user/login/...") in the
// LoginResponse / NoDalberaCountLoginResponse shapes and the authority endpoint
// (".../permission/list") in the AuthorityResponse shape. Accounts come from the command line as
// user:password; the posted password is 3DES-ECB decrypted with the key sent beside it.
// Start: mono SignIn.exe <port> <user:password>... ; point the URIs appSettings keys at
// http://127.0.0.1:<port>/<same path>.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SignIn
{
    public class SignInServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> accounts;
        private readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string>();

        public SignInServer(int port, IDictionary<string, string> accounts)
        {
            this.accounts = new Dictionary<string, string>(accounts);
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public static void Main(string[] args)
        {
            var accounts = args.Skip(1).Select(a => a.Split(new[] { ':' }, 2)).ToDictionary(a => a[0], a => a[1]);
            using (var server = new SignInServer(int.Parse(args[0]), accounts))
            {
                server.Start();
                Console.WriteLine($"Sign-in stand-in listening on http://127.0.0.1:{args[0]}/");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try { Answer(listener.GetContext()); } catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        private void Answer(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string path = context.Request.Url.AbsolutePath;
            object reply;
            if (path.EndsWith("/permission/list"))
            {
                string text = body + " " + string.Join(" ", context.Request.Headers.AllKeys.Select(k => context.Request.Headers[k]));
                bool known = sessions.Keys.Any(s => text.Contains(s));
                reply = known ? (object)new { errorCode = 200, errorMsg = "", empty = false }
                              : new { errorCode = 401, errorMsg = "Unknown session", empty = true };
            }
            else
            {
                JObject request = JObject.Parse(body);
                string user = (string)(request["user"] ?? request["phone"]);
                string session = null;
                if (user != null && accounts.TryGetValue(user, out var password)
                    && Decrypt((string)request["password"], (string)request["key"]) == password)
                {
                    session = Guid.NewGuid().ToString("N");
                    sessions[session] = user;
                }
                int code = session == null ? 401 : 200;
                string msg = session == null ? "Wrong user or password" : "";
                reply = path.Contains("/v2/")
                    ? (object)new { traceId = Guid.NewGuid().ToString("N"), success = session != null, errorCode = code, errorMsg = msg, data = session == null ? null : new { ssoSession = session } }
                    : new { traceId = Guid.NewGuid().ToString("N"), success = session != null, errorCode = code, errorMsg = msg, data = session };
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Decrypt(string cipher, string key)
        {
            try
            {
                using (var des = TripleDES.Create())
                {
                    des.Key = Encoding.UTF8.GetBytes(key);
                    des.Mode = CipherMode.ECB;
                    des.Padding = PaddingMode.PKCS7;
                    byte[] data = Convert.FromBase64String(cipher);
                    return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
