/*
 * Checks intermediate-variable page polling through both the VAR and the V8 handler. It also
 * checks that the reply decoder drops a variable reaching the stop byte. The polling theory writes
 * a throwaway configuration "T" into the config database, answers page-1 queries from the fake
 * unit, and then checks the page table, the view and the query frame. In finally it stops the
 * poller, deletes "T" and reloads the configuration, so later tests start without it.
 */
using System;
using System.Collections.Generic;
using backend.model;
using handler;
using helper;
using model;
using util;
using Xunit;

namespace MDT.Tests.Serial
{
    [Collection("Serial")]
    public class IntermediateVariableTests : IDisposable
    {
        public void Dispose() => Unit.Restore();

        /// <summary>VAR polls the pages always; V8, as SetHandler installs it, when PollTheIntermediateVariable is set.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PagePolling_PageDecodedIntoViewAndInsertedIntoItsPageTable(bool v8)
        {
            // A configuration file "T": page 1 holds Ta (1 byte at 1) and Tb (2 bytes at 2), page 1 is polled.
            SystemInfo.Instance.VarConfigFilesUid = "T";
            // Deleting first clears any rows "T" left behind, so the inserts do not duplicate
            // them.
            SQLiteHelper.ConfigDb.ExcuteNonQuery("delete from IntermediateVariableConfig where VarConfigFilesUid='T'; delete from IntermediateVariableProtocolCommand where VarConfigFilesUid='T';" +
                "insert into IntermediateVariableConfig(Keys, ParametersPage, ParametersName, Bytes, Bitnum, IsUint, ProtocolVersion, VarConfigFilesUid) values('Ta', 1, 'Ta', 1, 1, 1, 0, 'T'), ('Tb', 1, 'Tb', 2, 2, 1, 0, 'T');" +
                "insert into IntermediateVariableProtocolCommand(Command, Status, VarConfigFilesUid) values('1', 1, 'T')", (System.Data.Common.DbTransaction)null);
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            HistoricalDataServiceImpl.Instance.HistoricalDataService.SetSystemLoadDataTag(false); // live, not playback
            var iv = IntermediateVariableHandler.Instance;
            iv.InitIntermediateVariableConfig(true, false);
            // PollTimeOut is lowered before polling starts.
            SystemInfo.Instance.PollTimeOut = 200;
            // Page 1 reply: Ta = 23, Tb = 0x0102 = 258.
            var unit = Unit.Use(q =>
            {
                // Only the page-1 query gets an answer; every other query gets none.
                if (q[1] != 0xC0 || q[2] != 1) return null;
                var r = new byte[] { 0xAA, 0xC0, 0x01, 23, 0x01, 0x02, 0, 0x55 };
                // The byte before the 0x55 stop byte is the checksum, filled from Unit.Sum over
                // the reply starting at index 1.
                r[6] = Unit.Sum(r, 1, 5);
                return r;
            });
            var var = v8 ? (MonitorDeviceService)V8MonitorDeviceHandler.Instance : VARMonitorDeviceHandler.Instance;
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = var;
            // V8 polls the pages only with this flag on, while VAR polls them regardless; the flag
            // is reset in finally.
            SystemInfo.Instance.IsPollTheIntermediateVariable = v8;
            try
            {
                MonitorTests.NewRecording(ProtocolVersionEnum.V8);
                iv.CreateSql();
                var.StartTxThread(false);

                Assert.True(Unit.WaitFor(() => SQLiteHelper.Db.GetTable("select Ta, Tb from IntermediateVariable_1").Rows.Count > 0));
                var row = SQLiteHelper.Db.GetTable("select Ta, Tb, ParametersPage from IntermediateVariable_1").Rows[0];
                Assert.Equal(23.0, System.Convert.ToDouble(row["Ta"]));
                Assert.Equal(258.0, System.Convert.ToDouble(row["Tb"]));
                Assert.True(Unit.WaitFor(() => "258".Equals(iv.GetIntermediateVariableDatas().Rows[0]["Tb"])));
                // The first frame sent is the page-1 query: 0xAA, 0xC0 and page 1, then eight 0xFF
                // and three 0x00, then check byte 0x47 and stop byte 0x55.
                Assert.Equal(new byte[] { 0xAA, 0xC0, 0x01, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00, 0x00, 0x00, 0x47, 0x55 }, unit.Sent[0]);
            }
            finally
            {
                // The poller is stopped before its configuration is deleted.
                var.StopTxThread();
                SystemInfo.Instance.IsPollTheIntermediateVariable = false;
                SQLiteHelper.ConfigDb.ExcuteNonQuery("delete from IntermediateVariableConfig where VarConfigFilesUid='T'; delete from IntermediateVariableProtocolCommand where VarConfigFilesUid='T'", (System.Data.Common.DbTransaction)null);
                // Reloading after the delete drops "T"'s variables from the handler for the tests
                // that follow.
                iv.InitIntermediateVariableConfig(true, false);
            }
        }

        /// <summary>A variable whose last byte falls on the stop byte (0x55) of a short reply is left out, not read from the terminator.</summary>
        [Theory]
        [InlineData(1, 3)]
        [InlineData(2, 2)]
        [InlineData(4, 0)]
        public void ShortReply_VariableEndingOnTheStopByteIsLeftOut(int bytes, int bitnum)
        {
            // Data from index 2; the stop byte is at 5.
            var reply = new byte[] { 0xAA, 0xC0, 0x01, 0x17, 0x00, 0x55 };
            // Bitnum acts as the offset from the data start, so every case ends exactly on index
            // 5. For example, 2 + 3 + 1 − 1 = 5 for one byte at offset 3, and 2 + 0 + 4 − 1 = 5
            // for four bytes at offset 0.
            var config = new List<IntermediateVariableConfigEntity>
            {
                new IntermediateVariableConfigEntity { Keys = "T", ParametersName = "T", Bytes = bytes, Bitnum = bitnum, IsUint = true }
            };
            // An empty result means the variable was dropped rather than given a value that
            // includes 0x55.
            Assert.Empty(DecoderIntermediateVariable.Decoder_IntermediateVariable(reply, config));
        }
    }
}
