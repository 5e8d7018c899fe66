/*
 * Carries the data for issuing one digital invoice. It holds the series, number, client and
 * contact fields and the payment type, two parallel sets of exempt, taxable, tax and total
 * amounts, currency and rate, notes, the IGTF amounts, a grand total and the line items.
 * DetalleFacturacionDigital describes each item.
 */
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
    public class FacturacionDigitalInput
    {
        public string SerieStrongId { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string FiscalRegistry { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string EmailTo { get; set; }
        public string EmailCc { get; set; }
        public string PaymentType { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal TaxBase { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxPercent { get; set; }
        public decimal Total { get; set; }
        /// <summary>
        /// These VES properties mirror ExemptAmount through Total as separate values; nothing here
        /// computes one set from the other.
        /// </summary>
        public decimal ExemptAmountVES { get; set; }
        public decimal TaxBaseVES { get; set; }
        public decimal TaxAmountVES { get; set; }
        public decimal TaxPercentVES { get; set; }
        public decimal TotalVES { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// ExchangeRate is an int, so it can hold only whole-number rates.
        /// </summary>
        public int ExchangeRate { get; set; }
        public string SystemReference { get; set; }
        public string CreditNoteText { get; set; }
        public string Note1 { get; set; }
        public string Note2 { get; set; }
        public string Note3 { get; set; }
        public decimal IGTFBaseAmount { get; set; }
        public decimal IGTFAmount { get; set; }
        public decimal IGTFPercentage { get; set; }
        /// <summary>
        /// GrandTotal is set on its own; nothing here adds the IGTF amount to Total.
        /// </summary>
        public decimal GrandTotal { get; set; }
        /// <summary>
        /// Line items of the invoice; null until assigned.
        /// </summary>
        public List<DetalleFacturacionDigital> Details { get; set; }


        public bool bAplicaPais { get; set; }
    }

    /// <summary>
    /// One line of the digital invoice: description, quantity, unit price, amount, tax amount and
    /// percent, an operation code, and IsExempt to mark exempt lines.
    /// </summary>
    public class DetalleFacturacionDigital
    {
        public string Description { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal Amount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxPercent { get; set; }
        public bool IsExempt { get; set; }
        public int OperationCode { get; set; }
    }
}
