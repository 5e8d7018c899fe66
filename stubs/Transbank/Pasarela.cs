// Stand-in for the Transbank Webpay servers behind both SDK stand-ins in this folder: it keeps,
// in this process, the transactions that initTransaction opens, answers getTransactionResult
// from the amount and order it was given, and nullifies only what it authorized. It talks to no
// server and declines every payment unless a test's own call has set Webpay.ApproveCharges (or,
// from another process, made the file approve-charges).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Webpay.Transbank.Library.Wsdl.Normal;
using Webpay.Transbank.Library.Wsdl.Nullify;

namespace Webpay.Transbank.Library
{
    internal static class Pasarela
    {
        internal static bool ApproveCharges;

        /// <summary>A test that drives the site from another process approves by creating the file
        /// approve-charges in the site's run folder (ZALLADOR_RUN, which ./start hands to the site).</summary>
        internal static bool ApprovedByFile()
        {
            string run = System.Environment.GetEnvironmentVariable("ZALLADOR_RUN");
            return !string.IsNullOrEmpty(run) && System.IO.File.Exists(System.IO.Path.Combine(run, "approve-charges"));
        }

        private class Transaccion
        {
            public string CommerceCode, BuyOrder, SessionId;
            public decimal Amount, Balance;
            public transactionResultOutput Result;
        }

        private static readonly ConcurrentDictionary<string, Transaccion> porToken = new ConcurrentDictionary<string, Transaccion>();

        internal static T Iniciar<T>(string commerceCode, decimal amount, string buyOrder, string sessionId, string urlReturn, string urlFinal)
            where T : wsInitTransactionOutput, new()
        {
            Uri ret, fin;
            if (amount <= 0) throw new ArgumentException("Invalid amount");
            if (string.IsNullOrEmpty(buyOrder) || buyOrder.Length > 26) throw new ArgumentException("Invalid buyOrder");
            if (sessionId != null && sessionId.Length > 61) throw new ArgumentException("Invalid sessionId");
            if (!Uri.TryCreate(urlReturn, UriKind.Absolute, out ret) || !Uri.TryCreate(urlFinal, UriKind.Absolute, out fin))
                throw new ArgumentException("Invalid return or final URL");

            byte[] bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            string token = string.Concat(bytes.Select(b => b.ToString("x2")));
            porToken[token] = new Transaccion { CommerceCode = commerceCode, BuyOrder = buyOrder, SessionId = sessionId, Amount = amount };
            // There is no payment form here: the browser goes straight back to urlReturn with
            // token_ws, where getTransactionResult gives the answer.
            return new T { token = token, url = urlReturn };
        }

        internal static T Resultado<T>(string token) where T : transactionResultOutput, new()
        {
            Transaccion t = Buscar(token);
            lock (t)
            {
                if (t.Result == null)
                {
                    // Approval is decided once, at the first result call for a token, from the
                    // flag or the file, and then kept; later calls return the same answer even if
                    // ApproveCharges has changed since.
                    bool aprobada = ApproveCharges || ApprovedByFile();
                    t.Balance = aprobada ? t.Amount : 0;
                    t.Result = new T
                    {
                        accountingDate = DateTime.UtcNow.ToString("MMdd", CultureInfo.InvariantCulture),
                        buyOrder = t.BuyOrder,
                        sessionId = t.SessionId,
                        transactionDate = DateTime.UtcNow,
                        VCI = aprobada ? "TSY" : "TSN",
                        detailOutput = new[]
                        {
                            new wsTransactionDetailOutput
                            {
                                amount = t.Amount,
                                buyOrder = t.BuyOrder,
                                commerceCode = t.CommerceCode,
                                authorizationCode = aprobada ? Codigo(token) : "000000",
                                paymentTypeCode = "VN",
                                responseCode = aprobada ? 0 : -1,
                                sharesAmount = 0,
                                sharesNumber = 0
                            }
                        }
                    };
                }
                if (t.Result is T) return (T)t.Result;
                T copia = new T();
                copia.accountingDate = t.Result.accountingDate;
                copia.buyOrder = t.Result.buyOrder;
                copia.sessionId = t.Result.sessionId;
                copia.transactionDate = t.Result.transactionDate;
                copia.VCI = t.Result.VCI;
                copia.detailOutput = t.Result.detailOutput;
                return copia;
            }
        }

        internal static bool Reconocer(string token)
        {
            Transaccion t;
            return token != null && porToken.TryGetValue(token, out t) && t.Result != null;
        }

        internal static nullificationOutput Anular(string authorizationCode, decimal authorizedAmount, string buyOrder, decimal nullifyAmount)
        {
            // Unlike Transbank, which also checks the commerce code, the match here is only on
            // buyOrder and authorization code among approved results held in this process, and the
            // first match wins.
            var par = porToken.FirstOrDefault(p => p.Value.Result != null && p.Value.BuyOrder == buyOrder
                && p.Value.Result.detailOutput[0].responseCode == 0
                && p.Value.Result.detailOutput[0].authorizationCode == authorizationCode);
            Transaccion t = par.Value;
            if (t == null) throw new InvalidOperationException("Transaction not found");
            lock (t)
            {
                if (authorizedAmount != t.Amount) throw new ArgumentException("Invalid authorizedAmount");
                if (nullifyAmount <= 0 || nullifyAmount > t.Balance) throw new ArgumentException("Invalid nullifyAmount");
                // Balance starts at the authorized amount, so repeated partial nullifications are
                // accepted until it reaches zero.
                t.Balance -= nullifyAmount;
                return new nullificationOutput
                {
                    authorizationCode = Codigo(par.Key + "|" + t.Balance.ToString(CultureInfo.InvariantCulture)),
                    authorizationDate = DateTime.UtcNow,
                    balance = t.Balance,
                    nullifiedAmount = nullifyAmount,
                    token = par.Key
                };
            }
        }

        private static Transaccion Buscar(string token)
        {
            Transaccion t;
            if (string.IsNullOrEmpty(token) || !porToken.TryGetValue(token, out t))
                throw new InvalidOperationException("Invalid token");
            return t;
        }

        /// <summary>Six-digit authorization code that follows from the text.</summary>
        private static string Codigo(string texto)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(texto));
                return (BitConverter.ToUInt32(h, 0) % 1000000).ToString("000000", CultureInfo.InvariantCulture);
            }
        }
    }
}
