/*
 * Redemption payloads. Canje groups a redemption date with a web purchase and its tickets.
 * CanjeTaquillaWeb adds a flag, an event ID and InfoBoletos, which splits ticket counts into
 * active and voided, each with a count and status text. The object members start as null.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Canje 
    {
        public DateTime FechaCanje { get; set; }

        public CompraWeb CompraWeb { get; set; } = null;

        public Boleto[] Boletos { get; set; } = null;
    }

    public class CanjeTaquillaWeb
    {
        public DateTime FechaCanje { get; set; }

        public CompraWeb CompraWeb { get; set; } = null;

        public Boleto[] Boletos { get; set; } = null;

        public bool esElrodex { get; set; }
        public int eventoid { get; set; }
        public InfoBoletos InfoBoletos { get; set; } = null;
    }
    public class InfoBoletos
    {
        public Activos BoletosActivos { get; set; }
        public Anulados BoletosAnulados { get; set; }
    }
    public class Activos
    {
        public int Cantidad { get; set; }
        public string StatusBoleto { get; set; }
    }
    public class Anulados
    {
        public int Cantidad { get; set; }
        public string StatusBoleto { get; set; }
    }
}
