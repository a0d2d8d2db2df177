// Stand-in for SQL Server: T-SQL tokens, statement splitting and translation of a statement to SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public enum K { Word, QName, Str, NStr, Num, Bin, Var, Punct }

    public class Tok
    {
        public K Kind;
        public string Text;   // source text
        public string Value;  // unquoted name / string content
        public bool SpaceBefore;
        public bool Is(string word) => Kind == K.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsName => Kind == K.Word || Kind == K.QName;
        public bool P(string p) => Kind == K.Punct && Text == p;
        public override string ToString() => Text;
    }

    public static class Tsql
    {
        public static List<Tok> Lex(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            bool space = false;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; space = true; continue; }
                if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; space = true; continue; }
                if (c == '/' && i + 1 < s.Length && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; space = true; continue; }
                var t = new Tok { SpaceBefore = space };
                space = false;
                int st = i;
                if ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\'')
                {
                    i++;
                    t.Value = ReadQuoted(s, ref i, '\'', '\'');
                    t.Kind = K.NStr;
                }
                else if (c == '\'') { t.Value = ReadQuoted(s, ref i, '\'', '\''); t.Kind = K.Str; }
                else if (c == '[') { t.Value = ReadQuoted(s, ref i, '[', ']'); t.Kind = K.QName; }
                else if (c == '"') { t.Value = ReadQuoted(s, ref i, '"', '"'); t.Kind = K.QName; }
                else if (c == '0' && i + 1 < s.Length && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    i += 2;
                    while (i < s.Length && Uri.IsHexDigit(s[i])) i++;
                    t.Kind = K.Bin; t.Value = s.Substring(st + 2, i - st - 2);
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E')) { i++; if (i < s.Length && (s[i] == '+' || s[i] == '-')) i++; while (i < s.Length && char.IsDigit(s[i])) i++; }
                    t.Kind = K.Num;
                }
                else if (c == '@' || c == '#' || c == '_' || char.IsLetter(c))
                {
                    i++;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    t.Kind = c == '@' ? K.Var : K.Word;
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                    i += two == "<=" || two == ">=" || two == "<>" || two == "!=" ? 2 : 1;
                    t.Kind = K.Punct;
                }
                t.Text = s.Substring(st, i - st);
                if (t.Value == null) t.Value = t.Text;
                list.Add(t);
            }
            return list;
        }

        static string ReadQuoted(string s, ref int i, char open, char close)
        {
            var sb = new StringBuilder();
            i++;
            while (i < s.Length)
            {
                if (s[i] == close)
                {
                    if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                    i++;
                    return sb.ToString();
                }
                sb.Append(s[i++]);
            }
            throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
        }

        public static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
        public static string Lit(string s) => s == null ? "NULL" : "'" + s.Replace("'", "''") + "'";

        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "DECLARE", "SET", "IF", "EXEC", "EXECUTE",
            "USE", "BEGIN", "COMMIT", "ROLLBACK", "PRINT", "TRUNCATE", "MERGE", "RETURN", "WHILE", "GO", "ELSE", "END"
        };

        /// <summary>Index just past the statement that starts at i (not past a following ';').</summary>
        public static int StatementEnd(List<Tok> t, int i, int end)
        {
            string first = t[i].Text.ToUpperInvariant();
            int depth = 0, caseDepth = 0;
            bool seenValues = false, seenSet = false;
            for (int j = i + 1; j < end; j++)
            {
                var x = t[j];
                if (x.P("(")) depth++;
                else if (x.P(")")) depth--;
                if (depth > 0) continue;
                if (x.P(";")) return j;
                if (x.Kind != K.Word) continue;
                if (x.Is("CASE")) { caseDepth++; continue; }
                if (x.Is("END") && caseDepth > 0) { caseDepth--; continue; }
                if (x.Is("VALUES") || x.Is("DEFAULT")) seenValues = true;
                if (caseDepth > 0 || !Starters.Contains(x.Text)) continue;
                var prev = t[j - 1];
                if (x.Is("SELECT"))
                {
                    if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("AS") || prev.P("(")) continue;
                    if (first == "INSERT" && !seenValues) { seenValues = true; continue; }
                    if (first == "WITH") continue;
                }
                if ((x.Is("INSERT") || x.Is("UPDATE") || x.Is("DELETE")) && (prev.Is("ON") || prev.Is("OF") || prev.Is("FOR"))) continue;
                if (x.Is("SET"))
                {
                    if (first == "UPDATE" && !seenSet) { seenSet = true; continue; }
                    if (prev.Is("DELETE") || prev.Is("UPDATE")) continue;
                }
                if ((x.Is("DROP") || x.Is("ALTER") || x.Is("SET")) && first == "ALTER") continue;
                if (x.Is("BEGIN") && first == "BEGIN") continue;
                if (x.Is("EXEC") || x.Is("EXECUTE")) { if (prev.Is("WITH") || prev.Is("GRANT")) continue; }
                return j;
            }
            return end;
        }

        public static string Join(List<Tok> t, int from, int to)
        {
            var sb = new StringBuilder();
            for (int i = from; i < to; i++) { if (sb.Length > 0 && t[i].SpaceBefore) sb.Append(' '); sb.Append(t[i].Text); }
            return sb.ToString();
        }

        public static int Match(List<Tok> t, int open)
        {
            int depth = 0;
            for (int j = open; j < t.Count; j++)
            {
                if (t[j].P("(")) depth++;
                else if (t[j].P(")")) { depth--; if (depth == 0) return j; }
            }
            throw new SqlError(102, "Incorrect syntax near '('.");
        }

        /// <summary>SQLite has no APPLY: "OUTER APPLY (SELECT TOP (n) e AS c ... ) AS L" (Entity Framework's FirstOrDefault) goes, and each L.c becomes the scalar subquery (SELECT TOP (n) e ...).</summary>
        public static List<Tok> OuterApply(List<Tok> t)
        {
            for (int a = 0; a + 4 < t.Count; a++)
            {
                if (!t[a].Is("OUTER") || !t[a + 1].Is("APPLY") || !t[a + 2].P("(") || !t[a + 3].Is("SELECT") || !t[a + 4].Is("TOP")) continue;
                int close = Match(t, a + 2), al = close + 1 < t.Count && t[close + 1].Is("AS") ? close + 2 : close + 1;
                int list = t[a + 5].P("(") ? Match(t, a + 5) + 1 : a + 6, from = list, depth = 0;
                var cols = new Dictionary<string, List<Tok>>(StringComparer.OrdinalIgnoreCase);
                for (int item = list; from < close; from++)
                {
                    if (t[from].P("(")) depth++;
                    else if (t[from].P(")")) depth--;
                    if (depth != 0 || !(t[from].P(",") || t[from].Is("FROM"))) continue;
                    bool named = from - item >= 3 && t[from - 2].Is("AS");
                    cols[t[from - 1].Value] = t.GetRange(item, (named ? from - 2 : from) - item);
                    item = from + 1;
                    if (t[from].Is("FROM")) break;
                }
                string alias = t[al].Value;
                var top = t.GetRange(a + 3, list - a - 3);
                var rest = t.GetRange(from, close - from);
                var yeni = new List<Tok>();
                for (int k = 0; k < t.Count; k++)
                {
                    if (k >= a && k <= al) continue;
                    if (t[k].IsName && string.Equals(t[k].Value, alias, StringComparison.OrdinalIgnoreCase) && k + 2 < t.Count && t[k + 1].P(".") && cols.TryGetValue(t[k + 2].Value, out var e))
                    {
                        yeni.Add(new Tok { Kind = K.Punct, Text = "(", Value = "(", SpaceBefore = true });
                        yeni.AddRange(top); yeni.AddRange(e); yeni.AddRange(rest);
                        yeni.Add(new Tok { Kind = K.Punct, Text = ")", Value = ")" });
                        k += 2;
                        continue;
                    }
                    yeni.Add(t[k]);
                }
                t = yeni;
                a = -1;
            }
            return t;
        }

        /// <summary>Result types that CAST or a CASE of CASTs give to an alias: "[C1]" -> bit.</summary>
        public static Dictionary<string, string> AliasTypes(List<Tok> t)
        {
            // The outermost CAST or literal given to an alias decides (EF reuses C1 at several levels).
            var found = new Dictionary<string, (int, string)>(StringComparer.OrdinalIgnoreCase);
            int nest = 0;
            for (int i = 0; i + 2 < t.Count; i++)
            {
                if (t[i].P("(")) nest++;
                else if (t[i].P(")")) nest--;
                if (!t[i + 1].Is("AS") || !t[i + 2].IsName || (i + 3 < t.Count && t[i + 3].P("("))) continue;
                int level = nest;
                if (found.TryGetValue(t[i + 2].Value, out var seen) && seen.Item1 <= level) continue;
                if (t[i].Kind == K.Num || t[i].Kind == K.Str || t[i].Kind == K.NStr) { found[t[i + 2].Value] = (level, null); continue; }
                string type = null;
                if (t[i].P(")"))
                {
                    int open = OpenOf(t, i);
                    if (open > 0 && t[open - 1].Is("CAST")) type = CastType(t, open, i);
                    else if (open > 0 && t[open - 1].Is("CONVERT")) type = string.Concat(t.Skip(open + 1).TakeWhile(x => !x.P(",")).Select(x => x.Value));
                    else if (open > 0 && (t[open - 1].Is("GETDATE") || t[open - 1].Is("SYSDATETIME") || t[open - 1].Is("GETUTCDATE") || t[open - 1].Is("SYSUTCDATETIME"))) type = "datetime";
                }
                else if (t[i].Is("END"))
                {
                    int depth = 0;
                    for (int j = i; j >= 0; j--)
                    {
                        if (t[j].Is("END")) depth++;
                        else if (t[j].Is("CASE") && --depth == 0)
                        {
                            for (int k = j; k < i - 2; k++)
                                if ((t[k].Is("THEN") || t[k].Is("ELSE")) && t[k + 1].Is("CAST") && t[k + 2].P("("))
                                { type = CastType(t, k + 2, Match(t, k + 2)); break; }
                            break;
                        }
                    }
                }
                if (type != null) found[t[i + 2].Value] = (level, type);
            }
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var f in found) if (f.Value.Item2 != null) map[f.Key] = f.Value.Item2;
            return map;
        }

        static int OpenOf(List<Tok> t, int close)
        {
            int depth = 0;
            for (int j = close; j >= 0; j--)
            {
                if (t[j].P(")")) depth++;
                else if (t[j].P("(") && --depth == 0) return j;
            }
            return -1;
        }

        static string CastType(List<Tok> t, int open, int close)
        {
            int depth = 0, asAt = -1;
            for (int j = open + 1; j < close; j++)
            {
                if (t[j].P("(")) depth++;
                else if (t[j].P(")")) depth--;
                else if (depth == 0 && t[j].Is("AS")) asAt = j;
            }
            return asAt < 0 ? null : string.Concat(t.Skip(asAt + 1).Take(close - asAt - 1).Select(x => x.Value));
        }
    }

    /// <summary>Turns one T-SQL statement into SQLite text, resolving names through the session.</summary>
    public class Translator
    {
        readonly Session s;
        readonly List<Tok> t;
        public Translator(Session session, List<Tok> tokens) { s = session; t = tokens; }

        /// <summary>
        /// LEN becomes SQLite length, which counts trailing spaces; SQL Server LEN drops them
        /// first, so 'ab ' gives 3 here and 2 in SQL Server.
        /// </summary>
        static readonly Dictionary<string, string> Renames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["scope_identity"] = "last_insert_rowid", ["isnull"] = "ifnull", ["len"] = "length", ["count_big"] = "count",
            ["substring"] = "substr", ["ident_current"] = "last_insert_rowid"
        };

        public string Run(int from, int to)
        {
            var sb = new StringBuilder();
            Level(from, to, sb);
            return sb.ToString();
        }

        void Emit(StringBuilder sb, string text, bool space = true)
        {
            if (space && sb.Length > 0 && sb[sb.Length - 1] != '(' && sb[sb.Length - 1] != ' ') sb.Append(' ');
            sb.Append(text);
        }

        void Level(int from, int to, StringBuilder sb)
        {
            string limit = null;
            for (int i = from; i < to; i++)
            {
                var x = t[i];
                Tok prev = i > from ? t[i - 1] : null;
                bool sp = x.SpaceBefore || sb.Length == 0;
                if (x.P("("))
                {
                    int close = Tsql.Match(t, i);
                    if (close >= to) throw new SqlError(102, "Incorrect syntax near '('.");
                    // A "(max)" size is dropped, so nvarchar(max) reaches the type code as plain
                    // nvarchar; SQL Server keeps max as a distinct large-value length.
                    if (t[i + 1].Kind == K.Word && t[i + 1].Is("max") && close == i + 2) { i = close; continue; }
                    Emit(sb, "(", sp && !(prev != null && prev.IsName && !IsKeyword(prev)));
                    Level(i + 1, close, sb);
                    sb.Append(')');
                    i = close;
                    continue;
                }
                if (x.Is("SELECT"))
                {
                    Emit(sb, "SELECT");
                    if (i + 1 < to && t[i + 1].Is("DISTINCT")) { Emit(sb, "DISTINCT"); i++; }
                    if (i + 1 < to && t[i + 1].Is("TOP"))
                    {
                        i += 2;
                        if (t[i].P("(")) { int c = Tsql.Match(t, i); limit = new Translator(s, t).Run(i + 1, c); i = c; }
                        else limit = t[i].Text;
                        // TOP ... PERCENT is rejected with error 50000 here, while SQL Server
                        // returns that percentage of the rows.
                        if (i + 1 < to && t[i + 1].Is("PERCENT")) throw new SqlError(50000, "TOP PERCENT is not supported by the stand-in.");
                    }
                    continue;
                }
                if (x.Is("OFFSET") && i + 2 < to)
                {
                    int rows = i + 1;
                    while (rows < to && !t[rows].Is("ROWS") && !t[rows].Is("ROW")) rows++;
                    string off = new Translator(s, t).Run(i + 1, rows);
                    string fetch = "-1";
                    i = rows;
                    if (i + 1 < to && t[i + 1].Is("FETCH"))
                    {
                        int r2 = i + 3;
                        while (r2 < to && !t[r2].Is("ROWS") && !t[r2].Is("ROW")) r2++;
                        fetch = new Translator(s, t).Run(i + 3, r2);
                        i = r2 + 1; // ONLY
                    }
                    Emit(sb, "LIMIT " + fetch + " OFFSET " + off);
                    continue;
                }
                // COLLATE and its collation name are skipped, so the comparison uses SQLite's own
                // collation instead of the named one that SQL Server would apply.
                if (x.Is("COLLATE") && i + 1 < to) { i++; continue; }
                if (x.Is("CLUSTERED") || x.Is("NONCLUSTERED")) continue;
                if ((x.Is("INSERT") || x.Is("DELETE")) && !(prev != null && prev.Is("ON")) && i + 1 < to && t[i + 1].IsName && !t[i + 1].Is("INTO") && !t[i + 1].Is("FROM"))
                {
                    Emit(sb, x.Text + (x.Is("INSERT") ? " INTO" : " FROM"), sp);
                    continue;
                }
                // Table hints inside WITH (...) such as NOLOCK or UPDLOCK are skipped whole, so no
                // locking behaviour follows from them, unlike SQL Server, which honours the named
                // hint.
                if ((x.Is("CAST") || x.Is("CONVERT") || x.Is("WITH")) && i + 1 < to && t[i + 1].P("("))
                {
                    int close = Tsql.Match(t, i + 1);
                    if (x.Is("CAST")) Emit(sb, Cast(i + 1, close), sp);
                    else if (x.Is("CONVERT")) Emit(sb, Convert(i + 1, close), sp);
                    else if (!(t[i + 2].Kind == K.Word && IsHint(t[i + 2].Text))) { Emit(sb, "WITH", sp); continue; }
                    i = close;
                    continue;
                }
                if (x.IsName && i + 1 < to && t[i + 1].P("."))
                {
                    i = Dotted(i, to, sb, prev);
                    continue;
                }
                switch (x.Kind)
                {
                    case K.QName:
                        Emit(sb, FromRef(prev, null, x.Value) ?? Tsql.Q(x.Value), sp);
                        break;
                    case K.NStr: case K.Str:
                        Emit(sb, Tsql.Lit(x.Value), sp);
                        break;
                    case K.Bin:
                        Emit(sb, "X'" + (x.Value.Length % 2 == 1 ? "0" : "") + x.Value + "'", sp);
                        break;
                    case K.Var:
                        {
                            // @@SPID is always 51 and @@VERSION is fixed text, where SQL Server
                            // reports the real session id and build; @@TRANCOUNT is only 0 or 1
                            // here, while SQL Server counts nested BEGIN TRANSACTION levels.
                            string v = x.Text.ToUpperInvariant();
                            string r = v == "@@ROWCOUNT" ? "changes()" : v == "@@IDENTITY" ? "last_insert_rowid()" : v == "@@TRANCOUNT" ? (s.InTransaction ? "1" : "0")
                                : v == "@@VERSION" ? "'Microsoft SQL Server 2016 (stand-in on SQLite)'" : v == "@@SPID" ? "51" : x.Text;
                            Emit(sb, r, sp);
                            break;
                        }
                    case K.Punct:
                        // + becomes || only when a string literal is next to it, so two string
                        // columns joined with + are added numerically by SQLite, where SQL Server
                        // concatenates them.
                        if (x.Text == "+" && ((prev != null && (prev.Kind == K.Str || prev.Kind == K.NStr)) || (i + 1 < to && (t[i + 1].Kind == K.Str || t[i + 1].Kind == K.NStr))))
                            Emit(sb, "||");
                        else Emit(sb, x.Text, sp && x.Text != "," && x.Text != ")");
                        break;
                    default:
                        if (x.Kind == K.Word && Renames.TryGetValue(x.Text, out var rn) && i + 1 < to && t[i + 1].P("(")) Emit(sb, rn, sp);
                        else if (x.Kind == K.Word && (x.Is("CURRENT_TIMESTAMP"))) Emit(sb, "getdate()", sp);
                        else if (x.Kind == K.Word && !IsKeyword(x)) Emit(sb, FromRef(prev, null, x.Value) ?? x.Text, sp);
                        else Emit(sb, x.Text, sp);
                        break;
                }
            }
            if (limit != null) Emit(sb, "LIMIT " + limit);
        }

        static bool IsHint(string w) => new[] { "NOLOCK", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "READPAST", "PAGLOCK", "NOWAIT" }
            .Contains(w, StringComparer.OrdinalIgnoreCase);

        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT","FROM","WHERE","AND","OR","NOT","IN","IS","NULL","AS","ON","JOIN","INNER","LEFT","RIGHT","OUTER","FULL","CROSS",
            "ORDER","BY","GROUP","HAVING","ASC","DESC","UNION","ALL","DISTINCT","CASE","WHEN","THEN","ELSE","END","EXISTS","LIKE","ESCAPE",
            "INSERT","INTO","VALUES","UPDATE","SET","DELETE","BETWEEN","DEFAULT","CAST","CREATE","VIEW","TABLE","DROP","INDEX","PRIMARY","KEY"
        };
        static bool IsKeyword(Tok x) => x.Kind == K.Word && Keywords.Contains(x.Text);

        /// <summary>A name right after FROM/JOIN/INTO/UPDATE may be a view that reaches another database.</summary>
        string FromRef(Tok prev, string db, string name)
        {
            if (prev == null || !(prev.Is("FROM") || prev.Is("JOIN") || prev.Is("INTO") || prev.Is("UPDATE") || prev.Is("TABLE"))) return null;
            return s.TableRef(db, name, false);
        }

        int Dotted(int i, int to, StringBuilder sb, Tok prev)
        {
            var parts = new List<string>();
            int j = i;
            parts.Add(t[j].Value);
            while (j + 1 < to && t[j + 1].P("."))
            {
                if (j + 2 < to && t[j + 2].P(".")) { parts.Add(""); j += 1; continue; }
                if (j + 2 < to && (t[j + 2].IsName || t[j + 2].P("*"))) { parts.Add(t[j + 2].Value); j += 2; }
                else break;
            }
            bool sp = t[i].SpaceBefore || sb.Length == 0;
            bool fromCtx = prev != null && (prev.Is("INSERT") || prev.Is("DELETE") || prev.Is("FROM") || prev.Is("JOIN") || prev.Is("INTO") || prev.Is("UPDATE") || prev.Is("TABLE") || prev.Is("EXISTS"));
            string Low(int k) => parts[k].ToLowerInvariant();
            string outText;
            if (parts.Count == 3 && (Low(1) == "dbo" || Low(1) == "")) outText = s.TableRef(parts[0], parts[2], true);
            else if (parts.Count == 3 && (Low(1) == "information_schema" || Low(1) == "sys")) outText = s.CatalogView(parts[0], Low(1), Low(2));
            else if (parts.Count == 2 && Low(0) == "dbo") outText = fromCtx ? s.TableRef(null, parts[1], true) : Tsql.Q(parts[1]);
            else if (parts.Count == 2 && (Low(0) == "information_schema" || Low(0) == "sys")) outText = s.CatalogView(null, Low(0), Low(1));
            else if (parts.Count == 4 && Low(1) == "dbo") outText = s.TableRef(parts[0], parts[2], true) + "." + Tsql.Q(parts[3]);
            else outText = string.Join(".", parts.Select(p => p == "*" ? "*" : Tsql.Q(p)));
            Emit(sb, outText, sp);
            return j;
        }

        string Cast(int open, int close)
        {
            int depth = 0, asAt = -1;
            for (int j = open + 1; j < close; j++)
            {
                if (t[j].P("(")) depth++;
                else if (t[j].P(")")) depth--;
                else if (depth == 0 && t[j].Is("AS")) asAt = j;
            }
            if (asAt < 0) throw new SqlError(102, "Incorrect syntax near 'CAST'.");
            string type = string.Concat(t.Skip(asAt + 1).Take(close - asAt - 1).Select(x => x.Value));
            return CastTo(new Translator(s, t).Run(open + 1, asAt), type);
        }

        static string CastTo(string expr, string type)
        {
            var st = SqlType.Parse(type);
            string n = st?.Name ?? "nvarchar";
            if (n == "datetime" || n == "datetime2" || n == "smalldatetime" || n == "date" || n == "time") return "tds_datetime(" + expr + ", '" + n + "')";
            // decimal is cast to REAL, a floating-point value, so it loses the exact scale SQL
            // Server keeps for decimal.
            string target = n == "float" || n == "real" || n == "decimal" ? "REAL" : n == "varbinary" ? "BLOB" : n == "nvarchar" || n == "uniqueidentifier" ? "TEXT" : "INTEGER";
            return "CAST(" + expr + " AS " + target + ")";
        }

        string Convert(int open, int close)
        {
            int depth = 0;
            var commas = new List<int>();
            for (int j = open + 1; j < close; j++)
            {
                if (t[j].P("(")) depth++;
                else if (t[j].P(")")) depth--;
                else if (depth == 0 && t[j].P(",")) commas.Add(j);
            }
            if (commas.Count == 0) throw new SqlError(102, "Incorrect syntax near 'CONVERT'.");
            string type = string.Concat(t.Skip(open + 1).Take(commas[0] - open - 1).Select(x => x.Value));
            // Only the first two CONVERT arguments are used; a third style argument is ignored,
            // while SQL Server uses it to choose the date or number format.
            return CastTo(new Translator(s, t).Run(commas[0] + 1, commas.Count > 1 ? commas[1] : close), type);
        }
    }
}
