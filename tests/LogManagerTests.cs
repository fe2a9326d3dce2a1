/*
 * Checks the shared logger against the log files it leaves in a debug_logs folder under the
 * working directory. The constructor creates a random temporary folder, makes it the working
 * directory and clears the logger's static field, so each test gets a new logger whose file goes
 * there. Dispose restores the directory and deletes the folder.
 */
using System;
using System.IO;
using System.Reflection;
using DLogger;
using Xunit;

namespace DLogger.Tests
{
    /// <summary>
    /// Every test runs a fresh logger in its own temporary working folder, so they stay in this
    /// one class and never run in parallel.
    /// </summary>
    public class LogManagerTests : IDisposable
    {
        private readonly string previousDir = Directory.GetCurrentDirectory();
        /// <summary>
        /// A random name keeps each test instance's files apart.
        /// </summary>
        private readonly string workDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string logDirectory;

        public LogManagerTests()
        {
            logDirectory = Path.Combine(workDir, "debug_logs");
            Directory.CreateDirectory(workDir);
            Directory.SetCurrentDirectory(workDir);
            // Must come after the directory change, because the next logger places its file
            // relative to the current folder.
            ResetLogger();
        }

        public void Dispose()
        {
            // Leaves the folder before deleting it, so it is not the working directory at that
            // point.
            Directory.SetCurrentDirectory(previousDir);
            Directory.Delete(workDir, true);
        }

        /// <summary>
        /// Drops the process's logger, so that the next one is made in the current folder
        /// </summary>
        private static void ResetLogger()
        {
            // GetField returns null if the field is renamed, so this line then throws.
            typeof(LogManager).GetField("_logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private string[] LogFiles()
        {
            return Directory.GetFiles(logDirectory, "debug_log_*.dbg");
        }

        [Fact]
        public void ClearLogDeletesTheOneLogFile()
        {
            LogManager logger = LogManager.GetLogger();

            // Repeated calls return the same instance, and creating it leaves exactly one log
            // file.
            Assert.Same(logger, LogManager.GetLogger());
            Assert.Single(LogFiles());
            logger.ClearLog();
            Assert.Empty(LogFiles());
        }

        [Fact]
        public void EntriesAndExceptionAreWrittenInOrder()
        {
            ILogger logger = LogManager.GetLogger();
            logger.Info("first");
            logger.Warning("second");
            logger.Error("third", new InvalidOperationException("broken"));

            // Assert.Single also fails if a second log file appeared.
            string[] lines = File.ReadAllLines(Assert.Single(LogFiles()));
            Assert.EndsWith("**[INFO]**first", lines[0]);
            Assert.EndsWith("**[WARNING]**second", lines[1]);
            Assert.EndsWith("**[ERROR]**third", lines[2]);
            // The exception follows its entry on the next line, starting with its type and
            // message.
            Assert.StartsWith("System.InvalidOperationException: broken", lines[3]);
            Assert.Equal(1, logger.GetInfoCount());
            Assert.Equal(1, logger.GetWarningCount());
            Assert.Equal(1, logger.GetErrorCount());
        }

        [Fact]
        public void LoggingWithoutAFileDoesNotThrowAndStillCounts()
        {
            // A plain file named debug_logs blocks the folder, so the logger has nowhere to write;
            // that file staying empty shows nothing went into it.
            File.WriteAllText(logDirectory, "");
            LogManager.GetLogger().Error("no folder");
            Assert.Equal("", File.ReadAllText(logDirectory));
            Assert.Equal(1, LogManager.GetLogger().GetErrorCount());

            File.Delete(logDirectory);
            // A fresh logger now creates its file; after ClearLog removes it, later entries are
            // counted but recreate no file.
            ResetLogger();
            LogManager logger = LogManager.GetLogger();
            logger.ClearLog();
            logger.Warning("after clear");
            Assert.Empty(LogFiles());
            Assert.Equal(1, logger.GetWarningCount());
        }
    }
}
