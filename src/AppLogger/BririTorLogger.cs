/*
 * Appends one line per call to BririTor.log in the application base directory, stamped with local
 * time and the event type.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace BririTor.Common.AppLogger
{
    public static class BririTorLogger
    {
        /// <summary>
        /// 将日志追加写入程序目录下的 BririTor.log
        /// 格式: 时间 [事件类型] 消息
        /// </summary>
        public static void Log(string message, TraceEventType eventType)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "BririTor.log");
            // File.AppendAllText creates the file if it is missing, and the trailing newline keeps
            // each entry on its own line.
            File.AppendAllText(path, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{eventType}] {message}{Environment.NewLine}");
        }
    }
}
