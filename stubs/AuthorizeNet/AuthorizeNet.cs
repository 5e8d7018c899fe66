// Stand-in for the Authorize.Net .NET SDK (AuthorizeNet, not served by NuGet): only the members
// the project calls. It talks to no server. createTransactionController checks the card number,
// expiry and amount of the request, and declines every charge unless a test's own call has set
// ApiOperationBase's ApproveCharges (or, from another process, made the file approve-charges).
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AuthorizeNet.Api.Contracts.V1;

namespace AuthorizeNet
{
    /// <summary>
    /// Holds only a name, while the SDK's Environment also carries the gateway addresses that
    /// requests are posted to.
    /// </summary>
    public class Environment
    {
        public static readonly Environment SANDBOX = new Environment("SANDBOX");
        public static readonly Environment PRODUCTION = new Environment("PRODUCTION");

        private Environment(string name) { Name = name; }

        public string Name { get; private set; }
    }
}

namespace AuthorizeNet.Api.Contracts.V1
{
    public enum ItemChoiceType { transactionKey }
    public enum transactionTypeEnum { authCaptureTransaction }
    public enum messageTypeEnum { Ok, Error }

    public class merchantAuthenticationType
    {
        public string name { get; set; }
        public ItemChoiceType ItemElementName { get; set; }
        public object Item { get; set; }
    }

    public class creditCardType
    {
        public string cardNumber { get; set; }
        public string expirationDate { get; set; }
        public string cardCode { get; set; }
    }

    public class customerAddressType
    {
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string zip { get; set; }
    }

    public class paymentType
    {
        public object Item { get; set; }
    }

    public class transactionRequestType
    {
        public string transactionType { get; set; }
        public decimal amount { get; set; }
        public paymentType payment { get; set; }
        public customerAddressType billTo { get; set; }
    }

    public class ANetApiRequest
    {
    }

    public class createTransactionRequest : ANetApiRequest
    {
        public transactionRequestType transactionRequest { get; set; }
    }

    public class messagesTypeMessage
    {
        public string code { get; set; }
        public string text { get; set; }
    }

    public class messagesType
    {
        public messageTypeEnum resultCode { get; set; }
        public messagesTypeMessage[] message { get; set; }
    }

    public class ANetApiResponse
    {
        public messagesType messages { get; set; }
    }

    public class transactionResponseMessage
    {
        public string code { get; set; }
        public string description { get; set; }
    }

    public class transactionResponseError
    {
        public string errorCode { get; set; }
        public string errorText { get; set; }
    }

    public class transactionResponse
    {
        public string responseCode { get; set; }
        public string transId { get; set; }
        public transactionResponseMessage[] messages { get; set; }
        public transactionResponseError[] errors { get; set; }
    }

    public class createTransactionResponse : ANetApiResponse
    {
        public transactionResponse transactionResponse { get; set; }
    }
}

namespace AuthorizeNet.Api.Controllers.Bases
{
    /// <summary>
    /// Environment and credentials are process-wide, whatever the type arguments.
    /// </summary>
    internal static class Shared
    {
        internal static Environment RunEnvironment;
        internal static merchantAuthenticationType MerchantAuthentication;
        internal static bool ApproveCharges;

        /// <summary>A test that drives the site from another process approves by creating the file
        /// approve-charges in the site's run folder (ZALLADOR_RUN, which ./start hands to the site).</summary>
        internal static bool ApprovedByFile()
        {
            string run = System.Environment.GetEnvironmentVariable("ZALLADOR_RUN");
            return !string.IsNullOrEmpty(run) && System.IO.File.Exists(System.IO.Path.Combine(run, "approve-charges"));
        }
    }

    public abstract class ApiOperationBase<TQ, TS> where TQ : ANetApiRequest where TS : ANetApiResponse
    {
        public static Environment RunEnvironment
        {
            get { return Shared.RunEnvironment; }
            set { Shared.RunEnvironment = value; }
        }

        public static merchantAuthenticationType MerchantAuthentication
        {
            get { return Shared.MerchantAuthentication; }
            set { Shared.MerchantAuthentication = value; }
        }

        /// <summary>Set only by tests: while false, every valid charge is declined.</summary>
        public static bool ApproveCharges
        {
            get { return Shared.ApproveCharges || Shared.ApprovedByFile(); }
            set { Shared.ApproveCharges = value; }
        }

        private readonly TQ request;
        private TS response;

        protected ApiOperationBase(TQ request)
        {
            if (request == null) throw new ArgumentNullException("request");
            this.request = request;
        }

