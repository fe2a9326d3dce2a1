/*
 * Gets the shared logger, writes one info, one warning and one error entry, then prints how many
 * entries of each level the logger counted.
 */
using System;
using DLogger;

namespace Example
{
    /// <summary>
    /// Logs one message of each level and prints the counts
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            LogManager logger = LogManager.GetLogger();
            logger.Info("Example started");
            logger.Warning("Nothing to do");
            try
            {
                // Thrown and caught so that Error is given a real exception along with its
                // message.
                throw new InvalidOperationException("Example failure");
            }
            catch (Exception e)
            {
                logger.Error("Caught an exception", e);
            }

            Console.WriteLine("Info: " + logger.GetInfoCount());
            Console.WriteLine("Warning: " + logger.GetWarningCount());
            Console.WriteLine("Error: " + logger.GetErrorCount());
        }
    }
}
