/*
 * Polls Modbus slaves over a serial port, over RTU framed on a TCP socket, or over Modbus TCP, and
 * writes point values back to them. Each read method keeps the points with CollectMode 1, groups
 * them by slave (or by ip, port and slave), and splits each function code's sorted points into
 * address batches through doPartition. It then reads each batch in one request, decodes every
 * point's word or words by data type, and scales the result by factor and optional formula. The
 * decoded value is stored on the point and collected under the point Id. Shared state is the
 * per-instance serial master and isShow flag, plus static dictionaries of TCP masters and clients
 * keyed "ip:port" and two partition caches that doPartition fills and reuses. Fault words are
 * turned into short text codes by get_fault, appendFault and get_fault_main_code.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Modbus.Device;
using log4net;
using model;
using util;
using handler;
using backend.util;
using Newtonsoft.Json;
using frontend;

namespace helper
{
    /// <summary>
    /// Reached through Instance, although the public constructor also allows separate instances.
    /// The TCP masters, TCP clients and both partition caches are static and shared by every
    /// instance. The serial master, the link flag, isShow and isRtuOverTcp belong to each instance.
    /// </summary>
    public class ModbusHelper
    {
        private static readonly ILog log = LogManager.GetLogger("ModbusHelper");
        /// <summary>
        /// The only serial-side master. GetModbusSerialMaster fills it on first use, over a TCP
        /// socket or an open serial port. Every later serial read or write reuses it until
        /// CloseConnection disposes it and sets it back to null.
        /// </summary>
        private ModbusSerialMaster modbusSerialMaster;
        private static ModbusHelper _instance = null;
        /// <summary>
        /// Backing field for ModbusSerialConnectStatus. Each successful serial batch read sets it
        /// true and most failures set it false, so it reflects the most recent batch rather than
        /// the whole scan.
        /// </summary>
        private bool modbusSerialConnectStatus = false;
        /// <summary>
        /// Lets the refused-address dialog appear once. The read loops set it false after showing
        /// the dialog, and only CloseConnection or CloseTcpConnection set it true again. The single
        /// flag covers serial and TCP reads alike, so a refusal seen on one path also silences the
        /// other.
        /// </summary>
        private bool isShow = true;
        /// <summary>
        /// True when the cached serial master runs RTU over a TCP socket. It is false when the
        /// master uses a serial port, and also after CloseConnection.
        /// </summary>
        private bool isRtuOverTcp = false;
        /// <summary>
        /// Modbus TCP masters keyed "ip:port". Entries are added, replaced and removed together
        /// with tcpClientDic under the same key, so a master and its TcpClient are always found by
        /// the same text.
        /// </summary>
        private static Dictionary<string, ModbusIpMaster> modbusIpMasterDic = new Dictionary<string, ModbusIpMaster>();
        /// <summary>
        /// TcpClient behind each cached TCP master. GetModbusIpMaster keeps it so it can test
        /// Connected before reusing the master.
        /// </summary>
        private static Dictionary<string, TcpClient> tcpClientDic = new Dictionary<string, TcpClient>();
        /// <summary>
        /// Cached read batches for the TCP reads. Keys are the "ip-port-slave" text plus a function
        /// code digit, and the dashes in them are how doPartition picks this cache.
        /// </summary>
        private static Dictionary<string, List<List<ModbusDevicePointInfo>>> modbusTcpDevicePoints = new Dictionary<string, List<List<ModbusDevicePointInfo>>>();
        /// <summary>
        /// Cached read batches for the serial reads. Keys are the slave id's decimal text plus a
        /// function code digit, for example "53" for slave 5 with holding registers. These keys
        /// contain no dash.
        /// </summary>
        private static Dictionary<string, List<List<ModbusDevicePointInfo>>> modbusRtuDevicePoints = new Dictionary<string, List<List<ModbusDevicePointInfo>>>();
        /// <summary>
        /// Serializes raw byte writes in WriteMessage only. It does not guard the Modbus reads or
        /// writes.
        /// </summary>
        private static readonly object _MyLock = new object();
        /// <summary>
        /// Guards creation of the singleton in Instance.
        /// </summary>
        private static readonly object _Lock = new object();
        /// <summary>
        /// Creates an instance without a serial master. The static caches are shared with any
        /// instance created before.
        /// </summary>
        public ModbusHelper()
        {

        }

        /// <summary>
        /// Shared instance, created on first access.
        /// </summary>
        public static ModbusHelper Instance
        {
            get
            {
                // Fast path: once the instance exists, it is returned without taking the lock.
                if (_instance == null)
                {
                    // Double-checked locking ensures only one instance is created when several
                    // threads read Instance at the same time.
                    lock (_Lock)
                    {
                        // Checked again under the lock, because another thread may have created
                        // the instance between the first check and entering the lock.
                        if (_instance == null)
                        {
                            _instance = new ModbusHelper();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// The setter lets callers force the flag. The serial reads overwrite it again after their
        /// next batch.
        /// </summary>
        public bool ModbusSerialConnectStatus { get => modbusSerialConnectStatus; set => modbusSerialConnectStatus = value; }
        /// <summary>
        /// Exposes the static TCP partition cache. Setting it replaces the dictionary for every
        /// instance, and doPartition then reads and writes the new one.
        /// </summary>
        public Dictionary<string, List<List<ModbusDevicePointInfo>>> ModbusTcpDevicePoints { get => modbusTcpDevicePoints; set => modbusTcpDevicePoints = value; }
        /// <summary>
        /// Same as ModbusTcpDevicePoints, but for the serial partition cache.
        /// </summary>
        public Dictionary<string, List<List<ModbusDevicePointInfo>>> ModbusRtuDevicePoints { get => modbusRtuDevicePoints; set => modbusRtuDevicePoints = value; }
        /// <summary>
        /// Reports which transport the cached serial master uses. Setting it does not change the
        /// master.
        /// </summary>
        public bool IsRtuOverTcp { get => isRtuOverTcp; set => isRtuOverTcp = value; }

        /// <summary>
        /// close the connect
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                // Disposing the master and clearing the field makes the next GetModbusSerialMaster
                // call build a new master. Whether that master runs over TCP or serial depends on
                // the arguments of that call.
                if (modbusSerialMaster != null)
                {
                    modbusSerialMaster.Dispose();
                    modbusSerialMaster = null;
                }
                // Resetting isShow lets the refused-address dialog appear again after the next
                // connection. isRtuOverTcp returns to false because no master exists now.
                isShow = true;
                isRtuOverTcp = false;
            }
            catch (Exception ex)
            {
                // Unlike the read methods, failures here are logged and rethrown to the caller.
                log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// close the connect
        /// </summary>
        public void CloseTcpConnection()
        {
            try
            {
                // Masters are disposed first, and their TcpClients are disposed afterwards in a
                // separate loop. Both dictionaries are then cleared, so the next GetModbusIpMaster
                // call for any endpoint connects from scratch.
                foreach (var item in modbusIpMasterDic)
                {
                    if (item.Value != null)
                    {
                        item.Value.Dispose();
                    }
                }
                modbusIpMasterDic.Clear();

                foreach (var item in tcpClientDic)
                {
                    if (item.Value != null)
                    {
                        item.Value.Dispose();
                    }
                }
                tcpClientDic.Clear();
                // Only the TCP side is closed. The serial master and both partition caches are
                // kept.
                isShow = true;
            }
            catch (Exception ex)
            {
                // As in CloseConnection, an error during disposal is logged and rethrown. In that
                // case the clearing that follows the failed loop does not run, so the entries stay
                // in the dictionaries.
                log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// create or return the modbus serial master
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public ModbusSerialMaster GetModbusSerialMaster(SerialPort serialPort, string ip, int? port)
        {
            try
            {
                // The TCP path is tried first, so a point that carries both an ip and a port takes
                // precedence over an open serial port. The master is built only once and then
                // reused for every later call until CloseConnection disposes it.
                if (modbusSerialMaster == null && !ip.IsEmpty() && port != null)
                {
                    // create tcp client
                    TcpClient tcpClient = new TcpClient();
                    // connect to the tcp server
                    tcpClient.Connect(IPAddress.Parse(ip), (int)port);
                    // The connected socket is wrapped and handed to a new LoggingTcpStreamResource
                    // as Inner. The RTU master then sends and receives its frames through that
                    // wrapper.
                    var tcpStreamResource = new TcpStreamResource(tcpClient);
                    // Each connection has its own logging wrapper; all of them log to Instance's subscribers.
                    //create modbus master with custom tcp client and read timeout and write timeout
                    modbusSerialMaster = ModbusSerialMaster.CreateRtu(new LoggingTcpStreamResource { Inner = tcpStreamResource });
                    // Timeouts are in milliseconds. One second keeps a silent slave from stalling
                    // the polling loop for long.
                    modbusSerialMaster.Transport.ReadTimeout = 1000;
                    modbusSerialMaster.Transport.WriteTimeout = 1000;
                    // Once the master exists, neither branch runs again. Later calls with a
                    // different ip, port or serial port therefore still get this same master.
                    isRtuOverTcp = true;
                    log.InfoFormat("Success create modbus rtu master by tcp connect according the ip {0} and port {1}", ip, port);
                }
                // Runs only when the TCP branch created nothing, and only for a port that is
                // already open. A closed port leaves the master null.
                if (modbusSerialMaster == null && serialPort != null && serialPort.IsOpen)
                {
                    // The serial port is wrapped and installed as Inner of the shared
                    // LoggingStreamResource.Instance, replacing whatever stream it held before.
                    // The TCP branch instead creates a new wrapper for each connection.
                    var serialPortStreamResource = new SerialPortStreamResource(serialPort);
                    LoggingStreamResource.Instance.Inner = serialPortStreamResource;
                    modbusSerialMaster = ModbusSerialMaster.CreateRtu(LoggingStreamResource.Instance);
                    modbusSerialMaster.Transport.ReadTimeout = 1000;
                    modbusSerialMaster.Transport.WriteTimeout = 1000;
                    isRtuOverTcp = false;
                    log.Info("Success create modbus rtu master by serial port.");
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed, so callers may receive null. A null master causes a
                // NullReferenceException at the read call, and that exception is handled by the
                // read loop's catch.
                log.Error("Failed to create modbus rtu master with error", ex);
            }
            // Returns the cached master or the one just built. It returns null when the port is
            // closed, when no endpoint was given, or when creation failed.
            return modbusSerialMaster;
        }

        /// <summary>
        /// create or return the modbus tcp master
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public ModbusIpMaster GetModbusIpMaster(string ip, int port)
        {
            // Stays null unless a cached master is found or a new one is built.
            ModbusIpMaster modbusIpMaster = null;
            // One master and one client are cached per "ip:port". Different slave ids on the same
            // endpoint share a single connection.
            string key = ip + ":" + port;
            try
            {
                // A cached master is reused as it is. The checks below then decide whether a fresh
                // connection is needed.
                if (modbusIpMasterDic.ContainsKey(key))
                {
                    modbusIpMaster = modbusIpMasterDic[key];
                }

                if (modbusIpMaster == null)
                {
                    // create tcp client
                    IPAddress ipAddress = IPAddress.Parse(ip);
                    // Connect blocks until the socket is connected or throws. A throw goes to the
                    // catch, which removes any entries for this key.
                    TcpClient tcpClient = new TcpClient();
                    // connect to the tcp server
                    tcpClient.Connect(ipAddress, port);
                    log.InfoFormat("The tcp client connect status is: {0} for the ip {1} and port {2}", tcpClient.Connected, ip, port);
                    var tcpStreamResource = new TcpStreamResource(tcpClient);
                    //create modbus master with custom tcp client and read timeout and write timeout
                    modbusIpMaster = ModbusIpMaster.CreateIp(new LoggingTcpStreamResource { Inner = tcpStreamResource });
                    // The master and client are stored under the same key before the timeouts are
                    // set, so the reconnect check below finds the client right away.
                    modbusIpMasterDic.Add(key, modbusIpMaster);
                    tcpClientDic.Add(key, tcpClient);
                    modbusIpMaster.Transport.ReadTimeout = 1000;
                    modbusIpMaster.Transport.WriteTimeout = 1000;
                    log.Info("Success create the modbus tcp master.");
                }

                // A cached master whose socket has dropped gets a fresh TcpClient and master in
                // place of the old one. The old client is replaced in the dictionary without being
                // disposed here.
                if (modbusIpMaster != null)
                {
                    // create tcp client
                    TcpClient tcpClient = tcpClientDic[key];
                    // Connected reflects the state after the last socket operation, so a dropped
                    // link is noticed only after an earlier read or write on it has failed. A
                    // master created earlier in this same call has a connected client and skips
                    // this block.
                    if (!tcpClient.Connected)
                    {
                        IPAddress ipAddress = IPAddress.Parse(ip);
                        tcpClient = new TcpClient();
                        // connect to the tcp server
                        tcpClient.Connect(ipAddress, port);
                        var tcpStreamResource = new TcpStreamResource(tcpClient);
                        //create modbus master with custom tcp client and read timeout and write timeout
                        modbusIpMaster = ModbusIpMaster.CreateIp(new LoggingTcpStreamResource { Inner = tcpStreamResource });
                        // Indexer assignment replaces both entries in place under the same key, so
                        // the pair stays matched.
                        modbusIpMasterDic[key] = modbusIpMaster;
                        tcpClientDic[key] = tcpClient;
                        modbusIpMaster.Transport.ReadTimeout = 1000;
                        modbusIpMaster.Transport.WriteTimeout = 1000;
                        log.InfoFormat("After reconnect, the tcp client connect status is: {0} for the ip {1} and port {2}", tcpClient.Connected, ip, port);
                    }
                }
            }
            catch (Exception e)
            {
                // On any failure both entries are dropped, so the next call reconnects from
                // scratch and this call returns whatever master was found before the failure, or
                // null.
                modbusIpMasterDic.Remove(key);
                tcpClientDic.Remove(key);
                log.ErrorFormat("Failed to create modbus ip master with error: {0}", e.Message);
            }
            return modbusIpMaster;
        }

        /// <summary>
        /// read analog value from modbus
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="modbusDevicePointInfos"></param>
        /// <returns></returns>
        public Dictionary<int, object> ReadAnalogValue(SerialPort serialPort, ref List<ModbusDevicePointInfo> modbusDevicePointInfos)
        {
            // Result maps slave id to a dictionary of point Id to decoded value. Slaves that
            // produced no values are left out.
            Dictionary<int, object> dic = new Dictionary<int, object>();
            try
            {
                // An empty list skips the scan, and the result is an empty dictionary.
                if (!modbusDevicePointInfos.IsEmpty())
                {
                    // A true flag forces doPartition to rebuild the batches instead of using the
                    // cached ones.
                    bool isChanged = ModbusMonitorDeviceHandler.Instance.IsDevicePointChanged;
                    // SystemInfo.RegisterAddressBit is used here as the maximum number of
                    // registers per read request, not as a bit index.
                    ushort maxReadNumberOfPoints = (ushort)SystemInfo.Instance.RegisterAddressBit;
                    // Only points with CollectMode 1 are polled. The grouping yields each slave
                    // once, and within a slave, holding (FC3) and input (FC4) registers are read
                    // separately.
                    var modbusDevicePointInfoGroups = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.CollectMode == 1).GroupBy(modbusDevicePointInfo => modbusDevicePointInfo.SlavedId);
                    // The groups supply only the slave id. The points for each function code are
                    // reselected below from the full list.
                    foreach (var modbusDevicePointInfo in modbusDevicePointInfoGroups)
                    {
                        // Map of point Id to value for one slave. Both the holding pass and the
                        // input pass fill it.
                        Dictionary<string, object> analogValueObjDic = new Dictionary<string, object>();
                        byte slavedId = (byte)modbusDevicePointInfo.Key.ToInt();
                        log.DebugFormat("Start scan the slavedId {0} device to read analog value", slavedId);
                        // The key is the slave byte's decimal text, and doPartition receives it
                        // with the function code appended.
                        string key = slavedId.ToString();
                        // Holding registers (function code 3) of this slave, sorted by address
                        // because doPartition walks them in ascending order.
                        var holdingResgisterList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.FunctionCode == 3 && modbusDevicePointInfo.SlavedId == slavedId && modbusDevicePointInfo.CollectMode == 1).OrderBy(modbusDevicePointInfo => modbusDevicePointInfo.RegisterAddress).ToList();
                        // ToList never yields null, so the count is what decides here. A slave
                        // with only input registers skips this pass.
                        if (holdingResgisterList != null && holdingResgisterList.Count > 0)
                        {
                            // The function code is appended to the key ("5" + 3 gives "53"), so
                            // each register type per slave has its own cached partition.
                            var holdingResgisterModbusDevicePoints = doPartition(holdingResgisterList, maxReadNumberOfPoints, key + 3, isChanged);
                            // Each batch becomes one read request on the wire.
                            foreach (var item in holdingResgisterModbusDevicePoints)
                            {
                                ushort registerAddressMin = (ushort)item.Select(item => item.RegisterAddress).Min();
                                ushort registerAddressMax = (ushort)item.Select(item => item.RegisterAddress).Max();
                                // The type of the highest-address point decides whether the batch
                                // needs one extra register for its second word. Example: min 100,
                                // max 108 with a float at 108 gives 10 registers instead of 9.
                                int dataType = item.FirstOrDefault(item => item.RegisterAddress == registerAddressMax).DataType;
                                // The endpoint comes from the batch's first point. All points in a
                                // batch are assumed to share the same ip and port.
                                string ip = item.FirstOrDefault(item => item.RegisterAddress == registerAddressMin).Ip;
                                int? port = item.FirstOrDefault(item => item.RegisterAddress == registerAddressMin).Port;
                                // Example: a batch from 100 to 108 with a 16-bit type at 108 reads
                                // 9 registers.
                                ushort numberOfPoints = (ushort)(registerAddressMax - registerAddressMin + 1);
                                // Only the point at the top address can need the extra word. A
                                // two-word point lower in the batch already has its second
                                // register inside the window.
                                if (dataType >= 4 && dataType <= 9)
                                {
                                    numberOfPoints = (ushort)(registerAddressMax - registerAddressMin + 2);
                                }
                                try
                                {
                                    // Each batch fetches the serial master again. Only the first
                                    // call can build it, so the ip and port of later batches are
                                    // not used once a master exists.
                                    ushort[] holdingResgisterValues = GetModbusSerialMaster(serialPort, ip, port).ReadHoldingRegisters(slavedId, registerAddressMin, numberOfPoints);
                                    // The flag goes true as soon as one batch succeeds, even if
                                    // later batches fail and set it false again.
                                    ModbusSerialConnectStatus = true;
                                    // Points are matched by address range against the whole list,
                                    // not only the batch. Points at the same address are all
                                    // decoded from the same word.
                                    var modbusDevicePointInfoLists = holdingResgisterList.Where(item => item.RegisterAddress >= registerAddressMin && item.RegisterAddress <= registerAddressMax).OrderBy(item => item.RegisterAddress).ToList();
                                    foreach (var modbusDevicePointInfoList in modbusDevicePointInfoLists)
                                    {
                                        // Remains null for a bit index outside 0 to 15 or for an
                                        // unknown type code. A null value adds nothing to the
                                        // result.
                                        object presentValue = null;
                                        int registerAddress = modbusDevicePointInfoList.RegisterAddress;
                                        int? registerAddressBit = modbusDevicePointInfoList.RegisterAddressBit;
                                        int modbusDataType = modbusDevicePointInfoList.DataType;
                                        // The formula, when present, is applied after the factor
                                        // division and only to numeric results.
                                        double? factor = modbusDevicePointInfoList.Factor;
                                        string formula = modbusDevicePointInfoList.Formula;
                                        // A missing or zero factor is treated as 1, so the
                                        // division below never divides by zero.
                                        if (factor == null || factor == 0)
                                        {
                                            factor = 1;
                                        }
                                        // Index is relative to the batch start. Example: min 100
                                        // and point 103 reads holdingResgisterValues[3].
                                        ushort holdingRegisterValue = holdingResgisterValues[registerAddress - registerAddressMin];
                                        log.DebugFormat("The holding register value is: {0} for the register address {1}", holdingRegisterValue, registerAddress - registerAddressMin);

                                        //parse registerAddressBit value
                                        if (registerAddressBit != null && registerAddressBit >= 0 && registerAddressBit <= 15)
                                        {
                                            // Example: word 0x0005 gives 1 for bit 2 and 0 for bit
                                            // 1. The result is an int, so it still passes the
                                            // numeric check further down and can go through a
                                            // formula.
                                            presentValue = (holdingRegisterValue & (1 << registerAddressBit)) == 0 ? 0 : 1;
                                        }
                                        // Data types are decoded only for points without a bit
                                        // index. Each type code is matched on its own, and an
                                        // unknown code leaves the value null.
                                        if (registerAddressBit == null)
                                        {
                                            //1-uint16
                                            if (modbusDataType == 2)
                                            {
                                                // Example: raw 1234 with factor 10 gives 123.4.
                                                presentValue = holdingRegisterValue / (double)factor;
                                            }
                                            //2-int16
                                            if (modbusDataType == 3)
                                            {
                                                // Reinterprets the raw word as two's complement.
                                                // Example: 0xFFFF becomes -1.
                                                presentValue = BitConverter.ToInt16(BitConverter.GetBytes(holdingRegisterValue), 0) / (double)factor;
                                            }
                                            //3-big endian uint16
                                            if (modbusDataType == 22)
                                            {
                                                // The two bytes are swapped before converting.
                                                // Example: 0x1234 is read as 0x3412, which is 13330.
                                                byte[] bytes = new byte[2];
                                                bytes[0] = BitConverter.GetBytes(holdingRegisterValue)[1];
                                                bytes[1] = BitConverter.GetBytes(holdingRegisterValue)[0];
                                                presentValue = BitConverter.ToUInt16(bytes, 0) / (double)factor;
                                            }
                                            //4-big endian int16
                                            if (modbusDataType == 23)
                                            {
                                                byte[] bytes = new byte[2];
                                                bytes[0] = BitConverter.GetBytes(holdingRegisterValue)[1];
                                                bytes[1] = BitConverter.GetBytes(holdingRegisterValue)[0];
                                                // Signed form of type 22. Example: 0x00FF is swapped
                                                // to 0xFF00, which gives -256.
                                                presentValue = BitConverter.ToInt16(bytes, 0) / (double)factor;
                                            }
                                            //5-uint32
                                            if (modbusDataType == 4)
                                            {
                                                // Types 4 and 5 put the first register in the low
                                                // half on this little-endian platform. Example:
                                                // words 0x0001 and 0x0002 give 0x00020001, which is
                                                // 131073.
                                                ushort lowValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                presentValue = System.BitConverter.ToUInt32(BitConverter.GetBytes(holdingRegisterValue).Concat(BitConverter.GetBytes(lowValue)).ToArray(), 0) / (double)factor;
                                            }
                                            //6-int32
                                            if (modbusDataType == 5)
                                            {
                                                ushort lowValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                // Signed form of type 4 with the same word order.
                                                // Example: words 0xFFFF and 0xFFFF give -1.
                                                presentValue = System.BitConverter.ToInt32(BitConverter.GetBytes(holdingRegisterValue).Concat(BitConverter.GetBytes(lowValue)).ToArray(), 0) / (double)factor;
                                            }
                                            //7-big endian uint32
                                            if (modbusDataType == 6)
                                            {
                                                // Types 6 and 7 put the first register in the high
                                                // half. Example: words 0x0001 and 0x0002 give
                                                // 0x00010002, which is 65538.
                                                ushort highValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                presentValue = System.BitConverter.ToUInt32(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(holdingRegisterValue)).ToArray(), 0) / (double)factor;
                                            }
                                            //8-big endian int32
                                            if (modbusDataType == 7)
                                            {
                                                ushort highValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                // Type 7 is rounded to two decimals here and rounded
                                                // again after the formula step.
                                                presentValue = Math.Round((double)(System.BitConverter.ToInt32(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(holdingRegisterValue)).ToArray(), 0) / (double)factor), 2);
                                            }
                                            //9-float little endian float32(FLOAT-ABCD)
                                            if (modbusDataType == 8)
                                            {
                                                // This variable holds the second register, which
                                                // type 8 puts in the upper half. Example: words
                                                // 0x0000 then 0x4148 give 12.5.
                                                ushort highValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                // Type 8 builds the float with the first register as
                                                // the low word, and type 9 uses the first register
                                                // as the high word. Example for type 9: 0x4148 then
                                                // 0x0000 gives 12.5.
                                                presentValue = Math.Round((double)(System.BitConverter.ToSingle(BitConverter.GetBytes(holdingRegisterValue).Concat(BitConverter.GetBytes(highValue)).ToArray(), 0) / (double)factor), 2);
                                            }
                                            //10-float inverse little endian float32(FLOAT-CDAB)
                                            if (modbusDataType == 9)
                                            {
                                                ushort highValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                presentValue = System.BitConverter.ToSingle(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(holdingRegisterValue)).ToArray(), 0) / (double)factor;
                                            }
                                            //11-unchanging of little endian uint16(byte)
                                            if (modbusDataType == 32)
                                            {
                                                // Types 32 to 35 keep one byte of the word. Index
                                                // [0] is the low byte and [1] is the high byte, and
                                                // the sbyte casts make the 34/35 variants signed.
                                                presentValue = BitConverter.GetBytes(holdingRegisterValue)[0] / (double)factor;
                                            }
                                            //12-unchanging of big endian uint16(byte)
                                            if (modbusDataType == 33)
                                            {
                                                // Example: 0x12F0 gives 18 for type 33 and 240 for
                                                // type 32.
                                                presentValue = BitConverter.GetBytes(holdingRegisterValue)[1] / (double)factor;
                                            }
                                            //13-unchanging of little endian int16(byte)
                                            if (modbusDataType == 34)
                                            {
                                                // The sbyte cast turns byte values above 0x7F
                                                // negative. Example: 0x12F0 gives -16.
                                                presentValue = (sbyte)BitConverter.GetBytes(holdingRegisterValue)[0] / (double)factor;
                                            }
                                            //14-unchanging of big endian int16(byte)
                                            if (modbusDataType == 35)
                                            {
                                                // Example: 0xF012 gives -16.
                                                presentValue = (sbyte)BitConverter.GetBytes(holdingRegisterValue)[1] / (double)factor;
                                            }
                                            //15-unchanging of lower byte in hex
                                            if (modbusDataType == 13)
                                            {
                                                // Types 13 to 16 extract single nibbles. 13 and 14
                                                // take the low and high nibble of the low byte, and
                                                // 15 and 16 take them from the high byte. Example:
                                                // 0x1234 gives 4, 3, 2, 1.
                                                presentValue = (BitConverter.GetBytes(holdingRegisterValue)[0] & 0x0f) / (double)factor;
                                            }
                                            //16-unchanging of higher byte in hex
                                            if (modbusDataType == 14)
                                            {
                                                presentValue = ((BitConverter.GetBytes(holdingRegisterValue)[0] & 0xF0) >> 4) / (double)factor;
                                            }
                                            //17-unchanging of lower byte in decimal
                                            if (modbusDataType == 15)
                                            {
                                                presentValue = (BitConverter.GetBytes(holdingRegisterValue)[1] & 0x0f) / (double)factor;
                                            }
                                            //18-unchanging of higher byte in decimal
                                            if (modbusDataType == 16)
                                            {
                                                presentValue = ((BitConverter.GetBytes(holdingRegisterValue)[1] & 0xF0) >> 4) / (double)factor;
                                            }
                                            //19-Clearing 0 fault status
                                            if (modbusDataType == 206)
                                            {
                                                // The fault word is split as follows: bits 0 to 8
                                                // hold the main code (0 to 511), bits 9 to 12 the
                                                // segmentation (0 to 15), and bits 13 to 15 the
                                                // number (0 to 7). Example: 0x2215 gives main 21,
                                                // segmentation 1, number 1.
                                                byte[] temp = BitConverter.GetBytes(holdingRegisterValue);
                                                // temp[0] is the low byte on a little-endian
                                                // platform. Bit 0 of the high byte supplies bit 8 of
                                                // the main code, which is why it is multiplied by
                                                // 256.
                                                int fault_main_code = temp[0] + ((temp[1] & 0x01) * 256);
                                                int fault_segmentation = (temp[1] & 0x1E) >> 1;
                                                int fault_number = (temp[1] & 0xE0) >> 5;

                                                // For the word 0x2215 this gives "1b01": number 1,
                                                // prefix b, digit 0 for offset 1, then segmentation
                                                // 1.
                                                string fault = get_fault(fault_main_code, fault_segmentation, fault_number);

                                                presentValue = fault;
                                                // The fault text goes to ErrorCode, and Value keeps
                                                // whatever it held before. A null text from
                                                // get_fault is also written to ErrorCode, and the
                                                // point then adds nothing to the result.
                                                modbusDevicePointInfoList.ErrorCode = fault;
                                            }
                                            //20-temporary hex
                                            if(modbusDataType == 45)
                                            {
                                                // The value is kept as a lowercase hex string
                                                // without padding. Example: 255 becomes "0xff".
                                                string hex = "0x" + Convert.ToString(holdingRegisterValue, 16);
                                                presentValue = hex;
                                                modbusDevicePointInfoList.ErrorCode = hex;
                                            }
                                        }

                                        log.DebugFormat("The presentValue is: {0} for the register address {1}", presentValue, registerAddress);
                                        // Null values are skipped, so the point is left out of the
                                        // map rather than stored as null.
                                        if (presentValue != null)
                                        {
                                            // Formulas and rounding apply only to numeric results.
                                            // The string results from types 206 and 45 go into the
                                            // output unchanged.
                                            if (presentValue is double || presentValue is int)
                                            {
                                                // Points without a formula keep the scaled value as
                                                // it is.
                                                if (!formula.IsEmpty())
                                                {
                                                    // Every "x" in the formula is replaced with the
                                                    // value's text. Example: formula "x*2+1" with value
                                                    // 3 becomes "3*2+1". Note that a negative value is
                                                    // inserted with its minus sign, and any other "x" in
                                                    // the formula is also replaced.
                                                    presentValue = Convert.ToDouble(FormulaComputeHelper.Compute(formula.Replace("x", Convert.ToString(presentValue))));
                                                    log.DebugFormat("After convert the presentValue is {0} according the formula {1}", presentValue, formula);
                                                }
                                                // Rounding follows the formula, so the formula sees
                                                // the unrounded value. For example, 123.456 with no
                                                // formula is stored as 123.46.
                                                presentValue = Math.Round(Convert.ToDouble(presentValue), 2);
                                                // Value is set on the caller's point object. The
                                                // list reference passed by ref is never reassigned.
                                                modbusDevicePointInfoList.Value = Convert.ToDouble(presentValue);
                                            }
                                            // Add throws if two points share an Id, and the
                                            // exception skips the rest of the batch through the
                                            // catch.
                                            analogValueObjDic.Add(modbusDevicePointInfoList.Id, presentValue);
                                        }
                                    }
                                    // The sleep is applied after every batch, so a slave with N
                                    // batches takes at least N times PollingCycleTime per pass.
                                    if (SystemInfo.Instance.PollingCycleTime > 0)
                                    {
                                        System.Threading.Thread.Sleep(SystemInfo.Instance.PollingCycleTime);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // The batch is abandoned at the first error. Values already
                                    // added for its earlier points stay in the map, and the loop
                                    // moves on to the next batch.
                                    log.Error(e);
                                    // This HResult is COR_E_INVALIDOPERATION, which is the code
                                    // carried by the slave exception checked here. The dialog is
                                    // shown only once per connection, because isShow is reset only
                                    // when a connection is closed.
                                    if (e.HResult == -2146233088)
                                    {
                                        log.Info("The data address received in the query is not an allowable address for the server.");
                                        if (isShow)
                                        {
                                            // Invoke blocks the polling thread until the modal
                                            // dialog is dismissed on the UI thread.
                                            ShowRefusedAddress($"从{registerAddressMin}开始读取{numberOfPoints}个寄存器是从机不允许的。");
                                            isShow = false;
                                        }
                                    }
                                    // Every failure except the one with this HResult marks the
                                    // serial link as down.
                                    if (e.HResult != -2146233040)
                                    {
                                        ModbusSerialConnectStatus = false;
                                    }
                                }
                            }
                        }
                        // Input registers (function code 4) of the same slave, sorted again for
                        // doPartition.
                        var inputResgisterList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.FunctionCode == 4 && modbusDevicePointInfo.SlavedId == slavedId && modbusDevicePointInfo.CollectMode == 1).OrderBy(modbusDevicePointInfo => modbusDevicePointInfo.RegisterAddress).ToList();
                        if (inputResgisterList != null && inputResgisterList.Count > 0)
                        {
                            // Input registers (FC4) use the same batching, the same decoding and
                            // the same error handling as the holding registers above, under key
                            // suffix "4".
                            var inputResgisterModbusDevicePoints = doPartition(inputResgisterList, maxReadNumberOfPoints, key + 4, isChanged);
                            foreach (var item in inputResgisterModbusDevicePoints)
                            {
                                ushort registerAddressMin = (ushort)item.Select(item => item.RegisterAddress).Min();
                                ushort registerAddressMax = (ushort)item.Select(item => item.RegisterAddress).Max();
                                int dataType = item.FirstOrDefault(item => item.RegisterAddress == registerAddressMax).DataType;
                                string ip = item.FirstOrDefault(item => item.RegisterAddress == registerAddressMin).Ip;
                                int? port = item.FirstOrDefault(item => item.RegisterAddress == registerAddressMin).Port;
                                ushort numberOfPoints = (ushort)(registerAddressMax - registerAddressMin + 1);
                                if (dataType >= 4 && dataType <= 9)
                                {
                                    numberOfPoints = (ushort)(registerAddressMax - registerAddressMin + 2);
                                }
                                try
                                {
                                    // ReadInputRegisters sends function code 4 over the same
                                    // serial master. Only the register type differs from the
                                    // holding pass.
                                    ushort[] inputResgisterValues = GetModbusSerialMaster(serialPort, ip, port).ReadInputRegisters(slavedId, registerAddressMin, numberOfPoints);
                                    ModbusSerialConnectStatus = true;
                                    var modbusDevicePointInfoLists = inputResgisterList.Where(item => item.RegisterAddress >= registerAddressMin && item.RegisterAddress <= registerAddressMax).OrderBy(item => item.RegisterAddress).ToList();
                                    foreach (var modbusDevicePointInfoList in modbusDevicePointInfoLists)
                                    {
                                        object presentValue = null;
                                        int registerAddress = modbusDevicePointInfoList.RegisterAddress;
                                        int? registerAddressBit = modbusDevicePointInfoList.RegisterAddressBit;
                                        int modbusDataType = modbusDevicePointInfoList.DataType;
                                        double? factor = modbusDevicePointInfoList.Factor;
                                        string formula = modbusDevicePointInfoList.Formula;
                                        if (factor == null || factor == 0)
                                        {
                                            factor = 1;
                                        }
                                        ushort inputRegisterValue = inputResgisterValues[registerAddress - registerAddressMin];
                                        log.DebugFormat("The register value is: {0} for the input register address {1}", inputRegisterValue, registerAddress - registerAddressMin);

                                        //parse registerAddressBit value
                                        if (registerAddressBit != null && registerAddressBit >= 0 && registerAddressBit <= 15)
                                        {
                                            presentValue = (inputRegisterValue & (1 << registerAddressBit)) == 0 ? 0 : 1;
                                        }
                                        if (registerAddressBit == null)
                                        {
                                            //1-uint16
                                            if (modbusDataType == 2)
                                            {
                                                // Example: raw 500 with factor 100 gives 5.
                                                presentValue = inputRegisterValue / (double)factor;
                                            }
                                            //2-int16
                                            if (modbusDataType == 3)
                                            {
                                                // Example: 0xFF38 reads as -200, or -20 with factor
                                                // 10.
                                                presentValue = BitConverter.ToInt16(BitConverter.GetBytes(inputRegisterValue), 0) / (double)factor;
                                            }
                                            //3-big endian uint16
                                            if (modbusDataType == 22)
                                            {
                                                byte[] bytes = new byte[2];
                                                bytes[0] = BitConverter.GetBytes(inputRegisterValue)[1];
                                                bytes[1] = BitConverter.GetBytes(inputRegisterValue)[0];
                                                // Example: 0x0100 is swapped to 0x0001, which gives
                                                // 1.
                                                presentValue = BitConverter.ToUInt16(bytes, 0) / (double)factor;
                                            }
                                            //4-big endian int16
                                            if (modbusDataType == 23)
                                            {
                                                byte[] bytes = new byte[2];
                                                bytes[0] = BitConverter.GetBytes(inputRegisterValue)[1];
                                                bytes[1] = BitConverter.GetBytes(inputRegisterValue)[0];
                                                presentValue = BitConverter.ToInt16(bytes, 0) / (double)factor;
                                            }
                                            //5-uint32
                                            if (modbusDataType == 4)
                                            {
                                                ushort lowValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                // Example: words 0x0010 then 0x0000 give 16, because
                                                // the first register is the lower half.
                                                presentValue = System.BitConverter.ToUInt32(BitConverter.GetBytes(inputRegisterValue).Concat(BitConverter.GetBytes(lowValue)).ToArray(), 0) / (double)factor;
                                            }
                                            //6-int32
                                            if (modbusDataType == 5)
                                            {
                                                ushort lowValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                presentValue = System.BitConverter.ToInt32(BitConverter.GetBytes(inputRegisterValue).Concat(BitConverter.GetBytes(lowValue)).ToArray(), 0) / (double)factor;
                                            }
                                            //7-big endian uint32
                                            if (modbusDataType == 6)
                                            {
                                                ushort highValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                presentValue = System.BitConverter.ToUInt32(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(inputRegisterValue)).ToArray(), 0) / (double)factor;
                                            }
                                            //8-big endian int32
                                            if (modbusDataType == 7)
                                            {
                                                ushort highValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                // As in the holding pass, type 7 is rounded here and
                                                // rounded again later.
                                                presentValue = Math.Round((double)(System.BitConverter.ToInt32(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(inputRegisterValue)).ToArray(), 0) / (double)factor), 2);
                                            }
                                            //9-float little endian float32(FLOAT-ABCD)
                                            if (modbusDataType == 8)
                                            {
                                                ushort highValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                presentValue = Math.Round((double)(System.BitConverter.ToSingle(BitConverter.GetBytes(inputRegisterValue).Concat(BitConverter.GetBytes(highValue)).ToArray(), 0) / (double)factor), 2);
                                            }
                                            //10-float inverse little endian float32(FLOAT-CDAB)
                                            if (modbusDataType == 9)
                                            {
                                                ushort highValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                presentValue = System.BitConverter.ToSingle(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(inputRegisterValue)).ToArray(), 0) / (double)factor;
                                            }
                                            //11-unchanging of little endian uint16(byte)
                                            if (modbusDataType == 32)
                                            {
                                                presentValue = BitConverter.GetBytes(inputRegisterValue)[0] / (double)factor;
                                            }
                                            //12-unchanging of big endian uint16(byte)
                                            if (modbusDataType == 33)
                                            {
                                                presentValue = BitConverter.GetBytes(inputRegisterValue)[1] / (double)factor;
                                            }
                                            //13-unchanging of little endian int16(byte)
                                            if (modbusDataType == 34)
                                            {
                                                presentValue = (sbyte)BitConverter.GetBytes(inputRegisterValue)[0] / (double)factor;
                                            }
                                            //14-unchanging of big endian int16(byte)
                                            if (modbusDataType == 35)
                                            {
                                                presentValue = (sbyte)BitConverter.GetBytes(inputRegisterValue)[1] / (double)factor;
                                            }
                                            //15-unchanging of lower byte in hex
                                            if (modbusDataType == 13)
                                            {
                                                // Example: 0xABCD gives 13 for type 13.
                                                presentValue = (BitConverter.GetBytes(inputRegisterValue)[0] & 0x0f) / (double)factor;
                                            }
                                            //16-unchanging of higher byte in hex
                                            if (modbusDataType == 14)
                                            {
                                                // Example: 0xABCD gives 12 for type 14.
                                                presentValue = ((BitConverter.GetBytes(inputRegisterValue)[0] & 0xF0) >> 4) / (double)factor;
                                            }
                                            //17-unchanging of lower byte in decimal
                                            if (modbusDataType == 15)
                                            {
                                                // Example: 0xABCD gives 11 for type 15.
                                                presentValue = (BitConverter.GetBytes(inputRegisterValue)[1] & 0x0f) / (double)factor;
                                            }
                                            //18-unchanging of higher byte in decimal
                                            if (modbusDataType == 16)
                                            {
                                                // Example: 0xABCD gives 10 for type 16.
                                                presentValue = ((BitConverter.GetBytes(inputRegisterValue)[1] & 0xF0) >> 4) / (double)factor;
                                            }
                                            //19-Clearing 0 fault status
                                            if (modbusDataType == 206)
                                            {
                                                // The fault word is split into main code,
                                                // segmentation and number the same way as in the
                                                // holding pass.
                                                byte[] temp = BitConverter.GetBytes(inputRegisterValue);
                                                int fault_main_code = temp[0] + ((temp[1] & 0x01) * 256);
                                                int fault_segmentation = (temp[1] & 0x1E) >> 1;
                                                int fault_number = (temp[1] & 0xE0) >> 5;

                                                string fault = get_fault(fault_main_code, fault_segmentation, fault_number);

                                                presentValue = fault;
                                                modbusDevicePointInfoList.ErrorCode = fault;
                                            }
                                            //20-temporary hex
                                            if (modbusDataType == 45)
                                            {
                                                // Example: 4096 gives "0x1000".
                                                string hex = "0x" + Convert.ToString(inputRegisterValue, 16);
                                                presentValue = hex;
                                                modbusDevicePointInfoList.ErrorCode = hex;
                                            }
                                        }

                                        log.DebugFormat("The presentValue is: {0} for the input register address {1}", presentValue, registerAddress);
                                        if (presentValue != null)
                                        {
                                            if (presentValue is double || presentValue is int)
                                            {
                                                if (!formula.IsEmpty())
                                                {
                                                    presentValue = Convert.ToDouble(FormulaComputeHelper.Compute(formula.Replace("x", Convert.ToString(presentValue))));
                                                    log.DebugFormat("After convert the presentValue is {0} according the formula {1}", presentValue, formula);
                                                }
                                                presentValue = Math.Round(Convert.ToDouble(presentValue), 2);
                                                modbusDevicePointInfoList.Value = Convert.ToDouble(presentValue);
                                            }
                                            // Holding and input values of one slave share this
                                            // map, so a point Id must be unique across both.
                                            analogValueObjDic.Add(modbusDevicePointInfoList.Id, presentValue);
                                        }
                                    }
                                    if (SystemInfo.Instance.PollingCycleTime > 0)
                                    {
                                        System.Threading.Thread.Sleep(SystemInfo.Instance.PollingCycleTime);
                                    }
                                }
                                catch (Exception e)
                                {
                                    log.Error(e);
                                    if (e.HResult == -2146233088)
                                    {
                                        log.Info("The data address received in the query is not an allowable address for the server.");
                                        if (isShow)
                                        {
                                            ShowRefusedAddress($"从{registerAddressMin}开始读取{numberOfPoints}个寄存器是从机不允许的。");
                                            isShow = false;
                                        }
                                    }
                                    if (e.HResult != -2146233040)
                                    {
                                        ModbusSerialConnectStatus = false;
                                    }
                                }
                            }
                        }
                        if (analogValueObjDic.Count > 0)
                        {
                            // Add throws if a slave id repeats. The id is truncated to a byte, so
                            // two ids that differ above 255 can collide.
                            dic.Add(slavedId, analogValueObjDic);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                // Outer catch: any failure outside the per-batch try ends the whole scan, and the
                // slaves decoded so far are still returned.
                if (e.HResult != -2146233040)
                {
                    ModbusSerialConnectStatus = false;
                }
            }
            // Contains every slave map added before any failure outside the batch loops.
            return dic;
        }

        /// <summary>
        /// TCP variant. Points are grouped by ip, port and slave id, and the result is keyed by
        /// "ip-port-slave" with values of point Id to double. Types 206 and 45 are not decoded
        /// here, so those points produce nothing.
        /// </summary>
        public Dictionary<string, object> ReadAnalogValueByIp(ref List<ModbusDevicePointInfo> modbusDevicePointInfos)
        {
            // Maps each endpoint key to its dictionary of point Id to value.
            Dictionary<string, object> analogValue = new Dictionary<string, object>();
            try
            {
                if (!modbusDevicePointInfos.IsEmpty())
                {
                    // The TCP handler's change flag is used here, separately from the serial
                    // handler's flag that ReadAnalogValue reads.
                    bool isChanged = ModbusTcpMonitorDeviceHandler.Instance.IsDevicePointChanged;
                    ushort maxReadNumberOfPoints = (ushort)SystemInfo.Instance.RegisterAddressBit;
                    // Anonymous-type keys compare member by member, so one group forms for each
                    // distinct ip, port and slave id.
                    var modbusDevicePointIpInfoList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.CollectMode == 1).GroupBy(modbusDevicePointInfo => new { modbusDevicePointInfo.Ip, modbusDevicePointInfo.Port, modbusDevicePointInfo.SlavedId });
                    foreach (var modbusDevicePointInfo in modbusDevicePointIpInfoList)
                    {
                        // Values are doubles here rather than objects, because only numeric types
                        // are decoded on this path.
                        Dictionary<string, double> holdingResgisterObjDic = new Dictionary<string, double>();
                        string ip = modbusDevicePointInfo.Key.Ip;
                        // The cast throws when Port is null, and the outer catch then aborts the
                        // entire scan.
                        int port = (int)modbusDevicePointInfo.Key.Port;
                        byte slavedId = (byte)modbusDevicePointInfo.Key.SlavedId.ToInt();
                        // Dots become dashes so the key contains '-', which makes doPartition use
                        // the TCP cache. An ip written a.b.c.d with port 502 and slave 1 gives
                        // "a-b-c-d-502-1".
                        string key = ip.Replace(".", "-") + "-" + port + "-" + slavedId;
                        // Holding registers of this exact endpoint and slave, sorted by address.
                        var holdingResgisterList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.FunctionCode == 3 && modbusDevicePointInfo.SlavedId == slavedId && modbusDevicePointInfo.Ip == ip && modbusDevicePointInfo.Port == port && modbusDevicePointInfo.CollectMode == 1).OrderBy(modbusDevicePointInfo => modbusDevicePointInfo.RegisterAddress).ToList();
                        if (holdingResgisterList != null && holdingResgisterList.Count > 0)
                        {
                            // Appending 3 gives this endpoint's holding-register cache key.
                            var holdingRegisterModbusDevicePoints = doPartition(holdingResgisterList, maxReadNumberOfPoints, key + 3, isChanged);
                            foreach (var item in holdingRegisterModbusDevicePoints)
                            {
                                ushort registerAddressMin = (ushort)item.Select(item => item.RegisterAddress).Min();
                                ushort registerAddressMax = (ushort)item.Select(item => item.RegisterAddress).Max();
                                int dataType = item.FirstOrDefault(item => item.RegisterAddress == registerAddressMax).DataType;
                                // Same window rule as the serial path: one extra register is read
                                // when the top point has a two-word type.
                                ushort numberOfPoints = (ushort)(registerAddressMax - registerAddressMin + 1);
                                if (dataType >= 4 && dataType <= 9)
                                {
                                    numberOfPoints = (ushort)(registerAddressMax - registerAddressMin + 2);
                                }
                                // The master is looked up per batch, so a dropped connection is
                                // re-established before each read. If no master is available, the
                                // batch is skipped.
                                var modbusIpMaster = GetModbusIpMaster(ip, port);
                                if (modbusIpMaster == null)
                                {
                                    continue;
                                }
                                try
                                {
                                    // Unlike the serial path, no link-status flag is set on
                                    // success.
                                    ushort[] holdingResgisterValues = modbusIpMaster.ReadHoldingRegisters(slavedId, registerAddressMin, numberOfPoints);
                                    var modbusDevicePointInfoLists = holdingResgisterList.Where(item => item.RegisterAddress >= registerAddressMin && item.RegisterAddress <= registerAddressMax).OrderBy(item => item.RegisterAddress).ToList();
                                    // An empty response produces no values. The sleep still
                                    // follows.
                                    if (holdingResgisterValues != null && holdingResgisterValues.Length > 0)
                                    {
                                        foreach (var modbusDevicePointInfoList in modbusDevicePointInfoLists)
                                        {
                                            double? presentValue = null;
                                            int registerAddress = modbusDevicePointInfoList.RegisterAddress;
                                            int? registerAddressBit = modbusDevicePointInfoList.RegisterAddressBit;
                                            int modbusDataType = modbusDevicePointInfoList.DataType;
                                            double? factor = modbusDevicePointInfoList.Factor;
                                            if (factor == null || factor == 0)
                                            {
                                                factor = 1;
                                            }
                                            ushort holdingRegisterValue = holdingResgisterValues[registerAddress - registerAddressMin];
                                            log.DebugFormat("The register value is: {0} for the register address {1}", holdingRegisterValue, registerAddress - registerAddressMin);
                                            //parse registerAddressBit value
                                            if (registerAddressBit != null && registerAddressBit >= 0 && registerAddressBit <= 15)
                                            {
                                                // Stored as a double 0 or 1, then rounded and kept
                                                // like any other value.
                                                presentValue = (holdingRegisterValue & (1 << registerAddressBit)) == 0 ? 0 : 1;
                                            }
                                            if (registerAddressBit == null)
                                            {
                                                //1-uint16
                                                if (modbusDataType == 2)
                                                {
                                                    presentValue = holdingRegisterValue / (double)factor;
                                                }
                                                //2-int16
                                                if (modbusDataType == 3)
                                                {
                                                    // Example: 0x8000 gives -32768.
                                                    presentValue = BitConverter.ToInt16(BitConverter.GetBytes(holdingRegisterValue), 0) / (double)factor;
                                                }
                                                //3-big endian uint16
                                                if (modbusDataType == 22)
                                                {
                                                    byte[] bytes = new byte[2];
                                                    bytes[0] = BitConverter.GetBytes(holdingRegisterValue)[1];
                                                    bytes[1] = BitConverter.GetBytes(holdingRegisterValue)[0];
                                                    // Example: 0xABCD becomes 0xCDAB, which is 52651.
                                                    presentValue = BitConverter.ToUInt16(bytes, 0) / (double)factor;
                                                }
                                                //4-big endian int16
                                                if (modbusDataType == 23)
                                                {
                                                    byte[] bytes = new byte[2];
                                                    bytes[0] = BitConverter.GetBytes(holdingRegisterValue)[1];
                                                    bytes[1] = BitConverter.GetBytes(holdingRegisterValue)[0];
                                                    // Example: 0x0080 is swapped to 0x8000, which gives
                                                    // -32768.
                                                    presentValue = BitConverter.ToInt16(bytes, 0) / (double)factor;
                                                }
                                                //5-uint32
                                                if (modbusDataType == 4)
                                                {
                                                    ushort lowValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Example: words 0x86A0 then 0x0001 give 0x000186A0,
                                                    // which is 100000.
                                                    presentValue = System.BitConverter.ToUInt32(BitConverter.GetBytes(holdingRegisterValue).Concat(BitConverter.GetBytes(lowValue)).ToArray(), 0) / (double)factor;
                                                }
                                                //6-int32
                                                if (modbusDataType == 5)
                                                {
                                                    ushort lowValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Example: words 0x7960 then 0xFFFE give 0xFFFE7960,
                                                    // which is -100000.
                                                    presentValue = System.BitConverter.ToInt32(BitConverter.GetBytes(holdingRegisterValue).Concat(BitConverter.GetBytes(lowValue)).ToArray(), 0) / (double)factor;
                                                }
                                                //7-big endian uint32
                                                if (modbusDataType == 6)
                                                {
                                                    ushort highValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Example: words 0x0000 then 0x0001 give 1, because
                                                    // the first register is the upper half.
                                                    presentValue = System.BitConverter.ToUInt32(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(holdingRegisterValue)).ToArray(), 0) / (double)factor;
                                                }
                                                //8-big endian int32
                                                if (modbusDataType == 7)
                                                {
                                                    ushort highValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Unlike the serial path, type 7 is not rounded
                                                    // here, but line 860 rounds every result to two
                                                    // decimals anyway.
                                                    presentValue = System.BitConverter.ToInt32(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(holdingRegisterValue)).ToArray(), 0) / (double)factor;
                                                }
                                                //9-float little endian float32(FLOAT-ABCD)
                                                if (modbusDataType == 8)
                                                {
                                                    ushort highValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                    presentValue = Math.Round((double)(System.BitConverter.ToSingle(BitConverter.GetBytes(holdingRegisterValue).Concat(BitConverter.GetBytes(highValue)).ToArray(), 0) / (double)factor), 2);
                                                    // For float type 8, the debug log shows both raw
                                                    // words next to the result.
                                                    log.DebugFormat("The presentValue is: {0} for the register address {1} according the raw value is: {2} and {3}", presentValue, registerAddress, holdingRegisterValue, highValue);
                                                }
                                                //10-float inverse little endian float32(FLOAT-CDAB)
                                                if (modbusDataType == 9)
                                                {
                                                    ushort highValue = holdingResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Type 9 is rounded here on this path, unlike the
                                                    // serial reads.
                                                    presentValue = Math.Round((double)(System.BitConverter.ToSingle(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(holdingRegisterValue)).ToArray(), 0) / (double)factor), 2);
                                                }
                                                //11-unchanging of little endian uint16(byte)
                                                if (modbusDataType == 32)
                                                {
                                                    // Example: 0x0180 gives 128 for type 32 and 1 for
                                                    // type 33.
                                                    presentValue = BitConverter.GetBytes(holdingRegisterValue)[0] / (double)factor;
                                                }
                                                //12-unchanging of big endian uint16(byte)
                                                if (modbusDataType == 33)
                                                {
                                                    presentValue = BitConverter.GetBytes(holdingRegisterValue)[1] / (double)factor;
                                                }
                                                //13-unchanging of little endian int16(byte)
                                                if (modbusDataType == 34)
                                                {
                                                    // Example: 0x0180 gives -128 for type 34.
                                                    presentValue = (sbyte)BitConverter.GetBytes(holdingRegisterValue)[0] / (double)factor;
                                                }
                                                //14-unchanging of big endian int16(byte)
                                                if (modbusDataType == 35)
                                                {
                                                    presentValue = (sbyte)BitConverter.GetBytes(holdingRegisterValue)[1] / (double)factor;
                                                }
                                                //15-unchanging of lower byte in hex
                                                if (modbusDataType == 13)
                                                {
                                                    // Example: 0x5A3C gives 12 for type 13 and 3 for
                                                    // type 14, and 10 for type 15 and 5 for type 16.
                                                    presentValue = (BitConverter.GetBytes(holdingRegisterValue)[0] & 0x0f) / (double)factor;
                                                }
                                                //16-unchanging of higher byte in hex
                                                if (modbusDataType == 14)
                                                {
                                                    presentValue = ((BitConverter.GetBytes(holdingRegisterValue)[0] & 0xF0) >> 4) / (double)factor;
                                                }
                                                //17-unchanging of lower byte in decimal
                                                if (modbusDataType == 15)
                                                {
                                                    presentValue = (BitConverter.GetBytes(holdingRegisterValue)[1] & 0x0f) / (double)factor;
                                                }
                                                //18-unchanging of higher byte in decimal
                                                if (modbusDataType == 16)
                                                {
                                                    presentValue = ((BitConverter.GetBytes(holdingRegisterValue)[1] & 0xF0) >> 4) / (double)factor;
                                                }
                                            }

                                            log.DebugFormat("The presentValue is: {0} for the register address {1}", presentValue, registerAddress);
                                            if (presentValue != null)
                                            {
                                                // Every value, bit values included, is rounded to
                                                // two decimals before it is stored.
                                                presentValue = Math.Round(Convert.ToDouble(presentValue), 2);
                                                modbusDevicePointInfoList.Value = presentValue;
                                                // Add throws on a repeated point Id. The throw
                                                // abandons the rest of the batch through the catch.
                                                holdingResgisterObjDic.Add(modbusDevicePointInfoList.Id, Convert.ToDouble(presentValue));
                                            }
                                        }
                                    }
                                    if (SystemInfo.Instance.PollingCycleTime > 0)
                                    {
                                        System.Threading.Thread.Sleep(SystemInfo.Instance.PollingCycleTime);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // This HResult comes from a socket/IO failure. The cached
                                    // master and client are removed, so the next batch reconnects.
                                    // The objects are not disposed.
                                    if (e.HResult == -2146232800)
                                    {
                                        log.Info("Failed connect modbus tcp server.");
                                        // The key is rebuilt in the same "ip:port" form that
                                        // GetModbusIpMaster uses, so the matching pair of entries
                                        // is removed.
                                        modbusIpMasterDic.Remove(ip + ":" + port);
                                        tcpClientDic.Remove(ip + ":" + port);
                                    }

                                    // The same single-shot warning as the serial path. TCP reads
                                    // have no connection-status flag to update.
                                    if (e.HResult == -2146233088)
                                    {
                                        log.Info("The data address received in the query is not an allowable address for the server.");
                                        if (isShow)
                                        {
                                            ShowRefusedAddress($"从{registerAddressMin}开始读取{numberOfPoints}个寄存器是从机不允许的。");
                                            isShow = false;
                                        }
                                    }
                                }
                            }
                        }
                        // Input registers (function code 4) for the same endpoint and slave.
                        var inputResgisterList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.FunctionCode == 4 && modbusDevicePointInfo.SlavedId == slavedId && modbusDevicePointInfo.Ip == ip && modbusDevicePointInfo.Port == port && modbusDevicePointInfo.CollectMode == 1).OrderBy(modbusDevicePointInfo => modbusDevicePointInfo.RegisterAddress).ToList();
                        if (inputResgisterList != null && inputResgisterList.Count > 0)
                        {
                            // Input register batches for this endpoint use the suffix "4" and
                            // write into the same per-endpoint dictionary as the holding
                            // registers.
                            var inputResgisterModbusDevicePoints = doPartition(inputResgisterList, maxReadNumberOfPoints, key + 4, isChanged);
                            foreach (var item in inputResgisterModbusDevicePoints)
                            {
                                ushort registerAddressMin = (ushort)item.Select(item => item.RegisterAddress).Min();
                                ushort registerAddressMax = (ushort)item.Select(item => item.RegisterAddress).Max();
                                int dataType = item.FirstOrDefault(item => item.RegisterAddress == registerAddressMax).DataType;
                                ushort numberOfPoints = (ushort)(registerAddressMax - registerAddressMin + 1);
                                if (dataType >= 4 && dataType <= 9)
                                {
                                    numberOfPoints = (ushort)(registerAddressMax - registerAddressMin + 2);
                                }
                                // The master is fetched per batch here too. If a holding read
                                // failed and its entries were removed, the input read reconnects
                                // first.
                                var modbusIpMaster = GetModbusIpMaster(ip, port);
                                if (modbusIpMaster == null)
                                {
                                    continue;
                                }
                                try
                                {
                                    ushort[] inputResgisterValues = modbusIpMaster.ReadInputRegisters(slavedId, registerAddressMin, numberOfPoints);
                                    var modbusDevicePointInfoLists = inputResgisterList.Where(item => item.RegisterAddress >= registerAddressMin && item.RegisterAddress <= registerAddressMax).OrderBy(item => item.RegisterAddress).ToList();
                                    if (inputResgisterValues != null && inputResgisterValues.Length > 0)
                                    {
                                        foreach (var modbusDevicePointInfoList in modbusDevicePointInfoLists)
                                        {
                                            double? presentValue = null;
                                            int registerAddress = modbusDevicePointInfoList.RegisterAddress;
                                            int? registerAddressBit = modbusDevicePointInfoList.RegisterAddressBit;
                                            int modbusDataType = modbusDevicePointInfoList.DataType;
                                            double? factor = modbusDevicePointInfoList.Factor;
                                            if (factor == null || factor == 0)
                                            {
                                                factor = 1;
                                            }
                                            ushort inputRegisterValue = inputResgisterValues[registerAddress - registerAddressMin];
                                            log.DebugFormat("The register value is: {0} for the input register address {1}", inputRegisterValue, registerAddress - registerAddressMin);
                                            //parse registerAddressBit value
                                            if (registerAddressBit != null && registerAddressBit >= 0 && registerAddressBit <= 15)
                                            {
                                                presentValue = (inputRegisterValue & (1 << registerAddressBit)) == 0 ? 0 : 1;
                                            }
                                            if (registerAddressBit == null)
                                            {
                                                //1-uint16
                                                if (modbusDataType == 2)
                                                {
                                                    // Example: raw 65535 with factor 1 gives 65535.
                                                    presentValue = inputRegisterValue / (double)factor;
                                                }
                                                //2-int16
                                                if (modbusDataType == 3)
                                                {
                                                    // Example: raw 0xFFF6 gives -10.
                                                    presentValue = BitConverter.ToInt16(BitConverter.GetBytes(inputRegisterValue), 0) / (double)factor;
                                                }
                                                //3-big endian uint16
                                                if (modbusDataType == 22)
                                                {
                                                    byte[] bytes = new byte[2];
                                                    bytes[0] = BitConverter.GetBytes(inputRegisterValue)[1];
                                                    bytes[1] = BitConverter.GetBytes(inputRegisterValue)[0];
                                                    presentValue = BitConverter.ToUInt16(bytes, 0) / (double)factor;
                                                }
                                                //4-big endian int16
                                                if (modbusDataType == 23)
                                                {
                                                    byte[] bytes = new byte[2];
                                                    bytes[0] = BitConverter.GetBytes(inputRegisterValue)[1];
                                                    bytes[1] = BitConverter.GetBytes(inputRegisterValue)[0];
                                                    presentValue = BitConverter.ToInt16(bytes, 0) / (double)factor;
                                                }
                                                //5-uint32
                                                if (modbusDataType == 4)
                                                {
                                                    ushort lowValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Example: words 0x0000 then 0x0001 give 65536,
                                                    // because the second word is the upper half.
                                                    presentValue = System.BitConverter.ToUInt32(BitConverter.GetBytes(inputRegisterValue).Concat(BitConverter.GetBytes(lowValue)).ToArray(), 0) / (double)factor;
                                                }
                                                //6-int32
                                                if (modbusDataType == 5)
                                                {
                                                    ushort lowValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Example: words 0xFFFE then 0xFFFF give -2.
                                                    presentValue = System.BitConverter.ToInt32(BitConverter.GetBytes(inputRegisterValue).Concat(BitConverter.GetBytes(lowValue)).ToArray(), 0) / (double)factor;
                                                }
                                                //7-big endian uint32
                                                if (modbusDataType == 6)
                                                {
                                                    ushort highValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Example: words 0x0001 then 0x0000 give 65536,
                                                    // because the first word is the upper half.
                                                    presentValue = System.BitConverter.ToUInt32(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(inputRegisterValue)).ToArray(), 0) / (double)factor;
                                                }
                                                //8-big endian int32
                                                if (modbusDataType == 7)
                                                {
                                                    ushort highValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Example: words 0xFFFF then 0xFFFE give 0xFFFFFFFE,
                                                    // which is -2.
                                                    presentValue = System.BitConverter.ToInt32(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(inputRegisterValue)).ToArray(), 0) / (double)factor;
                                                }
                                                //9-float little endian float32(FLOAT-ABCD)
                                                if (modbusDataType == 8)
                                                {
                                                    ushort highValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Example: words 0x0000 then 0x3F80 give 1.0.
                                                    presentValue = Math.Round((double)(System.BitConverter.ToSingle(BitConverter.GetBytes(inputRegisterValue).Concat(BitConverter.GetBytes(highValue)).ToArray(), 0) / (double)factor), 2);
                                                    log.DebugFormat("The presentValue is: {0} for the register address {1} according the raw value is: {2} and {3}", presentValue, registerAddress, inputRegisterValue, highValue);
                                                }
                                                //10-float inverse little endian float32(FLOAT-CDAB)
                                                if (modbusDataType == 9)
                                                {
                                                    ushort highValue = inputResgisterValues[registerAddress - registerAddressMin + 1];
                                                    // Example: words 0xC020 then 0x0000 give -2.5.
                                                    presentValue = Math.Round((double)(System.BitConverter.ToSingle(BitConverter.GetBytes(highValue).Concat(BitConverter.GetBytes(inputRegisterValue)).ToArray(), 0) / (double)factor), 2);
                                                }
                                                //11-unchanging of little endian uint16(byte)
                                                if (modbusDataType == 32)
                                                {
                                                    // Example: 0x7F01 gives 1 for type 32 and 127 for
                                                    // type 33.
                                                    presentValue = BitConverter.GetBytes(inputRegisterValue)[0] / (double)factor;
                                                }
                                                //12-unchanging of big endian uint16(byte)
                                                if (modbusDataType == 33)
                                                {
                                                    presentValue = BitConverter.GetBytes(inputRegisterValue)[1] / (double)factor;
                                                }
                                                //13-unchanging of little endian int16(byte)
                                                if (modbusDataType == 34)
                                                {
                                                    // Example: 0x7F81 gives -127 for type 34 and 127 for
                                                    // type 35.
                                                    presentValue = (sbyte)BitConverter.GetBytes(inputRegisterValue)[0] / (double)factor;
                                                }
                                                //14-unchanging of big endian int16(byte)
                                                if (modbusDataType == 35)
                                                {
                                                    presentValue = (sbyte)BitConverter.GetBytes(inputRegisterValue)[1] / (double)factor;
                                                }
                                                //15-unchanging of lower byte in hex
                                                if (modbusDataType == 13)
                                                {
                                                    // Example: 0x00AF gives 15 for type 13 and 10 for
                                                    // type 14.
                                                    presentValue = (BitConverter.GetBytes(inputRegisterValue)[0] & 0x0f) / (double)factor;
                                                }
                                                //16-unchanging of higher byte in hex
                                                if (modbusDataType == 14)
                                                {
                                                    presentValue = ((BitConverter.GetBytes(inputRegisterValue)[0] & 0xF0) >> 4) / (double)factor;
                                                }
                                                //17-unchanging of lower byte in decimal
                                                if (modbusDataType == 15)
                                                {
                                                    // Example: 0x9600 gives 6 for type 15 and 9 for type
                                                    // 16.
                                                    presentValue = (BitConverter.GetBytes(inputRegisterValue)[1] & 0x0f) / (double)factor;
                                                }
                                                //18-unchanging of higher byte in decimal
                                                if (modbusDataType == 16)
                                                {
                                                    presentValue = ((BitConverter.GetBytes(inputRegisterValue)[1] & 0xF0) >> 4) / (double)factor;
                                                }
                                            }

                                            log.DebugFormat("The presentValue is: {0} for the input register address {1}", presentValue, registerAddress);
                                            if (presentValue != null)
                                            {
                                                presentValue = Math.Round(Convert.ToDouble(presentValue), 2);
                                                modbusDevicePointInfoList.Value = presentValue;
                                                // Input values go into holdingResgisterObjDic as
                                                // well, the endpoint's single result map.
                                                holdingResgisterObjDic.Add(modbusDevicePointInfoList.Id, Convert.ToDouble(presentValue));
                                            }
                                        }
                                    }
                                    if (SystemInfo.Instance.PollingCycleTime > 0)
                                    {
                                        System.Threading.Thread.Sleep(SystemInfo.Instance.PollingCycleTime);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Same cleanup as in the holding pass: a socket failure drops
                                    // this endpoint's cached master and client.
                                    if (e.HResult == -2146232800)
                                    {
                                        log.Info("Failed connect modbus tcp server.");
                                        modbusIpMasterDic.Remove(ip + ":" + port);
                                        tcpClientDic.Remove(ip + ":" + port);
                                    }

                                    if (e.HResult == -2146233088)
                                    {
                                        log.Info("The data address received in the query is not an allowable address for the server.");
                                        if (isShow)
                                        {
                                            ShowRefusedAddress($"从{registerAddressMin}开始读取{numberOfPoints}个寄存器是从机不允许的。");
                                            isShow = false;
                                        }
                                    }
                                }
                            }
                        }
                        // Holding and input values share one dictionary per endpoint. Point Ids
                        // must be unique across both, or Add throws.
                        if (holdingResgisterObjDic.Count > 0)
                        {
                            analogValue.Add(key, holdingResgisterObjDic);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the batches are only logged. The TCP path has no status flag to
                // update.
                log.Error(ex);
            }
            // Returns the endpoint maps that were finished before any outer failure.
            return analogValue;
        }

        /// <summary>
        /// read digital value from modbus
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="modbusDevicePointInfos"></param>
        /// <returns></returns>
        public Dictionary<int, object> ReadDigitalValue(SerialPort serialPort, ref List<ModbusDevicePointInfo> modbusDevicePointInfos)
        {
            // Maps each slave id to a dictionary of point Id to 0 or 1.
            Dictionary<int, object> dic = new Dictionary<int, object>();
            try
            {
                if (!modbusDevicePointInfos.IsEmpty())
                {
                    // The same serial change flag as ReadAnalogValue decides whether the coil and
                    // input batches are rebuilt.
                    bool isChanged = ModbusMonitorDeviceHandler.Instance.IsDevicePointChanged;
                    // SystemInfo.CoilAddressBit is the maximum number of coils or discrete inputs
                    // per read request.
                    ushort maxCoilReadNumberOfPoints = (ushort)SystemInfo.Instance.CoilAddressBit;

                    // Slaves are selected by their FC1 and FC2 points, so a slave that has only
                    // discrete inputs is scanned too.
                    var modbusDevicePointInfoGroups = modbusDevicePointInfos.Where(modbusDevicePointInfo => (modbusDevicePointInfo.FunctionCode == 1 || modbusDevicePointInfo.FunctionCode == 2) && modbusDevicePointInfo.CollectMode == 1).GroupBy(modbusDevicePointInfo => modbusDevicePointInfo.SlavedId);
                    foreach (var modbusDevicePointInfo in modbusDevicePointInfoGroups)
                    {
                        // Coil and discrete input values for one slave. The map is added to dic
                        // only when it is not empty.
                        Dictionary<string, object> digitalValueObjDic = new Dictionary<string, object>();
                        byte slavedId = (byte)modbusDevicePointInfo.Key.ToInt();
                        log.DebugFormat("Start scan the slavedId {0} point to read digital value", slavedId);
                        // Suffix 1 for coils and 2 for discrete inputs keeps their cached batches
                        // apart from the register batches stored under 3 and 4.
                        string key = slavedId.ToString();
                        // Coils (function code 1) of this slave, sorted by address.
                        var coilsList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.FunctionCode == 1 && modbusDevicePointInfo.SlavedId == slavedId && modbusDevicePointInfo.CollectMode == 1).OrderBy(modbusDevicePointInfo => modbusDevicePointInfo.RegisterAddress).ToList();
                        if (coilsList != null && coilsList.Count > 0)
                        {
                            // Coils and discrete inputs have no multi-word types, so the batch
                            // size is simply max minus min plus 1.
                            var coilsModbusDevicePoints = doPartition(coilsList, maxCoilReadNumberOfPoints, key + 1, isChanged);
                            foreach (var item in coilsModbusDevicePoints)
                            {
                                ushort coilRegisterAddressMin = (ushort)item.Select(item => item.RegisterAddress).Min();
                                ushort coilRegisterAddressMax = (ushort)item.Select(item => item.RegisterAddress).Max();
                                string ip = item.FirstOrDefault(item => item.RegisterAddress == coilRegisterAddressMin).Ip;
                                // Port is taken from the highest-address point, while ip comes
                                // from the lowest.
                                int? port = item.FirstOrDefault(item => item.RegisterAddress == coilRegisterAddressMax).Port;
                                // Example: coils 10, 12 and 15 in one batch read 6 coils starting
                                // at 10.
                                ushort numberOfPoints = (ushort)(coilRegisterAddressMax - coilRegisterAddressMin + 1);
                                try
                                {
                                    // ReadCoils returns one bool per coil from the start address,
                                    // so index 0 is the start coil.
                                    bool[] coilValues = GetModbusSerialMaster(serialPort, ip, port).ReadCoils(slavedId, coilRegisterAddressMin, numberOfPoints);
                                    ModbusSerialConnectStatus = true;
                                    var modbusDevicePointInfoLists = coilsList.Where(item => item.RegisterAddress >= coilRegisterAddressMin && item.RegisterAddress <= coilRegisterAddressMax).OrderBy(item => item.RegisterAddress).ToList();
                                    foreach (var modbusDevicePointInfoList in modbusDevicePointInfoLists)
                                    {
                                        int registerAddress = modbusDevicePointInfoList.RegisterAddress;
                                        int modbusDataType = modbusDevicePointInfoList.DataType;
                                        // Coils are returned as 0 or 1 and then stored as a
                                        // double.
                                        var presentValue = coilValues[registerAddress - coilRegisterAddressMin] ? 1 : 0;
                                        // The point's Value becomes 1.0 or 0.0 on the caller's
                                        // object.
                                        modbusDevicePointInfoList.Value = Convert.ToDouble(presentValue);

                                        log.DebugFormat("The output coilRegisterAddress is {0} and value is {1}", registerAddress, presentValue);

                                        // Add throws on a repeated point Id, which abandons the
                                        // rest of the batch through the catch.
                                        digitalValueObjDic.Add(modbusDevicePointInfoList.Id, Convert.ToDouble(presentValue));
                                    }
                                    // The polling pause follows every coil batch as well.
                                    if (SystemInfo.Instance.PollingCycleTime > 0)
                                    {
                                        System.Threading.Thread.Sleep(SystemInfo.Instance.PollingCycleTime);
                                    }
                                }
                                catch (Exception e)
                                {
                                    log.Error(e);
                                    // The link-status update comes before the address check here,
                                    // but the effect is the same as in the analog read.
                                    if (e.HResult != -2146233040)
                                    {
                                        ModbusSerialConnectStatus = false;
                                    }
                                    if (e.HResult == -2146233088)
                                    {
                                        log.Info("The data address received in the query is not an allowable address for the server.");
                                        if (isShow)
                                        {
                                            // The dialog reuses the register wording, with the
                                            // start and count of the coil batch.
                                            ShowRefusedAddress($"从{coilRegisterAddressMin}开始读取{numberOfPoints}个寄存器是从机不允许的。");
                                            isShow = false;
                                        }
                                    }
                                }
                            }
                        }
                        // Discrete inputs (FC2) use the suffix "2" and are added to the same
                        // per-slave dictionary as the coils.
                        var inputsList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.FunctionCode == 2 && modbusDevicePointInfo.SlavedId == slavedId && modbusDevicePointInfo.CollectMode == 1).OrderBy(modbusDevicePointInfo => modbusDevicePointInfo.RegisterAddress).ToList();
                        if (inputsList != null && inputsList.Count > 0)
                        {
                            // Suffix 2 keeps this slave's discrete-input batches apart in the
                            // cache.
                            var inputsModbusDevicePoints = doPartition(inputsList, maxCoilReadNumberOfPoints, key + 2, isChanged);
                            foreach (var item in inputsModbusDevicePoints)
                            {
                                ushort coilRegisterAddressMin = (ushort)item.Select(item => item.RegisterAddress).Min();
                                ushort coilRegisterAddressMax = (ushort)item.Select(item => item.RegisterAddress).Max();
                                string ip = item.FirstOrDefault(item => item.RegisterAddress == coilRegisterAddressMin).Ip;
                                int? port = item.FirstOrDefault(item => item.RegisterAddress == coilRegisterAddressMax).Port;
                                ushort numberOfPoints = (ushort)(coilRegisterAddressMax - coilRegisterAddressMin + 1);
                                try
                                {
                                    // ReadInputs reads discrete inputs (function code 2) with the
                                    // same indexing as the coils.
                                    bool[] coilValues = GetModbusSerialMaster(serialPort, ip, port).ReadInputs(slavedId, coilRegisterAddressMin, numberOfPoints);
                                    ModbusSerialConnectStatus = true;
                                    var modbusDevicePointInfoLists = inputsList.Where(item => item.RegisterAddress >= coilRegisterAddressMin && item.RegisterAddress <= coilRegisterAddressMax).OrderBy(item => item.RegisterAddress).ToList();
                                    foreach (var modbusDevicePointInfoList in modbusDevicePointInfoLists)
                                    {
                                        int registerAddress = modbusDevicePointInfoList.RegisterAddress;
                                        int modbusDataType = modbusDevicePointInfoList.DataType;
                                        var presentValue = coilValues[registerAddress - coilRegisterAddressMin] ? 1 : 0;
                                        modbusDevicePointInfoList.Value = Convert.ToDouble(presentValue);

                                        log.DebugFormat("The input coilRegisterAddress is {0} and value is {1}", registerAddress, presentValue);

                                        digitalValueObjDic.Add(modbusDevicePointInfoList.Id, Convert.ToDouble(presentValue));
                                    }
                                    if (SystemInfo.Instance.PollingCycleTime > 0)
                                    {
                                        System.Threading.Thread.Sleep(SystemInfo.Instance.PollingCycleTime);
                                    }
                                }
                                catch (Exception e)
                                {
                                    log.Error(e);
                                    if (e.HResult != -2146233040)
                                    {
                                        ModbusSerialConnectStatus = false;
                                    }
                                    if (e.HResult == -2146233088)
                                    {
                                        log.Info("The data address received in the query is not an allowable address for the server.");
                                        if (isShow)
                                        {
                                            ShowRefusedAddress($"从{coilRegisterAddressMin}开始读取{numberOfPoints}个寄存器是从机不允许的。");
                                            isShow = false;
                                        }
                                    }
                                }
                            }
                        }
                        if (digitalValueObjDic.Count > 0)
                        {
                            dic.Add(slavedId, digitalValueObjDic);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Unlike the analog read, any outer failure marks the serial link down, regardless
                // of HResult.
                ModbusSerialConnectStatus = false;
            }
            // Holds the slave maps finished before any outer failure.
            return dic;
        }

        /// <summary>
        /// TCP counterpart of ReadDigitalValue. It groups polled points by ip, port and slave id
        /// and reads coils and discrete inputs through the cached Modbus TCP master for each
        /// endpoint. It returns a map from the "ip-port-slave" key to a dictionary of point Id to 0
        /// or 1.
        /// </summary>
        public Dictionary<string, object> ReadDigitalValueByIp(ref List<ModbusDevicePointInfo> modbusDevicePointInfos)
        {
            Dictionary<string, object> digitalValue = new Dictionary<string, object>();
            try
            {
                if (!modbusDevicePointInfos.IsEmpty())
                {
                    // The TCP handler's change flag again decides whether cached batches are
                    // rebuilt.
                    bool isChanged = ModbusTcpMonitorDeviceHandler.Instance.IsDevicePointChanged;
                    ushort maxCoilReadNumberOfPoints = (ushort)SystemInfo.Instance.CoilAddressBit;
                    // All polled points are grouped, so an endpoint that has only register points
                    // produces an empty coil dictionary, and nothing is added for it.
                    var modbusDevicePointIpInfoList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.CollectMode == 1).GroupBy(modbusDevicePointInfo => new { modbusDevicePointInfo.Ip, modbusDevicePointInfo.Port, modbusDevicePointInfo.SlavedId });

                    foreach (var modbusDevicePointInfo in modbusDevicePointIpInfoList)
                    {
                        Dictionary<string, double> coilsObjDic = new Dictionary<string, double>();
                        string ip = modbusDevicePointInfo.Key.Ip;
                        // Casting a null Port throws, and the outer catch then ends the scan with
                        // the maps built so far.
                        int port = (int)modbusDevicePointInfo.Key.Port;
                        byte slavedId = (byte)modbusDevicePointInfo.Key.SlavedId.ToInt();
                        log.DebugFormat("Start scan the slavedId {0} point to read digital value", slavedId);
                        // Same key format as ReadAnalogValueByIp, so the coil suffix 1 and input
                        // suffix 2 sit beside the register entries 3 and 4 in the TCP cache.
                        string key = ip.Replace(".", "-") + "-" + port + "-" + slavedId;
                        var coilsList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.FunctionCode == 1 && modbusDevicePointInfo.SlavedId == slavedId && modbusDevicePointInfo.Ip == ip && modbusDevicePointInfo.Port == port && modbusDevicePointInfo.CollectMode == 1).OrderBy(modbusDevicePointInfo => modbusDevicePointInfo.RegisterAddress).ToList();
                        if (coilsList != null && coilsList.Count > 0)
                        {
                            var coilsModbusDevicePoints = doPartition(coilsList, maxCoilReadNumberOfPoints, key + 1, isChanged);
                            foreach (var item in coilsModbusDevicePoints)
                            {
                                // Min and Max take the selector directly, which is equivalent to
                                // the Select form used elsewhere.
                                ushort coilRegisterAddressMin = (ushort)item.Min(item => item.RegisterAddress);
                                ushort coilRegisterAddressMax = (ushort)item.Max(item => item.RegisterAddress);
                                ushort numberOfPoints = (ushort)(coilRegisterAddressMax - coilRegisterAddressMin + 1);
                                // A missing master skips only this batch. The next batch tries to
                                // connect again.
                                var modbusIpMaster = GetModbusIpMaster(ip, port);
                                if (modbusIpMaster == null)
                                {
                                    continue;
                                }
                                try
                                {
                                    bool[] coilValues = modbusIpMaster.ReadCoils(slavedId, coilRegisterAddressMin, numberOfPoints);
                                    var modbusDevicePointInfoLists = coilsList.Where(item => item.RegisterAddress >= coilRegisterAddressMin && item.RegisterAddress <= coilRegisterAddressMax).OrderBy(item => item.RegisterAddress).ToList();
                                    // An empty reply yields no values, but the polling pause still
                                    // runs.
                                    if (coilValues != null && coilValues.Length > 0)
                                    {
                                        foreach (var modbusDevicePointInfoList in modbusDevicePointInfoLists)
                                        {
                                            int registerAddress = modbusDevicePointInfoList.RegisterAddress;
                                            int modbusDataType = modbusDevicePointInfoList.DataType;
                                            double presentValue = coilValues[registerAddress - coilRegisterAddressMin] ? 1 : 0;
                                            modbusDevicePointInfoList.Value = presentValue;

                                            log.DebugFormat("The output coilRegisterAddress is {0} and value is {1}", registerAddress, presentValue);

                                            coilsObjDic.Add(modbusDevicePointInfoList.Id, Convert.ToDouble(presentValue));
                                        }
                                    }
                                    if (SystemInfo.Instance.PollingCycleTime > 0)
                                    {
                                        System.Threading.Thread.Sleep(SystemInfo.Instance.PollingCycleTime);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A socket failure drops the cached endpoint, so the next
                                    // batch reconnects.
                                    if (e.HResult == -2146232800)
                                    {
                                        log.Info("Failed connect modbus tcp server.");
                                        modbusIpMasterDic.Remove(ip + ":" + port);
                                        tcpClientDic.Remove(ip + ":" + port);
                                    }
                                    if (e.HResult == -2146233088)
                                    {
                                        log.Info("The data address received in the query is not an allowable address for the server.");
                                        if (isShow)
                                        {
                                            ShowRefusedAddress($"从{coilRegisterAddressMin}开始读取{numberOfPoints}个寄存器是从机不允许的。");
                                            isShow = false;
                                        }
                                    }
                                }
                            }
                        }
                        // Discrete inputs (function code 2) for the same endpoint and slave.
                        var inputsList = modbusDevicePointInfos.Where(modbusDevicePointInfo => modbusDevicePointInfo.FunctionCode == 2 && modbusDevicePointInfo.SlavedId == slavedId && modbusDevicePointInfo.Ip == ip && modbusDevicePointInfo.Port == port && modbusDevicePointInfo.CollectMode == 1).OrderBy(modbusDevicePointInfo => modbusDevicePointInfo.RegisterAddress).ToList();
                        if (inputsList != null && inputsList.Count > 0)
                        {
                            var inputsModbusDevicePoints = doPartition(inputsList, maxCoilReadNumberOfPoints, key + 2, isChanged);
                            foreach (var item in inputsModbusDevicePoints)
                            {
                                ushort coilRegisterAddressMin = (ushort)item.Select(item => item.RegisterAddress).Min();
                                ushort coilRegisterAddressMax = (ushort)item.Select(item => item.RegisterAddress).Max();
                                ushort numberOfPoints = (ushort)(coilRegisterAddressMax - coilRegisterAddressMin + 1);
                                var modbusIpMaster = GetModbusIpMaster(ip, port);
                                if (modbusIpMaster == null)
                                {
                                    continue;
                                }
                                try
                                {
                                    bool[] coilValues = modbusIpMaster.ReadInputs(slavedId, coilRegisterAddressMin, numberOfPoints);
                                    var modbusDevicePointInfoLists = inputsList.Where(item => item.RegisterAddress >= coilRegisterAddressMin && item.RegisterAddress <= coilRegisterAddressMax).OrderBy(item => item.RegisterAddress).ToList();
                                    if (coilValues != null && coilValues.Length > 0)
                                    {
                                        foreach (var modbusDevicePointInfoList in modbusDevicePointInfoLists)
                                        {
                                            int registerAddress = modbusDevicePointInfoList.RegisterAddress;
                                            int modbusDataType = modbusDevicePointInfoList.DataType;
                                            double presentValue = coilValues[registerAddress - coilRegisterAddressMin] ? 1 : 0;
                                            modbusDevicePointInfoList.Value = presentValue;

                                            log.DebugFormat("The input coilRegisterAddress is {0} and value is {1}", registerAddress, presentValue);

                                            coilsObjDic.Add(modbusDevicePointInfoList.Id, Convert.ToDouble(presentValue));
                                        }
                                    }
                                    if (SystemInfo.Instance.PollingCycleTime > 0)
                                    {
                                        System.Threading.Thread.Sleep(SystemInfo.Instance.PollingCycleTime);
                                    }
                                }
                                catch (Exception e)
                                {
                                    if (e.HResult == -2146232800)
                                    {
                                        log.Info("Failed connect modbus tcp server.");
                                        modbusIpMasterDic.Remove(ip + ":" + port);
                                        tcpClientDic.Remove(ip + ":" + port);
                                    }
                                    if (e.HResult == -2146233088)
                                    {
                                        log.Info("The data address received in the query is not an allowable address for the server.");
                                        if (isShow)
                                        {
                                            ShowRefusedAddress($"从{coilRegisterAddressMin}开始读取{numberOfPoints}个寄存器是从机不允许的。");
                                            isShow = false;
                                        }
                                    }
                                }
                            }
                        }
                        // Coils and inputs share a dictionary per endpoint, so their point Ids
                        // must not overlap.
                        if (coilsObjDic.Count > 0)
                        {
                            digitalValue.Add(key, coilsObjDic);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Outer failures are only logged here.
                log.Error(ex);
            }
            return digitalValue;
        }

        /// <summary>
        /// group and partition modbus device point list acording to the register address
        /// </summary>
        /// <param name="modbusDevicePointInfos"> the source data for group and partition</param>
        /// <param name="maxReadNumberOfPoints"> the max number of points in one modbus package</param>
        /// <returns></returns>
        private List<List<ModbusDevicePointInfo>> doPartition(List<ModbusDevicePointInfo> modbusDevicePointInfos, ushort maxReadNumberOfPoints, string key, bool isChanged)
        {
            // A dash marks a TCP key and no dash marks a serial key, so each caller's batches land
            // in its own cache.
            if (key.Contains("-"))
            {
                // Cached batches are reused while the point list is unchanged. The read loops take
                // from a batch only its addresses, types and endpoint, and decode into points
                // selected from the current list.
                if (modbusTcpDevicePoints.ContainsKey(key) && !isChanged)
                {
                    return modbusTcpDevicePoints[key];
                }
            }
            else
            {
                if (modbusRtuDevicePoints.ContainsKey(key) && !isChanged)
                {
                    return modbusRtuDevicePoints[key];
                }
            }
            // Walks the points in ascending register order and cuts them into batches whose span
            // fits in one read. The input list must already be sorted by RegisterAddress, and
            // every caller sorts it first.
            var results = new List<List<ModbusDevicePointInfo>>();
            // Null means no batch is open. The first point, and a reset after a cut, open a new
            // one.
            int? startOffset = null;
            for (int i = 0; i < modbusDevicePointInfos.Count; i++)
            {
                int currentRegisterAddress = modbusDevicePointInfos[i].RegisterAddress;
                if (startOffset == null)
                {
                    startOffset = currentRegisterAddress;
                }
                if (startOffset != null)
                {
                    int currentDataType = modbusDevicePointInfos[i].DataType;
                    // Span in registers from the batch start through this point. Example: start
                    // 100 and current 109 gives 10.
                    int result = currentRegisterAddress - (int)startOffset + 1;

                    //4-uint32
                    //5-int32
                    //6-big endian uint32
                    //7-big endian int32
                    //8-float little endian float32(FLOAT-ABCD)
                    //9-float inverse little endian float32(FLOAT-CDAB)
                    if (currentDataType >= 4 && currentDataType <= 9)
                    {
                        // Example: start 100 with a float at 109 gives 11, one more than a 16-bit
                        // point at that address.
                        result = currentRegisterAddress - (int)startOffset + 2;
                    }
                    // Below the limit the batch keeps growing. On the final point the batch is
                    // closed here, because no later point will trigger the cut.
                    if (result < maxReadNumberOfPoints)
                    {
                        // Example: with limit 10, points 100, 103 and 105 give spans 1, 4 and 6,
                        // so one batch from 100 to 105 closes at the last point.
                        if (i == modbusDevicePointInfos.Count - 1)
                        {
                            int endOffset = modbusDevicePointInfos[i].RegisterAddress;
                            // The batch is rebuilt by address range, so every point at the start
                            // or end address is included.
                            var tempList = modbusDevicePointInfos.Where(item => item.RegisterAddress >= startOffset && item.RegisterAddress <= endOffset).OrderBy(item => item.RegisterAddress).ToList();
                            results.Add(tempList);
                            break;
                        }
                        continue;
                    }
                    // When the span exactly hits the limit, this point closes the batch and the
                    // next batch starts at the following address.
                    if (result == maxReadNumberOfPoints)
                    {
                        // Example: with limit 10, start 100 and a 16-bit point at 109 give span
                        // 10, so the batch is 100 to 109.
                        int endOffset = modbusDevicePointInfos[i].RegisterAddress;
                        var tempList = modbusDevicePointInfos.Where(item => item.RegisterAddress >= startOffset && item.RegisterAddress <= endOffset).OrderBy(item => item.RegisterAddress).ToList();
                        results.Add(tempList);
                        startOffset = null;
                        if (i + 1 < modbusDevicePointInfos.Count)
                        {
                            // The next batch opens at the address of the following point.
                            startOffset = modbusDevicePointInfos[i + 1].RegisterAddress;
                            // Duplicate addresses would restart the next batch at the address
                            // already taken, so the start skips forward to the first strictly
                            // larger address.
                            if (startOffset == currentRegisterAddress)
                            {
                                // First() throws if every remaining point shares the current
                                // address.
                                startOffset = modbusDevicePointInfos.Where(item => item.RegisterAddress > currentRegisterAddress).First().RegisterAddress;
                            }
                        }
                    }
                    // When the span overflows, the batch ends at the previous point and a new
                    // batch starts at the current point. The current point is never dropped,
                    // because startOffset is reset to it.
                    if (result > maxReadNumberOfPoints)
                    {
                        // Example: with limit 10, start 100, previous point 105 and current point
                        // 112 give span 13. The batch is 100 to 105, and a new one starts at 112.
                        int endOffset = modbusDevicePointInfos[i - 1].RegisterAddress;
                        var tempList = modbusDevicePointInfos.Where(item => item.RegisterAddress >= startOffset && item.RegisterAddress <= endOffset).OrderBy(item => item.RegisterAddress).ToList();
                        results.Add(tempList);
                        startOffset = currentRegisterAddress;
                        if (i == modbusDevicePointInfos.Count - 1)
                        {
                            // If the overflowing point is the last one, it forms its own batch.
                            // The window "startOffset + 2" only takes points within two addresses
                            // of it.
                            var newTemTempList = modbusDevicePointInfos.Where(item => item.RegisterAddress >= startOffset && item.RegisterAddress <= startOffset + 2).OrderBy(item => item.RegisterAddress).ToList();
                            results.Add(newTemTempList);
                            break;
                        }
                    }
                }
            }
            // The cache entry is replaced rather than added, so a changed point list overwrites
            // the old partition without a duplicate-key exception.
            if (key.Contains("-"))
            {
                if (modbusTcpDevicePoints.ContainsKey(key))
                {
                    modbusTcpDevicePoints.Remove(key);
                }
                modbusTcpDevicePoints.Add(key, results);
            }
            else
            {
                if (modbusRtuDevicePoints.ContainsKey(key))
                {
                    modbusRtuDevicePoints.Remove(key);
                }
                modbusRtuDevicePoints.Add(key, results);
            }
            // The batches come out in ascending address order. An empty input returns an empty
            // list, and that empty list is cached too.
            return results;
        }

        /// <summary>
        /// send message by serial port
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="mes"></param>
        public void WriteMessage(SerialPort serialPort, byte[] mes = null)
        {
            try
            {
                // Null or empty messages are ignored. The lock serializes raw writes between
                // threads sharing this helper.
                if (!mes.IsEmpty())
                {
                    lock (_MyLock)
                    {
                        // The bytes go to the port directly, without Modbus framing from a master.
                        serialPort.Write(mes, 0, mes.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                // Write errors are logged and not rethrown.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Points are written one at a time, and each failure is logged inside
        /// WriteParametesSingle, so one bad point does not stop the rest.
        /// </summary>
        public void WriteParametes(SerialPort serialPort, List<ModbusDevicePointInfo> modbusDevicePointInfos)
        {
            try
            {
                if (!modbusDevicePointInfos.IsEmpty())
                {
                    log.Info("start write modbus rtu point parameters.");
                    foreach (var modbusDevicePointInfo in modbusDevicePointInfos)
                    {
                        WriteParametesSingle(serialPort, modbusDevicePointInfo);
                    }
                    log.Info("finish write modbus rtu point parameters.");
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// TCP counterpart of WriteParametes. Each point carries its own ip and port, so one call
        /// can write to several endpoints.
        /// </summary>
        public void WriteParametesByIp(List<ModbusDevicePointInfo> modbusDevicePointInfos)
        {
            try
            {
                if (!modbusDevicePointInfos.IsEmpty())
                {
                    foreach (var modbusDevicePointInfo in modbusDevicePointInfos)
                    {
                        // Failures are logged inside WriteParametesSingleByIp, so the loop
                        // continues with the next point.
                        WriteParametesSingleByIp(modbusDevicePointInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Writes one point's Value through the serial master. The function code picks the request,
        /// and for codes 3 and 6 the data type picks how the value is encoded. A null Value writes
        /// nothing.
        /// </summary>
        private void WriteParametesSingle(SerialPort serialPort, ModbusDevicePointInfo modbusDevicePointInfo)
        {
            try
            {
                if (!modbusDevicePointInfo.IsEmpty())
                {
                    // The cast keeps the low byte of the slave id, as in the reads.
                    byte slavedId = (byte)modbusDevicePointInfo.SlavedId;
                    int functionCode = modbusDevicePointInfo.FunctionCode;
                    // The register address is cast to ushort, the width of a Modbus address.
                    ushort registerAddress = (ushort)modbusDevicePointInfo.RegisterAddress;
                    double? factor = modbusDevicePointInfo.Factor;
                    int modbusDataType = modbusDevicePointInfo.DataType;
                    int? registerAddressBit = modbusDevicePointInfo.RegisterAddressBit;
                    string ip = modbusDevicePointInfo.Ip;
                    int? port = modbusDevicePointInfo.Port;
                    // A missing or zero factor is treated as 1. Writes multiply by the factor, the
                    // inverse of the divide applied when reading.
                    if (factor == null || factor == 0)
                    {
                        factor = 1;
                    }
                    var presentValue = modbusDevicePointInfo.Value;

                    //function code 1-write single coil
                    if ((functionCode == 1 || functionCode == 5) && presentValue != null)
                    {
                        // Any non-zero value switches the coil on, so 0.5 counts as on.
                        bool isOpen = presentValue != 0 ? true : false;
                        // Function codes 1 and 5 both send a single-coil write.
                        GetModbusSerialMaster(serialPort, ip, port).WriteSingleCoil(slavedId, registerAddress, isOpen);
                    }

                    //function code 3-write holding register
                    //function code 6-write single register
                    if ((functionCode == 3 || functionCode == 6) && presentValue != null)
                    {
                        //float
                        if (modbusDataType == 8)
                        {
                            // Type 8 writes the float's low word first. Example: 12.5 (0x41480000)
                            // sends 0x0000 then 0x4148, which matches how type 8 is decoded when
                            // reading.
                            var value = presentValue * factor;
                            // The scaled double is narrowed to float. Its four bytes are
                            // little-endian on this platform, so bytes 0 and 1 form its low word.
                            var bytes = BitConverter.GetBytes((float)value);
                            ushort highValue = BitConverter.ToUInt16(bytes, 0);
                            ushort lowValue = BitConverter.ToUInt16(bytes, 2);
                            // The word order here matches the way type 8 is decoded in the reads.
                            GetModbusSerialMaster(serialPort, ip, port).WriteMultipleRegisters(slavedId, registerAddress, new ushort[] { highValue, lowValue });
                        }
                        //float inverse
                        else if (modbusDataType == 9)
                        {
                            // Type 9 writes the high word first. For 12.5 it sends 0x4148 then
                            // 0x0000.
                            var value = presentValue * factor;
                            var bytes = BitConverter.GetBytes((float)value);
                            // For type 9, bytes 2 and 3 supply the first word sent.
                            ushort highValue = BitConverter.ToUInt16(bytes, 2);
                            ushort lowValue = BitConverter.ToUInt16(bytes, 0);
                            GetModbusSerialMaster(serialPort, ip, port).WriteMultipleRegisters(slavedId, registerAddress, new ushort[] { highValue, lowValue });
                        }
                        else
                        {
                            //value according the bit
                            if (modbusDataType == 1 && (registerAddressBit >= 0 && registerAddressBit <= 15))
                            {
                                // This path runs for data type 1 with a bit index from 0 to 15. A
                                // null bit index makes the comparisons false, so the write falls
                                // through to the plain register write.
                                bool isOpen = presentValue != 0 ? true : false;
                                // Read-modify-write: the current register is read first so that
                                // only the addressed bit changes.
                                ushort holdingResgisterValue = GetModbusSerialMaster(serialPort, ip, port).ReadHoldingRegisters(slavedId, registerAddress, 1)[0];
                                ushort updateHoldingResgisterValue;
                                if (isOpen)
                                {
                                    // Example: 0x0004 with bit 0 set becomes 0x0005.
                                    updateHoldingResgisterValue = (ushort)(holdingResgisterValue | (1 << registerAddressBit));
                                    GetModbusSerialMaster(serialPort, ip, port).WriteSingleRegister(slavedId, registerAddress, updateHoldingResgisterValue);
                                }
                                else
                                {
                                    // Example: 0x0005 with bit 2 cleared becomes 0x0001.
                                    updateHoldingResgisterValue = (ushort)(holdingResgisterValue & ~(1 << registerAddressBit));
                                    GetModbusSerialMaster(serialPort, ip, port).WriteSingleRegister(slavedId, registerAddress, updateHoldingResgisterValue);
                                }
                            }
                            else
                            {
                                var newPresentValue = presentValue * factor;
                                // The cast truncates toward zero. Example: 12.7 with factor 10
                                // gives 127.
                                ushort value = (ushort)newPresentValue;
                                // Sent with a single-register request.
                                GetModbusSerialMaster(serialPort, ip, port).WriteSingleRegister(slavedId, registerAddress, value);
                            }
                        }
                    }

                    //function code 15-write multiple coils
                    if (functionCode == 15 && presentValue != null)
                    {
                        bool isOpen = presentValue != 0 ? true : false;
                        // Function code 15 sends a multiple-coil request that carries one coil.
                        GetModbusSerialMaster(serialPort, ip, port).WriteMultipleCoils(slavedId, registerAddress, new bool[] { isOpen });
                    }

                    //function code 16-write multiple holding register
                    if (functionCode == 16 && presentValue != null)
                    {
                        // Function code 16 sends one register through the multi-register request,
                        // using the same truncating conversion as above.
                        var value = presentValue * factor;
                        ushort wirteValue = (ushort)value;
                        GetModbusSerialMaster(serialPort, ip, port).WriteMultipleRegisters(slavedId, registerAddress, new ushort[] { wirteValue });
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure on one point is logged, and the caller moves on to the next point.
                log.Error(ex);
            }
        }

        /// <summary>
        /// TCP counterpart of WriteParametesSingle with the same branches. It writes through the
        /// cached Modbus TCP master for the point's endpoint.
        /// </summary>
        private void WriteParametesSingleByIp(ModbusDevicePointInfo modbusDevicePointInfo)
        {
            try
            {
                if (!modbusDevicePointInfo.IsEmpty())
                {
                    string ip = modbusDevicePointInfo.Ip;
                    // The cast throws when Port is null, and the exception is logged and the point
                    // skipped.
                    int port = (int)modbusDevicePointInfo.Port;
                    byte slavedId = (byte)modbusDevicePointInfo.SlavedId;
                    int functionCode = modbusDevicePointInfo.FunctionCode;
                    ushort registerAddress = (ushort)modbusDevicePointInfo.RegisterAddress;
                    double? factor = modbusDevicePointInfo.Factor;
                    int modbusDataType = modbusDevicePointInfo.DataType;
                    int? registerAddressBit = modbusDevicePointInfo.RegisterAddressBit;
                    if (factor == null || factor == 0)
                    {
                        factor = 1;
                    }
                    var presentValue = modbusDevicePointInfo.Value;

                    //function code 1-write single coil
                    if ((functionCode == 1 || functionCode == 5) && presentValue != null)
                    {
                        bool isOpen = presentValue != 0 ? true : false;
                        // The master comes from GetModbusIpMaster on every write, so a dropped
                        // socket reconnects. A null master throws here and only this point is
                        // skipped.
                        GetModbusIpMaster(ip, port).WriteSingleCoil(slavedId, registerAddress, isOpen);
                    }

                    //function code 3-write holding register
                    //function code 6-write single register
                    if ((functionCode == 3 || functionCode == 6) && presentValue != null)
                    {
                        //float
                        if (modbusDataType == 8)
                        {
                            var value = presentValue * factor;
                            var bytes = BitConverter.GetBytes((float)value);
                            ushort highValue = BitConverter.ToUInt16(bytes, 0);
                            ushort lowValue = BitConverter.ToUInt16(bytes, 2);
                            // Same word order as the serial type 8 write.
                            GetModbusIpMaster(ip, port).WriteMultipleRegisters(slavedId, registerAddress, new ushort[] { highValue, lowValue });
                        }
                        //float inverse
                        else if (modbusDataType == 9)
                        {
                            var value = presentValue * factor;
                            var bytes = BitConverter.GetBytes((float)value);
                            ushort highValue = BitConverter.ToUInt16(bytes, 2);
                            ushort lowValue = BitConverter.ToUInt16(bytes, 0);
                            GetModbusIpMaster(ip, port).WriteMultipleRegisters(slavedId, registerAddress, new ushort[] { highValue, lowValue });
                        }
                        else
                        {
                            //value according the bit
                            if (modbusDataType == 1 && (registerAddressBit >= 0 && registerAddressBit <= 15))
                            {
                                bool isOpen = presentValue != 0 ? true : false;
                                // Same read-modify-write as the serial path, with separate
                                // GetModbusIpMaster calls for the read and the write.
                                ushort holdingResgisterValue = GetModbusIpMaster(ip, port).ReadHoldingRegisters(slavedId, registerAddress, 1)[0];
                                ushort updateHoldingResgisterValue;
                                if (isOpen)
                                {
                                    updateHoldingResgisterValue = (ushort)(holdingResgisterValue | (1 << registerAddressBit));
                                    GetModbusIpMaster(ip, port).WriteSingleRegister(slavedId, registerAddress, updateHoldingResgisterValue);
                                }
                                else
                                {
                                    updateHoldingResgisterValue = (ushort)(holdingResgisterValue & ~(1 << registerAddressBit));
                                    GetModbusIpMaster(ip, port).WriteSingleRegister(slavedId, registerAddress, updateHoldingResgisterValue);
                                }
                            }
                            else
                            {
                                var newPresentValue = presentValue * factor;
                                ushort value = (ushort)newPresentValue;
                                GetModbusIpMaster(ip, port).WriteSingleRegister(slavedId, registerAddress, value);
                            }
                        }
                    }

                    //function code 15-write multiple coils
                    if (functionCode == 15 && presentValue != null)
                    {
                        bool isOpen = presentValue != 0 ? true : false;
                        GetModbusIpMaster(ip, port).WriteMultipleCoils(slavedId, registerAddress, new bool[] { isOpen });
                    }

                    //function code 16-write multiple holding register
                    if (functionCode == 16 && presentValue != null)
                    {
                        var value = presentValue * factor;
                        ushort wirteValue = (ushort)value;
                        GetModbusIpMaster(ip, port).WriteMultipleRegisters(slavedId, registerAddress, new ushort[] { wirteValue });
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Shows the slave's refusal of an address on the UI thread. Kept out of the read loops'
        /// own bodies, so they need no WPF assembly until a slave refuses an address.
        /// </summary>
        private static void ShowRefusedAddress(string text)
        {
            // Dispatcher.Invoke runs the action synchronously on the UI thread and returns when
            // the action finishes.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                MsgBox.ShowError(text);
            }));
        }

        /// <summary>
        /// get fault information by itemized
        /// </summary>
        /// <param name="fault_main_code"></param>
        /// <param name="fault_segmentation"></param>
        /// <param name="fault_number"></param>
        /// <returns></returns>
        private static string get_fault(int fault_main_code, int fault_segmentation, int fault_number)
        {
            // Stays null when no range matches.
            string fault = null;
            //A 0x001-0x014
            //b 0x015-0x028
            //C 0x029-0x03C
            //E 0x03d-0x050
            //F 0x051-0x064
            //H 0x065-0x078
            //L 0x079-0x08C
            //J 0x08d-0x0A0
            //n 0x0a1-0x0B4
            //P 0x0b5-0x0C8
            //r 0x0c9-0x0DC
            //t 0x0dd-0x0F0
            //U 0x0f1-0x104
            //-- 0x000

            if (fault_main_code == 0)
            {
                // Main code 0 gives "--" regardless of segmentation and number.
                fault = "--";
            }

            else if (fault_main_code >= 1 && fault_main_code <= 20)
            {
                // Example: main 5 with number and segmentation 0 gives "A4", because offset 5 is
                // the hex digit 4.
                fault = appendFault(fault_main_code, fault_segmentation, fault_number, "A");
            }
            else if (fault_main_code >= 21 && fault_main_code <= 40)
            {
                // Each block of 20 main codes is shifted back to offsets 1 to 20, so main 21 gives
                // offset 1.
                fault = appendFault((fault_main_code - 20), fault_segmentation, fault_number, "b");
            }

            else if (fault_main_code >= 41 && fault_main_code <= 60)
            {
                fault = appendFault((fault_main_code - 40), fault_segmentation, fault_number, "C");
            }

            else if (fault_main_code >= 61 && fault_main_code <= 80)
            {
                fault = appendFault((fault_main_code - 60), fault_segmentation, fault_number, "E");
            }

            else if (fault_main_code >= 80 && fault_main_code <= 100)
            {
                fault = appendFault((fault_main_code - 80), fault_segmentation, fault_number, "F");
            }

            else if (fault_main_code >= 101 && fault_main_code <= 120)
            {
                fault = appendFault((fault_main_code - 100), fault_segmentation, fault_number, "H");
            }

            else if (fault_main_code >= 121 && fault_main_code <= 140)
            {
                fault = appendFault((fault_main_code - 120), fault_segmentation, fault_number, "L");
            }

            else if (fault_main_code >= 141 && fault_main_code <= 160)
            {
                fault = appendFault((fault_main_code - 140), fault_segmentation, fault_number, "J");
            }

            else if (fault_main_code >= 161 && fault_main_code <= 180)
            {
                fault = appendFault((fault_main_code - 160), fault_segmentation, fault_number, "n");
            }

            else if (fault_main_code >= 181 && fault_main_code <= 200)
            {
                fault = appendFault((fault_main_code - 180), fault_segmentation, fault_number, "P");
            }

            else if (fault_main_code >= 201 && fault_main_code <= 220)
            {
                fault = appendFault((fault_main_code - 200), fault_segmentation, fault_number, "r");
            }

            else if (fault_main_code >= 221 && fault_main_code <= 240)
            {
                fault = appendFault((fault_main_code - 220), fault_segmentation, fault_number, "t");
            }

            else if (fault_main_code >= 241 && fault_main_code <= 260)
            {
                fault = appendFault((fault_main_code - 240), fault_segmentation, fault_number, "U");
            }

            // The 9-bit field reaches 511, and main codes above 260 match no range and return
            // null.
            return fault;
        }

        /// <summary>
        /// Builds "[number][prefix][main digit][segmentation]". Number and segmentation are left
        /// out when they are 0. Example: number 2, offset 3, prefix "b", segmentation 4 gives
        /// "2b24".
        /// </summary>
        private static string appendFault(int fault_main_code, int fault_segmentation, int fault_number, string prefix)
        {
            // Starts null. Concatenation treats null as empty, so with number 0 the text begins
            // with the prefix.
            string fault = null;
            if (fault_number > 0)
            {
                fault = fault_number.ToString();
            }
            // A null main digit from get_fault_main_code also concatenates as empty text.
            fault += prefix + get_fault_main_code(fault_main_code);
            if (fault_segmentation > 0)
            {
                fault += fault_segmentation.ToString();
            }

            return fault;
        }

        private static string get_fault_main_code(int fault_main_code)
        {
            string fault = null;
            // Offsets 1 to 16 map to the hex digits 0 to F. Example: 11 becomes "A". Offsets 17 to
            // 20 use the letters below.
            if (fault_main_code >= 1 && fault_main_code <= 16)
            {
                // Example: offset 1 gives "0" and offset 16 gives "F".
                fault = Convert.ToString(fault_main_code - 1, 16).ToUpper();
            }

            // Offsets outside 1 to 20 match neither the range nor a case and return null.
            switch (fault_main_code)
            {
                case 17:
                    fault = "H";
                    break;
                case 18:
                    fault = "L";
                    break;
                case 19:
                    fault = "P";
                    break;
                case 20:
                    fault = "U";
                    break;
            }

            return fault;
        }
    }
}
