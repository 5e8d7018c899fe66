// Stand-in for SQL Server (stubs/SqlServer): the TDS 7.4 wire format that this server reads and writes.
// Packets, the tokens of a reply, and the TYPE_INFO/values of parameters and columns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A message of the client, put together from its packets.</summary>
    class Mensaje
    {
        public byte Tipo;
        public byte Estado;
        public byte[] Datos;
    }

    static class TdsTipo
    {
        public const byte Batch = 0x01, Rpc = 0x03, Respuesta = 0x04, Atencion = 0x06, Tm = 0x0E, Login7 = 0x10, PreLogin = 0x12;
        // Data types
        public const byte IntN = 0x26, BitN = 0x68, DecimalN = 0x6A, NumericN = 0x6C, FltN = 0x6D, MoneyN = 0x6E, DateTimN = 0x6F,
            DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, DateTimeOffsetN = 0x2B, GuidN = 0x24,
            Int1 = 0x30, Bit = 0x32, Int2 = 0x34, Int4 = 0x38, DateTim4 = 0x3A, Flt4 = 0x3B, Money = 0x3C, DateTime = 0x3D, Flt8 = 0x3E, Money4 = 0x7A, Int8 = 0x7F,
            BigVarBinary = 0xA5, BigVarChar = 0xA7, BigBinary = 0xAD, BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF,
            Text = 0x23, Image = 0x22, NText = 0x63, Xml = 0xF1, Null = 0x1F;
    }

    /// <summary>Reads and writes the packets of one connection.</summary>
    class Canal
    {
        readonly NetworkStream red;
        public int TamanoPaquete = 4096;
        byte idPaquete;

        public Canal(NetworkStream red) { this.red = red; }

        void Leer(byte[] b, int n)
        {
            int leido = 0;
            while (leido < n)
            {
                int r = red.Read(b, leido, n - leido);
                if (r <= 0) throw new EndOfStreamException();
                leido += r;
            }
        }

        public Mensaje LeerMensaje()
        {
            var datos = new MemoryStream();
            var cab = new byte[8];
            Mensaje m = null;
            while (true)
            {
                Leer(cab, 8);
                int largo = (cab[2] << 8) | cab[3];
                var cuerpo = new byte[largo - 8];
                Leer(cuerpo, cuerpo.Length);
                if (m == null) m = new Mensaje { Tipo = cab[0], Estado = cab[1] };
                datos.Write(cuerpo, 0, cuerpo.Length);
                if ((cab[1] & 0x01) != 0) break;
            }
            m.Datos = datos.ToArray();
            return m;
        }

        public void Enviar(byte tipo, byte[] datos)
        {
            int max = TamanoPaquete - 8, pos = 0;
            do
            {
                int n = Math.Min(max, datos.Length - pos);
                var p = new byte[n + 8];
                p[0] = tipo;
                p[1] = (byte)(pos + n >= datos.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                // Bytes 4 and 5 of every header stay zero, whereas SQL Server puts the session's
                // SPID there.
                p[6] = ++idPaquete;
                Buffer.BlockCopy(datos, pos, p, 8, n);
                red.Write(p, 0, p.Length);
                pos += n;
            } while (pos < datos.Length);
            red.Flush();
        }
    }

    /// <summary>Reads the little-endian fields of a client message.</summary>
    class Lector
    {
        public readonly byte[] B;
        public int Pos;
        public Lector(byte[] b, int pos = 0) { B = b; Pos = pos; }
        public bool Fin => Pos >= B.Length;
        public byte U8() => B[Pos++];
        public ushort U16() { var v = BitConverter.ToUInt16(B, Pos); Pos += 2; return v; }
        public uint U32() { var v = BitConverter.ToUInt32(B, Pos); Pos += 4; return v; }
        public ulong U64() { var v = BitConverter.ToUInt64(B, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var v = new byte[n]; Buffer.BlockCopy(B, Pos, v, 0, n); Pos += n; return v; }
        public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(B, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => Ucs2(U8());
        public string UsVarChar() => Ucs2(U16());

        /// <summary>Skips ALL_HEADERS (TDS 7.2+) at the start of a batch, RPC or transaction request.</summary>
        public void SaltarEncabezados()
        {
            uint total = BitConverter.ToUInt32(B, Pos);
            // The headers are only skipped, so the transaction descriptor inside them is never
            // read, whereas SQL Server uses it to tie the request to the session's transaction.
            if (total >= 4 && total <= B.Length - Pos) Pos += (int)total;
        }
    }

    /// <summary>The type of a parameter as the client declared it.</summary>
    class TipoTds
    {
        public byte Tipo;
        public int Largo;       // declared length (bytes); 0xFFFF: (n)varchar(max)/varbinary(max)
        public byte Precision, Escala;
        public bool EsUnicode => Tipo == TdsTipo.NVarChar || Tipo == TdsTipo.NChar || Tipo == TdsTipo.NText;
        public bool EsTexto => EsUnicode || Tipo == TdsTipo.BigVarChar || Tipo == TdsTipo.BigChar || Tipo == TdsTipo.Text || Tipo == TdsTipo.Xml;
        public bool EsBinario => Tipo == TdsTipo.BigVarBinary || Tipo == TdsTipo.BigBinary || Tipo == TdsTipo.Image;
    }

    static class Valores
    {
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1), Base0001 = new DateTime(1, 1, 1);
        static readonly Encoding Latin1 = Encoding.Latin1;

        public static TipoTds LeerTipo(Lector l)
        {
            var t = new TipoTds { Tipo = l.U8() };
            switch (t.Tipo)
            {
                case TdsTipo.IntN: case TdsTipo.BitN: case TdsTipo.FltN: case TdsTipo.MoneyN: case TdsTipo.DateTimN: case TdsTipo.GuidN:
                    t.Largo = l.U8(); break;
                case TdsTipo.DecimalN: case TdsTipo.NumericN:
                    t.Largo = l.U8(); t.Precision = l.U8(); t.Escala = l.U8(); break;
                case TdsTipo.TimeN: case TdsTipo.DateTime2N: case TdsTipo.DateTimeOffsetN:
                    t.Escala = l.U8(); break;
                case TdsTipo.DateN: break;
                case TdsTipo.Int1: t.Largo = 1; break;
                case TdsTipo.Bit: t.Largo = 1; break;
                case TdsTipo.Int2: t.Largo = 2; break;
                case TdsTipo.Int4: case TdsTipo.Flt4: case TdsTipo.Money4: case TdsTipo.DateTim4: t.Largo = 4; break;
                case TdsTipo.Int8: case TdsTipo.Flt8: case TdsTipo.Money: case TdsTipo.DateTime: t.Largo = 8; break;
                case TdsTipo.BigVarBinary: case TdsTipo.BigBinary:
                    t.Largo = l.U16(); break;
                case TdsTipo.BigVarChar: case TdsTipo.BigChar: case TdsTipo.NVarChar: case TdsTipo.NChar:
                    // The five collation bytes are read and dropped; non-Unicode text is later
                    // decoded as Latin-1 whatever the collation says, whereas SQL Server uses the
                    // code page of the collation.
                    t.Largo = l.U16(); l.Bytes(5); break;
                case TdsTipo.Text: case TdsTipo.NText:
                    t.Largo = (int)l.U32(); l.Bytes(5); break;
                case TdsTipo.Image:
                    t.Largo = (int)l.U32(); break;
                case TdsTipo.Xml:
                    if (l.U8() != 0) { l.BVarChar(); l.BVarChar(); l.UsVarChar(); }
                    t.Largo = 0xFFFF; break;
                case TdsTipo.Null: break;
                default: throw new NotSupportedException("tipo TDS 0x" + t.Tipo.ToString("X2"));
            }
            return t;
        }

        static byte[] LeerPlp(Lector l)
        {
            ulong total = l.U64();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                uint n = l.U32();
                if (n == 0) break;
                ms.Write(l.B, l.Pos, (int)n); l.Pos += (int)n;
            }
            return ms.ToArray();
        }

        /// <summary>Reads a parameter's value; null for NULL.</summary>
        public static object LeerValor(Lector l, TipoTds t)
        {
            byte[] b;
            switch (t.Tipo)
            {
                case TdsTipo.Null: return null;
                case TdsTipo.Int1: return (short)l.U8();
                case TdsTipo.Bit: return l.U8() != 0;
                case TdsTipo.Int2: return (short)l.U16();
                case TdsTipo.Int4: return (int)l.U32();
                case TdsTipo.Int8: return (long)l.U64();
                case TdsTipo.Flt4: return (double)BitConverter.ToSingle(l.Bytes(4), 0);
                case TdsTipo.Flt8: return BitConverter.ToDouble(l.Bytes(8), 0);
                case TdsTipo.Money: case TdsTipo.Money4: case TdsTipo.DateTime: case TdsTipo.DateTim4:
                    return Fijo(l, t.Tipo, t.Largo);
                case TdsTipo.IntN: case TdsTipo.BitN: case TdsTipo.FltN: case TdsTipo.MoneyN: case TdsTipo.DateTimN: case TdsTipo.GuidN:
                    {
                        int n = l.U8();
                        if (n == 0) return null;
                        switch (t.Tipo)
                        {
                            case TdsTipo.IntN: return n == 1 ? (object)(short)l.U8() : n == 2 ? (object)(short)l.U16() : n == 4 ? (object)(int)l.U32() : (long)l.U64();
                            case TdsTipo.BitN: return l.U8() != 0;
                            case TdsTipo.FltN: return n == 4 ? (double)BitConverter.ToSingle(l.Bytes(4), 0) : BitConverter.ToDouble(l.Bytes(8), 0);
                            case TdsTipo.GuidN: return new Guid(l.Bytes(16));
                            case TdsTipo.MoneyN: return Fijo(l, TdsTipo.Money, n);
                            default: return Fijo(l, TdsTipo.DateTime, n);
                        }
                    }
                case TdsTipo.DecimalN: case TdsTipo.NumericN:
                    {
                        int n = l.U8();
                        if (n == 0) return null;
                        bool positivo = l.U8() == 1;
                        var m = l.Bytes(n - 1);
                        var entero = new System.Numerics.BigInteger(m, isUnsigned: true);
                        decimal d = (decimal)entero / (decimal)System.Numerics.BigInteger.Pow(10, t.Escala);
                        return positivo ? d : -d;
                    }
                case TdsTipo.DateN:
                    {
                        int n = l.U8();
                        if (n == 0) return null;
                        var d = l.Bytes(3);
                        return Base0001.AddDays(d[0] | d[1] << 8 | d[2] << 16);
                    }
                case TdsTipo.TimeN: case TdsTipo.DateTime2N: case TdsTipo.DateTimeOffsetN:
                    {
                        int n = l.U8();
                        if (n == 0) return null;
                        int bt = t.Escala <= 2 ? 3 : t.Escala <= 4 ? 4 : 5;
                        var tb = l.Bytes(bt);
                        long unidades = 0;
                        for (int i = bt - 1; i >= 0; i--) unidades = unidades << 8 | tb[i];
                        var hora = TimeSpan.FromTicks(unidades * (long)Math.Pow(10, 7 - t.Escala));
                        if (t.Tipo == TdsTipo.TimeN) return hora;
                        var d = l.Bytes(3);
                        var fecha = Base0001.AddDays(d[0] | d[1] << 8 | d[2] << 16) + hora;
                        // The offset is added to the UTC time and then dropped, so a plain
                        // DateTime comes back with no offset, whereas SQL Server keeps the offset
                        // as part of a datetimeoffset value.
                        if (t.Tipo == TdsTipo.DateTimeOffsetN) { short min = (short)l.U16(); return fecha.AddMinutes(min); }
                        return fecha;
                    }
                case TdsTipo.BigVarBinary: case TdsTipo.BigBinary: case TdsTipo.BigVarChar: case TdsTipo.BigChar: case TdsTipo.NVarChar: case TdsTipo.NChar: case TdsTipo.Xml:
                    if (t.Largo == 0xFFFF) b = LeerPlp(l);
                    else { int n = l.U16(); b = n == 0xFFFF ? null : l.Bytes(n); }
                    break;
                case TdsTipo.Text: case TdsTipo.NText: case TdsTipo.Image:
                    {
                        uint n = l.U32();
                        b = n == uint.MaxValue ? null : l.Bytes((int)n);
                        break;
                    }
                default: throw new NotSupportedException("tipo TDS 0x" + t.Tipo.ToString("X2"));
            }
            if (b == null) return null;
            if (t.EsBinario) return b;
            return t.EsUnicode || t.Tipo == TdsTipo.Xml ? Encoding.Unicode.GetString(b) : Latin1.GetString(b);
        }

        static object Fijo(Lector l, byte tipo, int n)
        {
            if (tipo == TdsTipo.Money || tipo == TdsTipo.Money4)
            {
                long v = n == 4 ? (int)l.U32() : ((long)(int)l.U32() << 32) | l.U32();
                return v / 10000m;
            }
            if (n == 4) { int dias = l.U16(); int min = l.U16(); return Base1900.AddDays(dias).AddMinutes(min); }
            int d = (int)l.U32(); uint tics = l.U32();
            return Base1900.AddDays(d).AddTicks((long)Math.Round(tics * 10000000m / 300m));
        }
    }

    /// <summary>Builds the tokens of one reply.</summary>
    class Escritor
    {
        public readonly MemoryStream Ms = new MemoryStream();
        public void U8(int v) => Ms.WriteByte((byte)v);
        public void U16(int v) { U8(v); U8(v >> 8); }
        public void U32(long v) { U16((int)(v & 0xFFFF)); U16((int)(v >> 16)); }
        public void U64(long v) { U32(v & 0xFFFFFFFF); U32(v >> 32); }
        public void Bytes(byte[] b) => Ms.Write(b, 0, b.Length);
        public void Ucs2(string s) => Bytes(Encoding.Unicode.GetBytes(s));
        public void BVarChar(string s) { U8(s.Length); Ucs2(s); }
        public void UsVarChar(string s) { U16(s.Length); Ucs2(s); }
        public long Largo => Ms.Length;
        public byte[] ToArray() => Ms.ToArray();

        public const ushort DoneMas = 0x01, DoneError = 0x02, DoneCuenta = 0x10, DoneAtencion = 0x20;
        // curcmd: SqlClient counts the rows of a DONE as affected unless its command is a SELECT (0xC1)
        public void Done(byte token, int estado, long filas, bool select = false) { U8(token); U16(estado); U16(select ? 0xC1 : 0xC5); U64(filas); }

        public void EnvChange(int tipo, byte[] nuevo, byte[] viejo)
        {
            U8(0xE3); U16(3 + nuevo.Length + viejo.Length); U8(tipo);
            U8(nuevo.Length); Bytes(nuevo); U8(viejo.Length); Bytes(viejo);
        }

        public void EnvChange(int tipo, string nuevo, string viejo)
        {
            U8(0xE3); U16(3 + 2 * (nuevo.Length + viejo.Length)); U8(tipo); BVarChar(nuevo); BVarChar(viejo);
        }

        public void Error(int numero, int clase, string mensaje, bool info = false)
        {
            var e = new Escritor();
            // The server name is fixed, the procedure name is empty, and the state and line number
            // are always 1, whereas SQL Server reports the real values for each error.
            e.U32(numero); e.U8(1); e.U8(clase); e.UsVarChar(mensaje); e.BVarChar("ZALLADOR"); e.BVarChar(""); e.U32(1);
            U8(info ? 0xAB : 0xAA); U16((int)e.Largo); Bytes(e.ToArray());
        }
    }
}
