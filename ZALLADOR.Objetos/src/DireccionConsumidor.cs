/*
 * Holds a consumer's postal address as plain strings: street, house, office or apartment, city,
 * state, zip code and country. Unlike Direccion, the city is stored as text and not as a linked
 * object.
 */
namespace ZALLADOR.Objetos
{
    public class DireccionConsumidor : Base
    {
        public string Calle
        {
            get;
            set;
        }

        public string CasaOficDepto
        {
            get;
            set;
        }

        public string Ciudad
        {
            get;
            set;
        }

        public string Estado
        {
            get;
            set;
        }

        public string ZipCode
        {
            get;
            set;
        }

        public string Pais
        {
            get;
            set;
        }
    }
}
