/*
 * Reads and writes keys in one INI file through the Windows profile-string functions in kernel32,
 * using the file named in the public path field set by the constructor. With Sifreli set, a value
 * is stored as hexadecimal text of its UTF-16 bytes and converted back on reading. Sifrele and
 * SifreCoz do that conversion and can also be called directly with any Encoding.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Valrinor.Temel.Araclar
{
    public class IniFile
    {
        public string path;

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// INIFile Constructor.
        /// </summary>
        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// Write Data to the INI File
        /// </summary>
        /// <PARAM name="Section"></PARAM>
        /// Section name
        /// <PARAM name="Key"></PARAM>
        /// Key Name
        /// <PARAM name="Value"></PARAM>
        /// Value Name
        public void IniWriteValue(bool Sifreli, string Section, string Key, string Value)
        {
            // With Sifreli, "A" is stored as 4100, because UTF-16 little-endian gives the bytes 41
            // and 00 and each is written as two uppercase hex digits.
            WritePrivateProfileString(Section, Key, Sifreli ? Sifrele(Value, Encoding.Unicode) : Value, this.path);
        }


        /// <summary>
        /// Read Data Value From the Ini File
        /// </summary>
        public string IniReadValue(bool Sifreli, string Section, string Key)
        {
            // The buffer holds fewer than 255 characters, so longer values come back cut short;
            // with Sifreli each plain character takes four hex digits, which allows at most 63. A
            // missing key returns the empty default, which decodes to an empty string.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return Sifreli ? SifreCoz(temp.ToString(), Encoding.Unicode) : temp.ToString();
        }

        public static string Sifrele(string input, Encoding encoding)
        {
            byte[] bytes = encoding.GetBytes(input);
            var hex = new StringBuilder(bytes.Length * 2);

            foreach (byte b in bytes)
                hex.AppendFormat("{0:X2}", b);

            return hex.ToString();
        }

        /// <summary>
        /// Null or empty input gives an empty string. An odd length or a pair that is not hex makes
        /// Substring or Convert throw, and the error is logged before the fixed text Geçersiz kod
        /// is returned.
        /// </summary>
        public static string SifreCoz(string hexInput, Encoding encoding)
        {
            if (hexInput == null)
                return "";

            int numberChars = hexInput.Length;
            byte[] bytes = new byte[numberChars / 2];

            try
            {
                for (int i = 0; i < numberChars; i += 2)
                    bytes[i / 2] = Convert.ToByte(hexInput.Substring(i, 2), 16);

                return encoding.GetString(bytes);
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return "Geçersiz kod";
            }
        }

    }
}
