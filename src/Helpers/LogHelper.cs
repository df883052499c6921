using System;
using System.IO;

namespace SoldeRo
{
    /// <summary>
    /// Appends dated lines to SoldeRo.log beside the executable.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object Gate = new object();

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        private static void Write(string level, string message)
        {
            try
            {
                lock (Gate)
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SoldeRo.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // A log that cannot be written must not stop the program.
            }
        }
    }
}
