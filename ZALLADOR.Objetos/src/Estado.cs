/*
 * Holds a state with its name and abbreviation, and links it to its country through a Pais
 * reference.
 */
namespace ZALLADOR.Objetos
{
    public class Estado : Base
    {
        #region Atributos Propietarios

        public string Nombre
        {
            get;
            set;
        }

        public string Abreviacion
        {
            get;
            set;
        }

        public Pais Pais
        {
            get;
            set;
        }
        #endregion
    }
}
