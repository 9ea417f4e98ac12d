using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace model
{
    /// <summary>
    /// Single-instance handler that formats command frames and error lines for the log and the
    /// display queue.
    /// </summary>
    internal class DataDisplayHandler
    {
        /// <summary>
        /// The uniqe instance
        /// </summary>
        private static DataDisplayHandler _instance = null;

        /// <summary>
        /// Gets unique instance of the data display handler
        /// </summary>
        /// <value> DataDisplayHandler instance.</value>
        public static DataDisplayHandler Instance
        {
            // The instance is created lazily on first access, and the check and creation are not
            // under a lock.
            get
            {
                if (_instance == null)
                {
                    _instance = new DataDisplayHandler();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Display new message when data received.
        /// </summary>
        /// <param name="msgbuf">New received data.</param>
        /// <param name="msglen">New received length.</param>
        public void DispNewMsg(byte[] msgbuf, int msglen, bool bRx)
        {
            // Frames shorter than four bytes are dropped without logging. The check uses the array
            // length, not msglen.
            if ((null == msgbuf) || (msgbuf.Length < 4 ))
                return;

            StringBuilder msg = new StringBuilder();
            if (bRx)
            {
                msg.Append("Rx");
                msg.Append("   ");
            }
            else
            {
                msg.Append("Tx");
                msg.Append("   ");
            }
            msg.Append(DateTime.Now.ToLocalTime());
            msg.Append("   ");

            // msglen may be shorter than the buffer so that only the valid part is printed, but it
            // must not exceed msgbuf.Length or indexing throws.
            for (int i = 0; i < msglen; i++)
            {
                // Each byte is written as two uppercase hex digits followed by a space. For
                // example, bytes 0x0A and 0xFF give "0A FF ".
                msg.Append(msgbuf[i].ToString("X02"));
                msg.Append(" ");
            }
            msg.AppendLine();
            // Received frames get an extra blank line, so each Tx/Rx exchange appears as a
            // separate block in the log.
            if (bRx)
                msg.AppendLine();

            //Save raw command to log file,with [Txrx] level
            log.Debug(msg.ToString());
        }
        /// <summary>
        /// display error message
        /// </summary>
        /// <param name="errMsg">error string</param>
        public void DispErrorMsg(string errMsg)
        {
            StringBuilder msg = new StringBuilder();
            msg.Append("Err");
            msg.Append("  ");
            msg.Append(DateTime.Now.ToLocalTime());
            msg.Append("  ");
            msg.AppendLine(errMsg);

            // Error lines go both to TxRxData.log and to the display queue, in that order.
            SetLogTxRx(msg.ToString());

            displayQueue.Enqueue(msg.ToString());
        }

        /// <summary>
        /// Open specified log file to save the raw command and response,with raw level.
        /// </summary>
        /// <param name="logmsg">Raw command and response.</param>
        public void SetLogTxRx(string logmsg)
        {
            string fileName = "TxRxData.log";
            // The log folder is resolved from the application base directory, not from the working
            // directory.
            string logPath = AppDomain.CurrentDomain.BaseDirectory + @"Logs\";

            // The lock serialises appends from several threads within this process.
            // FileShare.ReadWrite still lets other readers open the file.
            lock (logWriteInLock)
            {
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }


                try
                {
                    FileStream logfs;
                    if (!System.IO.File.Exists(logPath + fileName))//不存在文件
                    {
                        logfs = new FileStream(logPath + fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    }
                    else
                    {
                        logfs = new FileStream(logPath + fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                    }

                    StreamWriter sw = new StreamWriter(logfs);

                    //Synchronize this object                
                    long len = logfs.Length;//获取文件长度
                    // The stream is positioned at the end of the file before writing, so new text
                    // is appended rather than overwriting from offset 0.
                    logfs.Seek(len, SeekOrigin.Begin);//将文件指针设置到文件末尾

                    //Write the raw command and response to file,finally byte[] to char[]
                    sw.Write(logmsg);

                    sw.Close();
                    logfs.Close();
                    Thread.Sleep(1);
                }
                catch (Exception ex)
                {
                    // A write failure is logged through log4net and the message is dropped. No
                    // exception reaches the caller.
                    log.Error("Write the raw command and response to log file failed.", ex);
                    return;
                }
            }
        }

        /// <summary>
        /// The message queue to store the message need to display
        /// </summary>
        public Queue<string> displayQueue = new Queue<string>();

        // <summary>
        /// Log lock 
        /// </summary>
        private object logWriteInLock = new object();

        /// <summary> Logger. </summary>
        private static ILog log = LogManager.GetLogger("DataDisplayHandler");

    }
}
