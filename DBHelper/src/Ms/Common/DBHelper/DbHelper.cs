/*
 * Runs SQL on the single connection held by a ConnectionInfo and returns row counts, scalars,
 * column lists, DataSets, DataTables, readers, adapters or an existence flag. The constructor
 * opens that connection at once through ConnInfo.Connection(). Every query method builds a fresh
 * command through DbObjFactory for the current database kind and attaches it to the shared
 * connection. If a transaction was started with BeginTran and none is passed in, the command is
 * enlisted in that one. Every query method locks the helper for the whole call and hands failures
 * to ExceptionHelper before rethrowing them. Dispose closes and releases the connection, and the
 * helper cannot be used afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Ms.Common.DBHelper
{
    /// <summary>
    /// 数据库访问类
    /// </summary>
    public class DbHelper : IDisposable
    {
        /// <summary>
        /// 当前数据库连接
        /// </summary>
        public ConnectionInfo CurrentConnection { get; private set; }
        //事务
        public DbTransaction Tran;
        /// <summary>
        /// Receives every exception caught by the query methods, together with this helper, just
        /// before the exception is rethrown.
        /// </summary>
        public ExceptionManager.ExceptionHelper ExceptionHelper;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ConnInfo">连接信息</param>
        public DbHelper(ConnectionInfo ConnInfo)
        {
            // Created before connecting so it exists for every later call.
            ExceptionHelper = new ExceptionManager.ExceptionHelper();
            this.CurrentConnection = ConnInfo;
            // Connection() creates and opens the shared connection. Because ConnOpen drops open
            // errors, an unreachable database usually shows up at the first command rather than
            // here.
            ConnInfo.Connection();
        }
        /// <summary>
        /// 开始事务
        /// </summary>
        public DbTransaction BeginTran()
        {
            // The new transaction becomes the ambient one. Every later command not given its own
            // transaction is enlisted in it until CommitTran or RollBackTran clears the field.
            // Only one is tracked, and a second call replaces the reference.
            Tran = this.CurrentConnection.Conn.BeginTransaction();
            return Tran;
        }
        /// <summary>
        /// 开始事务
        /// </summary>
        /// <param name="Level">事务隔离级别</param>
        public DbTransaction BeginTran(IsolationLevel Level)
        {
            // Same as BeginTran() but with the caller's isolation level, for example
            // IsolationLevel.Serializable.
            Tran = this.CurrentConnection.Conn.BeginTransaction(Level);
            return Tran;
        }
        /// <summary>
        /// 提交事务
        /// </summary>
        public void CommitTran()
        {
            // Throws when no transaction is tracked, which includes a second commit after the
            // field has been cleared.
            if (Tran == null)
            {
                throw new Exception("没有开启任何事务");
            }
            Tran.Commit();
            // Disposing the transaction and nulling the field lets the following commands run
            // outside any transaction again.
            Tran.Dispose();
            Tran = null;
        }
        /// <summary>
        /// 回滚事务
        /// </summary>
        public void RollBackTran()
        {
            // Same contract as CommitTran: having nothing tracked is an error, and the field is
            // cleared afterwards.
            if (Tran == null) throw new Exception("未开始任何事务");
            Tran.Rollback();
            Tran.Dispose();
            Tran = null;
        }

        #region 执行 Command 命令,不返回结果
        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="tran">事务</param>
        /// <returns>受影响的行数</returns>
        public int ExcuteNonQuery(string sql, DbTransaction tran = null)
        {
            // Locking the helper keeps commands from different threads from running on the one
            // shared connection at the same time.
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // A transaction passed in takes priority; otherwise the ambient Tran is
                        // used; with neither, the command runs without a transaction. For example,
                        // after BeginTran() a call with tran null runs inside Tran, while a call
                        // given another transaction uses that one.
                        if (Tran != null && tran == null) _NewCommand.Transaction = Tran;
                        if (tran != null)
                        {
                            _NewCommand.Transaction = tran;
                        }
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;

                        // Returns the provider's affected-row count. For statements other than
                        // INSERT, UPDATE and DELETE, ADO.NET providers report -1.
                        int rows = _NewCommand.ExecuteNonQuery();
                        _NewCommand.Parameters.Clear();
                        return rows;
                    }
                }
                catch (Exception ex)
                {
                    // The error first goes to ExceptionHelper with this helper as context, then is
                    // thrown again to the caller.
                    ExceptionHelper.ExceptionHander(ex,this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="Params">参数集</param>
        /// <returns>受影响的行数</returns>
        public int ExcuteNonQuery(string sql, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // This overload has no transaction parameter, so only the ambient Tran can
                        // apply.
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;

                        // With no extra arguments, Params is an empty array and nothing is added.
                        _NewCommand.Parameters.AddRange(Params);
                        int rows = _NewCommand.ExecuteNonQuery();
                        // Clearing detaches the parameter objects from this command so the caller
                        // can add the same instances to another command. ADO.NET providers refuse
                        // a parameter that already belongs to another collection.
                        _NewCommand.Parameters.Clear();
                        return rows;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="tran">事务</param>
        /// <param name="Params">参数集</param>
        /// <returns>受影响的行数</returns>
        public int ExcuteNonQuery(string sql, DbTransaction tran, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // Same precedence as the first overload: explicit tran, then ambient Tran,
                        // then none.
                        if (Tran != null && tran == null) _NewCommand.Transaction = Tran;
                        if (tran != null)
                        {
                            _NewCommand.Transaction = tran;
                        }
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;
                        _NewCommand.Parameters.AddRange(Params);
                        // The parameters go in before execution and are cleared afterwards so they
                        // can be reused elsewhere.
                        int rows = _NewCommand.ExecuteNonQuery();
                        _NewCommand.Parameters.Clear();
                        return rows;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="CmdType">ADO.NET提供的命令类型</param>
        /// <param name="Params">参数集</param>
        /// <returns>受影响的行数</returns>
        public int ExcuteNonQuery(string sql, CommandType CmdType, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // Only the ambient transaction applies in this overload.
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;
                        // CmdType lets sql name a stored procedure (CommandType.StoredProcedure)
                        // instead of a statement. Overloads without it keep the command's default,
                        // Text.
                        _NewCommand.CommandType = CmdType;
                        _NewCommand.Parameters.AddRange(Params);
                        int rows = _NewCommand.ExecuteNonQuery();
                        _NewCommand.Parameters.Clear();
                        return rows;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="CmdType">ADO.NET提供的命令类型</param>
        /// <param name="tran">事务</param>
        /// <param name="Params">参数集</param>
        /// <returns>受影响的行数</returns>
        public int ExcuteNonQuery(string sql, CommandType CmdType, DbTransaction tran, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // Explicit tran first, then the ambient Tran, then no transaction, as in
                        // the other overloads that take a transaction.
                        if (Tran != null && tran == null) _NewCommand.Transaction = Tran;
                        if (tran != null)
                        {
                            _NewCommand.Transaction = tran;
                        }
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;
                        _NewCommand.CommandType = CmdType;
                        _NewCommand.Parameters.AddRange(Params);
                        // Row count as reported by the provider; a stored procedure may report -1
                        // when it changes no rows through DML.
                        int rows = _NewCommand.ExecuteNonQuery();
                        _NewCommand.Parameters.Clear();
                        return rows;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }
        #endregion

        #region 执行 Command 命令,返回结果集第一行第一列的值
        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="tran">事务</param>
        /// <returns>结果集第一行第一列的值</returns>
        public object ExcuteScalar(string sql, DbTransaction tran = null)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // Same transaction choice as ExcuteNonQuery: explicit tran, then ambient
                        // Tran, then none.
                        if (Tran != null && tran == null) _NewCommand.Transaction = Tran;
                        if (tran != null)
                        {
                            _NewCommand.Transaction = tran;
                        }
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;

                        // Returns the first column of the first row and ignores the rest. An empty
                        // result gives null and a SQL NULL gives DBNull.Value, so callers must
                        // check for both before converting.
                        object obj = _NewCommand.ExecuteScalar();
                        _NewCommand.Parameters.Clear();

                        return obj;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="Params">参数集</param>
        /// <returns>结果集第一行第一列的值</returns>
        public object ExcuteScalar(string sql, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // Only the ambient Tran can be attached here.
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;

                        _NewCommand.Parameters.AddRange(Params);
                        // Parameters are bound before execution and detached right after, once the
                        // value has been read.
                        object obj = _NewCommand.ExecuteScalar();
                        _NewCommand.Parameters.Clear();

                        return obj;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="tran">事务</param>
        /// <param name="Params">参数集</param>
        /// <returns>结果集第一行第一列的值</returns>
        public object ExcuteScalar(string sql, DbTransaction tran, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // An explicitly passed transaction overrides the ambient Tran for this one
                        // command only; the field itself is not changed.
                        if (Tran != null && tran == null) _NewCommand.Transaction = Tran;
                        if (tran != null)
                        {
                            _NewCommand.Transaction = tran;
                        }
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;
                        _NewCommand.Parameters.AddRange(Params);
                        // The scalar is captured before the parameters are cleared, so clearing
                        // cannot affect the returned value.
                        object obj = _NewCommand.ExecuteScalar();
                        _NewCommand.Parameters.Clear();
                        return obj;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex,this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="CmdType">ADO.NET提供的命令类型</param>
        /// <param name="Params">参数集</param>
        /// <returns>结果集第一行第一列的值</returns>
        public object ExcuteScalar(string sql, CommandType CmdType, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // Ambient transaction only; there is no transaction parameter.
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;
                        // With CommandType.StoredProcedure, the scalar is the first column of the
                        // procedure's first result set, not its return value.
                        _NewCommand.CommandType = CmdType;
                        _NewCommand.Parameters.AddRange(Params);
                        object obj = _NewCommand.ExecuteScalar();

                        _NewCommand.Parameters.Clear();
                        return obj;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="tran">事务</param>
        /// <param name="CmdType">ADO.NET提供的命令类型</param>
        /// <param name="Params">参数集</param>
        /// <returns>结果集第一行第一列的值</returns>
        public object ExcuteScalar(string sql, CommandType CmdType, DbTransaction tran, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // Explicit tran, then ambient Tran, then none.
                        if (Tran != null && tran == null) _NewCommand.Transaction = Tran;
                        if (tran != null)
                        {
                            _NewCommand.Transaction = tran;
                        }
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;
                        _NewCommand.CommandType = CmdType;
                        _NewCommand.Parameters.AddRange(Params);
                        // Same null and DBNull rules as the other ExcuteScalar overloads.
                        object obj = _NewCommand.ExecuteScalar();

                        _NewCommand.Parameters.Clear();
                        return obj;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }
        #endregion

        #region 执行 DataReader 命令,返回结果集
        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <typeparam name="T">返回列集对应的列类型</typeparam>
        /// <param name="sql">command命令</param>
        /// <param name="Col">返回列集合的列序号,从0开始</param>
        /// <returns>结果集</returns>
        public List<T> GetAnyCol<T>(string sql, int Col = 0)
        {
            // This overload takes the lock like the other command methods.
            lock (this)
            try
            {
                // Takes the lock like the other query methods and builds the list row by row from
                // a forward-only reader.
                List<T> list = new List<T>();
                using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                {
                    // Only the ambient transaction can apply here.
                    if (Tran != null) _NewCommand.Transaction = Tran;
                    _NewCommand.CommandText = sql;
                    _NewCommand.Connection = CurrentConnection.Conn;
                    // The reader is read to the end and closed before the lock is released, which
                    // frees the connection for the next command.
                    using (DbDataReader sdr = _NewCommand.ExecuteReader())
                    {
                        while (sdr.Read())
                            list.Add(DBNull.Value.Equals(sdr[Col]) ? default(T) : (T)sdr[Col]);
                    }
                }
                // Each row contributes one entry from the zero-based column Col. DBNull becomes
                // default(T), for example 0 for int or null for string. Any other value is cast
                // straight to T, so the stored type must match exactly: an int column read as
                // List<long> throws InvalidCastException.
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ExceptionHander(ex, this);
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <typeparam name="T">返回列集对应的列类型</typeparam>
        /// <param name="sql">command命令</param>
        /// <param name="Col">返回列集合的列序号,从0开始</param>
        /// <param name="Params">参数集</param>
        /// <returns>结果集</returns>
        public List<T> GetAnyCol<T>(string sql, int Col = 0, params DbParameter[] Params)
        {
            lock (this)
            try
            {
                List<T> list = new List<T>();
                using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                {
                    // Same as the first GetAnyCol<T>, with the caller's parameters bound to the
                    // command.
                    if (Tran != null) _NewCommand.Transaction = Tran;
                    _NewCommand.CommandText = sql;
                    _NewCommand.Connection = CurrentConnection.Conn;
                    _NewCommand.Parameters.AddRange(Params);
                    using (DbDataReader sdr = _NewCommand.ExecuteReader())
                    {
                        while (sdr.Read())
                            list.Add(DBNull.Value.Equals(sdr[Col]) ? default(T) : (T)sdr[Col]);
                    }
                }
                // One entry per row in reader order, with the same DBNull and exact-type cast
                // rules.
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ExceptionHander(ex, this);
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL命令,返回结果集
        /// </summary>
        /// <typeparam name="T">返回列集对应的列类型</typeparam>
        /// <param name="sql">command命令</param>
        /// <param name="CmdType">ADO.NET提供的命令类型</param>
        /// <param name="Col">返回列集合的列序号,从0开始</param>
        /// <param name="Params">参数集</param>
        /// <returns>结果集</returns>

        public List<T> GetAnyCol<T>(string sql, CommandType CmdType, int Col = 0, params DbParameter[] Params)
        {
            lock (this)
            try
            {
                List<T> list = new List<T>();
                using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                {
                    // Ambient Tran only; CmdType is set below so sql can name a stored procedure.
                    if (Tran != null) _NewCommand.Transaction = Tran;
                    _NewCommand.CommandText = sql;
                    _NewCommand.Connection = CurrentConnection.Conn;
                    _NewCommand.CommandType = CmdType;
                    _NewCommand.Parameters.AddRange(Params);
                    using (DbDataReader sdr = _NewCommand.ExecuteReader())
                    {
                        while (sdr.Read())
                            list.Add(DBNull.Value.Equals(sdr[Col]) ? default(T) : (T)sdr[Col]);
                    }
                }
                // The list holds column Col of the first result set; later result sets are not
                // read.
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ExceptionHander(ex, this);
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="Col"></param>
        /// <param name="prefixStr">返回结果集的列整体前缀</param>
        /// <param name="suffixStr">返回结果集的列整体后缀</param>
        /// <returns>字符集,全部转成字符串</returns>
        public List<string> GetAnyCol(string sql, int Col = 0, string prefixStr = "", string suffixStr = "")
        {
            lock (this)
            try
            {
                // Same reading loop as GetAnyCol<T>, but each value is turned into text instead of
                // cast.
                List<string> list = new List<string>();
                using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                {
                    if (Tran != null) _NewCommand.Transaction = Tran;
                    _NewCommand.CommandText = sql;
                    _NewCommand.Connection = CurrentConnection.Conn;
                    // Values are converted with ToString() and wrapped in prefixStr and suffixStr,
                    // while a DBNull row yields an empty string with no prefix or suffix. For
                    // example, prefix ' and suffix ' turn the values abc and NULL into 'abc' and
                    // an empty entry.
                    using (DbDataReader sdr = _NewCommand.ExecuteReader())
                    {
                        while (sdr.Read())
                            list.Add(DBNull.Value.Equals(sdr[Col]) ? "" : prefixStr + sdr[Col].ToString() + suffixStr);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ExceptionHander(ex, this);
                throw ex;
            }
        }
        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="Col"></param>
        /// <param name="prefixStr">返回结果集的列整体前缀</param>
        /// <param name="suffixStr">返回结果集的列整体后缀</param>
        /// <param name="Params">参数集</param>
        /// <returns>字符集,全部转成字符串</returns>
        public List<string> GetAnyCol(string sql, int Col = 0, string prefixStr = "", string suffixStr = "", params DbParameter[] Params)
        {
            lock (this)
            try
            {
                List<string> list = new List<string>();
                using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                {
                    // Only the ambient transaction is attached; parameters are added below before
                    // execution.
                    if (Tran != null) _NewCommand.Transaction = Tran;

                    _NewCommand.CommandText = sql;
                    _NewCommand.Connection = CurrentConnection.Conn;
                    _NewCommand.Parameters.AddRange(Params);
                    using (DbDataReader sdr = _NewCommand.ExecuteReader())
                    {
                        while (sdr.Read())
                            list.Add(DBNull.Value.Equals(sdr[Col]) ? "" : prefixStr + sdr[Col].ToString() + suffixStr);
                    }
                }
                // The result has the same text rules as the overload without parameters: wrapped
                // values, with empty strings for DBNull.
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ExceptionHander(ex, this);
                throw ex;
            }
        }


        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="CmdType">ADO.NET提供的命令类型</param>
        /// <param name="Col"></param>
        /// <param name="prefixStr">返回结果集的列整体前缀</param>
        /// <param name="suffixStr">返回结果集的列整体后缀</param>
        /// <param name="Params">参数集</param>
        /// <returns>字符集,全部转成字符串</returns>
        public List<string> GetAnyCol(string sql, CommandType CmdType, int Col = 0, string prefixStr = "", string suffixStr = "", params DbParameter[] Params)
        {
            lock (this)
            try
            {
                List<string> list = new List<string>();
                using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                {
                    // Ambient Tran only, with the caller's command type and parameters.
                    if (Tran != null) _NewCommand.Transaction = Tran;
                    _NewCommand.CommandText = sql;
                    _NewCommand.Connection = CurrentConnection.Conn;
                    _NewCommand.CommandType = CmdType;
                    _NewCommand.Parameters.AddRange(Params);
                    using (DbDataReader sdr = _NewCommand.ExecuteReader())
                    {
                        while (sdr.Read())
                            list.Add(DBNull.Value.Equals(sdr[Col]) ? "" : prefixStr + sdr[Col].ToString() + suffixStr);
                    }
                }
                // One string per row of the first result set, in reader order.
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ExceptionHander(ex, this);
                throw ex;
            }
        }
        #endregion

        #region 执行 SqlDataAdapter 命令,返回结果集


        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <returns>DataSet数据集</returns>
        public DataSet GetDataSet(string sql)
        {
            lock (this)
            {
                try
                {
                    // The adapter from DbObjFactory receives the prepared command, so the
                    // transaction, connection and any parameters set on it are used by Fill.
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;

                        using (DbDataAdapter adapter = DbObjFactory.NewAdapter(CurrentConnection, _NewCommand))
                        {
                            using (DataSet ds = new DataSet())
                            {
                                // Fill adds one table per result set the command returns. The
                                // connection is already open, so Fill leaves it open.
                                adapter.Fill(ds);
                                return ds;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="Params">参数集</param>
        /// <returns>DataSet数据集</returns>
        public DataSet GetDataSet(string sql, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    // Same as the first GetDataSet, with parameters added to the command before
                    // the adapter is built.
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;
                        _NewCommand.Parameters.AddRange(Params);
                        _NewCommand.Connection = CurrentConnection.Conn;
                        using (DbDataAdapter adapter = DbObjFactory.NewAdapter(CurrentConnection, _NewCommand))
                        {
                            using (DataSet ds = new DataSet())
                            {
                                adapter.Fill(ds);
                                return ds;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="CmdType">ADO.NET提供的命令类型</param>
        /// <param name="Params">参数集</param>
        /// <returns>DataSet数据集</returns>
        public DataSet GetDataSet(string sql, CommandType CmdType, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    // Same as the parameter overload, plus CmdType so sql can name a stored
                    // procedure.
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;

                        _NewCommand.CommandType = CmdType;
                        _NewCommand.Parameters.AddRange(Params);
                        _NewCommand.Connection = CurrentConnection.Conn;

                        using (DbDataAdapter adapter = DbObjFactory.NewAdapter(CurrentConnection, _NewCommand))
                        {
                            using (DataSet ds = new DataSet())
                            {
                                adapter.Fill(ds);
                                return ds;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <returns>DataTable数据集表</returns>
        public DataTable GetTable(string sql)
        {
            // Locks like every query method and fills a DataSet only to hand back its first table.
            lock (this)
            try
            {
                using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                {
                    // Only the ambient transaction applies.
                    if (Tran != null) _NewCommand.Transaction = Tran;
                    _NewCommand.CommandText = sql;

                    _NewCommand.Connection = CurrentConnection.Conn;
                    DbDataAdapter adapter = DbObjFactory.NewAdapter(CurrentConnection, _NewCommand);
                    using (DataSet ds = new DataSet())
                    {
                        adapter.Fill(ds);
                        // Only the first result set is returned. If the command produces no result
                        // set, the DataSet has no tables and this index throws.
                        return ds.Tables[0];
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ExceptionHander(ex, this);
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="Params">参数集</param>
        /// <returns>DataTable数据集表</returns>
        public DataTable GetTable(string sql, params DbParameter[] Params)
        {
            // Parameter variant of GetTable, with the same first-table rule.
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;

                        _NewCommand.Connection = CurrentConnection.Conn;
                        _NewCommand.Parameters.AddRange(Params);
                        using (DbDataAdapter adapter = DbObjFactory.NewAdapter(CurrentConnection, _NewCommand))
                        {
                            using (DataSet ds = new DataSet())
                            {
                                adapter.Fill(ds);
                                // The table is taken before Parameters.Clear, so clearing only
                                // frees the parameter objects for reuse.
                                DataTable dt = ds.Tables[0];
                                _NewCommand.Parameters.Clear();
                                return dt;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="CmdType">ADO.NET提供的命令类型</param>
        /// <param name="Params">参数集</param>
        /// <returns>DataTable数据集表</returns>
        public DataTable GetTable(string sql, CommandType CmdType, params DbParameter[] Params)
        {
            // Stored-procedure-capable variant of GetTable, using the command type from CmdType.
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;

                        _NewCommand.CommandType = CmdType;
                        _NewCommand.Parameters.AddRange(Params);
                        _NewCommand.Connection = CurrentConnection.Conn;

                        using (DbDataAdapter adapter = DbObjFactory.NewAdapter(CurrentConnection, _NewCommand))
                        {
                            using (DataSet ds = new DataSet())
                            {
                                adapter.Fill(ds);
                                // The first table only; further result sets from the procedure are
                                // dropped.
                                DataTable dt = ds.Tables[0];

                                _NewCommand.Parameters.Clear();
                                return dt;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }
        #endregion

        #region 返回 DataReader 命令,为防止内存泄漏,请手动释放内存

        /// <summary>
        /// Executes sql and returns the reader without closing it; the caller must close it. The
        /// lock covers only execution, not the later reading.
        /// </summary>
        public DbDataReader GetDataReader(string sql)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        // The ambient Tran, if any, is attached, so the rows are read inside that
                        // transaction.
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;
                        _NewCommand.Connection = CurrentConnection.Conn;
                        // Closing the reader leaves the shared connection open. Until the reader
                        // is closed, other commands on this connection may fail.
                        DbDataReader dr = _NewCommand.ExecuteReader();
                        return dr;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        #endregion

        #region 返回 DataAdapter 命令<不建议使用此方法> ,为防止内存泄漏,请手动释放内存


        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <returns>DataAdapter适配器</returns>
        public DbDataAdapter GetAdapter(string sql)
        {
            lock (this)
            {
                try
                {
                    // No command is built here, so this method does not attach Tran. The adapter's
                    // setup comes entirely from DbObjFactory.NewAdapter with the connection info
                    // and sql.
                    DbDataAdapter adapter = DbObjFactory.NewAdapter(CurrentConnection, sql);
                    {
                        return adapter;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="Params">参数集</param>
        /// <returns>DataAdapter适配器</returns>
        public DbDataAdapter GetAdapter(string sql, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    // Not wrapped in using, because the returned adapter needs this command when
                    // the caller fills it later.
                    DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType);
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;

                        _NewCommand.Parameters.AddRange(Params);
                        _NewCommand.Connection = CurrentConnection.Conn;
                        // The adapter takes the prepared command with the ambient transaction,
                        // parameters and shared connection already set.
                        DbDataAdapter adapter = DbObjFactory.NewAdapter(CurrentConnection, _NewCommand);
                        {
                            // Parameters stay attached, so they are used when the caller later
                            // fills it.
                            return adapter;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sql">command命令</param>
        /// <param name="CmdType">ADO.NET提供的命令类型</param>
        /// <param name="Params">参数集</param>
        /// <returns>DataAdapter适配器</returns>
        public DbDataAdapter GetAdapter(string sql, CommandType CmdType, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    // Kept alive for the adapter, as in the parameter overload; the caller owns
                    // what is returned.
                    DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType);
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;

                        _NewCommand.Parameters.AddRange(Params);
                        // CmdType is stored on the command, so a later Fill runs it as, for
                        // example, a stored procedure.
                        _NewCommand.CommandType = CmdType;
                        _NewCommand.Connection = CurrentConnection.Conn;
                        DbDataAdapter adapter = DbObjFactory.NewAdapter(CurrentConnection, _NewCommand);
                        {
                            return adapter;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        #endregion
        /// <summary>
        /// Returns true when the command's first result set has at least one row, without reading
        /// any values. For example, select 1 from T where Id = 5 gives true only if such a row
        /// exists; a statement with no result set gives false.
        /// </summary>
        public bool Exists(string sql)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.CommandText = sql;

                        _NewCommand.Connection = CurrentConnection.Conn;
                        // The using block closes the reader before the lock is released, so the
                        // connection is free for the next command.
                        using (DbDataReader sdr = _NewCommand.ExecuteReader())
                        {
                            return sdr.HasRows;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Parameter variant of Exists with the same first-result-set rule.
        /// </summary>
        public bool Exists(string sql, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.Parameters.AddRange(Params);
                        _NewCommand.CommandText = sql;

                        _NewCommand.Connection = CurrentConnection.Conn;
                        using (DbDataReader sdr = _NewCommand.ExecuteReader())
                        {
                            // The command has already executed, so clearing while the reader is
                            // open is fine; it frees the parameter instances for reuse.
                            _NewCommand.Parameters.Clear();
                            return sdr.HasRows;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Exists with a caller-chosen command type, such as a stored procedure whose first result
        /// set is tested for rows.
        /// </summary>
        public bool Exists(string sql, CommandType CmdType, params DbParameter[] Params)
        {
            lock (this)
            {
                try
                {
                    using (DbCommand _NewCommand = DbObjFactory.NewCommand(this.CurrentConnection.DataType))
                    {
                        if (Tran != null) _NewCommand.Transaction = Tran;
                        _NewCommand.Parameters.AddRange(Params);
                        // Set before execution, like the parameters, so the provider runs sql as
                        // the chosen type.
                        _NewCommand.CommandType = CmdType;
                        _NewCommand.CommandText = sql;

                        _NewCommand.Connection = CurrentConnection.Conn;
                        using (DbDataReader sdr = _NewCommand.ExecuteReader())
                        {
                            _NewCommand.Parameters.Clear();
                            return sdr.HasRows;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ExceptionHander(ex, this);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Releases the pending transaction, if any, without committing it, then closes and
        /// disposes the shared connection and drops the ConnectionInfo reference. Every method
        /// reads CurrentConnection, so none can be called afterwards.
        /// </summary>
        public void Dispose()
        {
            if (Tran != null)
                Tran.Dispose();
            if (this.CurrentConnection.Conn != null)
            {
                // Only a connection that is not already Closed needs closing; the Dispose below
                // runs in both cases.
                if (CurrentConnection.Conn.State != ConnectionState.Closed)
                {
                    this.CurrentConnection.RemoveStateChangeEvent();
                    this.CurrentConnection.Conn.Close();
                }
                this.CurrentConnection.Conn.Dispose();
            }
            // ConnectionInfo keeps its own Conn field, which still points to the now-disposed
            // connection.
            CurrentConnection = null;
        }

        /// <summary>
        /// Explicit interface form that forwards to the public Dispose, so a using block and a
        /// direct call do the same work.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose();
        }

        /// <summary>
        /// 设置密码(SQLite)
        /// </summary>
        /// <param name="passWord">密码</param>
        /// <returns></returns>
        public bool SqliteSetPassWordToSqlite(string passWord)
        {
            try
            {
                // Returns false for any kind other than SQLite without touching the connection.
                if (CurrentConnection.DataType != DataBaseType.Sqlite)
                {
                    return false;
                }
                // The cast relies on Connection() having created a SQLiteConnection for this kind.
                // Any exception from the cast or from ChangePassword is caught and reported as
                // false.
                System.Data.SQLite.SQLiteConnection cnn = (System.Data.SQLite.SQLiteConnection)this.CurrentConnection.Conn;
                // ConnectionInfo.PassWord is not updated, so a connection string later built from
                // the pieces still carries the previous password.
                cnn.ChangePassword(passWord);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 清除密码(SQLite)
        /// </summary>
        /// <returns></returns>
        public bool SqliteClearPassWordToSqlite()
        {
            try
            {
                // Same kind check and false-on-error rule as SqliteSetPassWordToSqlite.
                if (CurrentConnection.DataType != DataBaseType.Sqlite)
                {
                    return false;
                }
                System.Data.SQLite.SQLiteConnection cnn = (System.Data.SQLite.SQLiteConnection)this.CurrentConnection.Conn;
                // Passes an empty password through the same ChangePassword call;
                // ConnectionInfo.PassWord is again left as it was.
                cnn.ChangePassword("");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
