/*
 * Plain data holders with settable properties and no logic: one carries an id, a name and a date
 * kept as a string; the other pairs a funcion_id with a code string.
 */
using System.Web;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;

namespace ZALLADOR.Servicios.Montaje
{
    public class FuncionControlAccesso
    {
        public FuncionControlAccesso() { }

        public int id { get; set; }
        public string nombre { get; set; }
        public string fecha { get; set; }
    }

    public class FuncionCodigos
    {
        public int funcion_id { get; set; }
        public string codigo { get; set; }
    }
}
