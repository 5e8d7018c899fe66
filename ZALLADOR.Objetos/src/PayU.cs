/*
 * Builds the object graph for a PayU transaction request and for its reporting response. PayU is
 * the root: it sets language and command and wraps a merchant and a transaction. The transaction
 * links order, payer, card, extra parameters and payment details, and the order holds the amount
 * through AdditionalValuesPayU and Tx_ValuePayU. Member names such as TX_VALUE and
 * INSTALLMENTS_NUMBER are written as they appear in the request, so a serializer that keeps names
 * unchanged emits them exactly.
 */
namespace ZALLADOR.Objetos
{
    public class PayU
    {
        /// <summary>
        /// Fixes language to "es" and command to "SUBMIT_TRANSACTION", and copies istest into test.
        /// merchant and transaction stay null until the caller assigns them.
        /// </summary>
        public PayU(bool istest)
        {
            language = "es";
            command = "SUBMIT_TRANSACTION";
            test = istest;
        }
        public string language { get; set; }
        public string command { get; set; }
        public bool test { get; set; }
        public MerchantPayU merchant { get; set; }
        public TransactionPayU transaction { get; set; }
    }

    public class MerchantPayU
    {
        /// <summary>
        /// Fills apiKey and apiLogin with fixed strings. Any other values must be assigned after
        /// construction.
        /// </summary>
        public MerchantPayU()
        {
            apiKey = "YOUR_PAYU_API_KEY";
            apiLogin = "YOUR_PAYU_API_LOGIN";
        }
        public string apiKey { get; set; }
        public string apiLogin { get; set; }
    }

    public class AdditionalValuesPayU
    {
        public AdditionalValuesPayU()
        {
            
        }
        /// <summary>
        /// Upper-case name, so the serialized key matches the upper-case form.
        /// </summary>
        public Tx_ValuePayU TX_VALUE { get; set; }
    }

    public class Tx_ValuePayU
    {
        public Tx_ValuePayU()
        {
        }

        public decimal value { get; set; }
        public string currency { get; set; }
    }

    public class ExtraParametersPayU
    {
        public ExtraParametersPayU()
        {
            // Defaults to one installment, so a request that never sets it still sends 1.
            INSTALLMENTS_NUMBER = 1;
        }
        public int INSTALLMENTS_NUMBER { get; set; }
    }

    public class reportingResponsePayU
    {
        /// <summary>
        /// error starts empty instead of null. code and transactionResponse stay null until filled.
        /// </summary>
        public reportingResponsePayU()
        {
            error = string.Empty;
        }
        public string code { get; set; }
        public string error { get; set; }
        public TransactionResponsePayU transactionResponse { get; set; }
    }

    public class ExtraParametersResponsePayU
    {
        public ExtraParametersResponsePayU()
        { }
        public string entry { get; set; }
    }
    /// <summary>
    /// Holds creditCard and debitCard as separate members; a request normally fills the one that
    /// matches paymentMethod.
    /// </summary>
    public class TransactionPayU
    {
        public OrderPayU order { get; set; }
        public PayerPayU payer { get; set; }
        public CreditCardPayU creditCard { get; set; }
        public DebitCardPayU debitCard { get; set; }
        public ExtraParametersPayU extraParameters { get; set; }
        public string paymentMethod { get; set; }
        public string paymentCountry { get; set; }
        public string deviceSessionId { get; set; }
    }

    public class OrderPayU
    {
        public string accountId { get; set; }
        public string referenceCode { get; set; }
        public string description { get; set; }
        public string language { get; set; }
        public string signature { get; set; }
        public AdditionalValuesPayU additionalValues { get; set; }
        public buyerPayU buyer { get; set; }
    }

    public class buyerPayU
    {
        public string fullName { get; set; }
        public string emailAddress { get; set; }
        public string dniNumber { get; set; }
        public string contactPhone { get; set; }
    }

    /// <summary>
    /// Adds nothing to buyerPayU; the payer has the same name, email, document and phone fields.
    /// </summary>
    public class PayerPayU : buyerPayU
    {
    }

    public class CreditCardPayU
    {
        public string number { get; set; }
        public string securityCode { get; set; }
        public string expirationDate { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// Same four fields as CreditCardPayU, under its own type so a card can be placed under
    /// debitCard.
    /// </summary>
    public class DebitCardPayU : CreditCardPayU
    {
    }

    public class TransactionResponsePayU
    {
        /// <summary>
        /// A long, not an int, so order IDs above Int32.MaxValue still fit.
        /// </summary>
        public long orderId { get; set; }
        public string transactionId { get; set; }
        public string state { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public ExtraParametersResponsePayU extraParameters { get; set; }
    }
}
