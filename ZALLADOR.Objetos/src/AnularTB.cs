using System;
using System.Runtime.Serialization;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Result of a payment void. Not a data contract: its base class Base is none, so it is
    /// serialized as a plain type, with the fields of Base.
    /// </summary>
    public class AnularTB : Base
    {
        [DataMember]
        public string authorizationCode;
        [DataMember]
        public DateTime authorizationDate;
        [DataMember]
        public decimal balance;
        [DataMember]
        public decimal nullifiedAmount;
        [DataMember]
        public string token;

        public AnularTB()
        {
            // Defaults to the current UTC time, never local time, until the response fills it in.
            authorizationDate = DateTime.UtcNow;
        }
    }
}
