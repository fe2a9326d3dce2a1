using System;
using System.Linq;
using System.Text;
using System.IO;

namespace DLogger
{
    /// <summary>
    /// Different types of messages
    /// </summary>
    enum MESSAGE_TYPE
    {
        INFO,
        WARNING,
        ERROR
    }

    /// <summary>
    /// Log manager
    /// </summary>
    public class LogManager : ILogger
    {
        //Singleton instance
        private static LogManager _logger;

        private bool isReadonly = true;
        private string fullPath = "";

        private FileStream fs;

        private int _errorCount = 0;
        private int _infoCount = 0;
        private int _warningCount = 0;
        //Private constructor
        private LogManager()
        {
            string currentLogfile = "debug_log_" + DateTime.Now.ToString() + ".dbg";
            // DateTime.Now.ToString() follows the current culture and can contain ':', '/' or '\',
            // which are not valid in a file name. They are replaced with '_', so a time like
            // 10:05:00 becomes 10_05_00 in the name.
            currentLogfile = currentLogfile.Replace(':', '_');
            currentLogfile = currentLogfile.Replace('/', '_').Replace('\\', '_');

            string currentDir = Directory.GetCurrentDirectory();
            //Debug log directory
            string logDirectory = currentDir + Path.DirectorySeparatorChar + "debug_logs";
            fullPath = logDirectory + Path.DirectorySeparatorChar + currentLogfile;
            try
            {
                if (!Directory.Exists(logDirectory))
                {
                    Directory.CreateDirectory(logDirectory);
                }
                //Create a new file
                if (!File.Exists(fullPath))
                {
                    fs = File.Create(fullPath);

                }
                // fs is set only when this constructor created the file. If a file with the same
                // name already exists, for example when started twice within the same second, fs
                // stays null and the logger stays read-only.
                if (fs != null)
                {
                    isReadonly = false;
                }

            }
            catch
            {
                // Any failure creating the folder or file leaves the logger read-only, so the
                // constructor never throws.
                isReadonly = true;
            }
        }

        /// <summary>
        /// Gets a singleton instance of the Logger
        /// </summary>
        /// <returns>LogManager</returns>
        public static LogManager GetLogger()
        {
            // The instance is created on the first call and reused afterwards, so only one log
            // file is created per process.
            if (_logger == null)
            {
                _logger = new LogManager();
            }

            return _logger;
        }

        /// <summary>
        /// Deletes the current file
        /// </summary>
        public void ClearLog()
        {
            try
            {
                // Only a file this instance created is deleted. The stream is closed first because
                // the open handle would stop File.Delete. Errors are swallowed, and fs is not
                // reset to null.
                if (fs != null)
                {
                    fs.Close();
                    if (File.Exists(fullPath))
                    {
                        File.Delete(fullPath);
                    }
                }
            }
            catch { }

        }

        #region Error messages

        /// <summary>
        /// Log an error message
        /// </summary>
        /// <param name="message"></param>
        public void Error(string message)
        {
            this.Error(message, null);
        }

        /// <summary>
        /// Log a message with an associated exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="e"></param>
        public void Error(string message, Exception e)
        {
            // Counting happens inside GetFormatedString, so every call here increases the error
            // count whether or not an exception is passed.
            AppendLog(GetFormatedString(message, (int)MESSAGE_TYPE.ERROR), e);
        }

        #endregion Error messages

        #region Info messages

        /// <summary>
        /// Log an informative message
        /// </summary>
        /// <param name="message"></param>
        public void Info(string message)
        {
            this.Info(message, null);
        }


        /// <summary>
        /// Log an informative message and an assocatiated exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="e"></param>
        public void Info(string message, Exception e)
        {
            AppendLog(GetFormatedString(message, (int)MESSAGE_TYPE.INFO), e);
        }

        #endregion Info messages

        #region Warning messages

        /// <summary>
        /// Log a warning message
        /// </summary>
        /// <param name="message"></param>
        public void Warning(string message)
        {
            this.Warning(message, null);
        }

        /// <summary>
        /// Log a warning message with an associated exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="e"></param>
        public void Warning(string message, Exception e)
        {
            AppendLog(GetFormatedString(message, (int)MESSAGE_TYPE.WARNING), e);
        }

        #endregion Warning Messages

        /// <summary>
        /// Accepts a formatted message for the log
        /// </summary>
        /// <param name="message"></param>
        private bool AppendLog(string message, Exception e = null)
        {
            if (isReadonly)
            {
                return false;
            }
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(message);
                if (e != null)
                {
                    sb.AppendLine(e.ToString());
                }
                byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());
                fs.Write(bytes, 0, bytes.Length);
                fs.Flush();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Return a formated message
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private string GetFormatedString(string message, int messageType = (int)MESSAGE_TYPE.INFO)
        {
            //Format the string
            StringBuilder sb = new StringBuilder();
            // The time stamp uses the current culture's date format, the same as the file name.
            sb.Append(string.Format("**[{0}]**", DateTime.Now));

            // Any value outside the three message types is written and counted as INFO.
            switch (messageType)
            {
                case (int)MESSAGE_TYPE.ERROR:
                    sb.Append("[ERROR]");
                    _errorCount++;
                    break;
                case (int)MESSAGE_TYPE.WARNING:
                    sb.Append("[WARNING]");
                    _warningCount++;
                    break;
                case (int)MESSAGE_TYPE.INFO:
                default:
                    sb.Append("[INFO]");
                    _infoCount++;
                    break;
            }
            // The result looks like "**[time]**[ERROR]**message". The counter for the type has
            // already been increased at this point, even if the message is never written.
            sb.Append("**" + message);

            return sb.ToString();
        }

        public int GetErrorCount()
        {
            return _errorCount;
        }

        public int GetWarningCount()
        {
            return _warningCount;
        }

        public int GetInfoCount()
        {
            return _infoCount;
        }
    }
}
