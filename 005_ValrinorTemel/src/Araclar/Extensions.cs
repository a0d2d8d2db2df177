/*
 * Static helpers used across the program, sharing no state between calls. They cover month bounds
 * for dates and building typed lists from DataTable rows by matching property names. They format
 * an exception's frames as text and write error logs either to the text log or as a database row
 * saved through a fresh unit of work. The rest read enum Description attributes, reorder DataTable
 * columns, encode integer ids as letter tokens and back, and make short random strings from GUIDs.
 * MetodAdi produces text of the kind the second HataLogYaz overload accepts as metod.
 */
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Repositories;
using Valrinor.Temel.Entity.UnitOfWork;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using System.Data;
using System.Reflection;
using Valrinor.Temel.Entity.Models;

namespace Valrinor.Temel.Araclar
{
    public static class Extensions
    {
        /// <summary>
        /// Keeps year and month, sets the day to 1 and drops the time of day, so the result is at
        /// midnight.
        /// </summary>
        public static DateTime AyinIlkGunu(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }
        /// <summary>
        /// Takes the first of the month, adds one month, then steps back one day, so month lengths
        /// and leap years come from DateTime itself: the 15th of February in a leap year gives the
        /// 1st of February, then the 1st of March, then the 29th of February. The result is at
        /// midnight, not at the last moment of that day.
        /// </summary>
        public static DateTime AyinSonGunu(this DateTime date)
        {
            DateTime result = AyinIlkGunu(date);
            result = result.AddMonths(1);
            return result.AddDays(-1);
        }
        /// <summary>
        /// Builds one T per row through GetItem, keeping row order; an empty table gives an empty
        /// list.
        /// </summary>
        public static List<T> CastList<T>(this DataTable dataTable)
        {
            List<T> objs = new List<T>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                var item = GetItem<T>(dataRow);
                objs.Add(item);
            }
            return objs;
        }
        /// <summary>
        /// Creates T with its public parameterless constructor, and Activator throws if there is
        /// none. For each column it sets the public property whose name equals the column name
        /// exactly, case included. Columns without a matching property are ignored, and DBNull
        /// cells leave the property at its default. The cell value is passed unconverted, so its
        /// type must be assignable to the property type or SetValue throws.
        /// </summary>
        static T GetItem<T>(DataRow dataRow)
        {
            var type = typeof(T);
            var obj = Activator.CreateInstance<T>();

            foreach (DataColumn column in dataRow.Table.Columns)
            {
                foreach (var pro in type.GetProperties())
                {
                    if (pro.Name == column.ColumnName)
                    {
                        if (dataRow[column.ColumnName] != DBNull.Value)
                            pro.SetValue(obj, dataRow[column.ColumnName], null);
                        else
                            continue;
                    }
                }
            }
            return obj;
        }
        /// <summary>
        /// Writes one line per frame of the exception's stack trace, as declaring type full name,
        /// an arrow and method name, between a header line and a dashed closing line.
        /// </summary>
        public static string MetodAdi(this Exception exception)
        {
            StackTrace st = new StackTrace(exception);
            // Reversed so the outermost frame of the trace comes first and the frame where the
            // exception was thrown comes last.
            IEnumerable<StackFrame> frames = st.GetFrames().Reverse();

            var hataMetodAdi = "\nHatanın oluştuğu yer :\n";
            foreach (var f in frames)
            {
                var metod = f.GetMethod();
                // Frames whose method the runtime cannot name (Mono has them in SqlClient's traces)
                // or with no declaring type, such as dynamic methods, are left out of the list.
                if (metod != null && metod.DeclaringType != null)
                    hataMetodAdi += metod.DeclaringType.FullName + " -> " + metod.Name + "\n";
            }
            hataMetodAdi += "----------------------";

            return hataMetodAdi;
        }
        /// <summary>
        /// Writes message as one line through Log.Instance or as a new error-log row, depending on
        /// logYazTuru; any value other than the two handled ones writes nothing.
        /// </summary>
        public static void HataLogYaz(this Exception exception, HataLogYazTuru logYazTuru, Enums.HataLogTuru hataLogTuru, string message, int kullaniciId)
        {
            switch (logYazTuru)
            {
                case HataLogYazTuru.TextFile:
                    Log.Instance.Yaz(message);
                    break;

                case HataLogYazTuru.Database:
                    // Each call opens its own unit of work and context and disposes both once the
                    // row is saved.
                    using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
                    {
                        IEFRepository<_Lannezo_Tml_tHataLog> hataLogRepository = unitOfWork.GetRepository<_Lannezo_Tml_tHataLog>();

                        // The record and its change log both carry the kullaniciId parameter.
                        _Lannezo_Tml_tHataLog modelHataLog = new _Lannezo_Tml_tHataLog
                        {
                            HataLogTuru = hataLogTuru,
                            KullaniciId = kullaniciId,
                            HataDetayi = message
                        };
                        hataLogRepository.Ekle(modelHataLog);
                        unitOfWork.DegisiklikleriKaydet(kullaniciId);
                    }
                    break;
            }
        }
        /// <summary>
        /// Behaves like the overload above except for metod: the text log gets it appended straight
        /// after message with no separator, and the database row keeps it in HataninOlustuguMetod.
        /// </summary>
        public static void HataLogYaz(this Exception exception, HataLogYazTuru logYazTuru, Enums.HataLogTuru hataLogTuru, string message, string metod, int kullaniciId)
        {
            switch (logYazTuru)
            {
                case HataLogYazTuru.TextFile:
                    Log.Instance.Yaz(message + metod);
                    break;

                case HataLogYazTuru.Database:
                    using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
                    {
                        IEFRepository<_Lannezo_Tml_tHataLog> hataLogRepository = unitOfWork.GetRepository<_Lannezo_Tml_tHataLog>();

                        _Lannezo_Tml_tHataLog modelHataLog = new _Lannezo_Tml_tHataLog
                        {
                            HataLogTuru = hataLogTuru,
                            KullaniciId = kullaniciId,
                            HataninOlustuguMetod = metod,
                            HataDetayi = message
                        };
                        hataLogRepository.Ekle(modelHataLog);
                        unitOfWork.DegisiklikleriKaydet(kullaniciId);
                    }
                    break;
            }
        }
        /// <summary>
        /// Returns the text of the first DescriptionAttribute on the enum member, or the member
        /// name when there is none. The field is looked up by the name ToString returns, so value
        /// must be a single named member; a combined flags value or an undefined number has no such
        /// field.
        /// </summary>
        public static string GetEnumDescription(this System.Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
        /// <summary>
        /// Moves the named columns to the front in the order given; names not in the table are
        /// skipped and take no position, and the remaining columns keep their relative order behind
        /// them. With columns A, B, C, D and names C, X, A, C goes to 0 and A to 1, giving C, A, B,
        /// D. Unlike the other helpers it is not an extension method.
        /// </summary>
        public static void DataTableKolonSirala(DataTable table, params string[] columnNames)
        {
            int index = 0;
            foreach (string columnName in columnNames)
            {
                if (table.Columns[columnName] != null)
                {
                    table.Columns[columnName].SetOrdinal(index);
                    index++;
                }
            }
        }
        /// <summary>
        /// Replaces each decimal digit with a fixed letter token, so 10 becomes the token for 1
        /// followed by the token for 0; a minus sign is kept as it is. No token contains a digit,
        /// so later Replace calls never alter earlier output.
        /// </summary>
        public static string IdSifrele(this int Id)
        {
            string input = Id.ToString();

            return input
                    .Replace("1", "xvCretb")
                    .Replace("2", "ftFrrsd")
                    .Replace("3", "cjoYtV")
                    .Replace("4", "JkTEOu")
                    .Replace("5", "YihEr")
                    .Replace("6", "wevsRTlkp")
                    .Replace("7", "zSEslpiru")
                    .Replace("8", "oNsadjplkj")
                    .Replace("9", "Nimbg")
                    .Replace("0", "FjrtT");
        }
        /// <summary>
        /// Turns each token back into its digit and parses the result; when parsing fails TryParse
        /// leaves id at 0, so 0 comes back both for an encoded 0 and for input that does not parse.
        /// </summary>
        public static int IdCoz(this string str)
        {
            int id = 0;
            string encStr = str
                    .Replace("xvCretb", "1")
                    .Replace("ftFrrsd", "2")
                    .Replace("cjoYtV", "3")
                    .Replace("JkTEOu", "4")
                    .Replace("YihEr", "5")
                    .Replace("wevsRTlkp", "6")
                    .Replace("zSEslpiru", "7")
                    .Replace("oNsadjplkj", "8")
                    .Replace("Nimbg", "9")
                    .Replace("FjrtT", "0");
            int.TryParse(encStr, out id);

            return id;
        }
        /// <summary>
        /// Gives a new value on every read: the 16 GUID bytes in Base64, which is 24 characters
        /// ending in two '=', with '=', '+' and '/' removed. That leaves at most 22 letters and
        /// digits, fewer when '+' or '/' occurred.
        /// </summary>
        public static string GuidString
        {
            get
            {
                Guid gid = Guid.NewGuid();
                string base64Guid = Convert.ToBase64String(gid.ToByteArray());

                // Replace URL unfriendly characters for better URL usage
                base64Guid = base64Guid.Replace("=", "");
                base64Guid = base64Guid.Replace("+", "");
                base64Guid = base64Guid.Replace("/", "");
                base64Guid = base64Guid.Replace("\\", "");
                base64Guid = base64Guid.Replace(".", "");
                base64Guid = base64Guid.Replace("?", "");
                base64Guid = base64Guid.Replace("&", "");
                base64Guid = base64Guid.Replace("#", "");

                return base64Guid;
            }
        }
    }
}
