/*
 * Compares the PostgreSQL schema with the LINQ to SQL mapping. It reads information_schema into a
 * lookup from table to column, then loads the built site assembly and walks every class with a
 * Table attribute and every member with a Column attribute. The attributes are found by type name
 * through CustomAttributeData, so none is ever instantiated. Every mismatch is collected before
 * the asserts, so one run reports them all. Psql is also the helper the other test classes use to
 * seed and query the same database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The schema that ./start loads into PostgreSQL must hold every table and column that the
    /// LINQ to SQL classes of the built site map, with the same null rule and identity.
    /// </summary>
    [Collection("Sitio")]
    public class EsquemaTests
    {
        /// <summary>
        /// Taking the collection fixture makes xUnit create the shared Sitio instance before this
        /// test runs.
        /// </summary>
        public EsquemaTests(Sitio sitio) { }

        [Fact]
        public void CadaTablaYColumnaMapeadaExisteEnElEsquema()
        {
            var esquema = new Dictionary<string, Dictionary<string, string>>(StringComparer.Ordinal);
            // Each row arrives as one pipe-joined line, for example "Evento|Nombre|NO|NO".
            foreach (var linea in Psql("SELECT table_name || '|' || column_name || '|' || is_nullable || '|' || is_identity FROM information_schema.columns WHERE table_schema = 'dbo'"))
            {
                var p = linea.Split('|');
                // The ordinal comparers mean a mapped name must match the database name exactly,
                // case included.
                if (!esquema.ContainsKey(p[0])) esquema[p[0]] = new Dictionary<string, string>(StringComparer.Ordinal);
                // Keeps nullability and identity as a pair such as "NO|NO", which StartsWith and
                // EndsWith read back below.
                esquema[p[0]][p[1]] = p[2] + "|" + p[3];
            }

            var ensamblado = Assembly.LoadFrom(Path.Combine(Sitio.Raiz, "ZALLADOR", "bin", "ZALLADOR.dll"));
            Type[] tipos;
            // GetTypes throws when some types cannot load, but the exception still carries the
            // loadable ones, with nulls where the others would be.
            try { tipos = ensamblado.GetTypes(); }
            catch (ReflectionTypeLoadException e) { tipos = e.Types.Where(t => t != null).ToArray(); }

            var faltan = new List<string>();
            int tablas = 0;
            foreach (var tipo in tipos)
            {
                var tabla = Atributo(tipo.GetCustomAttributesData(), "TableAttribute");
                if (tabla == null) continue;
                tablas++;
                // A Name such as "dbo.Evento" keeps only its last part, "Evento"; with no Name the
                // class name is used.
                string nombre = (Valor(tabla, "Name") ?? tipo.Name).Split('.').Last();
                Dictionary<string, string> columnas;
                // A missing table is reported once, and its columns are not checked.
                if (!esquema.TryGetValue(nombre, out columnas)) { faltan.Add("tabla " + nombre + " (" + tipo.FullName + ")"); continue; }
                // Non-public members are included so that columns mapped on private fields are
                // checked too.
                foreach (var miembro in tipo.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    var columna = Atributo(miembro.GetCustomAttributesData(), "ColumnAttribute");
                    if (columna == null) continue;
                    // Bracketed names lose their brackets, so "[Nombre]" becomes "Nombre".
                    string col = (Valor(columna, "Name") ?? miembro.Name).Trim('[', ']');
                    string dbType = Valor(columna, "DbType") ?? "";
                    string reglas;
                    // Only the first failing rule is reported for each column: first whether it
                    // exists, then NOT NULL in DbType against is_nullable "YES", then IDENTITY
                    // against is_identity not being "YES".
                    if (!columnas.TryGetValue(col, out reglas)) faltan.Add("columna " + nombre + "." + col);
                    else if (dbType.IndexOf("NOT NULL", StringComparison.OrdinalIgnoreCase) >= 0 && reglas.StartsWith("YES"))
                        faltan.Add("columna " + nombre + "." + col + " admite NULL, el mapeo dice NOT NULL");
                    else if (dbType.IndexOf("IDENTITY", StringComparison.OrdinalIgnoreCase) >= 0 && !reglas.EndsWith("YES"))
                        faltan.Add("columna " + nombre + "." + col + " no es identity, el mapeo dice IDENTITY");
                }
            }
            // Stops the test from passing with nothing checked when few mapped classes were
            // loaded.
            Assert.True(tablas > 100, "solo " + tablas + " clases [Table] en ZALLADOR.dll");
            Assert.True(faltan.Count == 0, string.Join("\n", faltan));
        }

        static CustomAttributeData Atributo(IEnumerable<CustomAttributeData> atributos, string nombre)
        {
            return atributos.FirstOrDefault(a => a.AttributeType.FullName == "System.Data.Linq.Mapping." + nombre);
        }

        static string Valor(CustomAttributeData atributo, string nombre)
        {
            var arg = atributo.NamedArguments.FirstOrDefault(a => a.MemberName == nombre);
            // NamedArguments holds structs, so an absent argument comes back as the default value
            // with a null MemberName; a value that is not a string also gives null.
            return arg.MemberName == null ? null : arg.TypedValue.Value as string;
        }

        /// <summary>Runs SQL in the database that ./start loaded and returns its rows, one line each.</summary>
        internal static string[] Psql(string sql)
        {
            string puerto = Environment.GetEnvironmentVariable("ZALLADOR_PG_PORT") ?? "54329";
            // -At prints bare unaligned rows, and -f - reads the script from standard input.
            // ON_ERROR_STOP makes the first failing statement end psql with a nonzero exit code.
            var psi = new ProcessStartInfo("psql", "-h 127.0.0.1 -p " + puerto + " -U postgres -d zallador -q -At -v ON_ERROR_STOP=1 -f -")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Write(sql);
                // Closing standard input ends the script, so psql runs it and exits.
                p.StandardInput.Close();
                string salida = p.StandardOutput.ReadToEnd();
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("psql: " + error);
                // Empty lines are dropped, so a query with no rows gives an empty array.
                return salida.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}