        public void Execute()
        {
            if (RunEnvironment == null) throw new InvalidOperationException("RunEnvironment is not set.");
            response = Answer(request);
        }

        public TS GetApiResponse()
        {
            return response;
        }

        protected abstract TS Answer(TQ request);
    }
}

namespace AuthorizeNet.Api.Controllers
{
    using AuthorizeNet.Api.Controllers.Bases;

    public class createTransactionController : ApiOperationBase<createTransactionRequest, createTransactionResponse>
    {
        public createTransactionController(createTransactionRequest request) : base(request) { }

        /// <summary>
        /// The SDK's controller returns the gateway's reply, but here Answer decides alone. It
        /// checks in order the amount, a Luhn-valid number of 12 to 19 digits, the expiry and then
        /// ApproveCharges, and the first failure sets the error, so a zero amount with a bad card
        /// gives error 5.
        /// </summary>
        protected override createTransactionResponse Answer(createTransactionRequest request)
        {
            transactionRequestType tr = request.transactionRequest;
            creditCardType card = tr == null || tr.payment == null ? null : tr.payment.Item as creditCardType;
            string number = card == null ? string.Empty : new string((card.cardNumber ?? string.Empty).Where(char.IsDigit).ToArray());

            string error = null, text = null;
            DateTime expira;
            if (tr == null || tr.amount <= 0) { error = "5"; text = "A valid amount is required."; }
            else if (!LuhnValid(number)) { error = "6"; text = "The credit card number is invalid."; }
            else if (!TryExpiry(card.expirationDate, out expira)) { error = "7"; text = "The credit card expiration date is invalid."; }
            else if (expira <= DateTime.UtcNow.Date) { error = "8"; text = "The credit card has expired."; }
            else if (!ApproveCharges) { error = "2"; text = "This transaction has been declined."; }

            var tresp = new transactionResponse();
            var resp = new createTransactionResponse { transactionResponse = tresp };
            if (error == null)
            {
                // The transaction id follows from the request: the same charge gives the same id.
                string seed = number + "|" + card.expirationDate + "|" + tr.amount.ToString(CultureInfo.InvariantCulture) + "|" + (tr.billTo == null ? "" : tr.billTo.zip);
                byte[] hash;
                using (SHA256 sha = SHA256.Create()) hash = sha.ComputeHash(Encoding.UTF8.GetBytes(seed));
                // The SDK gets transId from the gateway. Here the first four hash bytes, read as
                // an unsigned integer, modulo 9,000,000,000 plus 1,000,000,000, always give a
                // ten-digit id.
                tresp.transId = (BitConverter.ToUInt32(hash, 0) % 9000000000L + 1000000000L).ToString(CultureInfo.InvariantCulture);
                tresp.responseCode = "1";
                tresp.messages = new[] { new transactionResponseMessage { code = "1", description = "This transaction has been approved." } };
                resp.messages = new messagesType { resultCode = messageTypeEnum.Ok, message = new[] { new messagesTypeMessage { code = "I00001", text = "Successful." } } };
            }
            else
            {
                tresp.transId = "0";
                tresp.responseCode = error == "2" ? "2" : "3";
                tresp.errors = new[] { new transactionResponseError { errorCode = error, errorText = text } };
                resp.messages = new messagesType { resultCode = messageTypeEnum.Error, message = new[] { new messagesTypeMessage { code = "E00027", text = "The transaction was unsuccessful." } } };
            }
            return resp;
        }

        /// <summary>Takes MM/YY, MMYY, MM/YYYY or YYYY-MM; the card is good through the month's end.</summary>
        private static bool TryExpiry(string value, out DateTime firstDayAfter)
        {
            firstDayAfter = DateTime.MinValue;
            string v = (value ?? string.Empty).Trim();
            string mes, anio;
            if (v.Length == 7 && v[4] == '-') { anio = v.Substring(0, 4); mes = v.Substring(5); }
            else { v = v.Replace("/", string.Empty); if (v.Length != 4 && v.Length != 6) return false; mes = v.Substring(0, 2); anio = v.Substring(2); }
            int m, y;
            if (!int.TryParse(mes, out m) || !int.TryParse(anio, out y) || m < 1 || m > 12 || y < 0) return false;
            if (anio.Length == 2) y += 2000;
            if (y < 1 || y > 9998) return false;
            firstDayAfter = new DateTime(y, m, 1).AddMonths(1);
            return true;
        }

        private static bool LuhnValid(string digits)
        {
            if (digits.Length < 12 || digits.Length > 19) return false;
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 1) { d *= 2; if (d > 9) d -= 9; }
                sum += d;
            }
            return sum % 10 == 0;
        }
    }
}
