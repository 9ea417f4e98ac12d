/*
 * Repeats FormLogin's steps without its window: saving and reading users in the config database
 * with 3DES-encrypted passwords, posting a login to a sign-in server process on this machine and
 * checking the token it returns, and checking the local password and hardware-key gates. The
 * ConfigDb collection stops xUnit from running these tests alongside others that share the Users
 * table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using dal;
using helper;
using model;
using util;
using Xunit;

namespace MDT.Tests.Login
{
    /// <summary>The login steps FormLogin takes, through the classes it calls (the window itself is WPF).</summary>
    [Collection("ConfigDb")]
    public class LoginTests
    {
        /// <summary>The key FormLogin stores passwords with.</summary>
        private const string DbKey = "PLACEHOLDER_3DES_KEY_24C";

        /// <summary>
        /// Saves a user with a password encrypted under DbKey, then reads it back the way the
        /// offline login and the remember-me prefill do.
        /// </summary>
        [Fact]
        public void SavedUserIsFoundOfflineAndPrefilledWhenRemembered()
        {
            string userId = "user-" + Guid.NewGuid().ToString("N");
            string stored = EncryptHelper.Encrypt3Des("secret-1", CipherMode.ECB, DbKey, "12345678");
            try
            {
                // Date is never set here, yet the 30-day check below passes, so Save or the
                // database must supply a recent login time.
                Assert.True(User_DAL.Instance.Save(new Users { UserId = userId, Password = stored }));

                // Offline: the stored password decrypts to the typed one, and the last online login is recent.
                Users found = User_DAL.Instance.QueryUser(userId);
                Assert.Equal("secret-1", EncryptHelper.Decrypt3Des(found.Password, CipherMode.ECB, DbKey, "12345678"));
                Assert.True((DateTime.Now - found.Date).TotalDays <= 30);
                // An unknown user id gives null.
                Assert.Null(User_DAL.Instance.QueryUser("nobody-" + userId));

                // Remembered: FrmLogin_Loaded takes the Finally user and, with Memory set, its password.
                User_DAL.Instance.SetMemorizePasswords(userId, stored, true, false);
                Users last = User_DAL.Instance.QueryAllUser().Single(u => u.Finally == 1);
                Assert.Equal(userId, last.UserId);
                Assert.Equal(1, last.Memory);
            }
            finally
            {
                // A parameterized delete removes the test user even when an assert fails.
                SQLiteHelper.ConfigDb.ExcuteNonQuery("DELETE FROM Users WHERE UserId = @u", new System.Data.SQLite.SQLiteParameter("@u", userId));
            }
        }

        [Fact]
        public void LoginPostReachesTheSignInStandInAndOnlyTheRightPasswordGetsAnAuthorizedSession()
        {
            // The test settings point URIs at this machine, where the stand-in is started as its own process.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SignIn.exe");
            // The server takes the port from URIs.dalberaURL and one user:password pair.
            string args = new Uri(URIs.dalberaURL).Port + " alice:pw-alice";
            bool mono = Type.GetType("Mono.Runtime") != null;
            // Under Mono the exe runs through mono with its path quoted; stdout is redirected so
            // the test can wait for the server's first line.
            using (var server = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? $"\"{exe}\" {args}" : args) { UseShellExecute = false, RedirectStandardOutput = true }))
            try
            {
                // Blocks until the server prints a line, so the first POST does not reach a port
                // nobody is listening on.
                server.StandardOutput.ReadLine();
                var report = JsonUtil.ToJObject(HttpClientHelper.HttpPost(URIs.dalberaURL, LoginBody("alice", "pw-alice"), "application/json"));
                Assert.Equal(200, (int)report["errorCode"]);
                // The login reply's data field is passed on as the token for the authority check.
                var authority = JsonUtil.ToJObject(HttpClientHelper.CheckUserAuthority((string)report["data"], "en"));
                Assert.Equal(200, (int)authority["errorCode"]);
                Assert.False((bool)authority["empty"]);

                var refused = JsonUtil.ToJObject(HttpClientHelper.HttpPost(URIs.dalberaURL, LoginBody("alice", "wrong"), "application/json"));
                Assert.NotEqual(200, (int)refused["errorCode"]);
                // A token the server never issued must also be refused.
                Assert.NotEqual(200, (int)JsonUtil.ToJObject(HttpClientHelper.CheckUserAuthority("forged", "en"))["errorCode"]);
            }
            finally
            {
                // The server is killed even when an assert fails, so the port is free for the next
                // run.
                server.Kill();
            }
        }

        [Fact]
        public void AuthorityChecksRefuseAWrongCodeAndTheDongleIsAbsent()
        {
            var settings = SystemSetting_DAL.Instance;
            // None of these codes is accepted, and no hardware key is found on the test machine.
            Assert.False(settings.VerifyStandardPassword("123456"));
            Assert.False(settings.VerifyDeveloperPassword("123456"));
            Assert.False(settings.VerifySpecialPassword("abcdef"));
            Assert.False(Extensions.CheckEncryptionDog());
        }

        /// <summary>The body FormLogin posts: the password 3DES-encrypted with a fresh key sent beside it.</summary>
        private static string LoginBody(string user, string password)
        {
            // A fresh 24-character key per request, the length three-key 3DES needs; the server
            // needs it from the body to decrypt the password.
            string key = EncryptHelper.Str_char(24);
            return JsonUtil.ToJson(new { user, key, password = EncryptHelper.Encrypt3Des(password, CipherMode.ECB, key, "12345678"), loginType = 1 });
        }
    }
}
