/*
 * Appends log lines to one file under the executable's directory. Every caller shares Instance.
 * Yaz serializes writes with a static lock, so threads in one process never interleave lines.
 */
using System;
using System.IO;

namespace Valrinor.Temel.Araclar
{
    /// <summary>
    /// Tek paylaşılan örnek; her mesajı tarih ve saatiyle programın yanındaki Log klasörüne bir satır olarak ekler.
    /// </summary>
    public class Log : ILog
    {
        private static readonly Log _instance = new Log();
        private static readonly object _kilit = new object();

        private Log()
        {
        }

        public static Log Instance
        {
            get { return _instance; }
        }

        public string DosyaYolu
        {
            get { return Path.Combine(new FileOperation().GetExePath(), "Log", "Log.txt"); }
        }

        public void Yaz(string logMessage)
        {
            lock (_kilit)
            {
                string dosyaYolu = DosyaYolu;
                // Runs on every call and does nothing if the Log folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(dosyaYolu));
                // Sortable 24-hour local timestamp, then a space, then the message; AppendAllText
                // creates the file on first use.
                File.AppendAllText(dosyaYolu, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + logMessage + Environment.NewLine);
            }
        }
    }
}
