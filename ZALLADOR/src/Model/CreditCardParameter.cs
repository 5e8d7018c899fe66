/*
 * Plain data holders for card payment requests and summary rows, with no logic beyond constructor
 * defaults. CreditCardParameter, CreditCardParameterChase and CreditCardParameterPayU each carry
 * card data, an amount, culture and buyer fields for a payment call. Each constructor presets
 * MerchantID to its own fixed value, so callers override it only when needed. SumRowDetail holds
 * one summary row, with every figure kept as a string.
 */
using ZALLADOR.Objetos;
using System.Web;

namespace ZALLADOR.Model
{
    public class CreditCardParameter
    {
        /// <summary>
        /// MerchantID starts at 1. The membership IDs of 0 and EsMembresia of false match what the
        /// fields would hold anyway.
        /// </summary>
        public CreditCardParameter()
        {
            MerchantID = 1;
            MembresiaAdicionalID = 0;
            MembresialID = 0;
            EsMembresia = false;
        }
        public string NumberCard { set; get; }
        public string Month { set; get; }
        public string Year { set; get; }
        /// <summary>
        /// Amount, AmountUSD and AmountString are set independently; nothing here keeps the numeric
        /// and text forms consistent.
        /// </summary>
        public decimal Amount { set; get; }
        public decimal AmountUSD { set; get; }
        public string AmountString { set; get; }
        public string CardHoldersName { set; get; }
        public string CardVerification { set; get; }
        public string Culture { set; get; }
        public string ISO { set; get; }
        public int MerchantID { set; get; }
        public int DetalleregistroID { set; get; }
        public string BuyOrderTransbank { set; get; }
        public string Telefono { get; set; }
        public string ZipCode { get; set; }
        public int PaisID { get; set; }
        public int UsuarioID { get; set; }
        public int ConsumidorID { get; set; }
        public int FuncionID { get; set; }
        public int CanalID { get; set; }
        public string Tickets { get; set; }
        public string street1 { get; set; }
        public string street2 { get; set; }
        public string postal_code { get; set; }
        public string city { get; set; }
        public string country { get; set; }
        public string state { get; set; }
        public string paymentCountry { get; set; }
        public string transaccionID { get; set; }
        public int MembresiaAdicionalID { set; get; }
        public int MembresialID { set; get; }
        public bool EsMembresia { set; get; }
        public string TransaccionMerchantId { set; get; }
    }

    /// <summary>
    /// All members are strings, so prices, quantities and totals arrive already formatted and are
    /// never parsed in this class.
    /// </summary>
    public class SumRowDetail
    {
        public string precio { get; set; }

        public string qty { get; set; }

        public string currency { set; get; }
        public string lastvalue { set; get; }

        public string hdsrID { get; set; }

        public string culture { get; set; }

        public string total { get; set; }
    }
        
    public class CreditCardParameterChase
    {
        /// <summary>
        /// MerchantID starts at 6 for this request type.
        /// </summary>
        public CreditCardParameterChase()
        {
            MerchantID = 6;
        }

        public string NumberCard { set; get; }
        /// <summary>
        /// Expiry is one string here, while the other two request classes split it into Month and
        /// Year.
        /// </summary>
        public string ExpDate { set; get; }
        public decimal Amount { set; get; }
        public string Telephone { get; set; }
        public string ZipCode { get; set; }
        public string AmountString { set; get; }
        public string CardHoldersName { set; get; }
        public string CardVerification { set; get; }
        public string Culture { set; get; }
        public string ISO { set; get; }
        public int MerchantID { set; get; }
        /// <summary>
        /// DetalleregistroID and ConsumidorID are strings here but ints in CreditCardParameter, so
        /// values moved between the two need conversion.
        /// </summary>
        public string DetalleregistroID { set; get; }
        public string ConsumidorID { get; set; }
        public string Mail { get; set; }
        public string paymentCountry { get; set; }
        public string Card { set; get; }
        public string TypePaid { get; set; }
        public string deviceSessionId { get; set; }
        public string EventName { get; set; }
        public string AccountPayUId { get; set; }
        public string MerchantPayUID { get; set; }
        public string transaccionID { get; set; }
        public int CountryID{ get; set; }
    }

    public class CreditCardParameterPayU
    {
        /// <summary>
        /// MerchantID starts at 4 for this request type.
        /// </summary>
        public CreditCardParameterPayU()
        {
            MerchantID = 4;
        }

        public string NumberCard { set; get; }
        public string Month { set; get; }
        public string Year { set; get; }
        public decimal Amount { set; get; }
        public string Telephone { get; set; }
        public string Rut { get; set; }
        public string AmountString { set; get; }
        public string CardHoldersName { set; get; }
        public string CardVerification { set; get; }
        public string Culture { set; get; }
        public string ISO { set; get; }
        public int MerchantID { set; get; }
        public string DetalleregistroID { set; get; }
        public string ConsumidorID { get; set; }
        public string Mail { get; set; }
        public string paymentCountry { get; set; }
        public string Card { set; get; }
        public string TypePaid { get; set; }
        public string deviceSessionId { get; set; }
        public string EventName { get; set; }
        public string AccountPayUId { get; set; }
        public string MerchantPayUID { get; set; }
        public int CountryID { get; set; }
        public int skin { get; set; }
    }
}
