/*
 * Carries one wide row of a LINQ to SQL result: 27 columns made of an ID, a date-time, a Money
 * amount, twenty-one text values and three further integer IDs. Only four columns,
 * Tarjetahabiente, ErrorMessages, Codigo and telefono, may be null; every other one is mapped NOT
 * NULL, and the value-typed ones use plain int, DateTime or decimal. Storage ties each column to
 * its private field, so loading fills fields directly. The class derives nothing: the Parsed
 * columns are stored as loaded, not computed from other fields.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    public class sp_transaccionesSinRegistroResult
    {
        /// <summary>
        /// Plain int from an Int NOT NULL column; LINQ to SQL reports an error for a row with null
        /// here instead of substituting 0.
        /// </summary>
        private int _ID;
        
        /// <summary>
        /// Non-nullable DateTime, so a new instance holds DateTime.MinValue here until a row is
        /// loaded or a value assigned.
        /// </summary>
        private System.DateTime _Fecha;
        
        /// <summary>
        /// VarChar(18) NOT NULL; the 18-character limit belongs to the column, and the setter
        /// stores a longer or null string as given.
        /// </summary>
        private string _NumeroTarjeta;
        
        /// <summary>
        /// One of only four nullable string columns here; the others are ErrorMessages, Codigo and
        /// telefono.
        /// </summary>
        private string _Tarjetahabiente;
        
        /// <summary>
        /// Money NOT NULL maps to plain decimal, starting at 0m; SQL Server money keeps four
        /// decimal places, all of which fit in decimal without rounding.
        /// </summary>
        private decimal _Monto;
        
        /// <summary>
        /// BankMessage and GatewayMessage are the two VarChar(MAX) columns, the only string columns
        /// here without a length bound.
        /// </summary>
        private string _BankMessage;
        
        /// <summary>
        /// Held as text, not as a number: "05" and "5" are different values, and leading zeros
        /// survive.
        /// </summary>
        private string _BankResponseCode;
        
        /// <summary>
        /// VarChar(50) NOT NULL; stored exactly as returned, with no format check.
        /// </summary>
        private string _CorrelationId;
        
        /// <summary>
        /// Text, not an enum; comparisons against it are ordinal and case-sensitive, so "abc" and
        /// "ABC" differ.
        /// </summary>
        private string _Currency;
        
        /// <summary>
        /// Nullable and capped at 50 characters in the column, unlike the two message columns that
        /// have no cap.
        /// </summary>
        private string _ErrorMessages;
        
        private string _GatewayMessage;
        
        /// <summary>
        /// MethodType and ParsedMethodType are separate columns; nothing here derives one from the
        /// other or checks that they agree.
        /// </summary>
        private string _MethodType;
        
        /// <summary>
        /// Each Parsed field has its own VarChar(20) NOT NULL column and is stored as given;
        /// nothing here fills it from another field.
        /// </summary>
        private string _ParsedBankResponseCode;
        
        private string _ParsedGatewayResponseCode;
        
        private string _ParsedMethodType;
        
        private string _ParsedTransactionStatus;
        
        private string _ParsedTransactionType;
        
        /// <summary>
        /// TransactionId and TransactionTag are both text capped at 20 characters, so an identifier
        /// that looks numeric still compares as a string.
        /// </summary>
        private string _TransactionId;
        
        private string _TransactionStatus;
        
        private string _TransactionTag;
        
        private string _TransactionType;
        
        private string _ValidationStatus;
        
        /// <summary>
        /// Nullable text capped at 3 characters in the column.
        /// </summary>
        private string _Codigo;
        
        /// <summary>
        /// DetalleRegistroID, MerchantID and StatusID are plain ints like ID, each starting at 0
        /// and unable to hold null.
        /// </summary>
        private int _DetalleRegistroID;
        
        private int _MerchantID;
        
        /// <summary>
        /// Nullable VarChar(20); kept as raw text with no format normalisation.
        /// </summary>
        private string _telefono;
        
        private int _StatusID;

        /// <summary>
        /// Starts with every string field null, the four ints at 0, Monto at 0m and Fecha at
        /// DateTime.MinValue, even for columns mapped NOT NULL.
        /// </summary>
        public sp_transaccionesSinRegistroResult()
        {
        }
        
        /// <summary>
        /// Storage makes LINQ to SQL fill _ID directly when loading, bypassing this setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int NOT NULL")]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this._ID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
        public System.DateTime Fecha
        {
            get
            {
                return this._Fecha;
            }
            set
            {
                // DateTime inequality ignores Kind, so assigning a Utc value with the same ticks
                // as a stored Local one keeps the stored value.
                if ((this._Fecha != value))
                {
                    this._Fecha = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroTarjeta", DbType="VarChar(18) NOT NULL", CanBeNull=false)]
        public string NumeroTarjeta
        {
            get
            {
                return this._NumeroTarjeta;
            }
            set
            {
                // String inequality here is by value and ordinal; the same text in a new string
                // instance does not trigger a write.
                if ((this._NumeroTarjeta != value))
                {
                    this._NumeroTarjeta = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tarjetahabiente", DbType="VarChar(100)")]
        public string Tarjetahabiente
        {
            get
            {
                return this._Tarjetahabiente;
            }
            set
            {
                if ((this._Tarjetahabiente != value))
                {
                    this._Tarjetahabiente = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Money NOT NULL")]
        public decimal Monto
        {
            get
            {
                return this._Monto;
            }
            set
            {
                // Decimal comparison ignores scale: with 12.5m stored, assigning 12.50m skips the
                // write and Monto still prints as 12.5.
                if ((this._Monto != value))
                {
                    this._Monto = value;
                }
            }
        }
        
        /// <summary>
        /// No length bound and NOT NULL; the string can be large, and the setter compares it by
        /// full value before storing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BankMessage", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
        public string BankMessage
        {
            get
            {
                return this._BankMessage;
            }
            set
            {
                if ((this._BankMessage != value))
                {
                    this._BankMessage = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BankResponseCode", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
        public string BankResponseCode
        {
            get
            {
                return this._BankResponseCode;
            }
            set
            {
                if ((this._BankResponseCode != value))
                {
                    this._BankResponseCode = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CorrelationId", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string CorrelationId
        {
            get
            {
                return this._CorrelationId;
            }
            set
            {
                if ((this._CorrelationId != value))
                {
                    this._CorrelationId = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Currency", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
        public string Currency
        {
            get
            {
                return this._Currency;
            }
            set
            {
                if ((this._Currency != value))
                {
                    this._Currency = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ErrorMessages", DbType="VarChar(50)")]
        public string ErrorMessages
        {
            get
            {
                return this._ErrorMessages;
            }
            set
            {
                if ((this._ErrorMessages != value))
                {
                    this._ErrorMessages = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GatewayMessage", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
        public string GatewayMessage
        {
            get
            {
                return this._GatewayMessage;
            }
            set
            {
                if ((this._GatewayMessage != value))
                {
                    this._GatewayMessage = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MethodType", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string MethodType
        {
            get
            {
                return this._MethodType;
            }
            set
            {
                if ((this._MethodType != value))
                {
                    this._MethodType = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedBankResponseCode", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string ParsedBankResponseCode
        {
            get
            {
                return this._ParsedBankResponseCode;
            }
            set
            {
                if ((this._ParsedBankResponseCode != value))
                {
                    this._ParsedBankResponseCode = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedGatewayResponseCode", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string ParsedGatewayResponseCode
        {
            get
            {
                return this._ParsedGatewayResponseCode;
            }
            set
            {
                if ((this._ParsedGatewayResponseCode != value))
                {
                    this._ParsedGatewayResponseCode = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedMethodType", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string ParsedMethodType
        {
            get
            {
                return this._ParsedMethodType;
            }
            set
            {
                if ((this._ParsedMethodType != value))
                {
                    this._ParsedMethodType = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedTransactionStatus", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string ParsedTransactionStatus
        {
            get
            {
                return this._ParsedTransactionStatus;
            }
            set
            {
                if ((this._ParsedTransactionStatus != value))
                {
                    this._ParsedTransactionStatus = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedTransactionType", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string ParsedTransactionType
        {
            get
            {
                return this._ParsedTransactionType;
            }
            set
            {
                if ((this._ParsedTransactionType != value))
                {
                    this._ParsedTransactionType = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionId", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string TransactionId
        {
            get
            {
                return this._TransactionId;
            }
            set
            {
                // Equal strings skip assignment; differing case counts as a change, so "a1" over
                // "A1" is stored.
                if ((this._TransactionId != value))
                {
                    this._TransactionId = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionStatus", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string TransactionStatus
        {
            get
            {
                return this._TransactionStatus;
            }
            set
            {
                if ((this._TransactionStatus != value))
                {
                    this._TransactionStatus = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionTag", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string TransactionTag
        {
            get
            {
                return this._TransactionTag;
            }
            set
            {
                if ((this._TransactionTag != value))
                {
                    this._TransactionTag = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionType", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string TransactionType
        {
            get
            {
                return this._TransactionType;
            }
            set
            {
                if ((this._TransactionType != value))
                {
                    this._TransactionType = value;
                }
            }
        }
        
        /// <summary>
        /// ValidationStatus sits beside TransactionStatus and ParsedTransactionStatus; the three
        /// are separate columns and nothing here checks that they agree.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValidationStatus", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string ValidationStatus
        {
            get
            {
                return this._ValidationStatus;
            }
            set
            {
                if ((this._ValidationStatus != value))
                {
                    this._ValidationStatus = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Codigo", DbType="VarChar(3)")]
        public string Codigo
        {
            get
            {
                return this._Codigo;
            }
            set
            {
                // Null and any text differ, so clearing Codigo to null from a value does store
                // null.
                if ((this._Codigo != value))
                {
                    this._Codigo = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DetalleRegistroID", DbType="Int NOT NULL")]
        public int DetalleRegistroID
        {
            get
            {
                return this._DetalleRegistroID;
            }
            set
            {
                if ((this._DetalleRegistroID != value))
                {
                    this._DetalleRegistroID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MerchantID", DbType="Int NOT NULL")]
        public int MerchantID
        {
            get
            {
                return this._MerchantID;
            }
            set
            {
                if ((this._MerchantID != value))
                {
                    this._MerchantID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_telefono", DbType="VarChar(20)")]
        public string telefono
        {
            get
            {
                return this._telefono;
            }
            set
            {
                if ((this._telefono != value))
                {
                    this._telefono = value;
                }
            }
        }
        
        /// <summary>
        /// StatusID is an int here, not an enum, so any integer value from the column is accepted
        /// as is.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
        public int StatusID
        {
            get
            {
                return this._StatusID;
            }
            set
            {
                // Plain int comparison; setting StatusID to its current value, including the
                // default 0, leaves the field untouched.
                if ((this._StatusID != value))
                {
                    this._StatusID = value;
                }
            }
        }
    }
}
