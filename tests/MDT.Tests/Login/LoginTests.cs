using System;
using System.Collections.Generic;
using System.Linq;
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
        public void LoginPostReachesTheSignInStandInAndOnlyTheRightPasswordGetsAnAuthorizedSession()
        {
            // The test settings point URIs at this machine, where the stand-in listens.
            using (var server = new SignInServer(new Uri(URIs.dalberaURL).Port, new Dictionary<string, string> { { "alice", "pw-alice" } }))
            {
                server.Start();
                var report = JsonUtil.ToJObject(HttpClientHelper.HttpPost(URIs.dalberaURL, LoginBody("alice", "pw-alice"), "application/json"));
                Assert.Equal(200, (int)report["errorCode"]);
                var authority = JsonUtil.ToJObject(HttpClientHelper.CheckUserAuthority((string)report["data"], "en"));
                Assert.Equal(200, (int)authority["errorCode"]);
                Assert.False((bool)authority["empty"]);

                var refused = JsonUtil.ToJObject(HttpClientHelper.HttpPost(URIs.dalberaURL, LoginBody("alice", "wrong"), "application/json"));
                Assert.NotEqual(200, (int)refused["errorCode"]);
                Assert.NotEqual(200, (int)JsonUtil.ToJObject(HttpClientHelper.CheckUserAuthority("forged", "en"))["errorCode"]);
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
    }
}
