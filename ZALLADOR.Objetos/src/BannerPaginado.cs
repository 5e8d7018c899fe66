/*
 * One page of country banners with the total page count, marked as a data contract whose two
 * members are both serialized.
 */
using System.Runtime.Serialization;

namespace ZALLADOR.Objetos
{
    [DataContract]
    public class BannerPaginado
    {
        [DataMember]
        public BannerPais[] banners { get; set; }
        [DataMember]
        public int CantidadPaginas { get; set; }
    }
}
