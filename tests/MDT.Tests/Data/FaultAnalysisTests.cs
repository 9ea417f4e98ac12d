using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using dal;
using helper;
using model;
using model.FaultAnalysis;
using util;
using Xunit;

namespace MDT.Tests.Data
{
    /// <summary>
    /// The fault-analysis database as ReadFaultTxt fills it and FormFaultAnalysis queries it. Its tables come from
    /// DatabaseUtil's per-type builder: CreateDataFaultAnalysis scans model.dll, which Mono cannot load whole (WPF windows).
    /// </summary>
    [Collection("ConfigDb")]
    public class FaultAnalysisTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "mdt-faultanalysis-" + Guid.NewGuid().ToString("N") + ".db");

        public FaultAnalysisTests()
        {
            SQLiteHelper.SetFaultAnalysisDataFilePath = path;
            DatabaseUtil.CreateExpportTable("Fault_ODU_71", typeof(Fault_ODU_71), SQLiteHelper.FaultAnalysisDb);
        }

        public void Dispose()
        {
            SQLiteHelper.SetFaultAnalysisDataFilePath = null;
            SQLiteConnection.ClearAllPools();
            File.Delete(path);
        }

        [Fact]
        public void FramesOfAFaultGroupAreSavedAndQueriedByGroupAndFrame()
        {
            // As ReadFaultTxt stores a decoded 0x71 frame: group 7 from the fault section, -1 from the record section.
            FaultAnalysisDAL.Instance.SaveODU_71(new ODU_71 { DataFrames = 3, Original_device_address = 0, Compressor_speed_1 = 42 }, 7);
            FaultAnalysisDAL.Instance.SaveODU_71(new ODU_71 { DataFrames = 3, Original_device_address = 0, Compressor_speed_1 = 10 }, -1);

            var rows = FaultAnalysisDAL.Instance.QueryODU(JsonUtil.ToJson(new { GroupId = 7, DataFrames = 3 }));
            Assert.Equal(42, rows.Single().Compressor_speed_1);
        }
    }
}
