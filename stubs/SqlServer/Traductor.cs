// Stand-in for SQL Server (stubs/SqlServer): rewrites the T-SQL that LINQ to SQL and the project's code
// write into PostgreSQL. Names are mapped onto the exact-case names of schema dbo (see Catalogo), the
// T-SQL built-in functions onto PostgreSQL's or onto those of schema tsql (compat.sql), parameters
// @x onto $n, TOP onto LIMIT, and EXEC of a stored procedure onto a call of the function of that name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum TT { Espacio, Cadena, Ident, IdentQ, Num, Param, Sys, Op, Abre, Cierra, Coma, Punto, PuntoYComa }

    class Tok
    {
        public TT T;
        public string V;
        public override string ToString() => V;
        public bool Es(string palabra) => T == TT.Ident && string.Equals(V, palabra, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>One statement, ready for PostgreSQL.</summary>
    class Sentencia
    {
        public string Tipo = "sql";             // sql, nada, begin, commit, rollback, exec
        public string Sql;
        public List<string> Variables = new List<string>();    // $1.. in order
        public bool Identidad;                  // an INSERT ... RETURNING the identity column
        // exec
        public string Retorno;                  // @var that takes the return value
        public Funcion Funcion;
        public List<Argumento> Argumentos = new List<Argumento>();
    }

    class Argumento
    {
        public string Nombre;       // parameter name without @, or null (by position)
        public string Expresion;    // PostgreSQL expression ($n or literal)
        public string Salida;       // @var that takes an output value
    }

    /// <summary>What the rewriter needs from the session.</summary>
    class Contexto
    {
        public Catalogo Catalogo;
        public object UltimaIdentidad;
        public long UltimasFilas;
        public bool EnTransaccion;
    }

    static class Traductor
    {
        static readonly HashSet<string> Reservadas = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select","from","where","and","or","not","as","on","join","inner","left","right","outer","full","cross","apply","group","by",
            "order","having","union","all","distinct","top","percent","insert","into","values","update","set","delete","exists","in","is",
            "null","like","escape","between","case","when","then","else","end","asc","desc","with","ties","over","partition","offset",
            "fetch","next","rows","row","only","declare","exec","execute","begin","commit","rollback","tran","transaction","output","out",
            "default","if","return","true","false","collate","nolock","readuncommitted","except","intersect","cast","convert","count",
            "sum","min","max","avg","coalesce","nullif","int","bigint","smallint","tinyint","bit","decimal","numeric","money","float","real",
            "datetime","datetime2","smalldatetime","date","time","char","nchar","varchar","nvarchar","text","ntext","uniqueidentifier",
            "varbinary","binary","image","xml","max","first","last","any","some","returning","lateral","ilike","limit","key","primary"
        };

        // ---------------------------------------------------------------- tokens
        public static List<Tok> Tokens(string s)
        {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; r.Add(new Tok { T = TT.Espacio, V = " " }); continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; r.Add(new Tok { T = TT.Espacio, V = " " }); continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int f = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = f < 0 ? n : f + 2; r.Add(new Tok { T = TT.Espacio, V = " " }); continue;
                }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
                {
                    int j = c == '\'' ? i + 1 : i + 2;
                    var sb = new StringBuilder("'");
                    while (j < n)
                    {
                        if (s[j] == '\'') { if (j + 1 < n && s[j + 1] == '\'') { sb.Append("''"); j += 2; continue; } break; }
                        sb.Append(s[j++]);
                    }
                    sb.Append('\'');
                    r.Add(new Tok { T = TT.Cadena, V = sb.ToString() }); i = j + 1; continue;
                }
                if (c == '[' || c == '"')
                {
                    char cierre = c == '[' ? ']' : '"';
                    int j = i + 1; var sb = new StringBuilder();
                    while (j < n)
                    {
                        if (s[j] == cierre) { if (j + 1 < n && s[j + 1] == cierre) { sb.Append(cierre); j += 2; continue; } break; }
                        sb.Append(s[j++]);
                    }
                    r.Add(new Tok { T = TT.IdentQ, V = sb.ToString() }); i = j + 1; continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int j = i;
                    if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                    {
                        j += 2; while (j < n && Uri.IsHexDigit(s[j])) j++;
                        r.Add(new Tok { T = TT.Cadena, V = "'\\x" + s.Substring(i + 2, j - i - 2) + "'::bytea" }); i = j; continue;
                    }
                    while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                    if (j < n && (s[j] == 'e' || s[j] == 'E') && j + 1 < n && (char.IsDigit(s[j + 1]) || s[j + 1] == '-' || s[j + 1] == '+'))
                    { j += 2; while (j < n && char.IsDigit(s[j])) j++; }
                    r.Add(new Tok { T = TT.Num, V = s.Substring(i, j - i) }); i = j; continue;
                }
                if (c == '@')
                {
                    int j = i + 1; bool sys = j < n && s[j] == '@'; if (sys) j++;
                    while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '#' || s[j] == '$')) j++;
                    r.Add(new Tok { T = sys ? TT.Sys : TT.Param, V = s.Substring(i, j - i) }); i = j; continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int j = i;
                    while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '#' || s[j] == '$')) j++;
                    r.Add(new Tok { T = TT.Ident, V = s.Substring(i, j - i) }); i = j; continue;
                }
                switch (c)
                {
                    case '(': r.Add(new Tok { T = TT.Abre, V = "(" }); i++; continue;
                    case ')': r.Add(new Tok { T = TT.Cierra, V = ")" }); i++; continue;
                    case ',': r.Add(new Tok { T = TT.Coma, V = "," }); i++; continue;
                    case '.': r.Add(new Tok { T = TT.Punto, V = "." }); i++; continue;
                    case ';': r.Add(new Tok { T = TT.PuntoYComa, V = ";" }); i++; continue;
                }
                string op = i + 1 < n ? s.Substring(i, 2) : null;
                if (op == "<>" || op == "!=" || op == ">=" || op == "<=" || op == "!<" || op == "!>" || op == "::")
                {
                    r.Add(new Tok { T = TT.Op, V = op == "!=" ? "<>" : op == "!<" ? ">=" : op == "!>" ? "<=" : op }); i += 2; continue;
                }
                r.Add(new Tok { T = TT.Op, V = c.ToString() }); i++;
            }
            return r;
        }

        static readonly string[] Inicios = { "insert", "update", "delete", "declare", "exec", "execute", "if", "begin", "commit", "rollback", "print", "return", "merge", "truncate" };

        /// <summary>Splits a batch into its statements (T-SQL needs no ';' between them).</summary>
        public static List<List<Tok>> Dividir(string sql)
        {
            var todas = new List<List<Tok>>();
            var actual = new List<Tok>();
            int prof = 0;
            string primera = null; bool conValues = false, conSelect = false;
            Tok anterior = null;
            foreach (var t in Tokens(sql))
            {
                if (t.T == TT.Abre) prof++;
                if (t.T == TT.Cierra) prof--;
                bool nueva = false;
                if (prof == 0 && t.T == TT.PuntoYComa) { nueva = true; }
                else if (prof == 0 && t.T == TT.Ident && primera != null)
                {
                    string p = t.V.ToLowerInvariant();
                    bool tranTras = (p == "tran" || p == "transaction") && anterior != null && (anterior.Es("begin") || anterior.Es("commit") || anterior.Es("rollback"));
                    if (p == "select")
                        nueva = !(anterior != null && (anterior.Es("union") || anterior.Es("all") || anterior.Es("except") || anterior.Es("intersect")))
                            && !(primera == "insert" && !conValues) && !(primera == "with" && !conSelect) && !(primera == "if");
                    else if (p == "set") nueva = primera != "update";
                    else if (Inicios.Contains(p) && !tranTras) nueva = !(primera == "with" && !conSelect) && !(p == "begin" && primera == "if");
                }
                if (nueva)
                {
                    if (actual.Any(x => x.T != TT.Espacio)) todas.Add(actual);
                    actual = new List<Tok>(); primera = null; conValues = conSelect = false;
                    if (t.T == TT.PuntoYComa) { anterior = null; continue; }
                }
                actual.Add(t);
                if (t.T != TT.Espacio)
                {
                    if (primera == null) primera = t.V.ToLowerInvariant();
                    if (prof == 0 && t.Es("values")) conValues = true;
                    if (prof == 0 && (t.Es("select") || t.Es("insert") || t.Es("update") || t.Es("delete"))) conSelect = true;
                    anterior = t;
                }
            }
            if (actual.Any(x => x.T != TT.Espacio)) todas.Add(actual);
            return todas;
        }

        // ---------------------------------------------------------------- statements
        public static Sentencia Traducir(List<Tok> toks, Contexto ctx)
        {
            var t = toks.Where(x => x.T != TT.Espacio).ToList();
            var s = new Sentencia();
            string p0 = t.Count > 0 ? t[0].V.ToLowerInvariant() : "";
            string p1 = t.Count > 1 ? t[1].V.ToLowerInvariant() : "";
            // SET, DECLARE, PRINT and USE are dropped without being run, whereas SQL Server
            // executes them, so a SET option or a USE has no effect here.
            if (p0 == "set" || p0 == "declare" || p0 == "print" || p0 == "use" || t.Count == 0) { s.Tipo = "nada"; return s; }
            if ((p0 == "begin" && (p1 == "tran" || p1 == "transaction")) ) { s.Tipo = "begin"; return s; }
            if (p0 == "commit") { s.Tipo = "commit"; return s; }
            if (p0 == "rollback") { s.Tipo = "rollback"; return s; }
            if (p0 == "exec" || p0 == "execute") return Exec(t, ctx, s);
            var g = new Generador(ctx, s, toks);
            var sql = g.Texto(toks, 0, toks.Count);
            if (p0 == "insert")
            {
                int i = 1; if (t[i].Es("into")) i++;
                string tabla = t[i].V; if (i + 2 < t.Count && t[i + 1].T == TT.Punto) tabla = t[i + 2].V;
                tabla = ctx.Catalogo.Exacto(tabla) ?? tabla;
                if (ctx.Catalogo.Identidades.TryGetValue(tabla, out var col) && !t.Any(x => x.Es("returning")))
                {
                    sql += " RETURNING \"" + col + "\"";
                    s.Identidad = true;
                }
            }
            s.Sql = sql;
            return s;
        }

        static Sentencia Exec(List<Tok> t, Contexto ctx, Sentencia s)
        {
            s.Tipo = "exec";
            int i = 1;
            if (t.Count > i + 1 && t[i].T == TT.Param && t[i + 1].V == "=") { s.Retorno = t[i].V; i += 2; }
            var nombre = new StringBuilder();
            while (i < t.Count && (t[i].T == TT.Ident || t[i].T == TT.IdentQ || t[i].T == TT.Punto)) nombre.Append(t[i++].V);
            s.Funcion = ctx.Catalogo.BuscarFuncion(nombre.ToString());
            if (s.Funcion == null) throw new ErrorSql(2812, "Could not find stored procedure '" + nombre + "'.");
            var g = new Generador(ctx, s, t);
            while (i < t.Count)
            {
                int fin = i, prof = 0;
                while (fin < t.Count && !(prof == 0 && t[fin].T == TT.Coma)) { if (t[fin].T == TT.Abre) prof++; if (t[fin].T == TT.Cierra) prof--; fin++; }
                var a = new Argumento();
                int j = i;
                if (fin - j >= 3 && t[j].T == TT.Param && t[j + 1].V == "=") { a.Nombre = t[j].V.Substring(1); j += 2; }
                int k = fin;
                if (k - 1 > j && (t[k - 1].Es("output") || t[k - 1].Es("out"))) { k--; a.Salida = t[j].V; }
                if (!(k - j == 1 && t[j].Es("default"))) { a.Expresion = g.Texto(t, j, k); s.Argumentos.Add(a); }
                i = fin + 1;
            }
            return s;
        }

        // ---------------------------------------------------------------- expressions
        class Generador
        {
            readonly Contexto ctx;
            readonly Sentencia s;
            readonly List<string> tablas;   // the tables the statement names, whose columns come first
            public Generador(Contexto ctx, Sentencia s, List<Tok> toks)
            {
                this.ctx = ctx; this.s = s;
                tablas = toks.Where(k => k.T == TT.Ident || k.T == TT.IdentQ).Select(k => ctx.Catalogo.Exacto(k.V))
                    .Where(n => n != null && ctx.Catalogo.EsTabla(n)).Distinct().ToList();
            }

            static int Sig(List<Tok> t, int i, int fin) { while (i < fin && t[i].T == TT.Espacio) i++; return i; }

            static int Cierre(List<Tok> t, int i, int fin)
            {
                int prof = 0;
                for (; i < fin; i++)
                {
                    if (t[i].T == TT.Abre) prof++;
                    else if (t[i].T == TT.Cierra && --prof == 0) return i;
                }
                throw new ErrorSql(102, "Incorrect syntax: unbalanced parentheses.");
            }

            /// <summary>The arguments inside the parentheses t[abre]..t[cierre], as token ranges.</summary>
            static List<(int, int)> Args(List<Tok> t, int abre, int cierre)
            {
                var r = new List<(int, int)>();
                int ini = abre + 1, prof = 0;
                for (int i = abre + 1; i < cierre; i++)
                {
                    if (t[i].T == TT.Abre) prof++;
                    else if (t[i].T == TT.Cierra) prof--;
                    else if (t[i].T == TT.Coma && prof == 0) { r.Add((ini, i)); ini = i + 1; }
                }
                if (cierre > ini && Enumerable.Range(ini, cierre - ini).Any(k => t[k].T != TT.Espacio)) r.Add((ini, cierre));
                return r;
            }

            string Nombre(Tok k)
            {
                if (k.T == TT.IdentQ)
                {
                    var e = ctx.Catalogo.Exacto(k.V, tablas) ?? k.V;
                    return "\"" + e.Replace("\"", "\"\"") + "\"";
                }
                if (Reservadas.Contains(k.V)) return k.V;
                var x = ctx.Catalogo.Exacto(k.V, tablas);
                return x != null ? "\"" + x + "\"" : k.V;
            }

            string Var(string nombre)
            {
                int i = s.Variables.FindIndex(v => string.Equals(v, nombre, StringComparison.OrdinalIgnoreCase));
                if (i < 0) { s.Variables.Add(nombre); i = s.Variables.Count - 1; }
                return "$" + (i + 1);
            }

            public string Texto(List<Tok> t, int ini, int fin)
            {
                var sb = new StringBuilder();
                string limite = null;
                for (int i = ini; i < fin; i++)
                {
                    var k = t[i];
                    switch (k.T)
                    {
                        case TT.Abre:
                            {
                                int c = Cierre(t, i, fin);
                                int h = Sig(t, i + 1, c);
                                if (h < c && (t[h].Es("nolock") || t[h].Es("readuncommitted") || t[h].Es("rowlock") || t[h].Es("updlock") || t[h].Es("holdlock")))
                                {   // table hint WITH (NOLOCK): drop it (the WITH already written)
                                    // The hint is removed rather than imitated, so none of the
                                    // locking that SQL Server applies for NOLOCK, UPDLOCK or
                                    // HOLDLOCK takes place.
                                    string prev = sb.ToString().TrimEnd();
                                    if (prev.EndsWith("WITH", StringComparison.OrdinalIgnoreCase)) { sb.Clear(); sb.Append(prev.Substring(0, prev.Length - 4)); }
                                    i = c; continue;
                                }
                                sb.Append('(').Append(Texto(t, i + 1, c)).Append(')');
                                i = c; continue;
                            }
                        case TT.Param: sb.Append(Var(k.V)); continue;
                        case TT.Sys: sb.Append(Sistema(k.V)); continue;
                        case TT.Ident:
                        case TT.IdentQ:
                            {
                                if (k.T == TT.Ident)
                                {
                                    if (k.Es("select"))
                                    {
                                        sb.Append(k.V);
                                        int j = Sig(t, i + 1, fin), ultimo = i;
                                        if (j < fin && (t[j].Es("distinct") || t[j].Es("all"))) { sb.Append(' ').Append(t[j].V); ultimo = j; j = Sig(t, j + 1, fin); }
                                        if (j < fin && t[j].Es("top"))
                                        {
                                            int v = Sig(t, j + 1, fin), vf;
                                            if (t[v].T == TT.Abre) { vf = Cierre(t, v, fin); limite = Texto(t, v + 1, vf); }
                                            else { vf = v; limite = t[v].T == TT.Param ? Var(t[v].V) : t[v].V; }
                                            j = Sig(t, vf + 1, fin);
                                            // TOP ... PERCENT drops the limit, so every row is
                                            // returned, whereas SQL Server returns only that
                                            // percentage of the rows.
                                            if (j < fin && t[j].Es("percent")) { limite = null; j = Sig(t, j + 1, fin); }
                                            // WITH TIES is skipped, so the LIMIT cuts off tied
                                            // rows that SQL Server would keep.
                                            if (j < fin && t[j].Es("with") && Sig(t, j + 1, fin) < fin && t[Sig(t, j + 1, fin)].Es("ties")) j = Sig(t, Sig(t, j + 1, fin) + 1, fin);
                                            sb.Append(' ');
                                            i = j - 1;
                                        }
                                        else i = ultimo;
                                        continue;
                                    }
                                    // COLLATE and the collation name after it are both skipped, so
                                    // the comparison uses PostgreSQL's collation instead of the
                                    // named one, unlike SQL Server.
                                    if (k.Es("collate")) { i = Sig(t, i + 1, fin); continue; }
                                    if ((k.Es("cross") || k.Es("outer")) && Sig(t, i + 1, fin) < fin && t[Sig(t, i + 1, fin)].Es("apply"))
                                    {
                                        bool outer = k.Es("outer");
                                        int a = Sig(t, Sig(t, i + 1, fin) + 1, fin);
                                        int c = t[a].T == TT.Abre ? Cierre(t, a, fin) : a;
                                        if (t[a].T != TT.Abre)
                                        {   // a table-valued function: [dbo].[X](...)
                                            while (c + 2 < fin && t[c + 1].T == TT.Punto && (t[c + 2].T == TT.Ident || t[c + 2].T == TT.IdentQ)) c += 2;
                                            int p = Sig(t, c + 1, fin);
                                            if (p < fin && t[p].T == TT.Abre) c = Cierre(t, p, fin);
                                        }
                                        int al = Sig(t, c + 1, fin);
                                        if (al < fin && t[al].Es("as")) al = Sig(t, al + 1, fin);
                                        sb.Append(outer ? "LEFT JOIN LATERAL " : "CROSS JOIN LATERAL ").Append(Texto(t, a, c + 1)).Append(" AS ").Append(Nombre(t[al]));
                                        if (outer) sb.Append(" ON TRUE");
                                        i = al; continue;
                                    }
                                    if (k.Es("current_timestamp")) { sb.Append("tsql.getdate()"); continue; }
                                }
                                // a dotted name, maybe a function call
                                var partes = new List<Tok> { k };
                                int f = i;
                                while (f + 2 < fin && t[f + 1].T == TT.Punto && (t[f + 2].T == TT.Ident || t[f + 2].T == TT.IdentQ)) { partes.Add(t[f + 2]); f += 2; }
                                int sig = Sig(t, f + 1, fin);
                                if (sig < fin && t[sig].T == TT.Abre && !(partes.Count == 1 && k.T == TT.Ident && Reservadas.Contains(k.V) && !EsFuncionReservada(k.V)))
                                {
                                    int c = Cierre(t, sig, fin);
                                    sb.Append(Llamada(partes, t, sig, c));
                                    i = c; continue;
                                }
                                sb.Append(string.Join(".", partes.Select(Nombre)));
                                i = f; continue;
                            }
                        default: sb.Append(k.V); continue;
                    }
                }
                if (limite != null) sb.Append(" LIMIT ").Append(limite);
                return sb.ToString();
            }

            static bool EsFuncionReservada(string v) =>
                new[] { "cast", "convert", "count", "sum", "min", "max", "avg", "coalesce", "nullif", "exists", "left", "right", "in", "values", "over", "any", "some" }
                    .Contains(v, StringComparer.OrdinalIgnoreCase);

            string Sistema(string v)
            {
                switch (v.ToUpperInvariant())
                {
                    case "@@IDENTITY": return Identidad();
                    // @@ROWCOUNT becomes a fixed number taken from the session when the statement
                    // is translated, whereas SQL Server reads the current count when the statement
                    // runs.
                    case "@@ROWCOUNT": return ctx.UltimasFilas.ToString(CultureInfo.InvariantCulture);
                    // Only 0 or 1 is returned, whereas SQL Server counts each nested level of
                    // BEGIN TRAN.
                    case "@@TRANCOUNT": return ctx.EnTransaccion ? "1" : "0";
                    // The result is always 0, whereas SQL Server gives the error number of the
                    // last statement.
                    case "@@ERROR": return "0";
                    case "@@DATEFIRST": return "7";
                    case "@@VERSION": return "'Microsoft SQL Server stand-in (PostgreSQL)'";
                    case "@@SPID": return "pg_backend_pid()";
                    // Any other @@ name fails with error 137, whereas SQL Server also knows names
                    // such as @@SERVERNAME.
                    default: throw new ErrorSql(137, "Must declare the scalar variable \"" + v + "\".");
                }
            }

            string Identidad() => ctx.UltimaIdentidad == null ? "CAST(NULL AS numeric(38,0))"
                : "CAST(" + Convert.ToString(ctx.UltimaIdentidad, CultureInfo.InvariantCulture) + " AS numeric(38,0))";

            static string Parte(string p)
            {
                switch (p.Trim('\'', '"').ToLowerInvariant())
                {
                    case "yy": case "yyyy": case "year": return "year";
                    case "qq": case "q": case "quarter": return "quarter";
                    case "mm": case "m": case "month": return "month";
                    case "dy": case "y": case "dayofyear": return "dayofyear";
                    case "dd": case "d": case "day": return "day";
                    case "wk": case "ww": case "week": return "week";
                    case "dw": case "w": case "weekday": return "weekday";
                    case "hh": case "hour": return "hour";
                    case "mi": case "n": case "minute": return "minute";
                    case "ss": case "s": case "second": return "second";
                    case "ms": case "millisecond": return "millisecond";
                    case "mcs": case "microsecond": return "microsecond";
                    default: return p.ToLowerInvariant();
                }
            }

            string Llamada(List<Tok> partes, List<Tok> t, int abre, int cierre)
            {
                var args = Args(t, abre, cierre);
                string A(int n) => Texto(t, args[n].Item1, args[n].Item2).Trim();
                string Todos() => string.Join(", ", args.Select((_, n) => A(n)));
                if (partes.Count > 1)
                {   // a function of the schema: dbo.X(...)
                    string esquema = partes[partes.Count - 2].V.ToLowerInvariant();
                    var f = ctx.Catalogo.Exacto(partes[partes.Count - 1].V) ?? partes[partes.Count - 1].V;
                    return esquema + ".\"" + f + "\"(" + Todos() + ")";
                }
                string n0 = partes[0].V;
                switch (n0.ToUpperInvariant())
                {
                    case "ISNULL": return "COALESCE(" + Todos() + ")";
                    case "COALESCE": if (args.Count == 2) return "tsql.coalesce(" + Todos() + ")"; break;
                    case "LEN": return "length(rtrim(CAST(" + A(0) + " AS text)))";
                    case "DATALENGTH": return "tsql.datalength(" + A(0) + ")";
                    case "SUM": case "AVG": return "tsql." + n0.ToLowerInvariant() + "(" + Todos() + ")";
                    case "GETDATE": case "SYSDATETIME": return "tsql.getdate()";
                    case "GETUTCDATE": case "SYSUTCDATETIME": return "(now() AT TIME ZONE 'UTC')";
                    case "DATEADD": return "tsql.dateadd('" + Parte(t[Sig(t, args[0].Item1, args[0].Item2)].V) + "', " + A(1) + ", " + A(2) + ")";
                    case "DATEDIFF": return "tsql.datediff('" + Parte(t[Sig(t, args[0].Item1, args[0].Item2)].V) + "', " + A(1) + ", " + A(2) + ")";
                    case "DATEPART": return "tsql.datepart('" + Parte(t[Sig(t, args[0].Item1, args[0].Item2)].V) + "', " + A(1) + ")";
                    case "YEAR": case "MONTH": case "DAY": return "tsql.datepart('" + n0.ToLowerInvariant() + "', " + A(0) + ")";
                    case "COUNT": return "CAST(count(" + Todos() + ") AS integer)";
                    case "COUNT_BIG": return "count(" + Todos() + ")";
                    case "IIF": return "(CASE WHEN " + A(0) + " THEN " + A(1) + " ELSE " + A(2) + " END)";
                    case "CHARINDEX": return args.Count == 2 ? "strpos(" + A(1) + ", " + A(0) + ")" : "tsql.charindex(" + Todos() + ")";
                    case "NEWID": return "gen_random_uuid()";
                    // Both functions give the session's last identity and ignore their argument;
                    // SQL Server limits SCOPE_IDENTITY to the current scope and makes
                    // IDENT_CURRENT return the named table's last value from any session.
                    case "SCOPE_IDENTITY": case "IDENT_CURRENT": return Identidad();
                    case "SPACE": return "repeat(' ', " + A(0) + ")";
                    case "REPLICATE": return "repeat(" + Todos() + ")";
                    case "SUBSTRING": return "substr(" + Todos() + ")";
                    case "SQUARE": return "power(" + A(0) + ", 2)";
                    case "ATN2": return "atan2(" + Todos() + ")";
                    case "LOG": return "ln(" + A(0) + ")";
                    case "LOG10": return "log(" + A(0) + ")";
                    // A seed argument is dropped, unlike SQL Server, where RAND(seed) restarts a
                    // repeatable sequence.
                    case "RAND": return "random()";
                    // Any third argument leads to truncation, even 0, whereas SQL Server truncates
                    // only when that argument is nonzero.
                    case "ROUND": return args.Count == 3 ? "trunc(CAST(" + A(0) + " AS numeric), " + A(1) + ")" : "round(CAST(" + A(0) + " AS numeric), " + A(1) + ")";
                    case "ISNUMERIC": return "tsql.isnumeric(CAST(" + A(0) + " AS text))";
                    case "CAST":
                        {
                            int asI = Enumerable.Range(args[0].Item1, args[0].Item2 - args[0].Item1).Last(x => t[x].Es("as"));
                            return "CAST(" + Texto(t, args[0].Item1, asI).Trim() + " AS " + Tipo(t, asI + 1, args[0].Item2) + ")";
                        }
                    case "CONVERT":
                        {
                            string tipo = Tipo(t, args[0].Item1, args[0].Item2);
                            if (args.Count == 3 && (tipo == "text" || tipo.StartsWith("varchar") || tipo.StartsWith("char")))
                                return "tsql.convert_texto(" + A(1) + ", " + A(2) + ")";
                            return "CAST(" + A(1) + " AS " + tipo + ")";
                        }
                }
                var fn = ctx.Catalogo.Funciones.ContainsKey(n0) ? "\"" + ctx.Catalogo.Exacto(n0) + "\"" : n0;
                return fn + "(" + Todos() + ")";
            }

            /// <summary>A T-SQL type name (tokens ini..fin) as a PostgreSQL type.</summary>
            static string Tipo(List<Tok> t, int ini, int fin)
            {
                int i = Sig(t, ini, fin);
                string n = t[i].V.ToLowerInvariant();
                var mods = new List<string>();
                int j = Sig(t, i + 1, fin);
                if (j < fin && t[j].T == TT.Abre)
                    for (int k = j + 1; k < fin && t[k].T != TT.Cierra; k++) if (t[k].T == TT.Num || t[k].T == TT.Ident) mods.Add(t[k].V.ToLowerInvariant());
                string largo = mods.Count > 0 && mods[0] != "max" ? "(" + mods[0] + ")" : null;
                switch (n)
                {
                    case "int": case "integer": return "integer";
                    case "bigint": return "bigint";
                    // tinyint becomes smallint, so values outside SQL Server's tinyint range of 0
                    // to 255 are accepted.
                    case "smallint": case "tinyint": return "smallint";
                    case "bit": return "boolean";
                    case "decimal": case "numeric": return "numeric" + (mods.Count > 0 ? "(" + string.Join(",", mods) + ")" : "(18,0)");
                    case "money": case "smallmoney": return "numeric(19,4)";
                    case "float": return "double precision";
                    case "real": return "real";
                    case "datetime": case "datetime2": case "smalldatetime": return "timestamp";
                    case "datetimeoffset": return "timestamptz";
                    case "date": return "date";
                    case "time": return "time";
                    case "char": case "nchar": return largo != null ? "char" + largo : "text";
                    case "varchar": case "nvarchar": return largo != null ? "varchar" + largo : "text";
                    case "text": case "ntext": case "xml": case "sysname": case "sql_variant": return "text";
                    case "uniqueidentifier": return "uuid";
                    case "varbinary": case "binary": case "image": case "timestamp": case "rowversion": return "bytea";
                    default: return n;
                }
            }
        }
    }

    class ErrorSql : Exception
    {
        public readonly int Numero;
        public ErrorSql(int numero, string mensaje) : base(mensaje) { Numero = numero; }
    }
}
