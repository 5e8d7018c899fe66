/*
 * Maps rows of the dbo.MegaMenuGrupoSuscripcion table to objects for LINQ to SQL, with three
 * integer IDs and two names per row. Each Column attribute names a private field as its Storage,
 * so when LINQ to SQL fills an object from a row it writes that field directly rather than calling
 * the property setter.
 */
using System.Data.Linq.Mapping;
using System.Web;

namespace ZALLADOR.Model
{
    [Table(Name = "dbo.MegaMenuGrupoSuscripcion")]
    public class MegaMenuGrupoSuscripcion
    {
        /// <summary>
        /// The parameterless constructor lets LINQ to SQL create an instance before it fills the
        /// storage fields.
        /// </summary>
        public MegaMenuGrupoSuscripcion()
        {
        }

        private int _GrupoSuscripcionID;

        [Column(Storage = "_GrupoSuscripcionID", DbType = "Int NOT NULL")]
        public int GrupoSuscripcionID
        {
            get { return this._GrupoSuscripcionID; }
            set
            {
                // The setter assigns only when the value differs; no change notification is raised
                // either way.
                if (this._GrupoSuscripcionID != value)
                {
                    this._GrupoSuscripcionID = value;
                }
            }
        }

        private int _ProductorID;

        [Column(Storage = "_ProductorID", DbType = "Int NOT NULL")]
        public int ProductorID
        {
            get { return this._ProductorID; }
            set
            {
                if (this._ProductorID != value)
                {
                    this._ProductorID = value;
                }
            }
        }

        private int _PaisID;

        [Column(Storage = "_PaisID", DbType = "Int NOT NULL")]
        public int PaisID
        {
            get { return this._PaisID; }
            set
            {
                if (this._PaisID != value)
                {
                    this._PaisID = value;
                }
            }
        }

        private string _GrupoSuscripcionNombre;

        /// <summary>
        /// CanBeNull = false matches the NOT NULL column; this setter does not check the
        /// 50-character limit, so longer names are neither trimmed nor rejected here.
        /// </summary>
        [Column(Storage = "_GrupoSuscripcionNombre", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string GrupoSuscripcionNombre
        {
            get { return this._GrupoSuscripcionNombre; }
            set
            {
                if (this._GrupoSuscripcionNombre != value)
                {
                    this._GrupoSuscripcionNombre = value;
                }
            }
        }

        private string _ProductoraNombre;

        /// <summary>
        /// As with GrupoSuscripcionNombre, nothing in this setter checks the 150-character limit.
        /// </summary>
        [Column(Storage = "_ProductoraNombre", DbType = "VarChar(150) NOT NULL", CanBeNull = false)]
        public string ProductoraNombre
        {
            get { return this._ProductoraNombre; }
            set
            {
                if (this._ProductoraNombre != value)
                {
                    this._ProductoraNombre = value;
                }
            }
        }

    }
}
