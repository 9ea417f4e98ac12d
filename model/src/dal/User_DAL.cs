/*
 * Manages the users table in SQLiteHelper.ConfigDb: checking whether an account exists, checking
 * credentials, saving accounts and remembering login preferences. A credential check succeeds only
 * within 30 days of the account's last save, because Save writes the current time into date and
 * IsExists(userId, password) measures from it. The query methods swallow errors and return null or
 * an empty list. The existence checks and Save rethrow.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using log4net;
using helper;
using model;
using System.Data;
using util;

namespace dal
{
    public class User_DAL
    {
        private static log4net.ILog log = LogManager.GetLogger("User_DAL");

        /// <summary>
        /// Created on the first read of Instance.
        /// </summary>
        private static User_DAL _instance;

        public static User_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new User_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 验证指定用户名是否已存在返回 true 存在 false 不存在
        /// </summary>
        /// <param name="userId">用户名</param>
        /// <returns> true 存在 false 不存在</returns>
        public bool IsExists(string userId)
        {
            try
            {
                // userId is quoted into the SQL with single quotes doubled. A null userId is
                // treated as an empty string.
                var sql = "select 1 from users where userid='" + (userId ?? string.Empty).Replace("'", "''") + "'";
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据用户账号密码记录是否存在
        /// </summary>
        /// <param name="userId">用户账号</param>
        /// <param name="password">密码</param>
        /// <returns> 存在 true 不存在 false</returns>
        public bool IsExists(string userId, string password)
        {
            try
            {
                // Matches the user id and the password exactly, and also requires date to be less
                // than 30 days before now, measured as a julianday difference. A record saved 29.5
                // days ago passes; one saved 30 days ago does not.
                var sql = "select 1 from users where userid='" + (userId ?? string.Empty).Replace("'", "''") + "' and password='" + (password ?? string.Empty).Replace("'", "''")
                    +"' and (julianday('now') - julianday(date)) < 30";
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data from user tabele failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存用户信息
        /// </summary>
        /// <param name="users"></param>
        /// <returns></returns>
        public bool Save(Users users)
        {
            try
            {
                var sql = string.Empty;
                // An existing user gets a new password and date; a new user is inserted. Either
                // way Date is set to now, which restarts the 30-day window checked by
                // IsExists(userId, password).
                if (IsExists(users.UserId))
                {
                    sql = "UPDATE Users SET Password=@Password, Date=@Date where userid=@UserId";
                }
                else
                {
                    sql = "INSERT INTO users (userid,password,date) VALUES(@UserId,@Password,@Date)";
                }

                SQLiteParameter[] prams = new SQLiteParameter[] {
                    new SQLiteParameter("@UserId", users.UserId),
                    new SQLiteParameter("@Password", users.Password),
                    new SQLiteParameter("@Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                };
                // Returns true when at least one row was written.
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(sql, prams) < 1 ? false : true;
            }
            catch (Exception ex)
            {
                log.Error("Save the user data failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 根据用户名查询记录
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public Users QueryUser(string userId)
        {
            Users user = null;
            try
            {
                // Uses only the first matching row. Returns null when nothing matches or the query
                // fails; the failure is logged, not thrown.
                var sql = "select * from users where UserId = '" + (userId ?? string.Empty).Replace("'", "''") + "'";
                DataTable dt= SQLiteHelper.ConfigDb.GetTable(sql);
                if (dt.Rows.Count > 0)
                {
                    user = ConverterUtil<Users>.FillModel(dt.Rows[0]);
                }
            }
            catch (Exception ex)
            {
                log.Error("Query the user data failed.", ex);
            }
            return user;
        }

        /// <summary>
        /// 查询所有用户
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Users> QueryAllUser()
        {
            var users = new List<Users>();
            try
            {
                // Returns only users with Visible = 1. On no rows or on error the result is an
                // empty list, never null.
                var sql = "select * from users where Visible = 1";
                DataTable dt = SQLiteHelper.ConfigDb.GetTable(sql);
                if (dt.Rows.Count > 0)
                {
                    users = ConverterUtil<Users>.FillModel(dt);
                }
            }
            catch (Exception ex)
            {
                log.Error("Query the user data failed.", ex);
            }
            return users;
        }

        /// <summary>
        /// Records which user logged in last and whether that user's password is remembered and
        /// used to log in automatically.
        /// </summary>
        public void SetMemorizePasswords(string userId, string paw, bool memory, bool autoLogin)
        {
            try
            {
                // Clears Finally, AutoLogin and Memory on every user first, so afterwards only
                // rows matching userId can carry them. The two statements share no transaction, so
                // if the second fails or matches no row, every user is left cleared.
                string str = "update users set finally = 0 ,AutoLogin = 0 ,Memory = 0";
                SQLiteHelper.ConfigDb.ExcuteNonQuery(str);
                // Stores the password again along with the flags, which Convert.ToInt32 turns into
                // 1 or 0.
                str = string.Format(@"update users set Memory = {0},Finally = 1,Password = @Password,AutoLogin = {1} where userid = @UserId", Convert.ToInt32(memory), Convert.ToInt32(autoLogin));
                SQLiteHelper.ConfigDb.ExcuteNonQuery(str, new SQLiteParameter[] {
                    new SQLiteParameter("@Password", paw ?? string.Empty),
                    new SQLiteParameter("@UserId", userId ?? string.Empty),
                });

            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, with its message copied
                // to the new one.
                throw new Exception(ex.Message, ex);
            }
        }
    }
}
