/*
 * Switches on a SqlException's ErrorCode; the one listed code and every other code return without
 * any action.
 */
namespace Ms.Common.DBHelper.ExceptionManager
{
    public class SqlExceptionHelper
    {
        public static void ExceptionHander(System.Data.SqlClient.SqlException ex, DbHelper dbHelper)
        {
            int errorcode = ex.ErrorCode;
            switch (errorcode)
            {
                case -2146232060:
                    {
                        break;
                    }
            }
        }
    }
}
