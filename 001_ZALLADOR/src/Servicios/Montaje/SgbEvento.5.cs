using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
    }
}
