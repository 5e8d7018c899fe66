/*
 * Data contracts for replies from a digital invoicing service. The single-document response and
 * the paged list response share one envelope: a result, error entries, success strings,
 * information entries and a haserrors flag. InformacionDocumento holds the document header, a
 * block of amounts, a parallel block with the VES suffix, and its line items as detalleDocumento.
 * Property names are lowercase or camelCase as written; under name-based deserialization, renaming
 * one changes which incoming field binds to it.
 */
using ZALLADOR.Model;
using System.Collections.Generic;

namespace ZALLADOR.Http.Responses.FacturacionDigital
{
    public class InfoDocumentxStrongIDResponse
    {
        public InformacionDocumento result { get; set; }
        public List<FacturacionDigitalError> errors { get; set; }
        public List<string> success { get; set; }
        public List<FacturacionDigitalInformation> information { get; set; }
        /// <summary>
        /// haserrors is set independently of errors, so the flag and the list can be read
        /// separately.
        /// </summary>
        public bool haserrors { get; set; }
    }
    public class InformacionDocumento
    {
        public string strongId { get; set; }
        public int id { get; set; }
        public string serie { get; set; }
        public string documenType { get; set; }
        public int number { get; set; }
        public int controlNumber { get; set; }
        public string emissionDate { get; set; }
        public string name { get; set; }
        public string fiscalRegistry { get; set; }
        public string address { get; set; }
        public string phone { get; set; }
        public string emailTo { get; set; }
        public string emailCc { get; set; }
        public string paymentType { get; set; }
        public string currency { get; set; }
        /// <summary>
        /// Each amount from previousBalance to grandTotal has a VES-suffixed counterpart further
        /// down, next to exchangeRate and conversionCurrency.
        /// </summary>
        public decimal previousBalance { get; set; }
        public decimal discount { get; set; }
        public decimal exemptAmount { get; set; }
        public decimal taxBase { get; set; }
        public decimal taxPercent { get; set; }
        public decimal taxAmount { get; set; }
        public decimal total { get; set; }
        /// <summary>
        /// The VES block has no counterpart for igtfPercentage, only for the igtf base and amount.
        /// </summary>
        public decimal igtfBaseAmount { get; set; }
        public decimal igtfPercentage { get; set; }
        public decimal igtfAmount { get; set; }
        public decimal grandTotal { get; set; }
        public string amountLetters { get; set; }
        public string conversionCurrency { get; set; }
        public decimal exchangeRate { get; set; }
        public decimal previousBalanceVES { get; set; }
        public decimal discountVES { get; set; }
        public decimal exemptAmountVES { get; set; }
        public decimal taxBaseVES { get; set; }
        public decimal taxPercentVES { get; set; }
        public decimal taxAmountVES { get; set; }
        public decimal totalVES { get; set; }
        public decimal igtfBaseAmountVES { get; set; }
        public decimal igtfAmountVES { get; set; }
        public decimal grandTotalVES { get; set; }
        public string amountLettersVES { get; set; }
        public string bcvMessage { get; set; }
        public string systemReference { get; set; }
        public string creditNoteText { get; set; }
        public string note1 { get; set; }
        public string note2 { get; set; }
        public string note3 { get; set; }
        public string sucursal { get; set; }
        public string seller { get; set; }
        public string paymentCurrency { get; set; }
        public string city { get; set; }
        /// <summary>
        /// accountNumber is the only nullable number in this class, so a missing value stays null
        /// instead of becoming 0.
        /// </summary>
        public int? accountNumber { get; set; }
        public CustomerTypeIdentificacion customerIdentificationType { get; set; }
        /// <summary>
        /// This is a non-nullable int, so a document with no affected document reads as 0 here.
        /// </summary>
        public int affectedDocumentNumber { get; set; }
        public string affectedDocumentType { get; set; }
        public string affectedDocumentSerie { get; set; }
        public string customerCategory { get; set; }
        public string documentCategory { get; set; }
        /// <summary>
        /// details stays null unless it is assigned or supplied in the input, so callers should not
        /// assume an empty list.
        /// </summary>
        public List<detalleDocumento> details { get; set; }
    }
    public class CustomerTypeIdentificacion
    {
        public int id { get; set; }
        public string description { get; set; }
        public string label { get; set; }
    }
    public class detalleDocumento
    {
        public string operationCode { get; set; }
        public string description { get; set; }
        public decimal quantity { get; set; }
        public decimal unitPrice { get; set; }
        public decimal amount { get; set; }
        public decimal taxAmount { get; set; }
        public decimal taxPercent { get; set; }
        public bool isExempt { get; set; }
    }
    /// <summary>
    /// Uses the same envelope as InfoDocumentxStrongIDResponse, but result holds a page of
    /// documents instead of one.
    /// </summary>
    public class ListarDocumentosResponse
    {
        public Data result { get; set; }
        public List<FacturacionDigitalError> errors { get; set; }
        public List<string> success { get; set; }
        public List<FacturacionDigitalInformation> information { get; set; }
        public bool haserrors { get; set; }
    }
    public class Data
    {
        public List<InformacionDocumento> data { get; set; }
        /// <summary>
        /// totalPages and currentPage describe the page returned; this type does not fix whether
        /// page numbering starts at 0 or 1.
        /// </summary>
        public int totalPages { get; set; }
        public int currentPage { get; set; }
    }
}
