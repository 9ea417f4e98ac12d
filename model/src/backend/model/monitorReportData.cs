/*
 * Plain carrier for one report record: connection strings Ip, Port and Com, a string St, a
 * timestamp, a data-type label and an untyped object payload; every property only stores and
 * returns its field.
 */
using System;

namespace backend.model
{
    public class MonitorReportData
    {
        private string ip;
        private string port;
        private string com;
        private string st;
        private DateTime timestamp;
        private string dataType;
        private object data;

        public string Ip { get => ip; set => ip = value; }
        public string Port { get => port; set => port = value; }
        public string Com { get => com; set => com = value; }
        public string St { get => st; set => st = value; }
        public DateTime Timestamp { get => timestamp; set => timestamp = value; }
        public string DataType { get => dataType; set => dataType = value; }
        public object Data { get => data; set => data = value; }
    }
}
