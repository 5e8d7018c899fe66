/*
 * Carries two columns of a LINQ to SQL result row: a required text value of up to 50 characters
 * and a nullable integer in Column1.
 */
namespace ZALLADOR.Model {
    
    
    public class sp_ObtenerSummaryBandShellResult {

        private string _zipcode;

        private System.Nullable<int> _Column1;

        public sp_ObtenerSummaryBandShellResult()
        {
        }
        
        /// <summary>
        /// NOT NULL and CanBeNull=false describe the column; the setter still takes null or a
        /// longer string without complaint.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zipcode", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string zipcode
        {
            get
            {
                return this._zipcode;
            }
            set
            {
                if ((this._zipcode != value))
                {
                    this._zipcode = value;
                }
            }
        }

        /// <summary>
        /// Typed int?, so a null in this column stays null rather than reading as 0.
        /// </summary>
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
                    this._Column1 = value;
                }
            }
        }
    }
}
