/*
 * Maps a two-column result row, an integer ID and a name, onto properties whose ColumnAttribute
 * points LINQ to SQL at the private fields.
 */
using System.Data;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    public class DashBoardObtenerVideoPorProductoraEmpresaResult
    {
        private int _ID;
        private string _Nombre;

        public DashBoardObtenerVideoPorProductoraEmpresaResult() { }

        /// <summary>
        /// Int NOT NULL maps to plain int, which cannot hold null, so an instance that was never
        /// loaded or assigned reads 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", DbType = "Int NOT NULL")]
        public int ID
        {
            get { return _ID; }
            set {
                if ((_ID != value))
                {
                    this._ID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Nombre", DbType = "VarChar(100)")]
        public string Nombre
        {
            get { return _Nombre; }
            set {
                if ((_Nombre != value))
                {
                    this._Nombre = value;
                }
            }
        }
    }
}
