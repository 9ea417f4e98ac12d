/*
 * Runs a primary serial port for framed command and response traffic, with separate RTU and
 * monitor ports beside it. Callers queue commands, and a dedicated send thread writes them by
 * priority, pacing each with a wait that the receive side cuts short by pulsing sendLock when a
 * frame completes. The DataReceived handler accumulates bytes, extracts frames running from 0xAA
 * to 0x55, checks them with a checksum chosen by protocol and command byte, and queues valid ones
 * for GetCommandResponse. A once-per-second monitor task reports link state through
 * ConnectionStausAction. OpenConnection must run before queued commands are written, and
 * CloseConnection stops the thread and the monitor and resets the parser state.
 */
using helper;
using log4net;
using model;
using service;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using util;

namespace backend.service
{
    public abstract class SerialPortServiceBaseImpl : SerialPortService
    {
        protected int receive_length = 0;//默认的读取长度
        protected int receive_raw_length = 0; //报文的总长度
        protected int receive_length_max = 0;
        protected byte[] raw_buffer = new byte[4096];
        protected byte[] receive_buffer = new byte[4096];
        /// <summary>
        /// Used only for signalling: Delay waits on it with a timeout and ReceivedResponse pulses
        /// it after each extracted frame, so the send thread resumes as soon as a reply arrives
        /// instead of waiting out the full delay.
        /// </summary>
        protected  object sendLock = new object();
        private static ILog log = LogManager.GetLogger("SerialPortServiceBaseImpl");

        /// <summary>
        /// Raised with a port name and a connected flag from the open, close, send and monitor
        /// paths; the name is empty on close and on monitor cancellation.
        /// </summary>
        public event Action<string, bool> ConnectionStausAction;
        /// <summary>
        /// Receives readable traffic lines prefixed TX:, RX [OK]: or RX [ERR]:, with bytes shown as
        /// upper-case hex separated by spaces.
        /// </summary>
        public event Action<string> SerialPortMessageAction;
        protected SerialPort serialPort;
        /// <summary>
        /// Opened by OpenSerialPortRtu with no receive handler or send thread; GetSerialPort
        /// returns it whenever the protocol is not Modbus.
        /// </summary>
        protected SerialPort serialPort_Rtu;
        protected SerialPort monitorSerialPort;
        /// <summary>
        /// A frame runs from the first 0xAA to a 0x55 whose checksum fits; see ReceivedResponse.
        /// </summary>
        private byte _startDelimiter = 0xAA;
        private byte _endDelimiter = 0x55;
        /// <summary>
        /// Accumulates raw bytes across DataReceived events; _bufferIndex counts the valid bytes
        /// from position 0, and ByteAt treats anything past it as absent.
        /// </summary>
        private byte[] _buffer = new byte[1024];
        private int _bufferIndex = 0;
        protected Thread sendThread;
        protected Action<byte[]> OnReceive;

        /// <summary>
        /// Upper bound in milliseconds for each Delay call around a send; SetDelay changes it, and
        /// a received frame can end the wait early.
        /// </summary>
        protected int delayTime = 300;

        /// <summary>
        /// Filled by ReceivedResponse and AddReceiveQueue, drained one item at a time by
        /// GetCommandResponse.
        /// </summary>
        protected ConcurrentQueue<CommandResponse> receiveQueue = new ConcurrentQueue<CommandResponse>();
        /// <summary>
        /// These plain Queue&lt;T&gt; fields are filled by callers and drained by the send thread
        /// under a lock on each queue.
        /// </summary>
        protected Queue<byte[]> sendQueryQueue = new Queue<byte[]>();
        protected Queue<byte[]> sendControlQueue = new Queue<byte[]>();
        protected Queue<string> sendControlJsonQueue = new Queue<string>();
        /// <summary>
        /// Counts queries written since data last arrived; the monitor reports the link down once
        /// it passes 20. Example: 21 queries sent with no byte received give false on the next
        /// one-second check.
        /// </summary>
        private int receivedCount = 0;

        private System.Threading.Tasks.Task receivedResponseMonitorTask;
        /// <summary>
        /// Cancelling it makes the monitor loop report disconnection and exit; CloseConnection and
        /// a failed OpenConnection both cancel it.
        /// </summary>
        private CancellationTokenSource cancellationToken;
        /// <summary>
        /// Picks serialPort when SystemInfo reports the Modbus protocol and serialPort_Rtu for
        /// every other protocol; either may be null if it was never opened.
        /// </summary>
        public SerialPort GetSerialPort()
        {
            if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
            {
                return serialPort;
            }
            else
            {
                return serialPort_Rtu;
            }
        }

