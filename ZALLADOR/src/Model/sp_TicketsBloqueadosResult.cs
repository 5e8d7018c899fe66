/*
 * Carries one nullable integer column of a LINQ to SQL result row in Column1, backed by _Column1
 * through Storage.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    public class sp_TicketsBloqueadosResult
    {
        private System.Nullable<int> _Column1;

        public sp_TicketsBloqueadosResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="", Storage="_Column1", DbType="Int")]
        public System.Nullable<int> Column1
        {
            get
            {
                return this._Column1;
            }
            set
            {
                if ((this._Column1 != value))
                {
                    // Runs only when the value changes under lifted comparison: null to 3 stores,
                    // 3 to 3 does not.
                    this._Column1 = value;
                }
            }
        }
    }
}
