/*
 * Routes an exception to a provider-specific handler chosen by the lowercased simple name of its
 * runtime type; only sqlexception is routed, to SqlExceptionHelper, and any other exception
 * returns untouched.
 */
using System;

namespace Ms.Common.DBHelper.ExceptionManager
{
    /// <summary>
    /// 异常管理
    /// </summary>
    public class ExceptionHelper
    {
        private bool autoManager = true;
        public bool AutoManager
        {
            get { return autoManager; }
            set { autoManager = value; }
        }

        public virtual void ExceptionHander(Exception ex, DbHelper dbHelper)
        {
            // A null ex throws NullReferenceException here.
            switch (ex.GetType().Name.ToLower())
            {
                case "sqlexception": { SqlExceptionHelper.ExceptionHander(ex as System.Data.SqlClient.SqlException, dbHelper); }
                    break;
                default:
                    break;
            }
        }
    }
}