        public SerialPort GetMonitorSerialPort()
        {
            try
            {
                // An empty name or "Auto" skips opening and returns whatever port is stored, which
                // may be null or closed.
                if (SystemInfo.Instance.MonitorPortName.IsEmpty() || SystemInfo.Instance.MonitorPortName.Equals("Auto"))
                {
                    return monitorSerialPort;
                }

                #region plan A
                // A port is built and opened only when none is held or the held one is closed; an
                // open port is reused as it is, even if MonitorPortName has changed since.
                if (monitorSerialPort == null || !monitorSerialPort.IsOpen)
                {
                    monitorSerialPort = new SerialPort();
                    monitorSerialPort.PortName = SystemInfo.Instance.MonitorPortName;
                    // Line settings are fixed here rather than taken from a SerialPortConfig: 4800
                    // baud, 8 data bits, no parity, one stop bit, a 3 s read timeout and an
                    // infinite write timeout.
                    monitorSerialPort.BaudRate = 4800;
                    monitorSerialPort.Parity = Parity.None;
                    monitorSerialPort.DataBits = 8;
                    monitorSerialPort.StopBits = StopBits.One;
                    monitorSerialPort.Handshake = Handshake.None;
                    monitorSerialPort.ReadTimeout = 3000;
                    monitorSerialPort.WriteTimeout = -1;
                    monitorSerialPort.DtrEnable = true;
                    monitorSerialPort.RtsEnable = true;
                    monitorSerialPort.Open();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Open failures are only logged; the caller still gets the port object, so only
                // IsOpen tells whether it can be used.
                log.Error(ex);
            }

            return monitorSerialPort;
        }

        /// <summary>
        /// Empties the concurrent receive queue by dequeuing until TryDequeue fails; the lock keeps
        /// two clears from interleaving but does not block producers, which enqueue without it.
        /// </summary>
        private void ClearReceiveQueue()
        {
            lock (lockObject)
            {
                CommandResponse response;
                while (receiveQueue.TryDequeue(out response)) ;
            }
        }

        /// <summary>
        /// Guards ClearReceiveQueue only.
        /// </summary>
        object lockObject = new object();

        /// <summary>
        /// Tears down the primary port, then the RTU port. The monitor is cancelled first so its
        /// loop stops, and the handler is detached before Close so no further DataReceived callback
        /// starts parsing while buffers are reset. An exception anywhere in the primary block is
        /// logged and skips the remaining steps of that block.
        /// </summary>
        public void CloseConnection()
        {
            cancellationToken?.Cancel();

            if (serialPort != null)
            {
                try
                {
                    log.Info("close the serial port connection, and clear the queue.");

                    serialPort.DataReceived -= ReceivedResponseFromSerialPort;
                    serialPort.Close();
                    serialPort.Dispose();
                    serialPort = null;
                    // Aborts the send thread, which otherwise loops forever; only the query queue
                    // is cleared afterwards, since DisposeSendQueue leaves both control queues
                    // intact.
                    sendThread?.Abort();
                    ClearReceiveQueue();
                    DisposeSendQueue();
                    Array.Clear(receive_buffer, 0, receive_buffer.Length);
                    Array.Clear(raw_buffer, 0, raw_buffer.Length);

                    Array.Clear(_buffer, 0, _buffer.Length);
                    receive_length = 0;
                    receive_raw_length = 0;

                    _bufferIndex = 0;
                    ConnectionStausAction?.Invoke("", false);
                }
                catch (Exception ex)
                {
                    log.Error("close the serial port connect failed.", ex);
                }
            }

            // The RTU port is closed here too, so one call releases both ports; CloseConnectionRtu
            // closes only this one.
            if (serialPort_Rtu != null)
            {
                log.Info("close the rtu serial port connection, and clear the queue.");

                serialPort_Rtu.Close();
                serialPort_Rtu.Dispose();
                serialPort_Rtu = null;
            }
        }

        /// <summary>
        /// 发送发送队列
        /// </summary>
        public void DisposeSendQueue()
        {
            try
            {
                lock (sendQueryQueue) { sendQueryQueue.Clear(); }
            }
            catch (Exception ex)
            {
                log.Error("Invoke the DisposeSendQueue method failed.", ex);
            }
        }

        /// <summary>
        /// 接收响应队列
        /// </summary>
        public void DisposeReceiveQueue()
        {
            try
            {
                DisposeSendQueue();
                ClearReceiveQueue();

                if (serialPort != null)
                {
                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();
                }

            }
            catch (Exception ex)
            {
                log.Error("Invoke the DisposeReceiveQueue method failed.", ex);
            }
        }

        /// <summary>
        /// Opens the primary port only when none is held; if the held port is still open the call
        /// does nothing, leaving msg empty and raising no event. A held port that is closed is
        /// disposed first, so a fresh one is built. On failure msg carries the port name and the
        /// error text.
        /// </summary>
        public void OpenConnection(SerialPortConfig serialPortConfig, ref String msg, bool isModbus = false)
        {
            msg = string.Empty;
            if (serialPort != null && !serialPort.IsOpen)
            {
                serialPort.Dispose();
                serialPort = null;
            }

            if (serialPort == null)
            {
                log.InfoFormat("Start to open the serial port connection with the serial prot {0} and baudrate {1}.", serialPortConfig.PortName, serialPortConfig.BaudRate);

                // Fresh state for the new link: the silence counter restarts, and stale queries
                // and responses from any earlier connection are dropped.
                receivedCount = 0;
                DisposeSendQueue();

                ClearReceiveQueue();

                serialPort = new SerialPort();
                serialPort.PortName = serialPortConfig.PortName;
                serialPort.BaudRate = serialPortConfig.BaudRate;
                serialPort.Parity = serialPortConfig.Parity;
                serialPort.DataBits = serialPortConfig.DataBits;
                serialPort.StopBits = serialPortConfig.StopBits;
                serialPort.Handshake = serialPortConfig.Handshake;
                serialPort.ReadTimeout = serialPortConfig.ReadTimeout;
                // The write timeout is fixed at 1000 ms rather than taken from the config.
                serialPort.WriteTimeout = 1000;
                serialPort.RtsEnable = serialPortConfig.RtsEnable;
                try
                {
                    log.Info("open the serial port.");
                    // In Modbus mode neither the receive handler nor the send thread is attached,
                    // so bytes are not parsed here and queued commands are not written; only the
                    // monitor task starts.
                    if (!isModbus)
                    {
                        serialPort.DataReceived += ReceivedResponseFromSerialPort;
                    }
                    serialPort.Open();
                    if (!isModbus)
                    {
                        // Any earlier send thread is aborted before the new one starts, so an old
                        // loop does not keep draining the same queues alongside it.
                        sendThread?.Abort();
                        DisposeSendQueue();
                        sendThread = new Thread(SendCommandThread);
                        sendThread.Start();
                    }

                    // Every successful open pauses one second before the monitor starts and before
                    // success is reported.
                    Thread.Sleep(1000);
                    // A monitor starts only when none exists or it is not running; a new token
                    // source is made each time, so a cancel from an earlier close does not stop
                    // it.
                    if (receivedResponseMonitorTask == null || receivedResponseMonitorTask.Status != TaskStatus.Running)
                    {
                        cancellationToken = new CancellationTokenSource();
                        receivedResponseMonitorTask = new Task(ReceivedResponseMonitor, cancellationToken.Token);
                        receivedResponseMonitorTask.Start();
                    }

                    ConnectionStausAction?.Invoke(serialPort?.PortName, true);
                }
                catch (Exception ex)
                {
                    log.Error("Open the serial port connection failed.", ex);
                    msg = serialPort.PortName + "\r\n" + ex.Message;
                    // Two specific HResult values replace the message with the fixed "Already
                    // open" and "Nonentity" texts; any other error keeps the exception message.
                    if (ex.HResult == -2147024891)
                    {
                        msg = serialPort.PortName + " Already open";
                    }
                    if (ex.HResult == -2146232800)
                    {
                        msg = serialPort.PortName + " Nonentity";
                    }

                    // After a failure serialPort stays assigned but closed, so the next
                    // OpenConnection call disposes it and tries again; cancelling the token ends
                    // any monitor started earlier.
                    ConnectionStausAction?.Invoke(serialPort?.PortName, false);
                    cancellationToken?.Cancel();
                }
            }
        }

        /// <summary>
        /// Opens the RTU port and returns true only when this call opened it. If an open port is
        /// already held it returns false with an empty msg; a held port that is closed is disposed
        /// and replaced. No handler, thread or status event is attached to this port.
        /// </summary>
        public bool OpenSerialPortRtu(SerialPortConfig serialPortConfig, ref String msg)
        {
            bool opened = false;
            msg = string.Empty;
            if (serialPort_Rtu != null && !serialPort_Rtu.IsOpen)
            {
                serialPort_Rtu.Dispose();
                serialPort_Rtu = null;
            }

            if (serialPort_Rtu == null)
            {
                log.InfoFormat("Start to open the serialPortRtu connection with the serial prot {0} and baudrate {1}.",
                    serialPortConfig.PortName, serialPortConfig.BaudRate);

                serialPort_Rtu = new SerialPort();
                serialPort_Rtu.PortName = serialPortConfig.PortName;
                serialPort_Rtu.BaudRate = serialPortConfig.BaudRate;
                serialPort_Rtu.Parity = serialPortConfig.Parity;
                serialPort_Rtu.DataBits = serialPortConfig.DataBits;
                serialPort_Rtu.StopBits = serialPortConfig.StopBits;
                serialPort_Rtu.Handshake = serialPortConfig.Handshake;
                serialPort_Rtu.ReadTimeout = serialPortConfig.ReadTimeout;
                // -1 is SerialPort.InfiniteTimeout, so writes on this port never time out.
                serialPort_Rtu.WriteTimeout = -1;
                serialPort_Rtu.RtsEnable = serialPortConfig.RtsEnable;
                try
                {
                    log.Info("open the serial port.");
                    serialPort_Rtu.Open();
                    opened = true;

                }
                catch (Exception ex)
                {
                    log.Error("Open the serial port connection failed.", ex);
                    msg = serialPort_Rtu.PortName + "\r\n" + ex.Message;
                    if (ex.HResult == -2147024891)
                    {
                        msg = serialPort_Rtu.PortName + " Already open";
                    }
                    if (ex.HResult == -2146232800)
                    {
                        msg = serialPort_Rtu.PortName + " Nonentity";
                    }
                    opened = false;

                }

            }

            return opened;
        }

        /// <summary>
        /// Closes only the RTU port; if Close or Dispose throws, the failure is logged and the
        /// field stays set.
        /// </summary>
        public void CloseConnectionRtu()
        {
            if (serialPort_Rtu != null)
            {
                try
                {
                    log.Info("close the rtu serial port connection, and clear the queue.");

                    serialPort_Rtu.Close();
                    serialPort_Rtu.Dispose();
                    serialPort_Rtu = null;
                }
                catch (Exception ex)
                {
                    log.Error("close the serial port connect failed.", ex);
                }
            }
        }

        /// <summary>
        /// Process received data from the serial port
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReceivedResponseFromSerialPort(object sender, SerialDataReceivedEventArgs e)
        {
            receivedCount = 0;
            SerialPort serialPort = sender as SerialPort;
            ReceivedResponse(serialPort);
        }

        /// <summary>
        /// Runs as a task until the token is cancelled, reporting status about once per second. It
        /// reports down when more than 20 queries have gone out since data last arrived, when the
        /// port is closed, or when Modbus is selected and ModbusHelper reports no serial
        /// connection. A null port does not count as closed, because null?.IsOpen == false
        /// evaluates to false. Exceptions are logged and the loop goes on.
        /// </summary>
        private void ReceivedResponseMonitor()
        {
            while (true)
            {
                try
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        ConnectionStausAction?.Invoke("", false);
                        break;
                    }
                    if (receivedCount > 20 || serialPort?.IsOpen == false || (!ModbusHelper.Instance.ModbusSerialConnectStatus && SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus))
                    {
                        ConnectionStausAction?.Invoke(serialPort?.PortName, false);
                    }
                    else
                    {
                        ConnectionStausAction?.Invoke(serialPort?.PortName, true);
                    }

                    Thread.Sleep(1000);
                }
                catch (Exception e)
                {
                    log.Error(new Exception(e.ToString(), e));
                }
            }
        }

