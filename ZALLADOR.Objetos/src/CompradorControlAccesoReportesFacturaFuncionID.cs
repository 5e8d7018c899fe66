/*
 * Matches ControlAccesoReportes records by FacturaFuncionID alone, so rows sharing that value
 * count as duplicates; other fields, such as TicketID, are ignored.
 */
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{ 
    public class CompradorControlAccesoReportesFacturaFuncionID : IEqualityComparer<ControlAccesoReportes>
    {
        public bool Equals(ControlAccesoReportes x, ControlAccesoReportes y)
        {

            if (x.FacturaFuncionID == y.FacturaFuncionID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(ControlAccesoReportes obj)
        {
            return obj.FacturaFuncionID.GetHashCode();
        }
    }
}
