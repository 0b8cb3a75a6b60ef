namespace NAV.Online.Szamla.Model.v3.API
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using NAV.Common;

    #region Alaptípusok

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class BasicOnlineInvoiceRequestType : BasicRequestType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "software")]
        public SoftwareType Software { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class BasicOnlineInvoiceResponseType : BasicResponseType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "software")]
        public SoftwareType Software { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class TransactionResponseType : BasicOnlineInvoiceResponseType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "transactionId")]
        public string TransactionId { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class SoftwareType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "softwareId")]
        public string SoftwareId { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "softwareName")]
        public string SoftwareName { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "softwareOperation")]
        public SoftwareOperationType SoftwareOperation { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "softwareMainVersion")]
        public string SoftwareMainVersion { get; set; }

        /// <remarks/>
        [XmlElement(Order = 4, ElementName = "softwareDevName")]
        public string SoftwareDevName { get; set; }

        /// <remarks/>
        [XmlElement(Order = 5, ElementName = "softwareDevContact")]
        public string SoftwareDevContact { get; set; }

        /// <remarks/>
        [XmlElement(Order = 6, ElementName = "softwareDevCountryCode")]
        public string SoftwareDevCountryCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 7, ElementName = "softwareDevTaxNumber")]
        public string SoftwareDevTaxNumber { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum SoftwareOperationType
    {
        LOCAL_SOFTWARE,
        ONLINE_SERVICE,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class GeneralErrorResponseType : GeneralErrorHeaderResponseType
    {
        private List<TechnicalValidationResultType> _technicalValidationMessages;

        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "software")]
        public SoftwareType Software { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "technicalValidationMessages")]
        public List<TechnicalValidationResultType> TechnicalValidationMessages
        {
            get => _technicalValidationMessages ??= new List<TechnicalValidationResultType>();
            set => _technicalValidationMessages = value;
        }
    }

    /// <summary>
    /// A NAV által HTTP hibával visszaadott <see cref="GeneralErrorResponse"/> kivételként
    /// </summary>
    public class NavErrorException : Exception
    {
        public NavErrorException(string message, string megoldasJavaslat, Exception innerException) : base(message, innerException)
        {
            MegoldasJavaslat = megoldasJavaslat;
        }

        public string MegoldasJavaslat { get; }

        public FunctionCodeType FuncCode { get; set; }

        public string ErrorCode { get; set; }

        public List<NotificationType> Notifications { get; set; }

        public List<TechnicalValidationResultType> TechnicalValidationMessages { get; set; }
    }

    #endregion

    #region tokenExchange

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class TokenExchangeRequest : BasicOnlineInvoiceRequestType
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class TokenExchangeResponse : BasicOnlineInvoiceResponseType
    {
        /// <remarks/>
        [XmlElement(DataType = "base64Binary", Order = 0, ElementName = "encodedExchangeToken")]
        public byte[] EncodedExchangeToken { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "tokenValidityFrom")]
        public DateTime TokenValidityFrom { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "tokenValidityTo")]
        public DateTime TokenValidityTo { get; set; }
    }

    #endregion

    #region manageInvoice

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class ManageInvoiceRequestType : BasicOnlineInvoiceRequestType
    {
        private InvoiceOperationListType _invoiceOperations;

        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "exchangeToken")]
        public string ExchangeToken { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "invoiceOperations")]
        public InvoiceOperationListType InvoiceOperations
        {
            get => _invoiceOperations ??= new InvoiceOperationListType();
            set => _invoiceOperations = value;
        }

        /// <summary>
        /// A kérésbe foglalt számlák index szerint
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, InvoiceOperationType> Invoices { get; } = new Dictionary<int, InvoiceOperationType>();

        public void AddInvoice(int index, InvoiceOperationType invoice)
        {
            Invoices.Add(index, invoice);
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class ManageInvoiceRequest : ManageInvoiceRequestType
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceOperationListType
    {
        private List<InvoiceOperationType> _invoiceOperation;

        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "compressedContent")]
        public bool CompressedContent { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "invoiceOperation")]
        public List<InvoiceOperationType> InvoiceOperation
        {
            get => _invoiceOperation ??= new List<InvoiceOperationType>();
            set => _invoiceOperation = value;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceOperationType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "index")]
        public int Index { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "invoiceOperation")]
        public ManageInvoiceOperationType InvoiceOperation { get; set; }

        /// <remarks/>
        [XmlElement(DataType = "base64Binary", Order = 2, ElementName = "invoiceData")]
        public byte[] InvoiceData { get; set; }

        /// <summary>
        /// A számla száma (nem része a sémának)
        /// </summary>
        [XmlIgnore]
        public string InvoiceNumber { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum ManageInvoiceOperationType
    {
        CREATE,
        MODIFY,
        STORNO,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class ManageInvoiceResponse : TransactionResponseType
    {
    }

    #endregion

    #region manageAnnulment

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class ManageAnnulmentRequestType : BasicOnlineInvoiceRequestType
    {
        private List<AnnulmentOperationType> _annulmentOperations;

        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "exchangeToken")]
        public string ExchangeToken { get; set; }

        /// <remarks/>
        [XmlArray(Order = 1, ElementName = "annulmentOperations")]
        [XmlArrayItem("annulmentOperation", IsNullable = false)]
        public List<AnnulmentOperationType> AnnulmentOperations
        {
            get => _annulmentOperations ??= new List<AnnulmentOperationType>();
            set => _annulmentOperations = value;
        }

        /// <summary>
        /// A kérésbe foglalt technikai érvénytelenítések index szerint
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, AnnulmentOperationType> Invoices { get; } = new Dictionary<int, AnnulmentOperationType>();

        public void AddInvoice(int index, AnnulmentOperationType invoice)
        {
            Invoices.Add(index, invoice);
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class ManageAnnulmentRequest : ManageAnnulmentRequestType
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class AnnulmentOperationType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "index")]
        public int Index { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "annulmentOperation")]
        public ManageAnnulmentOperationType AnnulmentOperation { get; set; }

        /// <remarks/>
        [XmlElement(DataType = "base64Binary", Order = 2, ElementName = "invoiceAnnulment")]
        public byte[] InvoiceAnnulment { get; set; }

        /// <summary>
        /// Az érvénytelenített számla száma (nem része a sémának)
        /// </summary>
        [XmlIgnore]
        public string InvoiceNumber { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum ManageAnnulmentOperationType
    {
        ANNUL,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class ManageAnnulmentResponse : TransactionResponseType
    {
    }

    #endregion

    #region queryTransactionStatus

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTransactionStatusRequest : BasicOnlineInvoiceRequestType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "transactionId")]
        public string TransactionId { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTransactionStatusResponse : BasicOnlineInvoiceResponseType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "processingResults")]
        public ProcessingResultListType ProcessingResults { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum InvoiceStatusType
    {
        RECEIVED,
        PROCESSING,
        SAVED,
        DONE,
        ABORTED,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class BusinessValidationResultType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "validationResultCode")]
        public BusinessResultCodeType ValidationResultCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "validationErrorCode")]
        public string ValidationErrorCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "message")]
        public string Message { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum OriginalRequestVersionType
    {
        [XmlEnum("1.0")] Item10,
        [XmlEnum("1.1")] Item11,
        [XmlEnum("2.0")] Item20,
        [XmlEnum("3.0")] Item30,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class AnnulmentDataType
    {
    }

    #endregion

    #region queryTaxpayer

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTaxpayerRequest : BasicOnlineInvoiceRequestType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "taxNumber")]
        public string TaxNumber { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTaxpayerResponse : QueryTaxpayerResponseType
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class TaxpayerDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "taxpayerName")]
        public string TaxpayerName { get; set; }
    }

    #endregion

    #region Lekérdezések, amelyeket a program nem hív

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum SourceType
    {
        WEB,
        XML,
        MGM,
        OPG,
        OSZ,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum RequestStatusType
    {
        RECEIVED,
        PROCESSING,
        SAVED,
        FINISHED,
        NOTIFIED,
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class DateTimeIntervalParamType { }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class TransactionListResultType { }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceChainQueryType { }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class QueryInvoiceChainDigestResponseType : BasicOnlineInvoiceResponseType { }

    /// <remarks/>
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceDigestRequest : BasicOnlineInvoiceRequestType { }

    /// <remarks/>
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceDigestResponse : BasicOnlineInvoiceResponseType { }

    /// <remarks/>
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceCheckRequest : BasicOnlineInvoiceRequestType { }

    /// <remarks/>
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceCheckResponse : BasicOnlineInvoiceResponseType { }

    /// <remarks/>
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceDataRequest : BasicOnlineInvoiceRequestType { }

    /// <remarks/>
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceDataResponse : BasicOnlineInvoiceResponseType { }

    #endregion
}
