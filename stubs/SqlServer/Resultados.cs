// Stand-in for SQL Server (stubs/SqlServer): PostgreSQL results sent back as SQL Server would send them
// (COLMETADATA, ROW, RETURNVALUE), PostgreSQL types mapped onto TDS types.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One column (or output value) as TDS describes it.</summary>
    class Columna
    {
        public string Nombre;
        public byte Tipo;       // IntN, BitN, DecimalN, FltN, DateTime2N, DateN, TimeN, NVarChar, GuidN, BigVarBinary
        public int Largo;       // IntN/FltN: bytes; NVarChar/BigVarBinary: max bytes or 0xFFFF
        public byte Precision = 38, Escala;

        static readonly byte[] Colacion = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        /// <summary>The TDS column for a PostgreSQL type name and the values it will carry.</summary>
        public static Columna DePostgres(string nombre, string tipoPg, int largoPg, int escalaPg, IEnumerable<object> valores)
        {
            var c = new Columna { Nombre = nombre };
            switch (tipoPg)
            {
                case "integer": c.Tipo = TdsTipo.IntN; c.Largo = 4; break;
                case "bigint": c.Tipo = TdsTipo.IntN; c.Largo = 8; break;
                case "smallint": c.Tipo = TdsTipo.IntN; c.Largo = 2; break;
                case "boolean": c.Tipo = TdsTipo.BitN; c.Largo = 1; break;
                case "real": case "double precision": c.Tipo = TdsTipo.FltN; c.Largo = 8; break;
                case "numeric": case "money":
                    c.Tipo = TdsTipo.DecimalN; c.Largo = 17;
                    c.Escala = (byte)(escalaPg >= 0 ? escalaPg : valores.OfType<decimal>().Select(EscalaDe).DefaultIfEmpty(0).Max());
                    break;
                case "timestamp without time zone": case "timestamp with time zone": c.Tipo = TdsTipo.DateTime2N; c.Escala = 7; break;
                case "date": c.Tipo = TdsTipo.DateN; break;
                case "time without time zone": case "interval": c.Tipo = TdsTipo.TimeN; c.Escala = 7; break;
                case "uuid": c.Tipo = TdsTipo.GuidN; c.Largo = 16; break;
                case "bytea": c.Tipo = TdsTipo.BigVarBinary; c.Largo = 0xFFFF; break;
                case "character varying": case "character": case "char":
                    c.Tipo = TdsTipo.NVarChar; c.Largo = largoPg > 0 && largoPg <= 4000 ? largoPg * 2 : 0xFFFF; break;
                default: c.Tipo = TdsTipo.NVarChar; c.Largo = 0xFFFF; break;
            }
            return c;
        }

        static int EscalaDe(decimal d) => (decimal.GetBits(d)[3] >> 16) & 0xFF;

        public void EscribirTipo(Escritor e)
        {
            e.U8(Tipo);
            switch (Tipo)
            {
                case TdsTipo.IntN: case TdsTipo.BitN: case TdsTipo.FltN: case TdsTipo.GuidN: e.U8(Largo); break;
                case TdsTipo.DecimalN: e.U8(17); e.U8(Precision); e.U8(Escala); break;
                case TdsTipo.DateTime2N: case TdsTipo.TimeN: e.U8(Escala); break;
                case TdsTipo.DateN: break;
                case TdsTipo.NVarChar: e.U16(Largo); e.Bytes(Colacion); break;
                case TdsTipo.BigVarBinary: e.U16(Largo); break;
            }
        }

        static void Plp(Escritor e, byte[] b)
        {
            e.U64(b.Length);
            if (b.Length > 0) { e.U32(b.Length); e.Bytes(b); }
            e.U32(0);
        }

        public void EscribirValor(Escritor e, object v)
        {
            if (v == null || v is DBNull)
            {
                if (Largo == 0xFFFF) e.U64(-1);
                else if (Tipo == TdsTipo.NVarChar || Tipo == TdsTipo.BigVarBinary) e.U16(0xFFFF);
                else e.U8(0);
                return;
            }
            switch (Tipo)
            {
                case TdsTipo.IntN:
                    {
                        long n = Convert.ToInt64(v);
                        e.U8(Largo);
                        if (Largo == 1) e.U8((int)n); else if (Largo == 2) e.U16((int)n); else if (Largo == 4) e.U32(n); else e.U64(n);
                        break;
                    }
                case TdsTipo.BitN: e.U8(1); e.U8(Convert.ToBoolean(v) ? 1 : 0); break;
                case TdsTipo.FltN: e.U8(8); e.Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                case TdsTipo.DecimalN:
                    {
                        decimal d = Math.Round(Convert.ToDecimal(v), Escala);
                        var entero = new System.Numerics.BigInteger(Math.Abs(d) * (decimal)Math.Pow(10, Escala));
                        var b = new byte[16];
                        entero.ToByteArray(isUnsigned: true).CopyTo(b, 0);
                        e.U8(17); e.U8(d < 0 ? 0 : 1); e.Bytes(b);
                        break;
                    }
                case TdsTipo.DateTime2N:
                    {
                        DateTime f = v is DateTimeOffset o ? o.DateTime : (DateTime)v;
                        e.U8(8); Tiempo(e, f.TimeOfDay.Ticks); Dias(e, f);
                        break;
                    }
                case TdsTipo.DateN:
                    e.U8(3); Dias(e, v is DateOnly d1 ? d1.ToDateTime(TimeOnly.MinValue) : (DateTime)v); break;
                case TdsTipo.TimeN:
                    {
                        long t = v is TimeSpan ts ? ts.Ticks : v is TimeOnly to ? to.Ticks : ((DateTime)v).TimeOfDay.Ticks;
                        e.U8(5); Tiempo(e, t);
                        break;
                    }
                case TdsTipo.GuidN: e.U8(16); e.Bytes(((Guid)v).ToByteArray()); break;
                case TdsTipo.BigVarBinary:
                    Plp(e, (byte[])v); break;
                case TdsTipo.NVarChar:
                    {
                        var b = Encoding.Unicode.GetBytes(Texto(v));
                        if (Largo == 0xFFFF) Plp(e, b);
                        else { e.U16(b.Length); e.Bytes(b); }
                        break;
                    }
            }
        }

        static string Texto(object v) => v switch
        {
            string s => s,
            char ch => ch.ToString(),
            bool b => b ? "1" : "0",
            IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
            _ => v.ToString()
        };

        static void Tiempo(Escritor e, long ticks) { e.U32(ticks & 0xFFFFFFFF); e.U8((int)(ticks >> 32)); }
        static void Dias(Escritor e, DateTime f) { int d = (int)(f.Date - DateTime.MinValue).TotalDays; e.U8(d); e.U8(d >> 8); e.U8(d >> 16); }

        /// <summary>COLMETADATA for a result set.</summary>
        public static void Metadatos(Escritor e, IList<Columna> cols)
        {
            e.U8(0x81); e.U16(cols.Count);
            foreach (var c in cols)
            {
                e.U32(0); e.U16(0x0001 | 0x0008); c.EscribirTipo(e); e.BVarChar(c.Nombre);
            }
        }

        public static void Fila(Escritor e, IList<Columna> cols, object[] fila)
        {
            e.U8(0xD1);
            for (int i = 0; i < cols.Count; i++) cols[i].EscribirValor(e, fila[i]);
        }

        /// <summary>RETURNVALUE of an output parameter (or of the return value).</summary>
        public void ValorDeRetorno(Escritor e, int ordinal, object v)
        {
            e.U8(0xAC); e.U16(ordinal); e.BVarChar(Nombre); e.U8(0x01); e.U32(0); e.U16(0x0001);
            EscribirTipo(e); EscribirValor(e, v);
        }

        /// <summary>The TDS column for an output parameter, from the type the client declared.</summary>
        public static Columna DeParametro(string nombre, TipoTds t)
        {
            var c = new Columna { Nombre = nombre };
            switch (t.Tipo)
            {
                case TdsTipo.IntN: case TdsTipo.Int1: case TdsTipo.Int2: case TdsTipo.Int4: case TdsTipo.Int8:
                    c.Tipo = TdsTipo.IntN; c.Largo = t.Largo == 1 ? 1 : t.Largo; break;
                case TdsTipo.BitN: case TdsTipo.Bit: c.Tipo = TdsTipo.BitN; c.Largo = 1; break;
                case TdsTipo.FltN: case TdsTipo.Flt4: case TdsTipo.Flt8: c.Tipo = TdsTipo.FltN; c.Largo = 8; break;
                case TdsTipo.DecimalN: case TdsTipo.NumericN: c.Tipo = TdsTipo.DecimalN; c.Precision = t.Precision; c.Escala = t.Escala; break;
                case TdsTipo.MoneyN: case TdsTipo.Money: c.Tipo = TdsTipo.DecimalN; c.Precision = 19; c.Escala = 4; break;
                case TdsTipo.DateN: c.Tipo = TdsTipo.DateN; break;
                case TdsTipo.TimeN: c.Tipo = TdsTipo.TimeN; c.Escala = 7; break;
                case TdsTipo.DateTimN: case TdsTipo.DateTime: case TdsTipo.DateTime2N: case TdsTipo.DateTimeOffsetN: c.Tipo = TdsTipo.DateTime2N; c.Escala = 7; break;
                case TdsTipo.GuidN: c.Tipo = TdsTipo.GuidN; c.Largo = 16; break;
                default:
                    if (t.EsBinario) { c.Tipo = TdsTipo.BigVarBinary; c.Largo = 0xFFFF; }
                    else { c.Tipo = TdsTipo.NVarChar; c.Largo = 0xFFFF; }
                    break;
            }
            return c;
        }
    }
}