        /// <summary>
        /// Wraps one complete frame, delimiters and checksum included, as the response object
        /// queued for readers.
        /// </summary>
        protected CommandResponse BuildCommandResponse(byte[] data)
        {
            return new CommandResponse(data);
        }

        /// <summary>
        /// Only queues the command for the send thread to write later; control commands have their
        /// own queue, which the thread serves before any query.
        /// </summary>
        public void SendCommand(byte[] command, bool isControl = false)
        {
            if (isControl)
            {
                lock (sendControlQueue) { sendControlQueue.Enqueue(command); }
            }
            else
            {
                lock (sendQueryQueue) { sendQueryQueue.Enqueue(command); }
            }
        }

        /// <summary>
        /// Only control JSON is kept: with isControl false the string is discarded, since there is
        /// no JSON query queue.
        /// </summary>
        public void SendCommand(string cmdJson, bool isControl = false)
        {
            if (isControl)
            {
                lock (sendControlJsonQueue) { sendControlJsonQueue.Enqueue(cmdJson); }
            }
        }

        /// <summary>
        /// Non-blocking: returns the oldest response, or null when none is waiting, so callers must
        /// poll.
        /// </summary>
        public CommandResponse GetCommandResponse()
        {
            CommandResponse commandResponse = null;
            try
            {
                if (receiveQueue.Count > 0)
                {
                    receiveQueue.TryDequeue(out commandResponse);
                }
            }
            catch (Exception ex)
            {
                log.Error("Get command response from received queue failed.", ex);
            }

            return commandResponse;
        }

