// Stand-in for SQL Server (stubs/SqlServer): a small TDS server on 127.0.0.1 that hands every statement
// that Mono's SqlClient sends to PostgreSQL (through Npgsql) and sends the rows back as SQL Server would.
// Settings (environment): ZALLADOR_SQL_PORT (port to listen on, 14330), ZALLADOR_SQL_PG (Npgsql connection
// string; else host 127.0.0.1, port ZALLADOR_PG_PORT (54329), user postgres, database zallador),
// ZALLADOR_SQL_TRAZA=1 logs every statement as received and as rewritten.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Npgsql;

namespace SqlServerStandIn
{
    static class Servidor
    {
        static readonly bool traza = Environment.GetEnvironmentVariable("ZALLADOR_SQL_TRAZA") == "1";
        static readonly object cerrojo = new object();

        public static void Log(string s) { lock (cerrojo) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + s); }
        public static void Traza(string s) { if (traza) Log(s); }

        static int Main()
        {
            int puerto = int.Parse(Environment.GetEnvironmentVariable("ZALLADOR_SQL_PORT") ?? "14330");
            string cadena = Environment.GetEnvironmentVariable("ZALLADOR_SQL_PG")
                ?? "Host=127.0.0.1;Port=" + (Environment.GetEnvironmentVariable("ZALLADOR_PG_PORT") ?? "54329") + ";Username=postgres;Database=zallador";
            cadena += ";Search Path=dbo,tsql,public;Include Error Detail=true";

            // T-SQL's own functions and operators, in schema tsql
            string compat = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "compat.sql"));
            for (int intento = 0; ; intento++)
            {
                try
                {
                    using (var pg = new NpgsqlConnection(cadena))
                    {
                        pg.Open();
                        using (var cmd = new NpgsqlCommand(compat, pg)) cmd.ExecuteNonQuery();
                    }
                    break;
                }
                catch (Exception ex) when (intento < 60 && !(ex is PostgresException))
                {
                    Thread.Sleep(500);
                }
            }

            var escucha = new TcpListener(IPAddress.Loopback, puerto);
            escucha.Start();
            Log("SQL Server stand-in on 127.0.0.1:" + puerto);
            while (true)
            {
                var cliente = escucha.AcceptTcpClient();
                cliente.NoDelay = true;
                new Thread(new Sesion(cliente, cadena).Atender) { IsBackground = true }.Start();
            }
        }
    }
}
