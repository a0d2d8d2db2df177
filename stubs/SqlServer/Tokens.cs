// Stand-in for SQL Server: TDS token writing, parameter reading and the SQL Server column types it reports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    public class SqlError : Exception
    {
        public readonly int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    /// <summary>SQL Server type of a result column, from a declared type name such as "nvarchar(50)" or "decimal(18, 2)".</summary>
    public class SqlType
    {
        public string Name = "nvarchar";   // base name, lower case
        public int Length = -1;            // characters or bytes; -1 = max
        public byte Precision = 18, Scale = 0;

        public static SqlType Parse(string decl)
        {
            var t = new SqlType();
            if (string.IsNullOrWhiteSpace(decl)) return null;
            string s = decl.Trim().ToLowerInvariant().Replace("[", "").Replace("]", "");
            int p = s.IndexOf('(');
            string name = (p < 0 ? s : s.Substring(0, p)).Trim();
            string args = p < 0 ? "" : s.Substring(p + 1).TrimEnd(')', ' ');
            var parts = args.Split(',');
            int a0 = -1, a1 = 0;
            if (args.Length > 0 && args != "max") int.TryParse(parts[0].Trim(), out a0);
            if (parts.Length > 1) int.TryParse(parts[1].Trim(), out a1);
            switch (name)
            {
                case "bit": case "tinyint": case "smallint": case "int": case "bigint": case "float": case "real":
                case "datetime": case "smalldatetime": case "datetime2": case "date": case "time": case "uniqueidentifier":
                    t.Name = name; break;
                case "integer": t.Name = "int"; break;
                case "decimal": case "numeric": t.Name = "decimal"; t.Precision = (byte)(a0 > 0 ? a0 : 18); t.Scale = (byte)a1; break;
                case "money": t.Name = "decimal"; t.Precision = 19; t.Scale = 4; break;
                case "smallmoney": t.Name = "decimal"; t.Precision = 10; t.Scale = 4; break;
                case "double": t.Name = "float"; break;
                case "nvarchar": case "varchar": case "nchar": case "char": case "sysname":
                    // This stub reports varchar and char as nvarchar, and char and nchar as
                    // variable-length. SQL Server itself reports varchar and char as single-byte
                    // types, and char and nchar as fixed-length types.
                    t.Name = "nvarchar"; t.Length = name == "sysname" ? 128 : a0; break;
                // This stub returns text, ntext and xml as nvarchar(max). SQL Server returns each
                // of them as its own type.
                case "ntext": case "text": case "xml": case "clob": t.Name = "nvarchar"; break;
                case "varbinary": case "binary": t.Name = "varbinary"; t.Length = a0; break;
                // This stub treats rowversion and timestamp as varbinary(max). In SQL Server they
                // are binary(8).
                case "image": case "blob": case "rowversion": case "timestamp": t.Name = "varbinary"; break;
                default: return null;
            }
            if (t.Length > 4000 && t.Name == "nvarchar") t.Length = -1;
            if (t.Length > 8000) t.Length = -1;
            return t;
        }

        /// <summary>Type for a computed column, from the values it holds.</summary>
        public static SqlType FromValues(IEnumerable<object> values)
        {
            Type seen = null;
            bool big = false;
            int longest = 0;
            foreach (var v in values)
            {
                if (v == null || v is DBNull) continue;
                if (seen == null) seen = v.GetType();
                if (v is long l && (l > int.MaxValue || l < int.MinValue)) big = true;
                if (v is string s) longest = Math.Max(longest, s.Length);
            }
            if (seen == typeof(long)) return new SqlType { Name = big ? "bigint" : "int" };
            if (seen == typeof(double)) return new SqlType { Name = "float" };
            if (seen == typeof(byte[])) return new SqlType { Name = "varbinary" };
            return new SqlType { Name = "nvarchar", Length = longest > 4000 ? -1 : 4000 };
        }
    }

    public class TokenWriter
    {
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        readonly MemoryStream ms = new MemoryStream();
        public long Position => ms.Length;
        public byte[] ToArray() => ms.ToArray();
        public void Byte(byte b) => ms.WriteByte(b);
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { s = s ?? ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s = s ?? ""; UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var t = new TokenWriter();
            t.Byte(type); t.BVarChar(newValue); t.BVarChar(oldValue);
            Token(0xE3, t.ToArray());
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            var t = new TokenWriter();
            t.Byte(type);
            t.Byte((byte)newValue.Length); t.Bytes(newValue);
            t.Byte((byte)oldValue.Length); t.Bytes(oldValue);
            Token(0xE3, t.ToArray());
        }

        void Token(byte token, byte[] body) { Byte(token); UShort(body.Length); Bytes(body); }

        public void Error(int number, string message)
        {
            var t = new TokenWriter();
            t.Int(number); t.Byte(1); t.Byte(16);
            t.UsVarChar(message); t.BVarChar("SqlServerStandIn"); t.BVarChar(""); t.Int(1);
            Token(0xAA, t.ToArray());
        }

        /// <summary>DONE (0xFD), or DONEPROC (0xFE) when proc is set.</summary>
        public long Done(int status, int curCmd, long count, bool proc) => DoneToken(proc ? (byte)0xFE : (byte)0xFD, status, curCmd, count);

        public long DoneToken(byte token, int status, int curCmd, long count)
        {
            long at = ms.Length;
            Byte(token); UShort(status); UShort(curCmd); Long(count);
            return at;
        }

        /// <summary>Clears the DONE_MORE bit of the token written at the given position.</summary>
        public void ClearMore(long at)
        {
            byte[] b = ms.GetBuffer();
            b[at + 1] &= 0xFE;
        }

        public void ReturnStatus(int v) { Byte(0x79); Int(v); }

        public void ColMetadata(IList<string> names, IList<SqlType> types)
        {
            Byte(0x81); UShort(names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                var t = types[i];
                Int(0); UShort(0x0001 | 0x0008);
                switch (t.Name)
                {
                    case "bit": Byte(0x68); Byte(1); break;
                    case "tinyint": Byte(0x26); Byte(1); break;
                    case "smallint": Byte(0x26); Byte(2); break;
                    case "int": Byte(0x26); Byte(4); break;
                    case "bigint": Byte(0x26); Byte(8); break;
                    case "float": Byte(0x6D); Byte(8); break;
                    case "real": Byte(0x6D); Byte(4); break;
                    // Decimal columns always get length 17 here, whatever the precision. SQL
                    // Server sends a length of 5, 9, 13 or 17 depending on the precision.
                    case "decimal": Byte(0x6A); Byte(17); Byte(t.Precision); Byte(t.Scale); break;
                    // This stub announces and sends smalldatetime in the 8-byte datetime form. SQL
                    // Server uses the 4-byte form for smalldatetime, which holds days and minutes.
                    case "datetime": case "smalldatetime": Byte(0x6F); Byte(8); break;
                    // datetime2 and time are always announced with scale 7, because Parse keeps no
                    // scale for them. SQL Server reports the scale the column was declared with.
                    case "datetime2": Byte(0x2A); Byte(7); break;
                    case "date": Byte(0x28); break;
                    case "time": Byte(0x29); Byte(7); break;
                    case "uniqueidentifier": Byte(0x24); Byte(16); break;
                    case "varbinary": Byte(0xA5); UShort(t.Length < 0 ? 0xFFFF : 8000); break;
                    // Every text column carries the same fixed collation. SQL Server sends each
                    // column's own collation.
                    default: Byte(0xE7); UShort(t.Length < 0 ? 0xFFFF : 8000); Bytes(Collation); break;
                }
                BVarChar(names[i]);
            }
        }

        public void Row(object[] values, IList<SqlType> types)
        {
            Byte(0xD1);
            for (int i = 0; i < values.Length; i++) Value(values[i], types[i]);
        }

        void Value(object v, SqlType t)
        {
            bool isNull = v == null || v is DBNull;
            var inv = CultureInfo.InvariantCulture;
            switch (t.Name)
            {
                case "bit":
                    if (isNull) { Byte(0); return; }
                    Byte(1); Byte((byte)(ToBool(v) ? 1 : 0)); return;
                case "tinyint": case "smallint": case "int": case "bigint":
                    {
                        if (isNull) { Byte(0); return; }
                        long l = v is string s ? long.Parse(s, inv) : Convert.ToInt64(v, inv);
                        byte n = (byte)(t.Name == "tinyint" ? 1 : t.Name == "smallint" ? 2 : t.Name == "int" ? 4 : 8);
                        Byte(n);
                        byte[] b = BitConverter.GetBytes(l);
                        ms.Write(b, 0, n);
                        return;
                    }
                case "float":
                    if (isNull) { Byte(0); return; }
                    Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v, inv))); return;
                case "real":
                    if (isNull) { Byte(0); return; }
                    Byte(4); Bytes(BitConverter.GetBytes(Convert.ToSingle(v, inv))); return;
                case "decimal":
                    {
                        if (isNull) { Byte(0); return; }
                        decimal d = Math.Round(Convert.ToDecimal(v, inv), t.Scale);
                        var big = new BigInteger(Math.Abs(d) * (decimal)Math.Pow(10, t.Scale));
                        byte[] raw = big.ToByteArray();
                        var b = new byte[16];
                        Array.Copy(raw, b, Math.Min(16, raw.Length));
                        Byte(17); Byte((byte)(d < 0 ? 0 : 1)); Bytes(b);
                        return;
                    }
                case "datetime": case "smalldatetime":
                    {
                        if (isNull) { Byte(0); return; }
                        DateTime dt = ToDate(v);
                        int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                        uint ticks = (uint)Math.Round((dt - dt.Date).TotalMilliseconds * 0.3);
                        Byte(8); Int(days); Bytes(BitConverter.GetBytes(ticks));
                        return;
                    }
                case "datetime2": case "date": case "time":
                    {
                        if (isNull) { Byte(0); return; }
                        DateTime dt = ToDate(v);
                        long t100 = (dt - dt.Date).Ticks;
                        int days = (int)(dt.Date - DateTime.MinValue).TotalDays;
                        byte[] tb = BitConverter.GetBytes(t100), db = BitConverter.GetBytes(days);
                        if (t.Name == "date") { Byte(3); ms.Write(db, 0, 3); }
                        else if (t.Name == "time") { Byte(5); ms.Write(tb, 0, 5); }
                        else { Byte(8); ms.Write(tb, 0, 5); ms.Write(db, 0, 3); }
                        return;
                    }
                case "uniqueidentifier":
                    if (isNull) { Byte(0); return; }
                    Byte(16); Bytes(v is byte[] gb && gb.Length == 16 ? gb : Guid.Parse(Convert.ToString(v, inv)).ToByteArray()); return;
                case "varbinary":
                    {
                        byte[] b = isNull ? null : v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, inv));
                        Var(b, t.Length < 0);
                        return;
                    }
                default:
                    {
                        string s = isNull ? null : v is double dv ? dv.ToString("R", inv) : Convert.ToString(v, inv);
                        Var(s == null ? null : Encoding.Unicode.GetBytes(s), t.Length < 0);
                        return;
                    }
            }
        }

        void Var(byte[] b, bool plp)
        {
            if (!plp)
            {
                if (b == null) { UShort(0xFFFF); return; }
                UShort(b.Length); Bytes(b);
                return;
            }
            if (b == null) { Long(-1); return; }
            Long(b.Length);
            if (b.Length > 0) { Int(b.Length); Bytes(b); }
            Int(0);
        }

        public static bool ToBool(object v)
        {
            if (v is long l) return l != 0;
            if (v is double d) return d != 0;
            string s = Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
            return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public static DateTime ToDate(object v)
        {
            if (v is DateTime dt) return dt;
            if (v is long || v is double) return DateTime.FromOADate(Convert.ToDouble(v) - 2);
            return DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>The stored text form of dates: sorts and compares as text.</summary>
        public static string DateText(DateTime dt) => dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }

    /// <summary>Reads RPC parameters: TYPE_INFO then the value, turned into what SQLite binds.</summary>
    public class TdsReader
    {
        readonly byte[] d;
        public int Pos;
        public TdsReader(byte[] data, int pos) { d = data; Pos = pos; }
        public bool End => Pos >= d.Length;
        public byte Byte() => d[Pos++];
        public int UShort() { int v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
        public string Chars(int n) { string s = Encoding.Unicode.GetString(d, Pos, n * 2); Pos += n * 2; return s; }
        byte[] Take(int n) { var b = new byte[n]; Array.Copy(d, Pos, b, 0, n); Pos += n; return b; }

        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: // INTN BITN FLTN MONEYN DATETIMN GUID
                    {
                        Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        byte[] b = Take(n);
                        switch (type)
                        {
                            case 0x26: return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                            case 0x68: return b[0] != 0 ? 1L : 0L;
                            case 0x6D: return n == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                            case 0x6E:
                                long m = n == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
                                return (double)(m / 10000m);
                            case 0x6F:
                                if (n == 4) return TokenWriter.DateText(new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2)));
                                return TokenWriter.DateText(new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3)));
                            default: return new Guid(b).ToString().ToUpperInvariant();
                        }
                    }
                case 0x30: return (long)Byte();
                case 0x32: return Byte() != 0 ? 1L : 0L;
                case 0x34: { long v = BitConverter.ToInt16(d, Pos); Pos += 2; return v; }
                case 0x38: return (long)Int();
                case 0x7F: { long v = BitConverter.ToInt64(d, Pos); Pos += 8; return v; }
                case 0x3E: { double v = BitConverter.ToDouble(d, Pos); Pos += 8; return v; }
                case 0x6A: case 0x6C: // DECIMALN NUMERICN
                    {
                        Byte(); Byte(); int scale = Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        int sign = Byte();
                        var mag = new BigInteger(Take(n - 1), isUnsigned: true);
                        decimal v = (decimal)mag / (decimal)Math.Pow(10, scale);
                        return (double)(sign == 1 ? v : -v);
                    }
                case 0x28: case 0x29: case 0x2A: case 0x2B: // DATE TIME DATETIME2 DATETIMEOFFSET
                    {
                        int scale = type == 0x28 ? 0 : Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        byte[] b = Take(n);
                        int tlen = type == 0x28 ? 0 : scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long t = 0;
                        for (int i = tlen - 1; i >= 0; i--) t = (t << 8) | b[i];
                        for (int i = scale; i < 7; i++) t *= 10;
                        var dt = new DateTime(t);
                        if (type != 0x29)
                        {
                            int days = b[tlen] | (b[tlen + 1] << 8) | (b[tlen + 2] << 16);
                            dt = DateTime.MinValue.AddDays(days).AddTicks(t);
                            if (type == 0x2B) dt = dt.AddMinutes(BitConverter.ToInt16(b, tlen + 3));
                        }
                        return TokenWriter.DateText(dt);
                    }
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: // NVARCHAR VARCHAR NCHAR CHAR
                    {
                        int max = UShort(); Pos += 5;
                        byte[] b = max == 0xFFFF ? Plp() : Short();
                        if (b == null) return null;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
                    }
                case 0xA5: case 0xAD: // BIGVARBIN BIGBINARY
                    {
                        int max = UShort();
                        return max == 0xFFFF ? Plp() : Short();
                    }
                case 0x63: case 0x23: case 0x22: // NTEXT TEXT IMAGE
                    {
                        Int();
                        if (type != 0x22) Pos += 5;
                        // An RPC value is its length and bytes, with no text pointer (SqlClient sends a long statement as NTEXT).
                        int n = Int();
                        if (n == -1) return null;
                        byte[] b = Take(n);
                        return type == 0x22 ? b : type == 0x63 ? Encoding.Unicode.GetString(b) : (object)Encoding.Latin1.GetString(b);
                    }
                default: throw new SqlError(8016, "The stand-in cannot read a parameter of TDS type 0x" + type.ToString("X2") + ".");
            }
        }

        byte[] Short()
        {
            int n = UShort();
            return n == 0xFFFF ? null : Take(n);
        }

        byte[] Plp()
        {
            long total = BitConverter.ToInt64(d, Pos); Pos += 8;
            if (total == -1) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int n = Int();
                if (n == 0) break;
                ms.Write(d, Pos, n); Pos += n;
            }
            return ms.ToArray();
        }
    }
}
