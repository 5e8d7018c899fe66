// Stand-in for the Payeezy (First Data) client Clifton.Payment.Gateway.PayeezyGateway, which
// NuGet does not serve: a plain gateway with only the members the project calls. It talks to no
// server. It checks the card, expiry, security code and amount of each purchase, and declines
// every charge unless a test's own call has set ApproveCharges (or, from another process, made
// the file approve-charges).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Clifton.Payment.Gateway
{
    public enum PayeezyEnvironment
    {
        Test,
        Live
    }

    public class PayeezyGateway
    {
        /// <summary>Set only by tests: while false, every valid charge is declined.</summary>
        public static bool ApproveCharges;

        /// <summary>A test that drives the site from another process approves by creating the file
        /// approve-charges in the site's run folder (ZALLADOR_RUN, which ./start hands to the site).</summary>
        internal static bool ApprovedByFile()
        {
            string run = System.Environment.GetEnvironmentVariable("ZALLADOR_RUN");
            return !string.IsNullOrEmpty(run) && System.IO.File.Exists(System.IO.Path.Combine(run, "approve-charges"));
        }

        // Own numbering, except Approved = 100, which the callers compare with.
        public enum BankResponseCode
        {
            Approved = 100,
            DeclinedInvalidVoiceAuthorizationReferenceNumber = 301,
            NotSufficientFunds = 302,
            ExceedsWithdrawalOrActivityAmountLimit = 303,
            NoInvestmentAccountOfType = 304,
            ExpiredCard = 305,
            FormatError = 306,
            NotALegalTenderCard = 307,
            RestrictedCard = 308,
            SecurityViolation = 309,
            InvalidExpirationDate = 310
        }

        public enum GatewayResponseCode
        {
            Normal = 0,
            InvalidCreditCardNumber = 22,
            InvalidAmount = 26
        }

        public enum MethodType
        {
            Credit_Card
        }

        public enum TransactionType
        {
            Purchase
        }

        public enum TransactionStatus
        {
            Approved,
            Declined
        }

        public class ErrorMessage
        {
            public string Code { get; set; }
            public string Description { get; set; }
        }

        public class Response
        {
            public string Amount { get; set; }
            public string BankMessage { get; set; }
            public string BankResponseCode { get; set; }
            public string CorrelationId { get; set; }
            public string Currency { get; set; }
            public List<ErrorMessage> ErrorMessages { get; set; }
            public string GatewayMessage { get; set; }
            public string GatewayResponseCode { get; set; }
            public string MethodType { get; set; }
            public string TransactionId { get; set; }
            public string TransactionStatus { get; set; }
            public string TransactionTag { get; set; }
            public string TransactionType { get; set; }
            public string ValidationStatus { get; set; }
            public PayeezyGateway.BankResponseCode? ParsedBankResponseCode { get; set; }
            public PayeezyGateway.GatewayResponseCode? ParsedGatewayResponseCode { get; set; }
            public PayeezyGateway.MethodType? ParsedMethodType { get; set; }
            public PayeezyGateway.TransactionStatus? ParsedTransactionStatus { get; set; }
            public PayeezyGateway.TransactionType? ParsedTransactionType { get; set; }
        }

        private readonly string apiKey;
        private readonly PayeezyEnvironment environment;

        /// <summary>
        /// apiSecret and token are dropped, and apiKey and environment only feed the identifier
        /// hash, whereas the Payeezy API needs the key, secret and token to authorize each request.
        /// </summary>
        public PayeezyGateway(string apiKey, string apiSecret, string token, PayeezyEnvironment environment)
        {
            this.apiKey = apiKey;
            this.environment = environment;
        }

        public Response CreditCardPurchase(string cardNumber, string expirationMonth, string expirationYear,
            string amount, string cardHoldersName, string cardVerificationValue, string reference)
        {
            var r = new Response
            {
                Amount = amount,
                Currency = "USD",
                MethodType = "credit_card",
                TransactionType = "purchase",
                ParsedMethodType = MethodType.Credit_Card,
                ParsedTransactionType = TransactionType.Purchase,
                ErrorMessages = new List<ErrorMessage>()
            };
            string card = new string((cardNumber ?? string.Empty).Where(char.IsDigit).ToArray());
            decimal value;
            int month, year;
            bool validDate = int.TryParse(expirationMonth, out month) && int.TryParse(expirationYear, out year)
                && month >= 1 && month <= 12 && (expirationYear.Length == 2 || expirationYear.Length == 4);
            year = validDate ? int.Parse(expirationYear) : 0;
            if (year < 100) year += 2000;

            BankResponseCode code = BankResponseCode.Approved;
            // Unlike the real client, whose answer comes from Payeezy, these checks run in this
            // order and the first failure decides. An amount of "0" with a bad card gives
            // FormatError with InvalidAmount only.
            if (!decimal.TryParse(amount, NumberStyles.Number, CultureInfo.InvariantCulture, out value) || value <= 0)
                code = Fail(r, BankResponseCode.FormatError, GatewayResponseCode.InvalidAmount, "Invalid amount");
            else if (!LuhnValid(card))
                code = Fail(r, BankResponseCode.DeclinedInvalidVoiceAuthorizationReferenceNumber, GatewayResponseCode.InvalidCreditCardNumber, "Invalid card number");
            else if (!validDate)
                code = Fail(r, BankResponseCode.InvalidExpirationDate, GatewayResponseCode.Normal, "Invalid expiration date");
            else if (new DateTime(year, month, 1).AddMonths(1) <= DateTime.UtcNow.Date)
                code = Fail(r, BankResponseCode.ExpiredCard, GatewayResponseCode.Normal, "The card has expired");
            else if (string.IsNullOrEmpty(cardVerificationValue) || !cardVerificationValue.All(char.IsDigit)
                || cardVerificationValue.Length < 3 || cardVerificationValue.Length > 4)
                code = Fail(r, BankResponseCode.SecurityViolation, GatewayResponseCode.Normal, "Invalid card security code");
            else if (!ApproveCharges && !ApprovedByFile())
                code = Fail(r, BankResponseCode.NotSufficientFunds, GatewayResponseCode.Normal, null);

            // Identifiers follow from the request, so the same purchase gives the same ids.
            string hash = Hash(apiKey + "|" + environment + "|" + reference + "|" + card + "|" + amount);
            // Payeezy assigns these identifiers itself, but here they come from slices of the hex
            // hash, declined purchases included. TransactionId takes characters 0 to 9, the tag
            // reads characters 10 to 17 as a number, and CorrelationId takes characters 18 to 29.
            r.TransactionId = "ET" + hash.Substring(0, 10).ToUpperInvariant();
            r.TransactionTag = Convert.ToInt64(hash.Substring(10, 8), 16).ToString(CultureInfo.InvariantCulture);
            r.CorrelationId = hash.Substring(18, 12);
            r.BankResponseCode = ((int)code).ToString(CultureInfo.InvariantCulture);
            r.ParsedBankResponseCode = code;
            if (code == BankResponseCode.Approved)
            {
                r.BankMessage = "Approved";
                r.TransactionStatus = "approved";
                r.ParsedTransactionStatus = TransactionStatus.Approved;
                r.ValidationStatus = "success";
                r.GatewayResponseCode = "00";
                r.ParsedGatewayResponseCode = GatewayResponseCode.Normal;
                r.GatewayMessage = "Transaction Normal";
            }
            return r;
        }

        private static BankResponseCode Fail(Response r, BankResponseCode code, GatewayResponseCode gateway, string error)
        {
            r.BankMessage = code.ToString();
            r.TransactionStatus = "declined";
            r.ParsedTransactionStatus = TransactionStatus.Declined;
            r.ValidationStatus = error == null ? "success" : "failed";
            r.GatewayResponseCode = ((int)gateway).ToString("00", CultureInfo.InvariantCulture);
            r.ParsedGatewayResponseCode = gateway;
            r.GatewayMessage = gateway == GatewayResponseCode.Normal ? "Transaction Normal" : gateway.ToString();
            if (error != null)
                r.ErrorMessages.Add(new ErrorMessage { Code = ((int)code).ToString(CultureInfo.InvariantCulture), Description = error });
            return code;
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

        private static string Hash(string text)
        {
            using (SHA256 sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }
    }
}
