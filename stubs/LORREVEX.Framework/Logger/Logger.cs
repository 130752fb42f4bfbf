// Stand-in for the LORREVEX framework's logger, which can't be had: one line per entry on
// standard error.
using System;
using LORREVEX.Framework.Options;

namespace LORREVEX.Framework.Logger
{
    public class Logger
    {
        public void Log(string source, LogLevel level, string message)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}", DateTime.Now, level, source, message);
        }

        public void Log(string source, LogLevel level, Exception exception)
        {
            Log(source, level, exception.GetType().Name + ": " + exception.Message);
        }
    }
}
