/*
 * Carries two non-nullable integer columns, id and Statusid, of a LINQ to SQL result row; both
 * read 0 until loaded or assigned.
 */
namespace ZALLADOR.Model
{
    public class sp_TicketsConStatusResult
    {
        private int _id;

        private int _Statusid;

        public sp_TicketsConStatusResult()
        {
        }

         [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL")]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
		
		/// <summary>
		/// Mapped Int NOT NULL to plain int; a null in this column cannot be stored in the field.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Statusid", DbType="Int NOT NULL")]
		public int Statusid
		{
			get
			{
				return this._Statusid;
			}
			set
			{
				if ((this._Statusid != value))
				{
					this._Statusid = value;
				}
			}
		}
    }
}
