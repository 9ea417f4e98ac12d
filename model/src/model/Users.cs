/*
 * Holds one stored login record: user id, password, a timestamp and three integer settings.
 */
using System;

namespace model
{
    public class Users
    {
        public string UserId { get; set; }
        public string Password { get; set; }
        public DateTime Date { get; set; }
        public int Finally { get; set; }
        public int Memory { get; set; }
        public int AutoLogin { get; set; }
    }
}
