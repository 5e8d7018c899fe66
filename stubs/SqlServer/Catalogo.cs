// Stand-in for SQL Server (stubs/SqlServer): the names of schema dbo in PostgreSQL (tables, columns,
// functions and their arguments), so that SQL Server's case-insensitive names find their exact-case
// PostgreSQL names.
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;

namespace SqlServerStandIn
{
    class Funcion
    {
        public string Nombre;
        public string[] Argumentos = new string[0];     // names, in order
        public char[] Modos = new char[0];              // i, o, b (inout), t (table column), v (variadic)
        public bool DevuelveConjunto;
        public string TipoRetorno;
        public int NumEntradas;
        public bool TieneSalidas => Modos.Any(m => m == 'o' || m == 'b');
    }

    class Catalogo
    {
        readonly HashSet<string> exactos = new HashSet<string>(StringComparer.Ordinal);
        readonly Dictionary<string, string> porMinuscula = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> Identidades = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, Funcion> Funciones = new Dictionary<string, Funcion>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, List<string>> columnas = new Dictionary<string, List<string>>(StringComparer.Ordinal);

        void Agregar(string n)
        {
            exactos.Add(n);
            // When two names differ only in case, the first one loaded answers every
            // case-insensitive lookup. SQL Server, under a case-insensitive collation, would not
            // allow two such table names in one schema.
            if (!porMinuscula.ContainsKey(n)) porMinuscula[n] = n;
        }

        public static Catalogo Cargar(NpgsqlConnection pg, NpgsqlTransaction tx = null)
        {
            var c = new Catalogo();
            using (var cmd = new NpgsqlCommand(@"SELECT cl.relname, a.attname, a.attidentity <> '' OR coalesce(pg_get_expr(d.adbin, d.adrelid), '') LIKE 'nextval(%'
                FROM pg_class cl JOIN pg_namespace n ON n.oid = cl.relnamespace
                JOIN pg_attribute a ON a.attrelid = cl.oid AND a.attnum > 0 AND NOT a.attisdropped
                LEFT JOIN pg_attrdef d ON d.adrelid = cl.oid AND d.adnum = a.attnum
                WHERE n.nspname = 'dbo' AND cl.relkind IN ('r', 'v', 'p', 'm', 'f')", pg, tx))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                {
                    c.Agregar(r.GetString(0)); c.Agregar(r.GetString(1));
                    if (!c.columnas.TryGetValue(r.GetString(0), out var cols)) c.columnas[r.GetString(0)] = cols = new List<string>();
                    cols.Add(r.GetString(1));
                    if (r.GetBoolean(2)) c.Identidades[r.GetString(0)] = r.GetString(1);
                }
            using (var cmd = new NpgsqlCommand(@"SELECT p.proname, p.proargnames, p.proargmodes::text[], p.proretset,
                    format_type(p.prorettype, NULL), p.pronargs
                FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace WHERE n.nspname = 'dbo'", pg, tx))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                {
                    var f = new Funcion
                    {
                        Nombre = r.GetString(0),
                        Argumentos = r.IsDBNull(1) ? new string[0] : (string[])r.GetValue(1),
                        DevuelveConjunto = r.GetBoolean(3),
                        TipoRetorno = r.GetString(4),
                        NumEntradas = r.GetInt16(5)
                    };
                    f.Modos = r.IsDBNull(2) ? Enumerable.Repeat('i', f.NumEntradas).ToArray() : ((string[])r.GetValue(2)).Select(m => m[0]).ToArray();
                    if (f.Argumentos.Length == 0) f.Argumentos = new string[f.Modos.Length];
                    c.Funciones[f.Nombre] = f;
                    c.Agregar(f.Nombre);
                    // the columns of a table-valued function, found like a table's when a statement names it
                    var salida = f.Argumentos.Where((a, i) => f.Modos[i] == 't').ToList();
                    if (salida.Count > 0 && !c.columnas.ContainsKey(f.Nombre)) c.columnas[f.Nombre] = salida;
                }
            return c;
        }

        /// <summary>The exact PostgreSQL name for a SQL Server name, or null if schema dbo has none.</summary>
        public string Exacto(string nombre)
        {
            if (exactos.Contains(nombre)) return nombre;
            return porMinuscula.TryGetValue(nombre, out var e) ? e : null;
        }

        /// <summary>The exact name of a column of one of the tables that a statement names, or of a table so named; else as Exacto.</summary>
        public string Exacto(string nombre, IEnumerable<string> tablas)
        {
            var cols = tablas.Where(columnas.ContainsKey).SelectMany(t => columnas[t]).ToList();
            return cols.FirstOrDefault(x => x == nombre)
                ?? (columnas.ContainsKey(nombre) ? nombre : null)
                ?? cols.FirstOrDefault(x => string.Equals(x, nombre, StringComparison.OrdinalIgnoreCase))
                ?? Exacto(nombre);
        }

        public bool EsTabla(string nombre) => columnas.ContainsKey(nombre);

        public Funcion BuscarFuncion(string nombre)
        {
            int p = nombre.LastIndexOf('.');
            nombre = nombre.Substring(p + 1).Trim('[', ']', '"');
            return Funciones.TryGetValue(nombre, out var f) ? f : null;
        }
    }
}
