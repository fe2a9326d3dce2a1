using System;

namespace DLogger
{
    /// <summary>
    /// Common contract for the logger: three message levels, each with an optional exception, a way
    /// to delete the log in use, and per-level counts.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Prints a message to the log
        /// </summary>
        /// <param name="message"></param>
        void Info(string message);

        /// <summary>
        /// Prints an error message to the log
        /// </summary>
        /// <param name="message"></param>
        void Error(string message);

        /// <summary>
        /// Prints a warning message to the log
        /// </summary>
        /// <param name="message"></param>
        void Warning(string message);

        /// <summary>
        /// Prints a message to the log with an exception included
        /// </summary>
        /// <param name="message"></param>
        void Info(string message, Exception e);


        /// <summary>
        /// Prints an error message to the log with an exception included
        /// </summary>
        /// <param name="message"></param>
        void Error(string message, Exception e);

        /// <summary>
        /// Prints a warning message to the log with an exception included
        /// </summary>
        /// <param name="message"></param>
        void Warning(string message, Exception e);

        /// <summary>
        /// Deletes the log being used
        /// </summary>
        void ClearLog();

        /// <summary>
        /// Gets the total number of error messages logged.
        /// </summary>
        /// <returns></returns>
        int GetErrorCount();

        /// <summary>
        /// Gets the total number of warning messages logged.
        /// </summary>
        /// <returns></returns>
        int GetWarningCount();

        /// <summary>
        /// Gets the total number of informative messages logged, in the same way as the error and
        /// warning counts.
        /// </summary>
        int GetInfoCount();
    }
}
