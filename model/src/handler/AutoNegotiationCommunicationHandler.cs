/*
 * Negotiates new serial-line settings with a connected device through a three-step exchange and,
 * when all three steps are accepted, reopens the port with the agreed settings.
 * StartAutoNegotiationCommunication pauses the monitor's transmit thread and then runs the sync,
 * request and confirm steps in that order. Each step sends one encoded command and polls the
 * serial service for a reply under the same retry scheme. One NegotiationCommunicationResponse is
 * passed by ref through all three steps: the sync step replaces it with the device's reply, an
 * optional caller baud rate overrides its baud code, and the later steps send its fields and
 * record the device's accept flags on it. The agreed codes become an
 * AutoNegotiationCommunicationResult, which reConnectSerialPort applies before the monitor is
 * restarted.
 */
using System;
using System.IO.Ports;
using System.Linq;
using backend.service;
using helper;
using model;
using service;
using util;

namespace handler
{
    /// <summary>
    /// Keeps the retry counters as instance fields, so all three steps share them. Each step resets
    /// both counters before it sends. Two steps running at the same time on this instance would
    /// disturb each other's counts.
    /// </summary>
    public class AutoNegotiationCommunicationHandler
    {
        /// <summary>Singleton instance</summary>
        private static AutoNegotiationCommunicationHandler instance;
        private static log4net.ILog log = log4net.LogManager.GetLogger("AutoNegotiationCommunication");

        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access.
        /// </summary>
        public static AutoNegotiationCommunicationHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AutoNegotiationCommunicationHandler();
                }
                return instance;
            }
        }

        /// <summary>
        /// retryCount counts polls for the current send, and retrySend counts resends of the same
        /// command.
        /// </summary>
        protected int retryCount = 0;
        protected int retrySend = 0;
        /// <summary>
        /// With queryRetryMax 3 and retryTimeout 200 ms, each send is polled four times with three
        /// 200 ms sleeps in between, about 600 ms. With sendRetryMax 6 the command goes out seven
        /// times, so a silent device ends a step after roughly 4.2 s.
        /// </summary>
        protected int queryRetryMax = 3;
        protected int sendRetryMax = 6;
        protected int retryTimeout = 200;

        /// <summary>
        /// IsNegotiationSuccess is true only when the sync, request and confirm steps all succeed.
        /// On failure, the other result fields keep their class defaults. autoNegotiationBaudRate
        /// may be null, empty or a decimal baud string.
        /// </summary>
        public AutoNegotiationCommunicationResult StartAutoNegotiationCommunication(string autoNegotiationBaudRate)
        {
            AutoNegotiationCommunicationResult result = new AutoNegotiationCommunicationResult();
            result.IsNegotiationSuccess = false;

            log.Info("Before start negotiation of serial communication, need stop monitor.");
            // This is paired with StartTxThread at the end of the method, which runs whether or
            // not negotiation succeeds, so the monitor is not left stopped.
            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StopTxThread(false);
            // This placeholder is replaced by the device's decoded reply when the sync step
            // succeeds.
            NegotiationCommunicationResponse negotiationCommunicationSyncResponse = new NegotiationCommunicationResponse();
            bool isNegoSyncSuccess = startNegotiationCommunicationSync(ref negotiationCommunicationSyncResponse);
            if (isNegoSyncSuccess)
            {
                // The match is exact: "4800" maps to code 1 and so on up to "115200" for code 6.
                // Any other text, such as "14400" or " 9600", leaves the code the device reported.
                if (!string.IsNullOrEmpty(autoNegotiationBaudRate))
                {
                    if (autoNegotiationBaudRate.Equals("4800"))
                    {
                        negotiationCommunicationSyncResponse.SupportMaxBaudRate = 1;
                    }
                    else if (autoNegotiationBaudRate.Equals("9600"))
                    {
                        negotiationCommunicationSyncResponse.SupportMaxBaudRate = 2;
                    }
                    else if (autoNegotiationBaudRate.Equals("19200"))
                    {
                        negotiationCommunicationSyncResponse.SupportMaxBaudRate = 3;
                    }
                    else if (autoNegotiationBaudRate.Equals("38400"))
                    {
                        negotiationCommunicationSyncResponse.SupportMaxBaudRate = 4;
                    }
                    else if (autoNegotiationBaudRate.Equals("57600"))
                    {
                        negotiationCommunicationSyncResponse.SupportMaxBaudRate = 5;
                    }
                    else if (autoNegotiationBaudRate.Equals("115200"))
                    {
                        negotiationCommunicationSyncResponse.SupportMaxBaudRate = 6;
                    }
                }
                // The request and confirm commands are built from this object, so a caller
                // override above changes what is proposed to the device.
                bool isNegoRequestSuccess = startNegotiationCommunicationRequest(ref negotiationCommunicationSyncResponse);
                if (isNegoRequestSuccess)
                {
                    bool isNegoConfirmSuccess = startNegotiationCommunicationConfirm(ref negotiationCommunicationSyncResponse);
                    if (isNegoConfirmSuccess)
                    {
                        result.IsNegotiationSuccess = true;
                        // Calling .Value requires the sync reply to have carried all four fields.
                        // The request and confirm steps only add accept flags to this object.
                        int supportMaxBaudRate = negotiationCommunicationSyncResponse.SupportMaxBaudRate.Value;
                        int dataBits = negotiationCommunicationSyncResponse.DataBits.Value;
                        int stopBits = negotiationCommunicationSyncResponse.StopBits.Value;
                        int parity = negotiationCommunicationSyncResponse.Parity.Value;
                        // This is the inverse of the string mapping above: code 3 gives 19200. A
                        // code outside 1 to 6 leaves the default of 4800.
                        if (supportMaxBaudRate == 1)
                        {
                            result.BaudRate = 4800;
                        }
                        else if (supportMaxBaudRate == 2)
                        {
                            result.BaudRate = 9600;
                        }
                        else if (supportMaxBaudRate == 3)
                        {
                            result.BaudRate = 19200;
                        }
                        else if (supportMaxBaudRate == 4)
                        {
                            result.BaudRate = 38400;
                        }
                        else if (supportMaxBaudRate == 5)
                        {
                            result.BaudRate = 57600;
                        }
                        else if (supportMaxBaudRate == 6)
                        {
                            result.BaudRate = 115200;
                        }

                        result.DataBits = dataBits;
                        // Only codes 1 and 2 are mapped. Any other stop-bit code leaves the
                        // default StopBits.One.
                        if (stopBits == 1)
                        {
                            result.StopBits = StopBits.One;
                        }

                        if (stopBits == 2)
                        {
                            result.StopBits = StopBits.Two;
                        }

                        // Parity codes 0, 1 and 2 map to None, Odd and Even. Any other code leaves
                        // the default Parity.None.
                        if (parity == 0)
                        {
                            result.Parity = Parity.None;
                        }

                        if (parity == 1)
                        {
                            result.Parity = Parity.Odd;
                        }
                        if (parity == 2)
                        {
                            result.Parity = Parity.Even;
                        }
                    }
                }
            }

            if (result.IsNegotiationSuccess)
            {
                // Reconnection happens only after full agreement. A failed negotiation leaves the
                // port on its current settings.
                log.InfoFormat("Reconnect serial with new connect info: {0}.", JsonUtil.ToJson(negotiationCommunicationSyncResponse));
                reConnectSerialPort(result);
            }
            // The monitor restarts after the reconnect, so on success it resumes on the new
            // settings.
            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StartTxThread(false);
            log.Info("Finsh automatic negotiation of serial communication.");
            return result;
        }

        /// <summary>
        /// Sends the sync command and, on a decodable reply, stores that reply in the ref argument.
        /// The step ends at the first non-null response. It returns false if Decoder_1d_1 returns
        /// null for that response, and also when all seven sends go unanswered.
        /// </summary>
        private bool startNegotiationCommunicationSync(ref NegotiationCommunicationResponse negotiationCommunicationSyncResponse)
        {
            log.Info("Start negotiation communication sync");
            // Done before the first send of each step. The polls below take whatever
            // GetCommandResponse yields next.
            SerialPortServiceImpl.Instance.SerialPortService.DisposeReceiveQueue();
            bool success = false;
            // Both counters are reset here because the previous step may have left them at any
            // value.
            retryCount = 0;
            retrySend = 0;
            SerialPortService serialPortService = SerialPortServiceImpl.Instance.SerialPortService;
            int systemAddress = 0;
            // A system address of -1 is treated as unset and sent as 0.
            if (SystemInfo.Instance.SystemAddress != -1)
            {
                systemAddress = SystemInfo.Instance.SystemAddress;
            }
            int minOduAddress = 0;
            // Uses the lowest online ODU address, or 0 when the list is null or empty. For
            // example, {5, 2, 9} gives 2.
            if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists() != null
                && MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists().Count > 0)
            {
                minOduAddress = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists().Min();
            }

            CommandRequest commandRequest = Encoder.BuildNegotiationCommunicationSyncCommand(systemAddress, minOduAddress);
            // Outer loop: one pass per send of the same command. Inner loop: poll, then sleep and
            // count, until a response arrives or the poll budget runs out.
            while (true)
            {
                serialPortService.SendCommand(commandRequest.Buffer, false);
                while (true)
                {
                    CommandResponse commandResponse = serialPortService.GetCommandResponse();
                    if (commandResponse != null)
                    {
                        NegotiationCommunicationResponse negotiationCommunicationResponse = Decoder.Decoder_1d_1(commandResponse.Buffer);
                        if (negotiationCommunicationResponse != null)
                        {
                            negotiationCommunicationSyncResponse = negotiationCommunicationResponse;
                            success = true;
                        }
                        // Returns on the first response without resending, whether or not it
                        // decoded.
                        return success;
                    }
                    else if (retryCount >= queryRetryMax)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(retryTimeout);
                    retryCount++;
                }

                // retrySend is checked before incrementing, so values 0 through 6 give seven sends
                // in total.
                if (retrySend >= sendRetryMax)
                {
                    break;
                }
                // The poll budget is restored for the next send.
                retryCount = 0;
                retrySend++;
            }
            return success;
        }

        /// <summary>
        /// Proposes the baud, data-bit, stop-bit and parity codes from the sync reply, or the
        /// caller's override, and succeeds only when the device answers with IsAcceptRequest equal
        /// to 0. The reply's flag is copied onto the shared object before the test, so a refusal is
        /// recorded there too.
        /// </summary>
        private bool startNegotiationCommunicationRequest(ref NegotiationCommunicationResponse negotiationCommunicationSyncResponse)
        {
            log.Info("Start negotiation communication request");
            SerialPortServiceImpl.Instance.SerialPortService.DisposeReceiveQueue();
            bool success = false;
            retryCount = 0;
            retrySend = 0;
            SerialPortService serialPortService = SerialPortServiceImpl.Instance.SerialPortService;
            // These casts require the fields to hold values that fit in a byte. Codes such as 6
            // for 115200 do fit.
            byte maxBaudRate = (byte)negotiationCommunicationSyncResponse.SupportMaxBaudRate;
            byte dataBits = (byte)negotiationCommunicationSyncResponse.DataBits;
            byte stopBits = (byte)negotiationCommunicationSyncResponse.StopBits;
            byte parity = (byte)negotiationCommunicationSyncResponse.Parity;
            int systemAddress = 0;
            if (SystemInfo.Instance.SystemAddress != -1)
            {
                systemAddress = SystemInfo.Instance.SystemAddress;
            }
            int minOduAddress = 0;
            if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists() != null
                && MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists().Count > 0)
            {
                minOduAddress = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists().Min();
            }

            CommandRequest commandRequest = Encoder.BuildNegotiationCommunicationRequestCommand(systemAddress, minOduAddress, maxBaudRate, dataBits, stopBits,
                parity);
            while (true)
            {
                serialPortService.SendCommand(commandRequest.Buffer, false);
                while (true)
                {
                    CommandResponse commandResponse = serialPortService.GetCommandResponse();
                    if (commandResponse != null)
                    {
                        NegotiationCommunicationResponse negotiationCommunicationResponse = Decoder.Decoder_1d_3(commandResponse.Buffer);
                        negotiationCommunicationSyncResponse.IsAcceptRequest = negotiationCommunicationResponse.IsAcceptRequest;
                        // 0 counts as acceptance. Any other value ends the step with false at
                        // once, without resending.
                        if (negotiationCommunicationResponse.IsAcceptRequest == 0)
                        {
                            success = true;
                        }

                        return success;
                    }
                    else if (retryCount >= queryRetryMax)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(retryTimeout);
                    retryCount++;
                }

                if (retrySend >= sendRetryMax)
                {
                    break;
                }
                retryCount = 0;
                retrySend++;
            }
            return success;
        }

        /// <summary>
        /// Follows the same send-and-poll pattern as the request step, but decodes with
        /// Decoder_1d_5 and tests IsAcceptConfirm. 0 means success, and the flag is copied onto the
        /// shared object either way.
        /// </summary>
        private bool startNegotiationCommunicationConfirm(ref NegotiationCommunicationResponse negotiationCommunicationSyncResponse)
        {
            log.Info("Start negotiation communication confirm");
            SerialPortServiceImpl.Instance.SerialPortService.DisposeReceiveQueue();
            bool success = false;
            retryCount = 0;
            retrySend = 0;
            SerialPortService serialPortService = SerialPortServiceImpl.Instance.SerialPortService;
            byte maxBaudRate = (byte)negotiationCommunicationSyncResponse.SupportMaxBaudRate;
            byte dataBits = (byte)negotiationCommunicationSyncResponse.DataBits;
            byte stopBits = (byte)negotiationCommunicationSyncResponse.StopBits;
            byte parity = (byte)negotiationCommunicationSyncResponse.Parity;
            int systemAddress = 0;
            if (SystemInfo.Instance.SystemAddress != -1)
            {
                systemAddress = SystemInfo.Instance.SystemAddress;
            }
            int minOduAddress = 0;
            if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists() != null
                && MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists().Count > 0)
            {
                minOduAddress = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists().Min();
            }

            // Carries the same values as the request command, so the device is asked to confirm
            // exactly the settings it accepted.
            CommandRequest commandRequest = Encoder.BuildNegotiationCommunicationConfirmCommand(systemAddress, minOduAddress, maxBaudRate, dataBits, stopBits,
                parity);
            while (true)
            {
                serialPortService.SendCommand(commandRequest.Buffer, false);
                while (true)
                {
                    CommandResponse commandResponse = serialPortService.GetCommandResponse();
                    if (commandResponse != null)
                    {
                        NegotiationCommunicationResponse negotiationCommunicationResponse = Decoder.Decoder_1d_5(commandResponse.Buffer);
                        negotiationCommunicationSyncResponse.IsAcceptConfirm = negotiationCommunicationResponse.IsAcceptConfirm;
                        if (negotiationCommunicationResponse.IsAcceptConfirm == 0)
                        {
                            success = true;
                        }

                        return success;
                    }
                    else if (retryCount >= queryRetryMax)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(retryTimeout);
                    retryCount++;
                }

                if (retrySend >= sendRetryMax)
                {
                    break;
                }
                retryCount = 0;
                retrySend++;
            }
            return success;
        }

        /// <summary>
        /// Closes the current connection and reopens the same practical port name with the
        /// negotiated baud rate, parity, stop bits and data bits. The close must come first so the
        /// port can be opened again with the new configuration.
        /// </summary>
        private void reConnectSerialPort(AutoNegotiationCommunicationResult autoNegotiationCommunicationResult)
        {
            log.Info("Restart to connect the serial port.");
            SerialPortService serialPortService = SerialPortServiceImpl.Instance.SerialPortService;
            serialPortService.CloseConnection();
            string errorMsg = null;
            SerialPortConfig serialPortConfig = new SerialPortConfig();
            serialPortConfig.PortName = SystemInfo.Instance.PracticalPortName;
            serialPortConfig.BaudRate = autoNegotiationCommunicationResult.BaudRate;
            serialPortConfig.Parity = autoNegotiationCommunicationResult.Parity;
            serialPortConfig.StopBits = autoNegotiationCommunicationResult.StopBits;
            serialPortConfig.DataBits = autoNegotiationCommunicationResult.DataBits;
            serialPortService.OpenConnection(serialPortConfig, ref errorMsg, false);
        }
    }

    /// <summary>
    /// Negotiated serial settings. The defaults of 4800 baud, 8 data bits, no parity and one stop
    /// bit, with IsNegotiationSuccess false, are what a caller sees after a failed negotiation.
    /// They also fill in any field whose code was not recognised.
    /// </summary>
    public class AutoNegotiationCommunicationResult
    {
        private int baudRate = 4800;
        private Parity parity = Parity.None;
        private StopBits stopBits = StopBits.One;
        private int dataBits = 8;
        private bool isNegotiationSuccess;

        public int BaudRate
        {
            get
            {
                return baudRate;
            }
            set
            {
                baudRate = value;
            }
        }

        public Parity Parity
        {
            get
            {
                return parity;
            }
            set
            {
                parity = value;
            }
        }

        public StopBits StopBits
        {
            get
            {
                return stopBits;
            }
            set
            {
                stopBits = value;
            }
        }

        public int DataBits
        {
            get
            {
                return dataBits;
            }
            set
            {
                dataBits = value;
            }
        }

        public bool IsNegotiationSuccess
        {
            get
            {
                return isNegotiationSuccess;
            }
            set
            {
                isNegotiationSuccess = value;
            }
        }
    }
}
