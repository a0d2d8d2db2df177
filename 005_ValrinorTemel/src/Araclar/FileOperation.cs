/*
 * Wraps a few System.IO calls. CreateFolder logs failures through Log.Instance instead of
 * throwing, GetFiles rethrows them as a plain Exception, and the rest let exceptions pass
 * unchanged.
 */
using System;
using System.IO;

namespace Valrinor.Temel.Araclar
{
    public class FileOperation
    {
        public void CreateFolder(string filePath)
        {
            try
            {
                // Checks for a file at the path; CreateDirectory itself does nothing when the
                // directory already exists.
                if (!File.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
            }
        }

        public string GetExePath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public string[] GetFiles(string filePath)
        {
            try
            {
                return Directory.GetFiles(filePath);
            }
            catch (Exception ex)
            {
                // Callers receive System.Exception with the original message and that exception's
                // inner exception, so catching a specific IO exception type will not match.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        public void DeleteFile(string filePath)
        {
            File.Delete(filePath);
        }
        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }
        public StreamWriter CreateText(string filePath)
        {
            return File.CreateText(filePath);
        }

    }
}
