/*
 * Runs DbHelper against a fresh SQLite file per test. It covers parameterized inserts, reads
 * through GetTable, a data reader, Exists and GetAdapter, and the helper's own transaction. The
 * constructor creates a Common table keyed on Property, and Dispose disposes the helper, clears
 * the SQLite pools and deletes the file.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Ms.Common.DBHelper;
using Xunit;

namespace MDT.Tests
{
    /// <summary>003's DbHelper over a SQLite file, the way 001's SQLiteHelper and DALs use it.</summary>
    public class DbHelperTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "mdt-dbhelper-" + Guid.NewGuid().ToString("N") + ".db");
        private readonly DbHelper db;

        public DbHelperTests()
        {
            db = new DbHelper(new ConnectionInfo(DataBaseType.Sqlite, "", path, "", ""));
            // The cast to DbTransaction picks the overload that takes a transaction, not the one
            // that takes a params list of parameters.
            db.ExcuteNonQuery("CREATE TABLE Common(Property TEXT PRIMARY KEY, Value TEXT)", (System.Data.Common.DbTransaction)null);
        }

        public void Dispose()
        {
            db.Dispose();
            // Pooled connections can hold the file open, so the pools are cleared before the
            // delete.
            SQLiteConnection.ClearAllPools();
            File.Delete(path);
        }

        [Fact]
        public void InsertWithParametersThenReadBackThroughTableReaderAndExists()
        {
            int n = db.ExcuteNonQuery("INSERT INTO Common(Property, Value) VALUES(@p, @v)",
                new SQLiteParameter("@p", "ProtocolVersion"), new SQLiteParameter("@v", "8"));
            // ExcuteNonQuery returns the number of affected rows.
            Assert.Equal(1, n);

            DataTable table = db.GetTable("SELECT Property, Value FROM Common");
            Assert.Single(table.Rows);
            Assert.Equal("8", table.Rows[0]["Value"]);

            // GetDataReader returns a general reader; the cast gives SQLiteDataReader's GetString,
            // and the using block closes it.
            using (var reader = (SQLiteDataReader)db.GetDataReader("SELECT Value FROM Common WHERE Property='ProtocolVersion'"))
            {
                Assert.True(reader.Read());
                Assert.Equal("8", reader.GetString(0));
            }
            Assert.True(db.Exists("SELECT 1 FROM Common WHERE Property='ProtocolVersion'"));
            Assert.False(db.Exists("SELECT 1 FROM Common WHERE Property='Missing'"));
        }

        [Fact]
        public void CommittedTransactionKeepsRowsAndRolledBackOneDropsThem()
        {
            var tran = db.BeginTran();
            db.ExcuteNonQuery("INSERT INTO Common VALUES(@p, @v)", tran, new SQLiteParameter("@p", "a"), new SQLiteParameter("@v", "1"));
            // CommitTran and RollBackTran take no argument: they act on the transaction the helper
            // holds from BeginTran.
            db.CommitTran();

            tran = db.BeginTran();
            db.ExcuteNonQuery("INSERT INTO Common VALUES(@p, @v)", tran, new SQLiteParameter("@p", "b"), new SQLiteParameter("@v", "2"));
            // Only row "b" is undone; "a" was committed before the second transaction began.
            db.RollBackTran();

            DataTable table = db.GetTable("SELECT Property FROM Common ORDER BY Property");
            Assert.Single(table.Rows);
            Assert.Equal("a", table.Rows[0]["Property"]);
        }

        [Fact]
        public void ClosingAReaderKeepsThePendingTransaction()
        {
            db.BeginTran();
            db.ExcuteNonQuery("INSERT INTO Common VALUES('a', '1')", db.Tran);
            // The reader is opened and closed inside the open transaction; the later commit must
            // still keep row 'a'.
            db.GetDataReader("SELECT Value FROM Common").Dispose();
            db.CommitTran();

            Assert.True(db.Exists("SELECT 1 FROM Common WHERE Property='a'"));
        }

        [Fact]
        public void AdapterWithParametersFillsForTheCaller()
        {
            db.ExcuteNonQuery("INSERT INTO Common VALUES('a', '1')", (System.Data.Common.DbTransaction)null);
            var table = new DataTable();
            // The parameter is bound to the adapter's select command, and the caller runs Fill
            // itself.
            db.GetAdapter("SELECT Value FROM Common WHERE Property=@p", new SQLiteParameter("@p", "a")).Fill(table);

            Assert.Single(table.Rows);
            Assert.Equal("1", table.Rows[0]["Value"]);
        }
    }
}
