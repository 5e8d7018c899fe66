/*
 * Carries one row of a query result holding a price, a stage id and two short text values, each
 * mapped to a column by LINQ to SQL attributes whose Storage points at the private fields. All
 * four columns are nullable, so a missing value arrives as null.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;

namespace ZALLADOR.Model
{
	public class PrecioPorSeccionResult
	{
		
		private System.Nullable<decimal> _precio;
		
		private System.Nullable<int> _etapaid;

        private string _zona;
        private string _color;

        public PrecioPorSeccionResult()
		{
		}
		
		/// <summary>
		/// The column type has precision 18 and scale 0, so values read from it are whole numbers
		/// of up to 18 digits.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_precio", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> precio
		{
			get
			{
				return this._precio;
			}
			set
			{
				if ((this._precio != value))
				{
					this._precio = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_etapaid", DbType="Int")]
		public System.Nullable<int> etapaid
		{
			get
			{
				return this._etapaid;
			}
			set
			{
				if ((this._etapaid != value))
				{
					this._etapaid = value;
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_zona", DbType = "VarChar(100)")]
        public string zona
        {
            get
            {
                return this._zona;
            }
            set
            {
                if ((this._zona != value))
                {
                    this._zona = value;
                }
            }
        }

        /// <summary>
        /// VarChar(10) limits the column to ten characters, but the property itself enforces no
        /// length.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_color", DbType = "VarChar(10)")]
        public string color
        {
            get
            {
                return this._color;
            }
            set
            {
                if ((this._color != value))
                {
                    this._color = value;
                }
            }
        }
    }
}
#pragma warning restore 1591
