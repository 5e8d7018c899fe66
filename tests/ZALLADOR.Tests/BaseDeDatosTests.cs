/*
 * Exercises the LINQ to SQL data context directly against the test database. The tests insert a
 * row and reload it across separate contexts, page with Skip and Take, call a stored procedure and
 * read its return value, and roll back an explicit transaction. Each step opens a fresh context,
 * so every assertion reads what the database holds rather than objects the context has cached. The
 * connection string is read once from the site's web.config. Rows are tagged with a random
 * ten-character value, so tests that share the database never match each other's data.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using ZALLADOR.Model;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// LINQ to SQL through the program's own DatabaseDataContext, with the connection string of its
    /// web.config: Mono's SqlClient to the SQL Server stand-in, and from there to PostgreSQL.
    /// </summary>
    [Collection("Sitio")]
    public class BaseDeDatosTests
    {
        /// <summary>
        /// The collection fixture is accepted but not stored, since these tests reach the database
        /// through the context and not over HTTP.
        /// </summary>
        public BaseDeDatosTests(Sitio sitio) { }

        /// <summary>
        /// Read once, from the first add element named InternacionalPruebaConnectionString; if
        /// there is none, First throws inside the static initializer and every test in the class
        /// fails.
        /// </summary>
        static readonly string Conexion = XDocument.Load(System.IO.Path.Combine(Sitio.Raiz, "ZALLADOR", "web.config"))
            .Descendants("add").First(e => (string)e.Attribute("name") == "InternacionalPruebaConnectionString")
            .Attribute("connectionString").Value;

        static DatabaseDataContext Contexto() => new DatabaseDataContext(Conexion);

        /// <summary>
        /// The first ten hex digits of a dashless GUID, used as a name or prefix that is unique
        /// enough to tell this run's rows apart.
        /// </summary>
        static string Unico() => Guid.NewGuid().ToString("N").Substring(0, 10);

        [Fact]
        public void FirstEncuentraLaFilaYSubmitChangesLaActualiza()
        {
            string nombre = Unico();
            int id;
            using (var cl = Contexto())
            {
                var g = new Genero { Nombre = nombre, NombreIngles = "Genre" };
                cl.Generos.InsertOnSubmit(g);
                cl.SubmitChanges();
                // SubmitChanges writes the database-generated ID back onto the inserted object,
                // and the later contexts find the row by that ID.
                id = g.ID;
                Assert.True(id > 0);
            }
            using (var cl = Contexto())
            {
                // A new context loads the row from the database, so the change below is sent as an
                // UPDATE of an existing row.
                var g = cl.Generos.Where(t => t.ID == id).First();
                Assert.Equal(nombre, g.Nombre);
                g.NombreIngles = "Otro";
                cl.SubmitChanges();
            }
            // A third context shows that the update reached the database and was not only kept on
            // the tracked object.
            using (var cl = Contexto())
                Assert.Equal("Otro", cl.Generos.First(t => t.Nombre == nombre).NombreIngles);
        }

        [Fact]
        public void SkipYTakeDevuelvenLaPagina()
        {
            string prefijo = Unico();
            using (var cl = Contexto())
            {
                for (int i = 0; i < 5; i++) cl.Generos.InsertOnSubmit(new Genero { Nombre = prefijo + i });
                cl.SubmitChanges();
                // The five rows are named prefix0 to prefix4 in ID order, so Skip(2).Take(2) must
                // give prefix2 and prefix3; the OrderBy by ID is what makes the page
                // deterministic.
                var pagina = cl.Generos.Where(g => g.Nombre.StartsWith(prefijo)).OrderBy(g => g.ID).Skip(2).Take(2).Select(g => g.Nombre).ToArray();
                Assert.Equal(new[] { prefijo + 2, prefijo + 3 }, pagina);
                // The prefix filter must match exactly this test's five rows.
                Assert.Equal(5, cl.Generos.Count(g => g.Nombre.StartsWith(prefijo)));
            }
        }

        [Fact]
        public void ProcedimientoDevuelveSusFilasYSuValorDeRetorno()
        {
            string login = Unico();
            int uno, otro;
            using (var cl = Contexto())
            {
                var status = new Status { Descripcion = "Activo" };
                var productora = new Productora { Nombre = "Productora " + login, Status = status };
                // All users share the one Status and Productora objects, so the single
                // SubmitChanges inserts each of them once, together with the users and their new
                // Persona rows.
                Func<string, Usuario> usuario = l => new Usuario { Login = l, Status = status, Productora = productora, Persona = new Persona { Nombre = l } };
                // The third login starts with x and a fresh value, not with login, and the
                // assertion on the returned IDs expects the search to leave it out.
                var a = usuario(login + "a"); var b = usuario(login + "b"); var c = usuario("x" + Unico());
                cl.Usuarios.InsertAllOnSubmit(new[] { a, b, c });
                cl.SubmitChanges();
                uno = a.ID; otro = b.ID;
            }
            using (var cl = Contexto())
            {
                var r = cl.sp_BuscarUsuariosFiltros(login, "", 0, 0);
                // The expected array puts a's ID before b's, so the procedure's rows must come
                // back in that order.
                Assert.Equal(new[] { uno, otro }, r.Select(x => x.ID).ToArray());
                Assert.Equal(0, r.ReturnValue);   // @RETURN_VALUE, an output parameter of the call
            }
        }

        [Fact]
        public void RollbackDeLaTransaccionDeshaceLoEscrito()
        {
            string nombre = Unico();
            using (var cl = Contexto())
            {
                // The connection is opened by hand and the transaction is set on the context, so
                // SubmitChanges and the Count below both run inside that transaction.
                cl.Connection.Open();
                cl.Transaction = cl.Connection.BeginTransaction();
                cl.Generos.InsertOnSubmit(new Genero { Nombre = nombre });
                cl.SubmitChanges();
                // Inside the open transaction the inserted row is visible.
                Assert.Equal(1, cl.Generos.Count(g => g.Nombre == nombre));
                cl.Transaction.Rollback();
            }
            // After the rollback, a fresh context on a new connection must find no row with that
            // name.
            using (var cl = Contexto())
                Assert.Equal(0, cl.Generos.Count(g => g.Nombre == nombre));
        }
    }
}
