// Stand-in for SQL Server: the state of one login (current database, transaction) and how each statement runs on SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class Session : IDisposable
    {
        static readonly string[] SystemDbs = { "master", "tempdb", "model", "msdb" };
        readonly string dataDir;
        SqliteConnection conn;
        readonly HashSet<string> attached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public string CurrentDb, LoginDb;
        long tranId;
        Dictionary<string, object> pars;
        TokenWriter w;
        bool inProc;
        long lastDone;

        public Session(string dataDir) { this.dataDir = dataDir; }

        public bool InTransaction => conn != null && SQLitePCL.raw.sqlite3_get_autocommit(conn.Handle) == 0;

        #region Databases

        static bool IsSystem(string db) => SystemDbs.Contains(db, StringComparer.OrdinalIgnoreCase);

        /// <summary>File of a database: data folder / name.db, matched without regard to case.</summary>
        string DbFile(string db)
        {
            if (db.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || db.StartsWith(".")) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            foreach (var f in Directory.GetFiles(dataDir, "*.db"))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), db, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        List<string> Databases() => SystemDbs.Concat(Directory.GetFiles(dataDir, "*.db").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x, StringComparer.OrdinalIgnoreCase)).ToList();

        public void Open(string db)
        {
            string file = IsSystem(db) ? null : DbFile(db);
            if (!IsSystem(db) && file == null)
                throw new SqlError(4060, "Cannot open database \"" + db + "\" requested by the login. The login failed.");
            conn?.Dispose();
            attached.Clear();
            conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file ?? ":memory:", Pooling = false, DefaultTimeout = 30 }.ToString());
            conn.Open();
            Register(conn);
            Run("PRAGMA foreign_keys = ON");
            if (file != null) Run("PRAGMA journal_mode = WAL");
            CurrentDb = IsSystem(db) ? db.ToLowerInvariant() : Path.GetFileNameWithoutExtension(file);
            if (LoginDb == null) LoginDb = CurrentDb;
        }

        public void Reset()
        {
            // Only rolls back and returns to the login database; SQL Server's connection reset
            // also drops temporary objects and restores session SET options.
            if (InTransaction) Run("ROLLBACK");
            if (!string.Equals(CurrentDb, LoginDb, StringComparison.OrdinalIgnoreCase)) Open(LoginDb);
        }

        public void Dispose() => conn?.Dispose();

        /// <summary>Schema name for SQLite: main for the current database, the attached name for others.</summary>
        string Schema(string db)
        {
            if (string.IsNullOrEmpty(db) || string.Equals(db, CurrentDb, StringComparison.OrdinalIgnoreCase)) return "main";
            if (attached.Contains(db)) return Tsql.Q(attached.First(a => string.Equals(a, db, StringComparison.OrdinalIgnoreCase)));
            string file = IsSystem(db) ? ":memory:" : DbFile(db);
            if (file == null) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            if (InTransaction) throw new SqlError(50000, "The stand-in cannot reach database '" + db + "' for the first time inside a transaction.");
            using (var c = conn.CreateCommand())
            {
                c.CommandText = "ATTACH DATABASE @f AS " + Tsql.Q(db);
                c.Parameters.AddWithValue("@f", file);
                c.ExecuteNonQuery();
            }
            attached.Add(db);
            return Tsql.Q(db);
        }

        #endregion

        #region Name resolution (called by the translator)

        /// <summary>A table or view reference; a view kept as T-SQL (it reaches another database) becomes a subquery.</summary>
        public string TableRef(string db, string name, bool force)
        {
            string schema = Schema(db);
            string body = StoredView(schema, name);
            if (body != null)
            {
                var toks = Tsql.Lex(body);
                return "(" + new Translator(this, toks).Run(0, toks.Count) + ")";
            }
            if (!force) return null;
            return schema == "main" ? Tsql.Q(name) : schema + "." + Tsql.Q(name);
        }

        bool HasViewStore(string schema) => Scalar("SELECT count(*) FROM " + schema + ".sqlite_master WHERE name = '__tds_views'") is long n && n > 0;

        string StoredView(string schema, string name)
        {
            if (!HasViewStore(schema)) return null;
            return Scalar("SELECT body FROM " + schema + ".__tds_views WHERE name = @n", ("@n", name)) as string;
        }

        public string CatalogView(string db, string schemaName, string view)
        {
            string sc = Schema(db);
            string dbName = db ?? CurrentDb;
            string objects = "SELECT name, type FROM " + sc + ".sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite[_]%' AND name <> '__tds_views'"
                + (HasViewStore(sc) ? " UNION ALL SELECT name, 'view' FROM " + sc + ".__tds_views" : "");
            switch (schemaName + "." + view)
            {
                case "information_schema.columns":
                    return "(SELECT " + Tsql.Lit(dbName) + " AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION, "
                        + "p.dflt_value AS COLUMN_DEFAULT, CASE WHEN p.\"notnull\" THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, tds_typename(p.type) AS DATA_TYPE, "
                        + "tds_charlen(p.type) AS CHARACTER_MAXIMUM_LENGTH FROM " + sc + ".sqlite_master AS m, pragma_table_info(m.name, " + Tsql.Lit(sc.Trim('"')) + ") AS p "
                        + "WHERE m.type IN ('table','view') AND m.name NOT LIKE 'sqlite[_]%' AND m.name <> '__tds_views')";
                case "information_schema.tables":
                    return "(SELECT " + Tsql.Lit(dbName) + " AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name COLLATE NOCASE AS TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM (" + objects + "))";
                case "information_schema.views":
                    return "(SELECT " + Tsql.Lit(dbName) + " AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name COLLATE NOCASE AS TABLE_NAME FROM (" + objects + ") WHERE type = 'view')";
                case "sys.views": case "sys.tables": case "sys.objects": case "sys.all_objects":
                    string filter = view == "views" ? " WHERE type = 'view'" : view == "tables" ? " WHERE type = 'table'" : "";
                    return "(SELECT name COLLATE NOCASE AS name, tds_object_id(name) AS object_id, 1 AS schema_id, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type, "
                        + "CASE type WHEN 'view' THEN 'VIEW' ELSE 'USER_TABLE' END AS type_desc FROM (" + objects + ")" + filter + ")";
                case "sys.databases":
                    var dbs = Databases();
                    return "(" + string.Join(" UNION ALL ", dbs.Select((d, i) => "SELECT " + Tsql.Lit(d) + " COLLATE NOCASE AS name, " + (i + 1) + " AS database_id, 0 AS state, 0 AS is_read_only")) + ")";
                case "sys.schemas":
                    return "(SELECT 'dbo' AS name, 1 AS schema_id)";
                default:
                    throw new SqlError(208, "Invalid object name '" + schemaName + "." + view + "'.");
            }
        }

        #endregion

        #region SQLite functions

        static readonly Dictionary<string, Regex> likeCache = new Dictionary<string, Regex>();

        /// <summary>T-SQL LIKE: % _ [abc] [^a-z], case-insensitive.</summary>
        public static bool Like(string pattern, string value, string escape)
        {
            // A null pattern or value gives false, where SQL Server's LIKE gives an unknown
            // result.
            if (pattern == null || value == null) return false;
            Regex re;
            lock (likeCache)
            {
                string key = pattern + "\u0001" + escape;
                if (!likeCache.TryGetValue(key, out re))
                {
                    var sb = new StringBuilder("^");
                    for (int i = 0; i < pattern.Length; i++)
                    {
                        char c = pattern[i];
                        if (escape != null && escape.Length == 1 && c == escape[0] && i + 1 < pattern.Length) { sb.Append(Regex.Escape(pattern[++i].ToString())); continue; }
                        if (c == '%') sb.Append(".*");
                        else if (c == '_') sb.Append('.');
                        else if (c == '[' && pattern.IndexOf(']', i + 1) > i + 1)
                        {
                            int e = pattern.IndexOf(']', i + 1);
                            string cls = pattern.Substring(i + 1, e - i - 1);
                            bool neg = cls.StartsWith("^");
                            if (neg) cls = cls.Substring(1);
                            sb.Append('[').Append(neg ? "^" : "").Append(cls.Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                            i = e;
                        }
                        else sb.Append(Regex.Escape(c.ToString()));
                    }
                    sb.Append('$');
                    re = new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
                    likeCache[key] = re;
                }
            }
            return re.IsMatch(value);
        }

        static int ObjectId(string name)
        {
            uint h = 2166136261;
            foreach (char c in name.ToLowerInvariant()) h = (h ^ c) * 16777619;
            // The id comes from a hash of the lower-cased name, so the same name gets the same id
            // in every database; SQL Server assigns each object its own id.
            return (int)(h & 0x3FFFFFFF) + 1000;
        }

        static string BareName(string name)
        {
            var toks = Tsql.Lex(name);
            var last = toks.LastOrDefault(x => x.IsName);
            return last?.Value;
        }

        object ObjectIdOf(string name)
        {
            string bare = name == null ? null : BareName(name);
            if (bare == null) return null;
            bool exists = Scalar("SELECT count(*) FROM main.sqlite_master WHERE name = @n COLLATE NOCASE", ("@n", bare)) is long n && n > 0;
            if (!exists && HasViewStore("main")) exists = StoredView("main", bare) != null;
            return exists ? ObjectId(bare) : (object)null;
        }

        void Register(SqliteConnection c)
        {
            string Now() => TokenWriter.DateText(DateTime.Now);
            c.CreateFunction<string, string, bool>("like", (p, v) => Like(p, v, null), isDeterministic: true);
            c.CreateFunction<string, string, string, bool>("like", (p, v, e) => Like(p, v, e), isDeterministic: true);
            c.CreateFunction("getdate", Now);
            c.CreateFunction("sysdatetime", Now);
            c.CreateFunction("getutcdate", () => TokenWriter.DateText(DateTime.UtcNow));
            c.CreateFunction("sysutcdatetime", () => TokenWriter.DateText(DateTime.UtcNow));
            c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
            // These are fixed answers, whereas SQL Server reports the properties of its actual
            // instance.
            c.CreateFunction<string, object>("serverproperty", p =>
            {
                switch ((p ?? "").ToLowerInvariant())
                {
                    case "engineedition": return 3L;
                    case "productversion": return "13.0.4001.0";
                    case "productlevel": return "RTM";
                    case "edition": return "Developer Edition (64-bit)";
                    case "servername": case "machinename": return "127.0.0.1";
                    case "collation": return "SQL_Latin1_General_CP1_CI_AS";
                    default: return null;
                }
            });
            c.CreateFunction<string, object>("object_id", n => ObjectIdOf(n));
            // The type argument is ignored, while SQL Server returns null when the object is not
            // of that type.
            c.CreateFunction<string, string, object>("object_id", (n, ty) => ObjectIdOf(n));
            c.CreateFunction<string, long>("tds_object_id", n => ObjectId(n));
            c.CreateFunction<string, object>("db_id", n => { int i = Databases().FindIndex(d => string.Equals(d, n, StringComparison.OrdinalIgnoreCase)); return i < 0 ? null : (object)(long)(i + 1); });
            c.CreateFunction("db_id", () => (long)(Databases().FindIndex(d => string.Equals(d, CurrentDb, StringComparison.OrdinalIgnoreCase)) + 1));
            c.CreateFunction("db_name", () => CurrentDb);
            c.CreateFunction<long, object>("db_name", i => { var l = Databases(); return i >= 1 && i <= l.Count ? l[(int)i - 1] : null; });
            c.CreateFunction("schema_name", () => "dbo");
            c.CreateFunction("user_name", () => "dbo");
            c.CreateFunction("suser_sname", () => "sa");
            // Always case-insensitive, and there is no three-argument form with a start position
            // as SQL Server's CHARINDEX has.
            c.CreateFunction<string, string, long>("charindex", (a, b) => a == null || b == null ? 0 : b.IndexOf(a, StringComparison.OrdinalIgnoreCase) + 1);
            // Strings count two bytes per character and every other non-blob value counts eight
            // bytes; SQL Server gives the storage size of the actual type, such as 4 for an int.
            c.CreateFunction<object, object>("datalength", v => v == null ? null : v is byte[] b ? b.Length : v is string s ? (object)(long)(s.Length * 2) : 8L);
            c.CreateFunction<object, string, object>("tds_datetime", (v, ty) =>
            {
                if (v == null) return null;
                DateTime d = TokenWriter.ToDate(v);
                return TokenWriter.DateText(ty == "date" ? d.Date : d);
            });
            c.CreateFunction<object, object>("year", v => v == null ? null : (object)(long)TokenWriter.ToDate(v).Year);
            c.CreateFunction<object, object>("month", v => v == null ? null : (object)(long)TokenWriter.ToDate(v).Month);
            c.CreateFunction<object, object>("day", v => v == null ? null : (object)(long)TokenWriter.ToDate(v).Day);
            c.CreateFunction<string, string>("tds_typename", d => SqlType.Parse(d) == null ? (d ?? "").ToLowerInvariant() : BaseName(d));
            c.CreateFunction<string, object>("tds_charlen", d =>
            {
                var st = SqlType.Parse(d);
                if (st == null || (st.Name != "nvarchar" && st.Name != "varbinary")) return null;
                return (long)st.Length;
            });
        }

        static string BaseName(string decl)
        {
            string s = decl.Trim().ToLowerInvariant().Replace("[", "").Replace("]", "");
            int p = s.IndexOf('(');
            s = (p < 0 ? s : s.Substring(0, p)).Trim();
            return s == "integer" ? "int" : s;
        }

        #endregion

        #region Running SQL

        void Run(string sql, params (string, object)[] ps)
        {
            using (var c = conn.CreateCommand())
            {
                c.CommandText = sql;
                foreach (var p in ps) c.Parameters.AddWithValue(p.Item1, p.Item2 ?? DBNull.Value);
                c.ExecuteNonQuery();
            }
        }

        object Scalar(string sql, params (string, object)[] ps)
        {
            using (var c = conn.CreateCommand())
            {
                c.CommandText = sql;
                foreach (var p in ps) c.Parameters.AddWithValue(p.Item1, p.Item2 ?? DBNull.Value);
                return c.ExecuteScalar();
            }
        }

        static SqlError Map(SqliteException e)
        {
            string m = e.Message;
            int at = m.IndexOf("'");
            string inner = at >= 0 ? m.Substring(at + 1).TrimEnd('.', '\'') : m;
            Match x;
            if ((x = Regex.Match(inner, @"no such table: (?:\S+\.)?(\S+)")).Success) return new SqlError(208, "Invalid object name '" + x.Groups[1].Value + "'.");
            if ((x = Regex.Match(inner, @"no such column: (\S+)")).Success) return new SqlError(207, "Invalid column name '" + x.Groups[1].Value + "'.");
            if (inner.Contains("UNIQUE constraint failed")) return new SqlError(2627, "Violation of UNIQUE KEY constraint. Cannot insert duplicate key (" + inner + ").");
            if (inner.Contains("FOREIGN KEY constraint failed")) return new SqlError(547, "The statement conflicted with the FOREIGN KEY constraint (" + inner + ").");
            if ((x = Regex.Match(inner, @"NOT NULL constraint failed: (\S+)\.(\S+)")).Success) return new SqlError(515, "Cannot insert the value NULL into column '" + x.Groups[2].Value + "', table '" + x.Groups[1].Value + "'; column does not allow nulls. INSERT fails.");
            if ((x = Regex.Match(inner, @"(?:table|view|index) (\S+) already exists")).Success) return new SqlError(2714, "There is already an object named '" + x.Groups[1].Value.Trim('"') + "' in the database.");
            if (inner.Contains("syntax error")) return new SqlError(102, "Incorrect syntax (" + inner + ").");
            return new SqlError(50000, inner);
        }

        public void RunBatch(string sql, Dictionary<string, object> parameters, TokenWriter writer, bool proc)
        {
            Program.Log((proc ? "rpc: " : "batch: ") + sql + (parameters == null ? "" : " | " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
            pars = parameters ?? new Dictionary<string, object>();
            w = writer; inProc = proc; lastDone = -1;
            try
            {
                var toks = Tsql.Lex(sql);
                ExecRange(toks, 0, toks.Count);
            }
            catch (SqliteException e) { Fail(Map(e)); return; }
            catch (SqlError e) { Fail(e); return; }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException || e is InvalidOperationException)
            { Fail(new SqlError(50000, e.Message)); return; }
            if (proc) { w.ReturnStatus(0); w.Done(0, 0xE0, 0, true); }
            else if (lastDone < 0) w.Done(0, 0, 0, false);
            else w.ClearMore(lastDone);
        }

        void Fail(SqlError e)
        {
            Program.Log("error " + e.Number + ": " + e.Message);
            w.Error(e.Number, e.Message);
            if (inProc) w.ReturnStatus(0);
            w.Done(0x02, 0, 0, inProc);
        }

        void StatementDone(long count, bool hasCount, int curCmd = 0)
        {
            lastDone = w.DoneToken(inProc ? (byte)0xFF : (byte)0xFD, 0x01 | (hasCount ? 0x10 : 0), curCmd, hasCount ? count : 0);
        }

        void ExecRange(List<Tok> t, int from, int to)
        {
            int i = from;
            while (i < to)
            {
                if (t[i].P(";")) { i++; continue; }
                i = Exec(t, i, to);
            }
        }

        static bool IsBlockBegin(List<Tok> t, int i) => t[i].Is("BEGIN") && !(i + 1 < t.Count && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION")));

        /// <summary>End of the IF condition: the first statement keyword outside parentheses.</summary>
        static int CondEnd(List<Tok> t, int i, int to)
        {
            int depth = 0;
            for (int j = i; j < to; j++)
            {
                if (t[j].P("(")) depth++;
                else if (t[j].P(")")) depth--;
                else if (depth == 0 && j > i && t[j].Kind == K.Word && (t[j].Is("SELECT") || t[j].Is("INSERT") || t[j].Is("UPDATE") || t[j].Is("DELETE") || t[j].Is("EXEC")
                    || t[j].Is("EXECUTE") || t[j].Is("BEGIN") || t[j].Is("CREATE") || t[j].Is("ALTER") || t[j].Is("DROP") || t[j].Is("SET") || t[j].Is("PRINT") || t[j].Is("RETURN")))
                    return j;
            }
            throw new SqlError(102, "Incorrect syntax near 'IF'.");
        }

        /// <summary>Index past the statement at i; IF and BEGIN...END take their bodies with them.</summary>
        static int Extent(List<Tok> t, int i, int to)
        {
            if (t[i].Is("IF"))
            {
                int e = Extent(t, CondEnd(t, i + 1, to), to);
                int n = e;
                while (n < to && t[n].P(";")) n++;
                return n < to && t[n].Is("ELSE") ? Extent(t, n + 1, to) : e;
            }
            if (IsBlockBegin(t, i))
            {
                int depth = 0;
                for (int j = i; j < to; j++)
                {
                    if (t[j].Is("BEGIN") && !(j + 1 < to && (t[j + 1].Is("TRAN") || t[j + 1].Is("TRANSACTION")))) depth++;
                    else if (t[j].Is("CASE")) depth++;
                    else if (t[j].Is("END") && --depth == 0) return j + 1;
                }
                throw new SqlError(102, "Incorrect syntax near 'BEGIN'.");
            }
            return Tsql.StatementEnd(t, i, to);
        }

        int Exec(List<Tok> t, int i, int to)
        {
            int end = Extent(t, i, to);
            if (t[i].Is("IF"))
            {
                int ce = CondEnd(t, i + 1, to);
                string cond = new Translator(this, t).Run(i + 1, ce);
                bool yes = Scalar("SELECT CASE WHEN " + cond + " THEN 1 ELSE 0 END", ParamsFor(cond)) is long v && v == 1;
                int te = Extent(t, ce, to);
                if (yes) ExecRange(t, ce, te);
                int n = te;
                while (n < end && t[n].P(";")) n++;
                if (!yes && n < end && t[n].Is("ELSE")) ExecRange(t, n + 1, end);
                return end;
            }
            if (IsBlockBegin(t, i)) { ExecRange(t, i + 1, end - 1); return end; }
            Simple(t, i, end);
            return end;
        }

        (string, object)[] ParamsFor(string sql)
        {
            var list = new List<(string, object)>();
            foreach (Match m in Regex.Matches(sql, @"@[\w@#$]+"))
                if (pars.TryGetValue(m.Value, out var v) && !list.Any(x => x.Item1 == m.Value)) list.Add((m.Value, v));
            return list.ToArray();
        }

        static string Word(List<Tok> t, int i) => i < t.Count && t[i].Kind == K.Word ? t[i].Text.ToUpperInvariant() : "";

        /// <summary>(database or null, name) of a dotted name at i; i moves past it.</summary>
        static (string, string) Name(List<Tok> t, ref int i)
        {
            var parts = new List<string> { t[i].Value };
            while (i + 1 < t.Count && t[i + 1].P("."))
            {
                if (i + 2 < t.Count && t[i + 2].P(".")) { parts.Add(""); i++; continue; }
                parts.Add(t[i + 2].Value); i += 2;
            }
            i++;
            return (parts.Count >= 3 ? parts[parts.Count - 3] : null, parts[parts.Count - 1]);
        }

        void Simple(List<Tok> t, int i, int end)
        {
            string w0 = Word(t, i), w1 = Word(t, i + 1);
            switch (w0)
            {
                case "USE":
                    {
                        string db = t[i + 1].Value, old = CurrentDb;
                        if (InTransaction) throw new SqlError(50000, "The stand-in cannot change database inside a transaction.");
                        if (!IsSystem(db) && DbFile(db) == null) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
                        Open(db);
                        w.EnvChange(1, CurrentDb, old);
                        StatementDone(0, false);
                        return;
                    }
                case "SET": case "PRINT":
                    if (w0 == "SET" && i + 1 < end && t[i + 1].Kind == K.Var) throw new SqlError(50000, "The stand-in does not keep T-SQL variables (SET " + t[i + 1].Text + ").");
                    // SET options are accepted without effect, and PRINT sends no informational
                    // message, unlike SQL Server.
                    StatementDone(0, false);
                    return;
                case "DECLARE":
                    throw new SqlError(50000, "The stand-in does not keep T-SQL variables (DECLARE).");
                case "BEGIN": case "COMMIT": case "ROLLBACK":
                    {
                        if (w0 == "BEGIN") TranBegin();
                        else if (w0 == "COMMIT") TranEnd(true);
                        else TranEnd(false);
                        StatementDone(0, false);
                        return;
                    }
                case "EXEC": case "EXECUTE":
                    {
                        int k = i + 1;
                        var (_, proc) = Name(t, ref k);
                        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
                        // Only the first string literal after the procedure name is run; the
                        // parameter declarations and values that follow it are ignored, unlike SQL
                        // Server.
                        var str = t.Skip(k).Take(end - k).FirstOrDefault(x => x.Kind == K.Str || x.Kind == K.NStr);
                        if (str == null) throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
                        var inner = Tsql.Lex(str.Value);
                        ExecRange(inner, 0, inner.Count);
                        return;
                    }
                case "CREATE":
                    if (w1 == "DATABASE") { CreateDatabase(t[i + 2].Value); return; }
                    if (w1 == "TABLE") { Query(CreateTable(t, i, end), null); return; }
                    if (w1 == "VIEW") { CreateView(t, i, end); return; }
                    if (w1 == "INDEX" || w1 == "UNIQUE" || w1 == "CLUSTERED" || w1 == "NONCLUSTERED") { Query(CreateIndex(t, i, end), null); return; }
                    break;
                case "DROP":
                    if (w1 == "DATABASE") { DropDatabase(t[i + 2].Value); return; }
                    if (w1 == "INDEX")
                    {
                        int k = i + 2;
                        var (_, idx) = Name(t, ref k);
                        string table = null;
                        if (Word(t, k) == "ON") { k++; (_, table) = Name(t, ref k); }
                        Query("DROP INDEX " + Tsql.Q((table != null ? table + "." : "") + idx), null);
                        return;
                    }
                    break;
                case "ALTER":
                    // ALTER DATABASE is acknowledged and changes nothing.
                    if (w1 == "DATABASE") { StatementDone(0, false); return; }
                    if (w1 == "TABLE") { AlterTable(t, i, end); return; }
                    break;
            }
            var aliases = Tsql.AliasTypes(t.GetRange(i, end - i));
            var st = Tsql.OuterApply(t.GetRange(i, end - i));
            Query(new Translator(this, st).Run(0, st.Count), aliases);
        }

        void TranBegin()
        {
            // SQLite refuses BEGIN inside an open transaction, so a nested BEGIN TRANSACTION fails
            // here, whereas SQL Server counts the nesting levels.
            Run("BEGIN");
            tranId++;
            w.EnvChangeBytes(8, BitConverter.GetBytes(tranId), new byte[0]);
        }

        void TranEnd(bool commit)
        {
            if (!InTransaction) throw new SqlError(3902, "The " + (commit ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            Run(commit ? "COMMIT" : "ROLLBACK");
            w.EnvChangeBytes(commit ? (byte)9 : (byte)10, new byte[0], BitConverter.GetBytes(tranId));
        }

        /// <summary>Transaction manager request: begin (5), commit (7), rollback (8), save (9).</summary>
        public void TransactionRequest(byte[] d, TokenWriter writer)
        {
            w = writer; inProc = false; lastDone = -1;
            int at = BitConverter.ToInt32(d, 0);
            int type = BitConverter.ToUInt16(d, at);
            Program.Log("transaction request " + type);
            try
            {
                // A save request (9) is acknowledged without creating a savepoint, which SQL
                // Server would create.
                if (type == 5) TranBegin();
                else if (type == 7) TranEnd(true);
                else if (type == 8) TranEnd(false);
                else if (type != 9) throw new SqlError(50000, "Transaction request " + type + " is not supported by the stand-in.");
            }
            catch (SqliteException e) { Fail(Map(e)); return; }
            catch (SqlError e) { Fail(e); return; }
            w.Done(0, 0, 0, false);
        }

        void CreateDatabase(string db)
        {
            if (IsSystem(db) || DbFile(db) != null) throw new SqlError(1801, "Database '" + db + "' already exists. Choose a different database name.");
            using (var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = Path.Combine(dataDir, db + ".db"), Pooling = false }.ToString()))
            {
                c.Open();
                using (var cmd = c.CreateCommand()) { cmd.CommandText = "PRAGMA journal_mode = WAL"; cmd.ExecuteNonQuery(); }
            }
            StatementDone(0, false);
        }

        void DropDatabase(string db)
        {
            string file = IsSystem(db) ? null : DbFile(db);
            if (file == null) throw new SqlError(3701, "Cannot drop the database '" + db + "', because it does not exist or you do not have permission.");
            if (string.Equals(db, CurrentDb, StringComparison.OrdinalIgnoreCase)) throw new SqlError(3702, "Cannot drop database \"" + db + "\" because it is currently in use.");
            if (attached.Contains(db)) { Run("DETACH DATABASE " + Tsql.Q(db)); attached.Remove(db); }
            foreach (var f in new[] { file, file + "-wal", file + "-shm" }) if (File.Exists(f)) File.Delete(f);
            StatementDone(0, false);
        }

        static string NormType(string type)
        {
            string s = type.Replace("[", "").Replace("]", "").Replace(" ", "").ToLowerInvariant().Replace("(max)", "");
            return s;
        }

        static bool IsTextType(string type)
        {
            var st = SqlType.Parse(type);
            return st != null && st.Name == "nvarchar";
        }

        static List<(int, int)> Elements(List<Tok> t, int open, int close)
        {
            var list = new List<(int, int)>();
            int depth = 0, start = open + 1;
            for (int j = open + 1; j < close; j++)
            {
                if (t[j].P("(")) depth++;
                else if (t[j].P(")")) depth--;
                else if (depth == 0 && t[j].P(",")) { list.Add((start, j)); start = j + 1; }
            }
            if (start < close) list.Add((start, close));
            return list;
        }

        static readonly string[] ColumnWords = { "NOT", "NULL", "IDENTITY", "DEFAULT", "CONSTRAINT", "PRIMARY", "UNIQUE", "CHECK", "REFERENCES", "COLLATE", "ROWGUIDCOL", "FOREIGN" };

        string ColumnDef(List<Tok> t, int a, int b, bool identityIsKey, out bool identity)
        {
            int k = a + 1;
            while (k < b && !(t[k].Kind == K.Word && ColumnWords.Contains(t[k].Text.ToUpperInvariant()))) k++;
            string type = string.Concat(t.Skip(a + 1).Take(k - a - 1).Select(x => x.Value));
            identity = false;
            var rest = new List<Tok>();
            for (int j = k; j < b; j++)
            {
                if (t[j].Is("IDENTITY")) { identity = true; if (j + 1 < b && t[j + 1].P("(")) j = Tsql.Match(t, j + 1); continue; }
                if (t[j].Is("COLLATE")) { j++; continue; }
                rest.Add(t[j]);
            }
            string name = Tsql.Q(t[a].Value);
            if (identity && identityIsKey) return name + " INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT";
            bool pkInline = rest.Any(x => x.Is("PRIMARY"));
            if (identity && pkInline) return name + " INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT";
            return name + " " + NormType(type) + (IsTextType(type) ? " COLLATE NOCASE" : "") + (rest.Count > 0 ? " " + new Translator(this, rest).Run(0, rest.Count) : "");
        }

        string CreateTable(List<Tok> t, int i, int end)
        {
            int k = i + 2;
            var (db, table) = Name(t, ref k);
            if (!t[k].P("(")) throw new SqlError(102, "Incorrect syntax near '" + t[k].Text + "'.");
            int close = Tsql.Match(t, k);
            var elements = Elements(t, k, close);
            string identity = null;
            foreach (var (a, b) in elements)
                if (!IsConstraint(t, a) && t.Skip(a).Take(b - a).Any(x => x.Is("IDENTITY"))) identity = t[a].Value;
            var outParts = new List<string>();
            bool identityKey = false;
            foreach (var (a, b) in elements)
            {
                if (!IsConstraint(t, a)) continue;
                var keyCols = PrimaryKeyColumns(t, a, b);
                if (identity != null && keyCols != null && keyCols.Count == 1 && string.Equals(keyCols[0], identity, StringComparison.OrdinalIgnoreCase)) identityKey = true;
            }
            foreach (var (a, b) in elements)
            {
                if (IsConstraint(t, a))
                {
                    var keyCols = PrimaryKeyColumns(t, a, b);
                    if (identityKey && keyCols != null) continue;
                    var part = t.GetRange(a, b - a).Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED")).ToList();
                    outParts.Add(new Translator(this, part).Run(0, part.Count));
                }
                else outParts.Add(ColumnDef(t, a, b, identityKey, out _));
            }
            string schema = Schema(db);
            return "CREATE TABLE " + (schema == "main" ? "" : schema + ".") + Tsql.Q(table) + " (" + string.Join(", ", outParts) + ")";
        }

        static bool IsConstraint(List<Tok> t, int a) => t[a].Kind == K.Word && new[] { "CONSTRAINT", "PRIMARY", "FOREIGN", "UNIQUE", "CHECK" }.Contains(t[a].Text.ToUpperInvariant());

        static List<string> PrimaryKeyColumns(List<Tok> t, int a, int b)
        {
            for (int j = a; j + 1 < b; j++)
                if (t[j].Is("PRIMARY") && t[j + 1].Is("KEY"))
                {
                    int open = j + 2;
                    while (open < b && !t[open].P("(")) open++;
                    if (open >= b) return null;
                    int close = Tsql.Match(t, open);
                    return t.Skip(open + 1).Take(close - open - 1).Where(x => x.IsName && !x.Is("ASC") && !x.Is("DESC")).Select(x => x.Value).ToList();
                }
            return null;
        }

        string CreateIndex(List<Tok> t, int i, int end)
        {
            int k = i + 1;
            bool unique = false;
            while (!t[k].Is("INDEX")) { if (t[k].Is("UNIQUE")) unique = true; k++; }
            k++;
            var (_, idx) = Name(t, ref k);
            if (!t[k].Is("ON")) throw new SqlError(102, "Incorrect syntax near '" + t[k].Text + "'.");
            k++;
            var (db, table) = Name(t, ref k);
            int close = Tsql.Match(t, k);
            string cols = new Translator(this, t).Run(k + 1, close);
            string schema = Schema(db);
            return "CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + (schema == "main" ? "" : schema + ".") + Tsql.Q(table + "." + idx) + " ON " + Tsql.Q(table) + " (" + cols + ")";
        }

        void CreateView(List<Tok> t, int i, int end)
        {
            int k = i + 2;
            var (db, view) = Name(t, ref k);
            int asAt = k;
            while (asAt < end && !t[asAt].Is("AS")) asAt++;
            // A view that reaches another database is kept as T-SQL and expanded where it is used (SQLite views cannot reach attached files).
            bool crossDb = false;
            for (int j = asAt; j + 4 < end; j++)
                if (t[j].IsName && t[j + 1].P(".") && (t[j + 2].P(".") || (t[j + 2].Is("dbo") && t[j + 3].P("."))) && !string.Equals(t[j].Value, db ?? CurrentDb, StringComparison.OrdinalIgnoreCase))
                    crossDb = true;
            string schema = Schema(db);
            if (!crossDb)
            {
                Query("CREATE VIEW " + (schema == "main" ? "" : schema + ".") + Tsql.Q(view) + " AS " + new Translator(this, t).Run(asAt + 1, end), null);
                return;
            }
            if (ObjectIdOf(view) != null && schema == "main") throw new SqlError(2714, "There is already an object named '" + view + "' in the database.");
            Run("CREATE TABLE IF NOT EXISTS " + schema + ".__tds_views (name TEXT PRIMARY KEY COLLATE NOCASE, body TEXT)");
            Run("INSERT INTO " + schema + ".__tds_views (name, body) VALUES (@n, @b)", ("@n", view), ("@b", Tsql.Join(t, asAt + 1, end)));
            StatementDone(0, false);
        }

        void AlterTable(List<Tok> t, int i, int end)
        {
            int k = i + 2;
            var (db, table) = Name(t, ref k);
            string schema = Schema(db);
            string qt = (schema == "main" ? "" : schema + ".") + Tsql.Q(table);
            string verb = Word(t, k);
            if (verb == "ADD" && Word(t, k + 1) == "CONSTRAINT")
            {
                string kind = Word(t, k + 3);
                // A DEFAULT constraint is acknowledged but never applied, so later inserts do not
                // get the default; SQL Server adds it.
                if (kind == "DEFAULT") { StatementDone(0, false); return; }
                if (kind == "FOREIGN" || kind == "CHECK")
                {
                    var part = t.GetRange(k + 1, end - k - 1);
                    EditTableSql(schema, table, sql => sql.Substring(0, sql.LastIndexOf(')')) + ", " + new Translator(this, part).Run(0, part.Count) + ")");
                    StatementDone(0, false);
                    return;
                }
                if (kind == "UNIQUE")
                {
                    int open = k + 4;
                    while (!t[open].P("(")) open++;
                    Query("CREATE UNIQUE INDEX " + (schema == "main" ? "" : schema + ".") + Tsql.Q(table + "." + t[k + 2].Value) + " ON " + Tsql.Q(table) + " (" + new Translator(this, t).Run(open + 1, Tsql.Match(t, open)) + ")", null);
                    return;
                }
                throw new SqlError(50000, "ALTER TABLE ADD CONSTRAINT " + kind + " is not supported by the stand-in.");
            }
            if (verb == "ADD")
            {
                foreach (var (a, b) in Elements(t, k, end))
                    Run("ALTER TABLE " + qt + " ADD COLUMN " + ColumnDef(t, a, b, false, out _));
                StatementDone(0, false);
                return;
            }
            if (verb == "DROP" && Word(t, k + 1) == "CONSTRAINT")
            {
                string name = t[k + 2].Value;
                EditTableSql(schema, table, sql =>
                {
                    int at = sql.IndexOf(", CONSTRAINT " + Tsql.Q(name), StringComparison.OrdinalIgnoreCase);
                    if (at < 0) return sql;
                    int next = sql.IndexOf(", CONSTRAINT ", at + 2, StringComparison.OrdinalIgnoreCase);
                    return sql.Substring(0, at) + (next < 0 ? ")" : sql.Substring(next));
                });
                Run("DROP INDEX IF EXISTS " + (schema == "main" ? "" : schema + ".") + Tsql.Q(table + "." + name));
                StatementDone(0, false);
                return;
            }
            if (verb == "DROP" && Word(t, k + 1) == "COLUMN")
            {
                Run("ALTER TABLE " + qt + " DROP COLUMN " + Tsql.Q(t[k + 2].Value));
                StatementDone(0, false);
                return;
            }
            throw new SqlError(50000, "This form of ALTER TABLE is not supported by the stand-in.");
        }

        /// <summary>Changes the stored CREATE TABLE text (SQLite cannot add a table constraint afterwards).</summary>
        void EditTableSql(string schema, string table, Func<string, string> edit)
        {
            var sql = Scalar("SELECT sql FROM " + schema + ".sqlite_master WHERE type = 'table' AND name = @n COLLATE NOCASE", ("@n", table)) as string;
            if (sql == null) throw new SqlError(4902, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
            long version = (long)Scalar("PRAGMA " + schema + ".schema_version");
            Run("PRAGMA writable_schema = ON");
            try
            {
                Run("UPDATE " + schema + ".sqlite_master SET sql = @s WHERE type = 'table' AND name = @n COLLATE NOCASE", ("@s", edit(sql)), ("@n", table));
                Run("PRAGMA " + schema + ".schema_version = " + (version + 1));
            }
            finally { Run("PRAGMA writable_schema = OFF"); }
        }

        /// <summary>Runs one translated statement and writes its rows (if any) and its DONE.</summary>
        void Query(string sql, Dictionary<string, string> aliasTypes)
        {
            Program.Log("  sqlite: " + sql);
            using (var c = conn.CreateCommand())
            {
                c.CommandText = sql;
                var known = ParamsFor(sql);
                foreach (var p in known) c.Parameters.AddWithValue(p.Item1, p.Item2 ?? DBNull.Value);
                SqliteDataReader reader;
                try { reader = c.ExecuteReader(); }
                catch (InvalidOperationException e) when (e.Message.StartsWith("Must add values"))
                {
                    var missing = Regex.Matches(sql, @"(?<![@\w])@[\w#$]+").Select(m => m.Value).FirstOrDefault(v => !known.Any(k => k.Item1 == v));
                    throw new SqlError(137, "Must declare the scalar variable \"" + missing + "\".");
                }
                using (var r = reader)
                {
                    if (r.FieldCount == 0)
                    {
                        r.Close();
                        string first = sql.TrimStart().Split(' ')[0].ToUpperInvariant();
                        bool dml = first == "INSERT" || first == "UPDATE" || first == "DELETE";
                        StatementDone(dml ? r.RecordsAffected : 0, dml, first == "INSERT" ? 0xC3 : first == "UPDATE" ? 0xC5 : 0xC4);
                        return;
                    }
                    int n = r.FieldCount;
                    var names = new List<string>();
                    var decl = new string[n];
                    for (int i = 0; i < n; i++)
                    {
                        names.Add(r.GetName(i));
                        decl[i] = r.GetDataTypeName(i);
                    }
                    var rows = new List<object[]>();
                    while (r.Read())
                    {
                        var row = new object[n];
                        for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                        rows.Add(row);
                    }
                    var types = new List<SqlType>();
                    for (int i = 0; i < n; i++)
                    {
                        bool generic = decl[i] == "INTEGER" || decl[i] == "REAL" || decl[i] == "TEXT" || decl[i] == "BLOB";
                        SqlType st = null;
                        if (generic && aliasTypes != null && aliasTypes.TryGetValue(names[i], out var hint)) st = SqlType.Parse(hint);
                        if (st == null && !generic) st = SqlType.Parse(decl[i]);
                        if (st == null || (generic && st.Name == "int")) st = SqlType.FromValues(rows.Select(x => x[i]));
                        // Microsoft.Data.Sqlite gives the declared type without "(p,s)": the scale comes from the values.
                        if (st.Name == "decimal")
                        {
                            // Precision is always reported as 38, whatever the column declares,
                            // while SQL Server reports the declared precision.
                            st.Precision = 38;
                            st.Scale = (byte)Math.Min(10, rows.Select(x => x[i]).Where(v => v != null).Select(v => (decimal.GetBits(Convert.ToDecimal(v, CultureInfo.InvariantCulture) / 1.0000000000000000000000000000m)[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max());
                        }
                        types.Add(st);
                    }
                    Program.Log("  columns: " + string.Join(", ", names.Select((x, i) => x + " " + decl[i] + "->" + types[i].Name + "(" + types[i].Length + "," + types[i].Precision + "," + types[i].Scale + ")")));
                    w.ColMetadata(names, types);
                    foreach (var row in rows) w.Row(row, types);
                    StatementDone(rows.Count, true, 0xC1);
                }
            }
        }

        #endregion
    }
}
