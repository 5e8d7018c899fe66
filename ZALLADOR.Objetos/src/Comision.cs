/*
 * Commission value with a flag, EsPorcentual, that marks it as a percentage.
 */
namespace ZALLADOR.Objetos
{
    public class Comision : Base
    {
        #region ............. PROPIEDADES ..............

        public decimal Valor { get; set; }

        public bool EsPorcentual { get; set; }

        #endregion
    }
}
