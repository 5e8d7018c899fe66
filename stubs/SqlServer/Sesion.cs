// Stand-in for SQL Server (stubs/SqlServer): one client connection. Pre-login (no encryption), login,
// SQL batches, RPC (sp_executesql, or a stored procedure by name) and transaction manager requests; each
// statement runs on this connection's own PostgreSQL connection, inside one PostgreSQL transaction
// while the client holds one.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    class Variable
    {
        public string Nombre;
        public TipoTds Tipo;
        public object Valor;
        public bool Salida;
        public int Ordinal;
    }

    class Sesion
    {
        readonly TcpClient cliente;
        readonly string cadenaPg;
        Canal canal;
        NpgsqlConnection pg;
        NpgsqlTransaction tx;
        long idTx;
        readonly Contexto ctx = new Contexto();

        public Sesion(TcpClient cliente, string cadenaPg) { this.cliente = cliente; this.cadenaPg = cadenaPg; }

        public void Atender()
        {
            try
            {
                canal = new Canal(cliente.GetStream());
                while (true)
                {
                    Mensaje m;
                    try { m = canal.LeerMensaje(); } catch (IOException) { break; }
                    var e = new Escritor();
                    if ((m.Estado & 0x08) != 0 && m.Tipo != TdsTipo.PreLogin && m.Tipo != TdsTipo.Login7)
                    {   // the pool hands the connection to a new user: what the last one left open is rolled back
                        if (tx != null) { tx.Rollback(); tx = null; ctx.EnTransaccion = false; }
                        e.EnvChange(18, new byte[0], new byte[0]);
                    }
                    switch (m.Tipo)
                    {
                        case TdsTipo.PreLogin: PreLogin(e); break;
                        case TdsTipo.Login7: Login(m, e); break;
                        case TdsTipo.Batch: Batch(m, e); break;
                        case TdsTipo.Rpc: Rpc(m, e); break;
                        case TdsTipo.Tm: Tm(m, e); break;
                        case TdsTipo.Atencion: e.Done(0xFD, Escritor.DoneAtencion, 0); break;
                        default: e.Error(50000, 20, "message type " + m.Tipo + " not supported"); e.Done(0xFD, Escritor.DoneError, 0); break;
                    }
                    canal.Enviar(TdsTipo.Respuesta, e.ToArray());
                }
            }
            catch (Exception ex) { Servidor.Log("connection ended: " + ex); }
            finally
            {
                try { tx?.Rollback(); } catch { }
                pg?.Dispose();
                cliente.Dispose();
            }
        }

        void PreLogin(Escritor e)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
            var opciones = new (byte, byte[])[]
            {
                (0, new byte[] { 16, 0, 0, 0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[4]), (4, new byte[] { 0 })
            };
            int pos = opciones.Length * 5 + 1;
            foreach (var (tok, datos) in opciones)
            {
                e.U8(tok); e.U8(pos >> 8); e.U8(pos); e.U8(datos.Length >> 8); e.U8(datos.Length);
                pos += datos.Length;
            }
            e.U8(0xFF);
            foreach (var (_, datos) in opciones) e.Bytes(datos);
        }

        void Login(Mensaje m, Escritor e)
        {
            var l = new Lector(m.Datos);
            int tamano = BitConverter.ToInt32(m.Datos, 8);
            int offBase = BitConverter.ToUInt16(m.Datos, 68), lenBase = BitConverter.ToUInt16(m.Datos, 70);
            string baseDatos = Encoding.Unicode.GetString(m.Datos, offBase, lenBase * 2);
            pg = new NpgsqlConnection(cadenaPg);
            pg.Open();
            ctx.Catalogo = Catalogo.Cargar(pg);

            e.EnvChange(1, baseDatos.Length > 0 ? baseDatos : "zallador", "master");
            e.EnvChange(7, new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[0]);
            e.EnvChange(2, "us_english", "");
            var ack = new Escritor();
            ack.U8(1); ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 16, 0, 0, 0 });
            e.U8(0xAD); e.U16((int)ack.Largo); e.Bytes(ack.ToArray());
            if (tamano >= 512 && tamano <= 32767) canal.TamanoPaquete = tamano;
            e.EnvChange(4, canal.TamanoPaquete.ToString(), "4096");
            e.Done(0xFD, 0, 0);
        }

        // ---------------------------------------------------------------- transactions
        static byte[] Descriptor(long id) => BitConverter.GetBytes(id);

        void Comenzar(Escritor e, IsolationLevel nivel = IsolationLevel.ReadCommitted)
        {
            if (tx != null) return;
            tx = pg.BeginTransaction(nivel);
            ctx.EnTransaccion = true;
            e.EnvChange(8, Descriptor(++idTx), new byte[0]);
        }

        void Terminar(Escritor e, bool confirmar)
        {
            if (tx == null) return;
            try { if (confirmar) tx.Commit(); else tx.Rollback(); }
            finally
            {
                tx.Dispose(); tx = null; ctx.EnTransaccion = false;
                e.EnvChange(confirmar ? 9 : 10, new byte[0], Descriptor(idTx));
            }
        }

        void Tm(Mensaje m, Escritor e)
        {
            var l = new Lector(m.Datos);
            l.SaltarEncabezados();
            int tipo = l.U16();
            try
            {
                switch (tipo)
                {
                    case 5:
                        {
                            int iso = l.U8();
                            Comenzar(e, iso == 3 || iso == 5 ? IsolationLevel.RepeatableRead : iso == 4 ? IsolationLevel.Serializable : IsolationLevel.ReadCommitted);
                            break;
                        }
                    case 7: case 8:
                        {
                            if (!l.Fin) l.BVarChar();
                            int flags = l.Fin ? 0 : l.U8();
                            Terminar(e, tipo == 7);
                            if ((flags & 1) != 0) Comenzar(e);
                            break;
                        }
                    case 9: tx?.Save("s" + l.BVarChar().GetHashCode().ToString("x")); break;
                    default: throw new ErrorSql(8509, "transaction manager request " + tipo + " not supported");
                }
                e.Done(0xFD, 0, 0);
            }
            catch (Exception ex) { Fallo(e, ex, 0xFD); }
        }

        // ---------------------------------------------------------------- requests
        void Batch(Mensaje m, Escritor e)
        {
            var l = new Lector(m.Datos);
            l.SaltarEncabezados();
            string sql = l.Ucs2((m.Datos.Length - l.Pos) / 2);
            var vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
            Ejecutar(sql, vars, e, 0xFD);
        }

        void Rpc(Mensaje m, Escritor e)
        {
            var l = new Lector(m.Datos);
            l.SaltarEncabezados();
            while (true)
            {
                int largo = l.U16();
                string nombre = largo == 0xFFFF ? null : l.Ucs2(largo);
                int id = largo == 0xFFFF ? l.U16() : 0;
                l.U16();
                var pars = new List<Variable>();
                while (!l.Fin && l.B[l.Pos] != 0xFF && l.B[l.Pos] != 0x80)
                {
                    var v = new Variable { Nombre = l.BVarChar() };
                    v.Salida = (l.U8() & 0x01) != 0;
                    v.Tipo = Valores.LeerTipo(l);
                    v.Valor = Valores.LeerValor(l, v.Tipo);
                    v.Ordinal = pars.Count;
                    pars.Add(v);
                }
                bool mas = !l.Fin;
                if (mas) l.Pos++;
                int retorno = 0;
                bool bien;
                var vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
                foreach (var v in pars) if (v.Nombre.Length > 0) vars[v.Nombre] = v;
                if (id == 10 || (nombre != null && nombre.Trim('[', ']').EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase)))
                {
                    Servidor.Traza("RPC sp_executesql " + string.Join(", ", pars.Skip(1).Select(p => p.Nombre + "=" + Mostrar(p.Valor))));
                    bien = Ejecutar((string)pars[0].Valor, vars, e, 0xFF);
                }
                else if (nombre != null)
                {
                    Servidor.Traza("RPC " + nombre + " " + string.Join(", ", pars.Select(p => p.Nombre + "=" + Mostrar(p.Valor))));
                    var s = new Sentencia { Tipo = "exec", Funcion = ctx.Catalogo.BuscarFuncion(nombre) };
                    foreach (var p in pars)
                    {
                        string n = p.Nombre.Length > 0 ? p.Nombre : "@" + p.Ordinal;
                        vars[n] = p;
                        s.Variables.Add(n);
                        s.Argumentos.Add(new Argumento { Nombre = p.Nombre.Length > 0 ? p.Nombre.Substring(1) : null, Expresion = "$" + s.Variables.Count, Salida = p.Salida ? n : null });
                    }
                    try
                    {
                        if (s.Funcion == null) throw new ErrorSql(2812, "Could not find stored procedure '" + nombre + "'.");
                        retorno = Llamar(s, vars, e, 0xFF);
                        bien = true;
                    }
                    catch (Exception ex) { Fallo(e, ex, 0xFF); bien = false; }
                }
                else
                {
                    e.Error(50000, 16, "RPC procedure id " + id + " not supported"); bien = false;
                }
                e.U8(0x79); e.U32(retorno);
                foreach (var p in pars.Where(p => p.Salida))
                    Columna.DeParametro(p.Nombre, p.Tipo).ValorDeRetorno(e, p.Ordinal, p.Valor);
                e.Done(0xFE, (mas ? Escritor.DoneMas : 0) | (bien ? 0 : Escritor.DoneError), 0);
                if (!mas) break;
            }
        }

        static string Mostrar(object v) => v == null ? "NULL" : v is string s ? "'" + (s.Length > 200 ? s.Substring(0, 200) + "..." : s) + "'" : v is byte[] b ? "0x(" + b.Length + ")" : v is DateTime d ? d.ToString("o") : Convert.ToString(v, CultureInfo.InvariantCulture);

        /// <summary>Runs the statements of a batch; false after an error (which ends the batch).</summary>
        bool Ejecutar(string sql, Dictionary<string, Variable> vars, Escritor e, byte tokenDone)
        {
            Servidor.Traza("T-SQL: " + sql);
            bool alguno = false;
            try
            {
                foreach (var toks in Traductor.Dividir(sql))
                {
                    var s = Traductor.Traducir(toks, ctx);
                    switch (s.Tipo)
                    {
                        case "nada": continue;
                        case "begin": Comenzar(e); e.Done(tokenDone, Escritor.DoneMas, 0); break;
                        case "commit": Terminar(e, true); e.Done(tokenDone, Escritor.DoneMas, 0); break;
                        case "rollback": Terminar(e, false); e.Done(tokenDone, Escritor.DoneMas, 0); break;
                        case "exec":
                            {
                                int r = Llamar(s, vars, e, tokenDone);
                                if (s.Retorno != null) Asignar(vars, s.Retorno, r);
                                break;
                            }
                        default: Consulta(s, vars, e, tokenDone); break;
                    }
                    alguno = true;
                }
            }
            catch (Exception ex)
            {
                Fallo(e, ex, tokenDone);
                return false;
            }
            if (!alguno || tokenDone == 0xFD) e.Done(tokenDone, 0, 0);
            return true;
        }

        void Fallo(Escritor e, Exception ex, byte tokenDone)
        {
            int numero = 50000;
            string msj = ex.Message;
            if (ex is ErrorSql es) numero = es.Numero;
            else if (ex is PostgresException pe)
            {
                msj = pe.MessageText;
                switch (pe.SqlState)
                {
                    case "23505": numero = 2627; msj = "Violation of UNIQUE KEY constraint '" + pe.ConstraintName + "'. " + pe.MessageText; break;
                    case "23503": numero = 547; msj = "The statement conflicted with the FOREIGN KEY constraint \"" + pe.ConstraintName + "\". " + pe.MessageText; break;
                    case "23502": numero = 515; msj = "Cannot insert the value NULL into column '" + pe.ColumnName + "'. " + pe.MessageText; break;
                    case "22001": numero = 8152; msj = "String or binary data would be truncated. " + pe.MessageText; break;
                    case "42P01": numero = 208; msj = "Invalid object name. " + pe.MessageText; break;
                    case "42703": numero = 207; msj = "Invalid column name. " + pe.MessageText; break;
                    case "22012": numero = 8134; msj = "Divide by zero error encountered."; break;
                    case "P0001": numero = 50000; break;
                }
            }
            else if (!(ex is NpgsqlException)) msj = ex.GetType().Name + ": " + ex.Message;
            Servidor.Log("error " + numero + ": " + msj + (ex is ErrorSql || ex is PostgresException ? "" : "\n" + ex.StackTrace));
            e.Error(numero, 16, msj);
            e.Done(tokenDone, Escritor.DoneError, 0);
        }

        static void Asignar(Dictionary<string, Variable> vars, string nombre, object valor)
        {
            if (vars.TryGetValue(nombre, out var v)) v.Valor = valor is DBNull ? null : valor;
        }

        // ---------------------------------------------------------------- PostgreSQL
        NpgsqlCommand Comando(string sql, List<string> nombres, Dictionary<string, Variable> vars)
        {
            var cmd = new NpgsqlCommand(sql, pg, tx);
            foreach (var n in nombres)
            {
                if (!vars.TryGetValue(n, out var v)) throw new ErrorSql(137, "Must declare the scalar variable \"" + n + "\".");
                cmd.Parameters.Add(Parametro(v));
            }
            return cmd;
        }

        static NpgsqlParameter Parametro(Variable v)
        {
            var t = v.Tipo;
            NpgsqlDbType tipo;
            object valor = v.Valor;
            switch (t.Tipo)
            {
                case TdsTipo.IntN: case TdsTipo.Int1: case TdsTipo.Int2: case TdsTipo.Int4: case TdsTipo.Int8:
                    tipo = t.Largo <= 2 ? NpgsqlDbType.Smallint : t.Largo == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Bigint; break;
                case TdsTipo.BitN: case TdsTipo.Bit: tipo = NpgsqlDbType.Boolean; break;
                case TdsTipo.DecimalN: case TdsTipo.NumericN: case TdsTipo.MoneyN: case TdsTipo.Money: case TdsTipo.Money4: tipo = NpgsqlDbType.Numeric; break;
                case TdsTipo.FltN: case TdsTipo.Flt4: case TdsTipo.Flt8: tipo = NpgsqlDbType.Double; break;
                case TdsTipo.DateN: tipo = NpgsqlDbType.Date; break;
                case TdsTipo.TimeN: tipo = NpgsqlDbType.Time; break;
                case TdsTipo.DateTimN: case TdsTipo.DateTime: case TdsTipo.DateTim4: case TdsTipo.DateTime2N: case TdsTipo.DateTimeOffsetN: tipo = NpgsqlDbType.Timestamp; break;
                case TdsTipo.GuidN: tipo = NpgsqlDbType.Uuid; break;
                case TdsTipo.Null: tipo = NpgsqlDbType.Unknown; break;
                default: tipo = t.EsBinario ? NpgsqlDbType.Bytea : NpgsqlDbType.Text; break;
            }
            if (valor != null && tipo == NpgsqlDbType.Smallint) valor = Convert.ToInt16(valor);
            if (valor != null && tipo == NpgsqlDbType.Integer) valor = Convert.ToInt32(valor);
            if (valor != null && tipo == NpgsqlDbType.Bigint) valor = Convert.ToInt64(valor);
            if (valor is DateTime d && d.Kind != DateTimeKind.Unspecified) valor = DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
            return new NpgsqlParameter { NpgsqlDbType = tipo, Value = valor ?? DBNull.Value };
        }

        /// <summary>Reads a whole result: its columns and rows.</summary>
        static (List<Columna>, List<object[]>) Leer(NpgsqlDataReader r)
        {
            var filas = new List<object[]>();
            while (r.Read())
            {
                var f = new object[r.FieldCount];
                for (int i = 0; i < f.Length; i++)
                    f[i] = r.IsDBNull(i) ? null : r.GetDataTypeName(i) == "time without time zone" ? r.GetFieldValue<TimeSpan>(i) : r.GetValue(i);
                filas.Add(f);
            }
            var esquema = r.GetColumnSchema();
            var cols = new List<Columna>();
            for (int i = 0; i < r.FieldCount; i++)
            {
                var c = esquema[i];
                string tipo = r.GetDataTypeName(i);
                int p = tipo.IndexOf('(');
                if (p > 0) tipo = tipo.Substring(0, p).Trim();
                int k = i;
                string nombre = r.GetName(i) == "?column?" ? "" : r.GetName(i);
                cols.Add(Columna.DePostgres(nombre, tipo, c.ColumnSize ?? -1, c.NumericScale ?? -1, filas.Select(x => x[k])));
            }
            return (cols, filas);
        }

        void Consulta(Sentencia s, Dictionary<string, Variable> vars, Escritor e, byte tokenDone)
        {
            Servidor.Traza("  PG: " + s.Sql);
            using (var cmd = Comando(s.Sql, s.Variables, vars))
            using (var r = cmd.ExecuteReader())
            {
                var (cols, filas) = Leer(r);
                r.Close();
                long afectadas = r.RecordsAffected;
                if (s.Identidad)
                {
                    if (filas.Count > 0) ctx.UltimaIdentidad = filas[filas.Count - 1][0];
                }
                else if (cols.Count > 0)
                {
                    Columna.Metadatos(e, cols);
                    foreach (var f in filas) Columna.Fila(e, cols, f);
                    afectadas = filas.Count;
                }
                ctx.UltimasFilas = Math.Max(afectadas, 0);
                e.Done(tokenDone, Escritor.DoneCuenta | Escritor.DoneMas, ctx.UltimasFilas, cols.Count > 0 && !s.Identidad);
            }
        }

        /// <summary>Calls the PostgreSQL function of a stored procedure; its result set goes to the client,
        /// its OUT parameters to the output variables. Returns the procedure's return value.</summary>
        int Llamar(Sentencia s, Dictionary<string, Variable> vars, Escritor e, byte tokenDone)
        {
            var f = s.Funcion;
            var args = new List<string>();
            foreach (var a in s.Argumentos)
            {
                if (a.Nombre == null) { args.Add(a.Expresion); continue; }
                int i = Array.FindIndex(f.Argumentos, x => string.Equals(x, a.Nombre, StringComparison.OrdinalIgnoreCase));
                if (i < 0)
                {
                    if (a.Salida != null || a.Nombre.Equals("RETURN_VALUE", StringComparison.OrdinalIgnoreCase)) continue;
                    throw new ErrorSql(8145, "@" + a.Nombre + " is not a parameter for procedure " + f.Nombre + ".");
                }
                if (f.Modos[i] == 'o' || f.Modos[i] == 't') continue;
                args.Add("\"" + f.Argumentos[i] + "\" => " + a.Expresion);
            }
            string llamada = "dbo.\"" + f.Nombre + "\"(" + string.Join(", ", args) + ")";
            bool conjunto = f.DevuelveConjunto || f.TieneSalidas;
            string sql = conjunto ? "SELECT * FROM " + llamada : "SELECT " + llamada;
            Servidor.Traza("  PG: " + sql);
            int retorno = 0;
            using (var cmd = Comando(sql, s.Variables, vars))
            using (var r = cmd.ExecuteReader())
            {
                var (cols, filas) = Leer(r);
                if (f.DevuelveConjunto)
                {
                    Columna.Metadatos(e, cols);
                    foreach (var fila in filas) Columna.Fila(e, cols, fila);
                    e.Done(tokenDone, Escritor.DoneCuenta | Escritor.DoneMas, filas.Count, true);
                    ctx.UltimasFilas = filas.Count;
                }
                else if (f.TieneSalidas)
                {
                    if (filas.Count > 0)
                        for (int i = 0; i < cols.Count; i++)
                        {
                            if (cols[i].Nombre.Equals("return_value", StringComparison.OrdinalIgnoreCase)) { retorno = Convert.ToInt32(filas[0][i] ?? 0); continue; }
                            var a = s.Argumentos.FirstOrDefault(x => x.Salida != null && string.Equals(x.Nombre, cols[i].Nombre, StringComparison.OrdinalIgnoreCase));
                            if (a != null) Asignar(vars, a.Salida, filas[0][i]);
                        }
                    e.Done(tokenDone, Escritor.DoneMas, 0);
                }
                else
                {
                    object v = filas.Count > 0 ? filas[0][0] : null;
                    if (v is int || v is short || v is long) retorno = Convert.ToInt32(v);
                    e.Done(tokenDone, Escritor.DoneMas, 0);
                }
            }
            return retorno;
        }
    }
}
