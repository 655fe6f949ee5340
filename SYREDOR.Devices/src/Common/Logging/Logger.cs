using System;
using System.IO;
using System.Text;

namespace Unicon.Common.Logging
{
    /// <summary>
    /// Журнал обмена. Сообщения копятся в памяти и по SaveLog дописываются в файл
    /// logs\log_ГГГГММДД.txt рядом с программой.
    /// </summary>
    public static class Logger
    {
        private static readonly StringBuilder _log = new StringBuilder();

        public static bool LogIsEmpty
        {
            get
            {
                lock (_log) return _log.Length == 0;
            }
        }

        public static string LogDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");

        public static void AddMessageToLog(string message)
        {
            lock (_log)
            {
                _log.AppendLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message);
            }
        }

        /// <summary>
        /// Дописывает накопленное в файл и очищает журнал
        /// </summary>
        public static void SaveLog()
        {
            lock (_log)
            {
                if (_log.Length == 0) return;
                Directory.CreateDirectory(LogDirectory);
                File.AppendAllText(Path.Combine(LogDirectory, "log_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"), _log.ToString(), Encoding.UTF8);
                _log.Clear();
            }
        }
    }
}
