using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using dal;
using helper;
using model;
using SignIn;
using util;
using Xunit;

namespace MDT.Tests.Login
{
    /// <summary>The login steps FormLogin takes, through the classes it calls (the window itself is WPF).</summary>
    public class LoginTests
    {
        /// <summary>The key FormLogin stores passwords with.</summary>
        private const string DbKey = "PLACEHOLDER_3DES_KEY_24C";

        [Fact]
        public void LoginPostReachesTheSignInStandInAndOnlyTheRightPasswordGetsASession()
        {
            int port = FreePort();
            string url = $"http://127.0.0.1:{port}/api/basic-account/v1/user/login/ldap";
            using (var server = new SignInServer(port, new Dictionary<string, string> { { "alice", "pw-alice" } }))
            {
                server.Start();
                var ok = JsonUtil.ToJObject(HttpClientHelper.HttpPost(url, LoginBody("alice", "pw-alice"), "application/json"));
                Assert.Equal(200, (int)ok["errorCode"]);
                Assert.False(string.IsNullOrEmpty((string)ok["data"]));

                var refused = JsonUtil.ToJObject(HttpClientHelper.HttpPost(url, LoginBody("alice", "wrong"), "application/json"));
                Assert.NotEqual(200, (int)refused["errorCode"]);
            }
        }

        [Fact]
        public void AuthorityChecksRefuseAWrongCodeAndTheDongleIsAbsent()
        {
            var settings = SystemSetting_DAL.Instance;
            Assert.False(settings.VerifyStandardPassword("123456"));
            Assert.False(settings.VerifyDeveloperPassword("123456"));
            Assert.False(settings.VerifySpecialPassword("abcdef"));
            Assert.False(Extensions.CheckEncryptionDog());
        }

        /// <summary>The body FormLogin posts: the password 3DES-encrypted with a fresh key sent beside it.</summary>
        private static string LoginBody(string user, string password)
        {
            string key = EncryptHelper.Str_char(24);
            return JsonUtil.ToJson(new { user, key, password = EncryptHelper.Encrypt3Des(password, CipherMode.ECB, key, "12345678"), loginType = 1 });
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
