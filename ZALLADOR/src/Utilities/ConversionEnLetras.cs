/*
 * Spells a decimal amount as upper-case Spanish words, followed by its cents as a fraction of 100.
 * enletras rounds the amount and splits it, then passes the whole part to Convertir. Convertir
 * cuts that part at thousands, millions or billions: Grupo words the count of each scale through
 * Convertir again, and Resto appends the remainder. The cutting continues until Centenas writes
 * each part below 1000 from the three word tables.
 */
namespace ZALLADOR.Utilities
{
    using System;

    /// <summary>
    /// Escribe un monto en letras para la factura digital, por ejemplo "1234.5" da
    /// "MIL DOSCIENTOS TREINTA Y CUATRO CON 50/100".
    /// </summary>
    public class ConversionEnLetras
    {
        /// <summary>
        /// Indexed by value: each of 1 to 29 is a single word, so Centenas reads any remainder
        /// below 30 straight from here.
        /// </summary>
        private static readonly string[] unidades = { "", "UNO", "DOS", "TRES", "CUATRO", "CINCO", "SEIS", "SIETE", "OCHO", "NUEVE",
            "DIEZ", "ONCE", "DOCE", "TRECE", "CATORCE", "QUINCE", "DIECISEIS", "DIECISIETE", "DIECIOCHO", "DIECINUEVE",
            "VEINTE", "VEINTIUNO", "VEINTIDOS", "VEINTITRES", "VEINTICUATRO", "VEINTICINCO", "VEINTISEIS", "VEINTISIETE", "VEINTIOCHO", "VEINTINUEVE" };
        private static readonly string[] decenas = { "", "", "", "TREINTA", "CUARENTA", "CINCUENTA", "SESENTA", "SETENTA", "OCHENTA", "NOVENTA" };
        private static readonly string[] centenas = { "", "CIENTO", "DOSCIENTOS", "TRESCIENTOS", "CUATROCIENTOS", "QUINIENTOS", "SEISCIENTOS", "SETECIENTOS", "OCHOCIENTOS", "NOVECIENTOS" };

        /// <summary>
        /// El número llega como texto en la cultura actual; los centavos se redondean a dos
        /// cifras y se escriben como fracción de 100.
        /// </summary>
        public string enletras(string num)
        {
            // Math.Round takes a midpoint to the even cent: "2.005" becomes 2.00 and gives DOS CON
            // 00/100.
            decimal monto = Math.Round(decimal.Parse(num), 2);
            decimal entero = Math.Truncate(monto);
            // After rounding, the fraction has at most two decimals, so times 100 is a whole count
            // from 0 to 99.
            int centavos = (int)((monto - entero) * 100);
            string letras = entero == 0 ? "CERO" : Convertir(entero);
            return string.Format("{0} CON {1:00}/100", letras, centavos);
        }

        private static string Convertir(decimal valor)
        {
            if (valor < 1000)
                return Centenas((int)valor);
            if (valor < 1000000)
                return Grupo(Math.Truncate(valor / 1000), "MIL", "MIL") + Resto(valor % 1000);
            // Millions reach up to a million millions: 1,500,000,000 gives Grupo(1500), which is
            // MIL QUINIENTOS MILLONES.
            if (valor < 1000000000000m)
                return Grupo(Math.Truncate(valor / 1000000), "UN MILLON", "MILLONES") + Resto(valor % 1000000);
            return Grupo(Math.Truncate(valor / 1000000000000m), "UN BILLON", "BILLONES") + Resto(valor % 1000000000000m);
        }

        // "MIL" y no "UN MIL"; "VEINTIUN MIL", "UN MILLON", "DOS MILLONES".
        private static string Grupo(decimal cantidad, string singular, string plural)
        {
            if (cantidad == 1)
                return singular;
            string letras = Convertir(cantidad);
            // Shortens the count before the scale word: 21 gives VEINTIUN MIL and 101 gives CIENTO
            // UN MIL.
            if (letras.EndsWith("UNO"))
                letras = letras.Substring(0, letras.Length - 1);
            return letras + " " + plural;
        }

        private static string Resto(decimal valor)
        {
            // A zero remainder adds nothing, so 2000 gives DOS MIL with no trailing space.
            return valor == 0 ? string.Empty : " " + Convertir(valor);
        }

        private static string Centenas(int valor)
        {
            // Only exactly 100 is CIEN; 101 to 199 take CIENTO from the table, so 115 gives CIENTO
            // QUINCE.
            if (valor == 100)
                return "CIEN";
            string letras = centenas[valor / 100];
            int resto = valor % 100;
            if (resto == 0)
                return letras;
            string decena = resto < 30 ? unidades[resto]
                : decenas[resto / 10] + (resto % 10 == 0 ? string.Empty : " Y " + unidades[resto % 10]);
            // Below 100 the hundreds word is empty, so 45 gives just CUARENTA Y CINCO with no
            // leading space.
            return letras.Length == 0 ? decena : letras + " " + decena;
        }
    }
}
