using System;
using System.Runtime.Serialization;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Result of a payment void. Data contract, so only the fields marked as members are
    /// serialized.
    /// </summary>
    [DataContract]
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
