namespace ZALLADOR.Objetos
{
    public class Enums
    {
        /// <summary>
        /// Status of a membership invoice; a sale is stored with StatusID 4.
        /// </summary>
        public enum Status_Membersia
        {
            Vendido = 4
        }
    }
}