        /// <summary>
        /// Sets the maximum wait in milliseconds used around each send; it takes effect on the next
        /// Delay call.
        /// </summary>
        public void SetDelay(int time)
        {
            delayTime = time;
        }

        /// <summary>
        /// 发送队列
        /// </summary>
        private void SendCommandThread()
        {
            while (true)
            {
                Thread.Sleep(1);
                // The count is read without the lock; this thread is the only one that dequeues
                // control items, so a non-zero count still holds once the lock is taken.
                if (sendControlJsonQueue.Count > 0)
                {
                    // Also waits before writing, giving the reply to the previous command time to
                    // arrive or the delay time to pass.
                    Delay(delayTime);

                    string json;
                    lock (sendControlJsonQueue) { json = sendControlJsonQueue.Dequeue(); }
                    if (serialPort != null && serialPort.IsOpen)
                    {
                        try
                        {
                            serialPort.Write(json);
                            string msg = "TX: " + json;
                            log.Debug(msg);
                            if (SerialPortMessageAction != null)
                            {
                                SerialPortMessageAction(msg);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error("Send control command message failed.", ex);
                            ConnectionStausAction?.Invoke(serialPort?.PortName, false);
                        }
                    }
                    else
                    {
                        ConnectionStausAction?.Invoke(serialPort?.PortName, false);
                    }

                    // After a JSON control command, both the queued responses and the pending
                    // queries are dropped, then the thread sleeps a further 100 ms.
                    Delay(delayTime);
                    ClearReceiveQueue();
                    DisposeSendQueue();
                    Thread.Sleep(100);
                }
                else if (sendControlQueue.Count > 0)
                {
                    Delay(delayTime);

                    byte[] data;
                    lock (sendControlQueue) { data = sendControlQueue.Dequeue(); }
                    if (serialPort != null && serialPort.IsOpen)
                    {
                        try
                        {
                            serialPort.Write(data, 0, data.Length);
                            string msg = "TX: " + BitConverter.ToString(data, 0).Replace("-", " ").ToUpper();
                            log.Debug(msg);
                            if (SerialPortMessageAction != null)
                            {
                                SerialPortMessageAction(msg);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error("Send control command message failed.", ex);
                            ConnectionStausAction?.Invoke(serialPort?.PortName, false);
                        }
                    }
                    else
                    {
                        ConnectionStausAction?.Invoke(serialPort?.PortName, false);
                    }
                    // A byte control command also drops pending queries but leaves the receive
                    // queue untouched, unlike the JSON branch above.
                    Delay(delayTime);
                    DisposeSendQueue();
                    Thread.Sleep(100);
                }
                else
                {
                    if (sendQueryQueue.Count > 0)
                    {
                        byte[] data;
                        // The count is checked again under the lock because DisposeSendQueue can
                        // empty the queue from another thread between the unlocked check and this
                        // point.
                        lock (sendQueryQueue) { data = sendQueryQueue.Count > 0 ? sendQueryQueue.Dequeue() : null; }
                        if (data == null)
                        {
                            continue;
                        }
                        log.DebugFormat("The send query queue current has {0} commands.", sendQueryQueue.Count);
                        if (serialPort != null && serialPort.IsOpen)
                        {
                            try
                            {
                                serialPort.Write(data, 0, data.Length);
                                string msg = "TX: " + BitConverter.ToString(data, 0).Replace("-", " ").ToUpper();
                                log.Debug(msg);
                                if (SerialPortMessageAction != null)
                                {
                                    SerialPortMessageAction(msg);
                                }
                                // Only successful query writes count toward the monitor's silence
                                // limit; control writes never do.
                                receivedCount++;
                            }
                            catch (Exception ex)
                            {
                                log.Error("Send query command message failed.", ex);
                                ConnectionStausAction?.Invoke(serialPort?.PortName, false);
                            }
                        }
                        else
                        {
                            ConnectionStausAction?.Invoke(serialPort?.PortName, false);
                        }

                        // Waits up to delayTime for the reply, and a pulse from ReceivedResponse
                        // lets the next query go early. Example: with delayTime 300 and a reply
                        // after 40 ms, the next query is written about 40 ms later instead of 300.
                        Delay(delayTime);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if a pulse ended the wait and false on timeout; the send thread ignores the
        /// result. A pulse sent while no thread is waiting is not remembered, so a reply that lands
        /// before Delay begins does not shorten the next wait.
        /// </summary>
        protected bool Delay(int delayTime)
        {
            bool result = false;
            lock (sendLock)
            {
                result = Monitor.Wait(sendLock, delayTime);
            }
            return result;
        }

        /// <summary>
        /// Returns 0 for any position at or past _bufferIndex, so the look-ahead never matches
        /// stale bytes left from an earlier frame. Example: with 6 valid bytes, ByteAt(7) is 0 even
        /// if _buffer[7] still holds 0xAA.
        /// </summary>
        private byte ByteAt(int k)
        {
            return k < _bufferIndex ? _buffer[k] : (byte)0;
        }

        #region V6 receive
        /// <summary>
        /// Appends all available bytes to _buffer, then extracts at most one frame per pass,
        /// repeating while the driver still has bytes. A frame starts at the first 0xAA, and each
        /// later 0x55 is tried as its end. A candidate is accepted if its checksum matches or if
        /// another frame plainly follows it. Bytes with no complete frame stay in _buffer for the
        /// next event.
        /// </summary>
        public virtual void ReceivedResponse(SerialPort serialPort)
        {
            try
            {
                do
                {
                    int bytesRead = serialPort.BytesToRead;
                    // Asking Read for more bytes than fit after _bufferIndex in the 1024-byte
                    // buffer throws, which lands in the catch and discards everything gathered so
                    // far.
                    int result = serialPort.Read(_buffer, _bufferIndex, bytesRead);
                    _bufferIndex += result;
                    log.DebugFormat("Start _buffer is {0}", BitConverter.ToString(_buffer, 0, _bufferIndex).Replace("-", " ").ToUpper());
                    int startIndex = -1;
                    // Bytes before the first 0xAA are skipped here and are dropped together with
                    // the frame that follows them.
                    for (int i = 0; i < _bufferIndex; i++)
                    {
                        if (_buffer[i] == _startDelimiter)
                        {
                            startIndex = i;
                            break;
                        }
                    }
                    if (startIndex >= 0)
                    {
                        int endIndex = -1;
                        bool isCRC = false;
                        // A 0x55 may also appear inside payload or checksum bytes, so the scan
                        // moves past a candidate whose checksum fails unless the look-ahead shows
                        // that a new frame begins.
                        for (int i = startIndex + 1; i < _bufferIndex; i++)
                        {
                            if (_buffer[i] == _endDelimiter)
                            {
                                // The checksum type is chosen as follows: a one-byte sum for
                                // non-V8 frames whose second byte is not 0x41, 0x1D or 0x7F and
                                // for V8 frames with 0xC0; CheckSumCrc16 for other V8 frames
                                // except 0x41 and for 0x1D or 0x7F under any protocol; getCRC16
                                // for 0x41 under any protocol.
                                endIndex = i;
                                //验证数据包正确性，计算校验位。
                                if ((SystemInfo.Instance.ProtocolVersion != ProtocolVersionEnum.V8 && _buffer[startIndex + 1] != 0x41 && _buffer[startIndex + 1] != 0x1D && _buffer[startIndex + 1] != 0x7F) || (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8 && _buffer[startIndex + 1] == 0xC0))
                                {
                                    byte[] data = new byte[i - startIndex + 1];
                                    Array.Copy(_buffer, startIndex, data, 0, data.Length);

                                    byte result1 = 0;
                                    // Sums the bytes after 0xAA up to, but not including, the
                                    // checksum byte and the 0x55, wrapping mod 256, then takes the
                                    // two's complement. Example: AA 01 02 FD 55 gives 01+02 = 03,
                                    // 03 ^ FF = FC, plus 1 = FD, which matches the byte before
                                    // 0x55; a sum of 00 gives 00.
                                    for (int j = 1; j < data.Length - 2; j++)
                                    {
                                        result1 += data[j];
                                    }
                                    byte calculateCheckCode = (byte)((result1 ^ 0xFF) + 1);

                                    if (calculateCheckCode == data[data.Length - 2])
                                    {
                                        isCRC = true;
                                        break;
                                    }

                                    // The checksum failed, so the candidate is abandoned unless
                                    // the look-ahead below shows a new frame starting right after
                                    // it.
                                    endIndex = -1;
                                    // Looks up to 3 bytes past i, but only within the received
                                    // data.
                                    if ((ByteAt(i + 1) == 0xFE && ByteAt(i + 2) == _startDelimiter) || (ByteAt(i + 1) == 0xFE && ByteAt(i + 2) == 0xFE && ByteAt(i + 3) == _startDelimiter) || (ByteAt(i + 2) == _startDelimiter
                                        || ByteAt(i + 3) == _startDelimiter))
                                    {
                                        log.Info("When check code not equal in non v8 or var protocol, but have more response, then follow above logic.");
                                        log.DebugFormat("The received the _buffer is {0}", BitConverter.ToString(_buffer, 0, _buffer.Length).Replace("-", " ").ToUpper());

                                        string msg = "RX [ERR]: " + BitConverter.ToString(data, 0, data.Length).Replace("-", " ").ToUpper();
                                        if (SerialPortMessageAction != null)
                                        {
                                            SerialPortMessageAction(msg);
                                        }

                                        // A new frame follows, so this bad frame is cut here;
                                        // isCRC stays false, so the frame is removed later without
                                        // being queued.
                                        endIndex = i;
                                        break;
                                    }

                                }
                                else if ((SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8
                                            && _buffer[startIndex + 1] != 0xC0
                                            && _buffer[startIndex + 1] != 0x41) || _buffer[startIndex + 1] == 0x1D || _buffer[startIndex + 1] == 0x7F)
                                {
                                    // v8 protocol.
                                    byte[] data = new byte[i - startIndex + 1];
                                    Array.Copy(_buffer, startIndex, data, 0, data.Length);

                                    // CRC over every byte before the two checksum bytes and the
                                    // 0x55, compared low byte first at length-3 and high byte at
                                    // length-2.
                                    ushort crc = CRC.CheckSumCrc16(data, data.Length - 3);
                                    byte crc_l = (byte)crc; //Get the least significant byte.
                                    byte crc_h = (byte)(crc >> 8); //Get the most significant byte

                                    if (crc_l == data[data.Length - 3] && crc_h == data[data.Length - 2])
                                    {
                                        isCRC = true;
                                        break;
                                    }

                                    endIndex = -1;
                                    if ((ByteAt(i + 1) == 0xFE && ByteAt(i + 2) == _startDelimiter) || (ByteAt(i + 1) == 0xFE && ByteAt(i + 2) == 0xFE && ByteAt(i + 3) == _startDelimiter) || (ByteAt(i + 2) == _startDelimiter
                                        || ByteAt(i + 3) == _startDelimiter))
                                    {
                                        log.Info("When check code not equal in v8 protocol, but have more response, then follow above logic.");
                                        log.DebugFormat("The received the _buffer is {0}", BitConverter.ToString(_buffer, 0, _buffer.Length).Replace("-", " ").ToUpper());

                                        string msg = "RX [ERR]: " + BitConverter.ToString(data, 0, data.Length).Replace("-", " ").ToUpper();
                                        if (SerialPortMessageAction != null)
                                        {
                                            SerialPortMessageAction(msg);
                                        }

                                        endIndex = i;
                                        break;
                                    }

                                }
                                else if (_buffer[startIndex + 1] == 0x41)
                                {
                                    byte[] data = new byte[i - startIndex + 1];
                                    Array.Copy(_buffer, startIndex, data, 0, data.Length);

                                    // Unlike the other branches, the full frame length is passed,
                                    // and the two returned bytes are compared with positions
                                    // length-3 and length-2.
                                    byte[] crc = CRC.getCRC16(data, data.Length);
                                    byte crc_l = crc[0];
                                    byte crc_h = crc[1];
                                    if (crc_l == data[data.Length - 3] && crc_h == data[data.Length - 2])
                                    {
                                        isCRC = true;
                                        break;
                                    }
                                    endIndex = -1;
                                    if ((ByteAt(i + 1) == 0xFE && ByteAt(i + 2) == _startDelimiter) ||
                                        (ByteAt(i + 1) == 0xFE && ByteAt(i + 2) == 0xFE && ByteAt(i + 3) == _startDelimiter) ||
                                        (ByteAt(i + 2) == _startDelimiter || ByteAt(i + 3) == _startDelimiter))
                                    {
                                        log.Info("When check code not equal in upgrade protocol, but have more response, then follow above logic.");
                                        log.DebugFormat("The received the _buffer is {0}", BitConverter.ToString(_buffer, 0, _buffer.Length).Replace("-", " ").ToUpper());

                                        string msg = "RX [ERR]: " + BitConverter.ToString(data, 0, data.Length).Replace("-", " ").ToUpper();
                                        if (SerialPortMessageAction != null)
                                        {
                                            SerialPortMessageAction(msg);
                                        }

                                        endIndex = i;
                                        break;
                                    }
                                }
                            }
                        }
                        // Holds only when a frame end was accepted, either by a matching checksum
                        // or by the look-ahead cutting a bad frame; otherwise the bytes wait for
                        // more data.
                        if (endIndex > startIndex)
                        {
                            byte[] data = new byte[endIndex - startIndex + 1];
                            Array.Copy(_buffer, startIndex, data, 0, data.Length);

                            // Only checksum-valid frames reach readers; a frame cut after a failed
                            // check was already reported as RX [ERR] and is dropped here.
                            if (isCRC)
                            {
                                receiveQueue.Enqueue(BuildCommandResponse(data));

                                string msg = "RX [OK]: " + BitConverter.ToString(data, 0, data.Length).Replace("-", " ").ToUpper();
                                log.Debug(msg);
                                if (SerialPortMessageAction != null)
                                {
                                    SerialPortMessageAction(msg);
                                }
                            }

                            //如果闭合符连续是FE00AA 并且后面还有响应，那么移除,比如有两条响应需要移除其中一条
                            if ((_buffer[endIndex + 1] == _startDelimiter
                                || _buffer[endIndex + 2] == _startDelimiter) ||
                                _buffer[endIndex + 3] == _startDelimiter)
                            {
                                log.DebugFormat("If have more response, then follow above logic.");
                                // When another 0xAA sits one to three bytes past the frame end,
                                // the bytes after the frame are moved to the front and
                                // _bufferIndex becomes their count. Example: with 14 valid bytes
                                // and the frame ending at index 9, the 4 bytes at 10 to 13 are
                                // kept.
                                int it = _bufferIndex - (endIndex + 1);
                                if (it > 0)
                                {
                                    Array.Copy(_buffer, endIndex + 1, _buffer, 0, it);
                                }
                                _bufferIndex = it;
                                log.DebugFormat("After remove the _buffer is {0}", BitConverter.ToString(_buffer, 0, _buffer.Length).Replace("-", " ").ToUpper());
                            }
                            else
                            {
                                // No following frame start was seen, so every remaining byte, any
                                // partial data included, is discarded.
                                _bufferIndex = 0;
                                Array.Clear(_buffer, 0, _buffer.Length);
                            }

                            // Wakes the send thread's Delay after any extracted frame, valid or
                            // not, so the next command can go out early.
                            lock (sendLock)
                            {
                                Monitor.Pulse(sendLock);
                            }
                        }
                    }
                } while (serialPort.BytesToRead > 0);
            }
            catch (Exception ex)
            {
                // Any failure, such as reading more than the buffer can hold, reports the whole
                // 1024-byte buffer as RX [ERR], flushes the driver's input and starts again from
                // an empty buffer.
                log.DebugFormat("If received too much then clear the raw buffer, and the response RX is {0}", BitConverter.ToString(_buffer, 0, _buffer.Length).Replace("-", " ").ToUpper());

                string msg = "RX [ERR]: " + BitConverter.ToString(_buffer, 0, _buffer.Length).Replace("-", " ").ToUpper();
                if (SerialPortMessageAction != null)
                {
                    SerialPortMessageAction(msg);
                }

                serialPort.DiscardInBuffer();
                _bufferIndex = 0;
                Array.Clear(_buffer, 0, _buffer.Length);
                log.ErrorFormat("Read bytes from serial port failed, and clear the buffer, with error is: {0}.", ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// Lets other code put a response into the same queue that GetCommandResponse reads,
        /// bypassing the frame parser.
        /// </summary>
        public virtual void AddReceiveQueue(CommandResponse currentData)
        {
            receiveQueue.Enqueue(currentData);
        }
    }
}
