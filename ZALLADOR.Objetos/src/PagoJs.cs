/*
 * Holds the data for a card payment and the result sent back. PagoJs carries user, channel and
 * card fields, membership IDs, a USD amount, and an error flag and message. PagoJsReturn reports a
 * transaction ID and error texts. Card data sits in public fields, while the other members are
 * properties.
 */
using System;

namespace ZALLADOR.Objetos
{   
    public class PagoJs
    {

        public int userid { get; set; }
        public int channelid { get; set; }

        public int drid;
        public string cardname;
        public string cardnumber;
        public string cardcode;
        public int consid;
        public string telephone;
        public string zipcode;
        public int month;
        public int year;
        public string culture;
        public int merchantid;
        public int functionid;

        public int MembresiaAdicionalID { get; set; }
        public int MembresiaID { get; set; }

        public bool Error { get; set; }
        
        public string MessageError { get; set; }

        public string BluesnapID { get; set; }

        public string TransactionID { get; set; }

        public decimal MontoUSD { set; get; }

        public string TransaccionMerchantId { set; get; }

        /// <summary>
        /// Sets MembresiaAdicionalID and MontoUSD to zero. Every other member keeps its type
        /// default: null strings, zero ints and Error false.
        /// </summary>
        public PagoJs()
        { 
            MembresiaAdicionalID = 0;
            MontoUSD = 0;
         }
    }


    public class PagoJsReturn
    {
        public int transaccionid;
        public bool IsError;
        public string ErrorClient;
        public string DescriptionError;
        public string MessageErrorPayeezy;
        public string detalleregistroid;
        /// <summary>
        /// ErrorClient and DescriptionError start as empty strings, so they can be read without a
        /// null check. MessageErrorPayeezy and detalleregistroid are not set and stay null.
        /// </summary>
        public PagoJsReturn()
        {
            transaccionid = 0;
            IsError = false;
            ErrorClient = String.Empty;
            DescriptionError = String.Empty;
        }
    }
}
