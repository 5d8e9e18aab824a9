/*
 * Hands each caller a FileLogger named after the last segment of the path it passes, and each
 * logger appends one timestamped line per call to the same file in the cache directory. A static
 * lock serializes these appends across loggers, and an IOException while writing is dropped.
 */
using System;
using System.IO;
using System.Linq;
using CalneVel.Xtra.Logging;
using PhotoApp.Models;
using Xamarin.Essentials;

namespace PhotoApp.Xtra.Logging
{
    /// <summary>
    /// Hands out loggers that append to the log file AppConstants.LOGFILENAME in the cache
    /// directory.
    /// </summary>
    public class LogManager : ILogManager
    {
        public ILogger GetLog(string callerFilePath = "")
        {
            // Both separators are split on, so "C:\src\Foo.cs" and "src/Foo.cs" both give
            // "Foo.cs"; a plain type name stays as it is.
            return new FileLogger(callerFilePath.Split('\\', '/').Last());
        }
    }

    public class FileLogger : ILogger
    {
        private static readonly object _filelock = new object();
        private readonly string _source;

        public FileLogger(string source)
        {
            _source = source;
        }

        public void Trace(string text, params object[] args) => Write("TRACE", text, args);
        public void Debug(string text, params object[] args) => Write("DEBUG", text, args);
        public void Info(string text, params object[] args) => Write("INFO", text, args);
        public void Warn(string text, params object[] args) => Write("WARN", text, args);
        public void Error(string text, params object[] args) => Write("ERROR", text, args);
        public void Fatal(string text, params object[] args) => Write("FATAL", text, args);

        private void Write(string level, string text, object[] args)
        {
            // Args are joined with spaces after the text, not formatted into it; TrimEnd removes
            // the trailing space left when there are none.
            string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level} {_source}: {text} {string.Join(" ", args)}".TrimEnd();
            try
            {
                lock (_filelock)
                    File.AppendAllText(Path.Combine(FileSystem.CacheDirectory, AppConstants.LOGFILENAME), line + Environment.NewLine);
            }
            catch (IOException)
            {
            }
        }
    }
}
