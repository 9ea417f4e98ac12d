/*
 * Holds the settings for one database connection and turns them into an open ADO.NET connection.
 * The database kind is fixed by either constructor. One constructor takes server, database, user
 * and password pieces; the other takes a ready connection string. Connection() builds the provider
 * connection from GetConnectionString, hooks Conn_StateChange, opens it through ConnOpen, and then
 * copies the live data source and database name back into Server and DataBase. From then on the
 * handler reopens Conn whenever it reports Closed, so code that wants the connection to stay
 * closed must call RemoveStateChangeEvent before closing.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Ms.Common.DBHelper
{
    /// <summary>
    /// 数据库连接类 
    /// </summary>
    public class ConnectionInfo
    {
        /// <summary>
        /// Chooses where GetConnectionString comes from. When true, it returns the stored string
        /// exactly as given. When false, it rebuilds the string from Server, DataBase, UserName and
        /// PassWord on every read.
        /// </summary>
        private bool connection_flag = false;//数据是否用传入的连接串访问
        /// <summary>
        /// Backing store for the string passed to the second constructor. It is only read while
        /// connection_flag is true.
        /// </summary>
        private string getConnectionString;
        /// <summary>
        /// 情况一 - SQLSERVER
        /// </summary>
        /// <param name="dbtype">数据库类型</param>
        /// <param name="server">服务器名</param>
        /// <param name="dataBase">连接的数据库名</param>
        /// <param name="userName">用户名</param>
        /// <param name="passWord">密码</param>
        public ConnectionInfo(DataBaseType dbtype, string server, string dataBase, string userName, string passWord)
        {
            // Only the pieces are kept here. The connection string is assembled on each read of
            // GetConnectionString, so changing these properties before Connection() changes what
            // gets opened.
            this.DataType = dbtype;
            this.Server = server;
            this.DataBase = dataBase;
            this.UserName = userName;
            this.PassWord = passWord;
            connection_flag = false;
        }
        /// <summary>
        /// 情况一 - SQLSERVER 方法二
        /// </summary>
        /// <param name="dbType">数据库类型</param>
        /// <param name="cnStr">SQLSERVER 数据库连接串</param>
        public ConnectionInfo(DataBaseType dbType, string cnStr)
        {
            this.DataType = dbType;
            // Assigning through the private setter also fills UserName and PassWord from the
            // string's uid= and pwd= parts.
            this.GetConnectionString = cnStr;
            connection_flag = true;
        }
        /// <summary>
        /// 数据库连接
        /// </summary>
        public DbConnection Conn { get; private set; }
        /// <summary>
        /// 数据库类型
        /// </summary>
        public DataBaseType DataType { get; private set; }
        
        /// <summary>
        /// 进程ID
        /// </summary>
        public string Spid
        {
            get
            {
                // Reads Conn.State directly, so Conn must already have been created by
                // Connection(). Unless the state is Open, no query is sent and the result is an
                // empty string.
                if (Conn.State == ConnectionState.Open)
                {
                    using (DbCommand cmd = DbObjFactory.NewCommand(this.DataType))
                    {
                        cmd.Connection = Conn;
                        cmd.CommandText = "select 1";
                        // Returns the first column of the first row of the constant query,
                        // converted to text.
                        return cmd.ExecuteScalar().ToString();
                    }
                }
                else
                    return "";
            }
        }
        /// <summary>
        /// 服务器名 - SQLServer
        /// </summary>
        public string Server { get; set; }
        /// <summary>
        /// 数据库名
        /// </summary>
        public string DataBase { get; set; }
        /// <summary>
        /// 用户名 - SQLServer
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord { get; set; }
        /// <summary>
        /// 创建连接
        /// </summary>
        public void Connection()
        {
            // Each listed kind gets a fresh provider connection built from the current
            // GetConnectionString. The Access and Excel kinds all use the OLE DB provider and
            // differ only in the string produced for them.
            switch (this.DataType)
            {
                case DataBaseType.MSSql://SQL SERVER 
                    Conn = new SqlConnection(this.GetConnectionString);
                    break;
                case DataBaseType.Access2003://Access 2003
                   
                    Conn = new OleDbConnection(this.GetConnectionString);
                    break;
                case DataBaseType.Access2007://Access 2007
                    Conn = new OleDbConnection(this.GetConnectionString);
                    break;
                case DataBaseType.Access2010://Access 2010
                    Conn = new OleDbConnection(this.GetConnectionString);
                    break;
                case DataBaseType.Access2013://Access 2013
                    Conn = new OleDbConnection(this.GetConnectionString);
                    break;

                //------------------------------------------------------------------
                case DataBaseType.Excel2003://Excel 2003
                   
                    Conn = new OleDbConnection(this.GetConnectionString);
                    break;
                case DataBaseType.Excel2007://Excel 2007
                    Conn = new OleDbConnection(this.GetConnectionString);
                    break;
                case DataBaseType.Excel2010://Excel 2010
                    Conn = new OleDbConnection(this.GetConnectionString);
                    break;
                case DataBaseType.Excel2013://Excel 2013
                    Conn = new OleDbConnection(this.GetConnectionString);
                    break;
                //-----------------------------------------------------------------

                case DataBaseType.Sqlite:////SQLITE PWD 
                    Conn = new System.Data.SQLite.SQLiteConnection(this.GetConnectionString);
                    break;
                case DataBaseType.Oracle:
                    break;
                default:
                    // Any kind not listed, including an unset value, stops here before anything is
                    // opened.
                    throw new Exception("未设置数据库类型");
            }

            //添加状态改变事件
            Conn.StateChange += new StateChangeEventHandler(Conn_StateChange);
            // The handler is attached before opening, so any later transition to Closed triggers
            // an automatic reopen.
            ConnOpen();
            // After opening, these hold what the provider reports, such as the server name or file
            // path. When the string is built from pieces, later reads of GetConnectionString use
            // these updated values.
            Server = Conn.DataSource;
            DataBase = Conn.Database;
        }
        /// <summary>
        /// 连接打开
        /// </summary>
        public virtual void ConnOpen()
        {
            // Does nothing unless the state is Closed, so an open, connecting or broken connection
            // is left as it is.
            if (Conn.State == ConnectionState.Closed)
            {
                try
                {
                    // Any exception from Open is caught and dropped, and the caller is not told.
                    // The connection then stays Closed, and the Spid call below prints an empty
                    // string.
                    Conn.Open();
                }
                catch { }
                System.Diagnostics.Debug.Print(this.Spid.ToString());
            }
        }
        /// <summary>
        /// 移出 StateChange 事件
        /// </summary>
        public void RemoveStateChangeEvent()
        {
            // Detaches the handler added in Connection(). DbHelper.Dispose calls this before
            // Close.
            Conn.StateChange -= new StateChangeEventHandler(Conn_StateChange);
        }
        /// <summary>
        /// 数据库状态改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Conn_StateChange(object sender, StateChangeEventArgs e)
        {
            // Any transition to Closed reopens the connection immediately. Dispose removes this
            // handler first so that its own Close stays closed.
            if (e.CurrentState == ConnectionState.Closed)
            {
                ConnOpen();
            }
        }
        /// <summary>
        /// 获取连接字符串
        /// </summary>
        public string GetConnectionString
        {
            get
            {
                // When the flag is true, the string given to the second constructor comes back
                // unchanged, whatever Server or DataBase now hold.
                if (connection_flag)
                {
                    return getConnectionString;
                }
                else
                {
                    switch (this.DataType)
                    {
                        case DataBaseType.MSSql:
                            // Pooling is turned off, so each Open makes a new physical connection.
                            // For example, Server=s, DataBase=d, UserName=u, PassWord=p gives
                            // Server=s;DataBase=d;Uid=u;Pwd=p;pooling=false;packet size=4096.
                            return string.Format("Server={0};DataBase={1};Uid={2};Pwd={3};pooling=false;packet size=4096",
                            Server, DataBase, UserName, PassWord);
                        case DataBaseType.Access2003:
                            // For the file-based kinds, DataBase holds the file path. The 2003
                            // kinds use the Jet provider with a Jet database password; the later
                            // kinds use the ACE provider.
                            return string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password={1};", DataBase, PassWord);
                        case DataBaseType.Access2007:                           
                            return string.Format(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;Password={1}", DataBase, PassWord);
                        case DataBaseType.Access2010:
                            return string.Format(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;Password={1}", DataBase, PassWord);
                        case DataBaseType.Access2013:
                            return string.Format(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;Password={1}", DataBase, PassWord);
                        //---------------------------------------- 
                        case DataBaseType.Excel2003:
                            return string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password={1};", DataBase, PassWord);
                        case DataBaseType.Excel2007:
                            return string.Format(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;Password={1}", DataBase, PassWord);
                        case DataBaseType.Excel2010:
                            return string.Format(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;Password={1}", DataBase, PassWord);
                        case DataBaseType.Excel2013:
                            return string.Format(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;Password={1}", DataBase, PassWord);
                        //---------------------------------------------------------------
                        case DataBaseType.Sqlite:
                            // The Password part is only added when PassWord is non-empty;
                            // otherwise the string is just the Data Source.
                            if (!string.IsNullOrEmpty(PassWord))
                                return string.Format(@"Data Source={0};Password={1}", DataBase, PassWord);
                            else
                                return string.Format(@"Data Source={0}", DataBase);
                        // Oracle, and any kind not handled above, yields an empty string.
                        case DataBaseType.Oracle:
                            return "";
                    }
                    return "";
                }
                
            }
            private set
            {
                // Keeps the full string, then extracts the user and password with case-sensitive
                // patterns that run to the next semicolon. For example, uid=sa;pwd=x1 gives
                // UserName sa and PassWord x1. A string written with Uid= or Pwd= does not match,
                // and a missing part leaves the property empty.
                getConnectionString = value;
                Regex reg_uid = new Regex("uid=([^;]+)");
                UserName = reg_uid.Match(getConnectionString).Groups[1].Value;

                reg_uid = new Regex("pwd=([^;]+)");
                PassWord = reg_uid.Match(getConnectionString).Groups[1].Value;
            }
        }
    }
}
