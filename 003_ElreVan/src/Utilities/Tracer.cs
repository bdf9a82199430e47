using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ElreVan.Utilities
{
    /// <summary>
    /// Writes the entry, exit, messages and exceptions of the program's methods to one log file.
    /// Nothing is written until <see cref="InitializeTracing"/> has named the file.
    /// </summary>
    public static class Tracer
    {
        private static readonly object sync = new object();
        private static string logFilePath;

        /// <summary>
        /// Names the log file that every later call writes to; its folder is created.
        /// </summary>
        public static void InitializeTracing(string path)
        {
            lock (sync)
            {
                logFilePath = path.Replace('\\', Path.DirectorySeparatorChar);
                Directory.CreateDirectory(Path.GetDirectoryName(logFilePath));
            }
            LogEntrace(path);
            LogExit();
        }

        /// <summary>Logs the entry of the calling method with its arguments.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogEntrace(params object[] args)
        {
            if (logFilePath == null)
                return;
            Write("Enter " + Caller() + "(" + Join(args) + ")");
        }

        /// <summary>Logs the exit of the calling method with its result.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogExit(params object[] result)
        {
            if (logFilePath == null)
                return;
            Write("Exit " + Caller() + " " + Join(result));
        }

        /// <summary>Logs a message and the values that go with it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(string message, params object[] args)
        {
            if (logFilePath == null)
                return;
            Write(Caller() + ": " + message + " " + Join(args));
        }

        /// <summary>Logs an exception with its stack trace.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogException(Exception ex)
        {
            if (logFilePath == null)
                return;
            Write(Caller() + ": " + ex);
        }

        private static string Caller()
        {
            var method = new StackFrame(2).GetMethod();
            return method == null ? string.Empty : method.DeclaringType + "." + method.Name;
        }

        private static string Join(object[] values)
        {
            return values == null ? "null" : string.Join(", ", values.Select(v => v == null ? "null" : v.ToString()));
        }

        private static void Write(string line)
        {
            lock (sync)
            {
                try
                {
                    File.AppendAllText(logFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + line + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
