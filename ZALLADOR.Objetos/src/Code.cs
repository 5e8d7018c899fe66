using System;
using System.Runtime.Serialization;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Promo code and the functions it applies to. Not a data contract: its base Base is a plain
    /// class, which a data contract cannot derive from.
    /// </summary>
    public class Code : Base
    {
        #region PROPIEDADES
        [DataMember]
        public string Codigo { get; set; }
        [DataMember]
        public int PromoCodeID { get; set; }
        [DataMember]
        public CodeFuncion[] CodigosFuncion { get; set; }
        #endregion
    }

    /// <summary>
    /// Promo code limits for one function.
    /// </summary>
    public class CodeFuncion : Base
    {
        #region PROPIEDADES
        [DataMember]
        public int CodeID { get; set; }
        [DataMember]
        public int FuncionID { get; set; }
        /// <summary>
        /// Contador counts the uses. MaximaPorFuncion caps the uses for the function.
        /// </summary>
        [DataMember]
        public int Contador { get; set; }
        [DataMember]
        public DateTime FechaInactivacion { get; set; }
        [DataMember]
        public Zona[] CodeZona { get; set; }
        /// <summary>
        /// When set, the code applies to every ticket and CodeZona is not read.
        /// </summary>
        [DataMember]
        public bool TodosLosTickets { get; set; }
        [DataMember]
        public int MaximaPorFuncion { get; set; }
        #endregion
    }
}
