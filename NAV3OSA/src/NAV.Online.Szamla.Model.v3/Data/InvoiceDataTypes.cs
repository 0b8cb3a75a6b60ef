namespace NAV.Online.Szamla.Model.v3.Data
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using NAV.Online.Szamla.Model.v3.Base;
    using NAV.Tools;

    #region Számla

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data", IsNullable = false)]
    public class InvoiceData
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "invoiceNumber")]
        public string InvoiceNumber { get; set; }

        /// <remarks/>
        [XmlElement(DataType = "date", Order = 1, ElementName = "invoiceIssueDate")]
        public System.DateTime InvoiceIssueDate { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "completenessIndicator")]
        public bool CompletenessIndicator { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "invoiceMain")]
        public InvoiceMainType InvoiceMain { get; set; } = new InvoiceMainType();

        public virtual string Serialize(System.Text.Encoding encoding) => XmlSerialization.Serialize(this, encoding);

        public virtual string Serialize() => Serialize(System.Text.Encoding.UTF8);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceMainType
    {
        /// <remarks/>
        [XmlElement("invoice", typeof(InvoiceType), Order = 0)]
        [XmlElement("batchInvoice", typeof(BatchInvoiceType), Order = 0)]
        public List<object> Items { get; set; } = new List<object>();
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "invoiceReference")]
        public InvoiceReferenceType InvoiceReference { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "invoiceHead")]
        public InvoiceHeadType InvoiceHead { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "invoiceLines")]
        public LinesType InvoiceLines { get; set; } = new LinesType();

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "productFeeSummary")]
        public List<ProductFeeSummaryType> ProductFeeSummary { get; set; }

        /// <remarks/>
        [XmlElement(Order = 4, ElementName = "invoiceSummary")]
        public SummaryType InvoiceSummary { get; set; }

        public virtual bool ShouldSerializeInvoiceLines() => InvoiceLines?.Lines?.Count > 0;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceReferenceType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "originalInvoiceNumber")]
        public string OriginalInvoiceNumber { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "modifyWithoutMaster")]
        public bool ModifyWithoutMaster { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "modificationIndex")]
        public int ModificationIndex { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceHeadType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "supplierInfo")]
        public SupplierInfoType SupplierInfo { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "customerInfo")]
        public CustomerInfoType CustomerInfo { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "fiscalRepresentativeInfo")]
        public FiscalRepresentativeType FiscalRepresentativeInfo { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "invoiceDetail")]
        public InvoiceDetailType InvoiceDetail { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class SupplierInfoType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "supplierTaxNumber")]
        public TaxNumberType SupplierTaxNumber { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "groupMemberTaxNumber")]
        public TaxNumberType GroupMemberTaxNumber { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "communityVatNumber")]
        public string CommunityVatNumber { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "supplierName")]
        public string SupplierName { get; set; }

        /// <remarks/>
        [XmlElement(Order = 4, ElementName = "supplierAddress")]
        public AddressType SupplierAddress { get; set; }

        /// <remarks/>
        [XmlElement(Order = 5, ElementName = "supplierBankAccountNumber")]
        public string SupplierBankAccountNumber { get; set; }

        public virtual bool ShouldSerializeCommunityVatNumber() => !string.IsNullOrEmpty(CommunityVatNumber);

        public virtual bool ShouldSerializeSupplierBankAccountNumber() => !string.IsNullOrEmpty(SupplierBankAccountNumber);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceDetailType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "invoiceCategory")]
        public InvoiceCategoryType InvoiceCategory { get; set; }

        /// <remarks/>
        [XmlElement(DataType = "date", Order = 1, ElementName = "invoiceDeliveryDate")]
        public System.DateTime InvoiceDeliveryDate { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "currencyCode")]
        public string CurrencyCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "exchangeRate")]
        public decimal ExchangeRate { get; set; }

        /// <remarks/>
        [XmlElement(Order = 4, ElementName = "paymentMethod")]
        public PaymentMethodType PaymentMethod { get; set; }

        /// <remarks/>
        [XmlElement(DataType = "date", Order = 5, ElementName = "paymentDate")]
        public System.DateTime PaymentDate { get; set; }

        /// <remarks/>
        [XmlElement(Order = 6, ElementName = "invoiceAppearance")]
        public InvoiceAppearanceType InvoiceAppearance { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data", IncludeInSchema = false)]
    public enum CustomerVatDataTypeItemChoices
    {
        communityVatNumber,
        customerTaxNumber,
        thirdStateTaxId,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum CustomerVatStatusType
    {
        DOMESTIC,
        OTHER,
        PRIVATE_PERSON,
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class FiscalRepresentativeType { }

    #endregion

    #region Számlasorok

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LinesType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "mergedItemIndicator")]
        public bool MergedItemIndicator { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "line")]
        public List<LineType> Lines { get; set; } = new List<LineType>();
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "lineNumber", DataType = "nonNegativeInteger")]
        public string LineNumber { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "lineModificationReference")]
        public LineModificationReferenceType LineModificationReference { get; set; }

        /// <remarks/>
        [XmlArray(Order = 2, ElementName = "referencesToOtherLines")]
        [XmlArrayItem("referenceToOtherLine", DataType = "nonNegativeInteger", IsNullable = false)]
        public List<string> ReferencesToOtherLines { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "advanceData")]
        public AdvanceDataType AdvanceData { get; set; }

        /// <remarks/>
        [XmlArray(Order = 4, ElementName = "productCodes")]
        [XmlArrayItem("productCode", IsNullable = false)]
        public List<ProductCodeType> ProductCodes { get; set; }

        /// <remarks/>
        [XmlElement(Order = 5, ElementName = "lineExpressionIndicator")]
        public bool LineExpressionIndicator { get; set; }

        /// <remarks/>
        [XmlElement(Order = 6, ElementName = "lineNatureIndicator")]
        public LineNatureIndicatorType LineNatureIndicator { get; set; }

        /// <remarks/>
        [XmlElement(Order = 7, ElementName = "lineDescription")]
        public string LineDescription { get; set; }

        /// <remarks/>
        [XmlElement(Order = 8, ElementName = "quantity")]
        public decimal Quantity { get; set; }

        /// <remarks/>
        [XmlElement(Order = 9, ElementName = "unitOfMeasure")]
        public UnitOfMeasureType UnitOfMeasure { get; set; }

        /// <remarks/>
        [XmlElement(Order = 10, ElementName = "unitOfMeasureOwn")]
        public string UnitOfMeasureOwn { get; set; }

        /// <remarks/>
        [XmlElement(Order = 11, ElementName = "unitPrice")]
        public decimal UnitPrice { get; set; }

        /// <remarks/>
        [XmlElement(Order = 12, ElementName = "unitPriceHUF")]
        public decimal UnitPriceHuf { get; set; }

        /// <remarks/>
        [XmlElement(Order = 13, ElementName = "lineDiscountData")]
        public DiscountDataType LineDiscountData { get; set; }

        /// <remarks/>
        [XmlElement(Order = 14, ElementName = "lineAmountsNormal")]
        public LineAmountsNormalType Amounts { get; set; }

        /// <remarks/>
        [XmlElement(Order = 15, ElementName = "intermediatedService")]
        public bool IntermediatedService { get; set; }

        /// <remarks/>
        [XmlElement(Order = 16, ElementName = "aggregateInvoiceLineData")]
        public AggregateInvoiceLineDataType AggregateInvoiceLineData { get; set; }

        /// <remarks/>
        [XmlElement(Order = 17, ElementName = "newTransportMean")]
        public NewTransportMeanType NewTransportMean { get; set; }

        /// <remarks/>
        [XmlElement(Order = 18, ElementName = "depositIndicator")]
        public bool DepositIndicator { get; set; }

        /// <remarks/>
        [XmlElement(Order = 19, ElementName = "obligatedForProductFee")]
        public bool ObligatedForProductFee { get; set; }

        /// <remarks/>
        [XmlElement(Order = 20, ElementName = "GPCExcise")]
        public decimal GpcExcise { get; set; }

        /// <remarks/>
        [XmlElement(Order = 21, ElementName = "dieselOilPurchase")]
        public DieselOilPurchaseType DieselOilPurchase { get; set; }

        /// <remarks/>
        [XmlElement(Order = 22, ElementName = "netaDeclaration")]
        public bool NetaDeclaration { get; set; }

        /// <remarks/>
        [XmlElement(Order = 23, ElementName = "productFeeClause")]
        public ProductFeeClauseType ProductFeeClause { get; set; }

        /// <remarks/>
        [XmlElement(Order = 24, ElementName = "lineProductFeeContent")]
        public List<ProductFeeDataType> LineProductFeeContent { get; set; }

        /// <remarks/>
        [XmlElement(Order = 25, ElementName = "conventionalLineInfo")]
        public ConventionalInvoiceInfoType ConventionalLineInfo { get; set; }

        /// <remarks/>
        [XmlElement(Order = 26, ElementName = "additionalLineData")]
        public List<AdditionalDataType> AdditionalLineData { get; set; }

        public virtual bool ShouldSerializeUnitOfMeasureOwn() => !string.IsNullOrEmpty(UnitOfMeasureOwn);

        public virtual bool ShouldSerializeGpcExcise() => GpcExcise != 0M;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineModificationReferenceType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "lineNumberReference", DataType = "nonNegativeInteger")]
        public string LineNumberReference { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "lineOperation")]
        public LineOperationType LineOperation { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum LineOperationType
    {
        CREATE,
        MODIFY,
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum LineNatureIndicatorType
    {
        PRODUCT,
        SERVICE,
        OTHER,
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum UnitOfMeasureType
    {
        PIECE,
        KILOGRAM,
        TON,
        KWH,
        DAY,
        HOUR,
        MINUTE,
        MONTH,
        LITER,
        KILOMETER,
        CUBIC_METER,
        METER,
        LINEAR_METER,
        CARTON,
        PACK,
        OWN,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class DiscountDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "discountRate")]
        public decimal DiscountRate { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineAmountsNormalType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "lineNetAmountData")]
        public LineNetAmountDataType LineNetAmountData { get; set; } = new LineNetAmountDataType();

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "lineVatRate")]
        public VatRateType LineVatRate { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "lineVatData")]
        public LineVatDataType LineVatData { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "lineGrossAmountData")]
        public LineGrossAmountDataType LineGrossAmountData { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineNetAmountDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "lineNetAmount")]
        public decimal LineNetAmount { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "lineNetAmountHUF")]
        public decimal LineNetAmountHuf { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineVatDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "lineVatAmount")]
        public decimal LineVatAmount { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "lineVatAmountHUF")]
        public decimal LineVatAmountHuf { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineGrossAmountDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "lineGrossAmountNormal")]
        public decimal LineGrossAmountNormal { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "lineGrossAmountNormalHUF")]
        public decimal LineGrossAmountNormalHuf { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class AdvanceDataType { }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class AggregateInvoiceLineDataType { }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class DieselOilPurchaseType { }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class NewTransportMeanType { }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class AdditionalDataType { }

    #endregion

    #region Áfa

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class VatRateType
    {
        /// <remarks/>
        [XmlElement("vatPercentage", typeof(decimal), Order = 0)]
        [XmlElement("vatExemption", typeof(DetailedReasonType), Order = 0)]
        [XmlElement("vatOutOfScope", typeof(DetailedReasonType), Order = 0)]
        [XmlElement("vatDomesticReverseCharge", typeof(bool), Order = 0)]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public VatRateTypeItemChoices ItemElementName { get; set; }

        /// <summary>
        /// Adómentesség kódjai (vatExemption case)
        /// </summary>
        [XmlIgnore]
        public static readonly string[] ExemptionCodes = { "AAM", "TAM", "KBAET", "KBAUK", "EAM", "NAM" };

        /// <summary>
        /// Az Áfa törvény hatályán kívüliség kódjai (vatOutOfScope case)
        /// </summary>
        [XmlIgnore]
        public static readonly string[] OutOfScopeCodes = { "ATK", "EUFAD37", "EUFADE", "EUE", "HO" };

        /// <summary>
        /// A kódokhoz tartozó indoklás (reason)
        /// </summary>
        [XmlIgnore]
        public static readonly Dictionary<string, string> VatReferences = new Dictionary<string, string>
        {
            { "AAM", "alanyi adómentes" },
            { "TAM", "tárgyi adómentes" },
            { "KBAET", "adómentes Közösségen belüli termékértékesítés" },
            { "KBAUK", "adómentes Közösségen belüli új közlekedési eszköz értékesítés" },
            { "EAM", "adómentes termékértékesítés a Közösség területén kívülre" },
            { "NAM", "egyéb nemzetközi ügyletekhez kapcsolódó adómentesség" },
            { "ATK", "áfa tárgyi hatályán kívül" },
            { "EUFAD37", "Áfa tv. 37. §-a alapján másik tagállamban teljesített, fordítottan adózó ügylet" },
            { "EUFADE", "másik tagállamban teljesített, nem az Áfa tv. 37. §-a alá tartozó, fordítottan adózó ügylet" },
            { "EUE", "másik tagállamban teljesített, nem fordítottan adózó ügylet" },
            { "HO", "harmadik országban teljesített ügylet" }
        };
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data", IncludeInSchema = false)]
    public enum VatRateTypeItemChoices
    {
        [XmlEnum("vatPercentage")] percentageValue,
        vatExemption,
        [XmlEnum("vatOutOfScope")] outOfScope,
        vatDomesticReverseCharge,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class DetailedReasonType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "case")]
        public string Case { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "reason")]
        public string Reason { get; set; }
    }

    #endregion

    #region Termékkód, termékdíj

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class ProductCodeType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "productCodeCategory")]
        public ProductCodeCategoryType ProductCodeCategory { get; set; }

        /// <remarks/>
        [XmlElement("productCodeValue", typeof(string), Order = 1)]
        [XmlElement("productCodeOwnValue", typeof(string), Order = 1)]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public ProductCodeTypeItemChoices ItemElementName { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data", IncludeInSchema = false)]
    public enum ProductCodeTypeItemChoices
    {
        productCodeValue,
        productCodeOwnValue,
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum ProductCodeCategoryType
    {
        VTSZ,
        SZJ,
        KN,
        AHK,
        CSK,
        KT,
        EJ,
        TESZOR,
        OWN,
        OTHER,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class ProductFeeClauseType
    {
        /// <remarks/>
        [XmlElement("productFeeTakeoverData", typeof(ProductFeeTakeoverDataType), Order = 0)]
        [XmlElement("customerDeclaration", typeof(CustomerDeclarationType), Order = 0)]
        public object Item { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class ProductFeeTakeoverDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "takeoverReason")]
        public TakeoverType TakeoverReason { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "takeoverAmount")]
        public decimal TakeoverAmount { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum TakeoverType
    {
        [XmlEnum("01")] _01,
        [XmlEnum("02_aa")] _02aa,
        [XmlEnum("02_ab")] _02ab,
        [XmlEnum("02_b")] _02b,
        [XmlEnum("02_c")] _02c,
        [XmlEnum("02_d")] _02d,
        [XmlEnum("02_ea")] _02ea,
        [XmlEnum("02_eb")] _02eb,
        [XmlEnum("02_fa")] _02fa,
        [XmlEnum("02_fb")] _02fb,
        [XmlEnum("02_ga")] _02ga,
        [XmlEnum("02_gb")] _02gb,
    }

    /// <remarks>
    /// 1-től számozva, mert a CustomerDeclarationType a 0 értéket nem írja ki
    /// </remarks>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum ProductStreamType
    {
        BATTERY = 1,
        PACKAGING,
        [XmlEnum("OTHER_PETROL")] PETROL,
        ELECTRONIC,
        TIRE,
        COMMERCIAL,
        PLASTIC,
        [XmlEnum("OTHER_CHEMICAL")] CHEMICAL,
        PAPER,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class ProductFeeDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "productFeeCode")]
        public ProductCodeType ProductFeeCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "productFeeQuantity")]
        public decimal ProductFeeQuantity { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "productFeeMeasuringUnit")]
        public ProductFeeMeasuringUnitType ProductFeeMeasuringUnit { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "productFeeRate")]
        public decimal ProductFeeRate { get; set; }

        /// <remarks/>
        [XmlElement(Order = 4, ElementName = "productFeeAmount")]
        public decimal ProductFeeAmount { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum ProductFeeMeasuringUnitType
    {
        [XmlEnum("DARAB")] PIECE,
        [XmlEnum("KG")] WEIGHT,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class ProductFeeSummaryType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "productFeeOperation")]
        public ProductFeeOperationType ProductFeeOperation { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "productFeeData")]
        public List<ProductFeeDataType> ProductFeeData { get; set; } = new List<ProductFeeDataType>();

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "productChargeSum")]
        public decimal ProductChargeSum { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum ProductFeeOperationType
    {
        REFUND,
        [XmlEnum("DEPOSIT")] PAY,
    }

    #endregion

    #region Összesítő

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class SummaryType
    {
        /// <remarks/>
        [XmlElement("summaryNormal", typeof(SummaryNormalType), Order = 0)]
        public List<object> Items { get; set; } = new List<object>();

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "summaryGrossData")]
        public SummaryGrossDataType SummaryGrossData { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class SummaryNormalType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "summaryByVatRate")]
        public List<SummaryByVatRateType> SummaryByVatRate { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "invoiceNetAmount")]
        public decimal InvoiceNetAmount { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "invoiceNetAmountHUF")]
        public decimal InvoiceNetAmountHuf { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "invoiceVatAmount")]
        public decimal InvoiceVatAmount { get; set; }

        /// <remarks/>
        [XmlElement(Order = 4, ElementName = "invoiceVatAmountHUF")]
        public decimal InvoiceVatAmountHuf { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class SummaryByVatRateType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "vatRate")]
        public VatRateType VatRate { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "vatRateNetData")]
        public VatRateNetDataType VatRateNetData { get; set; } = new VatRateNetDataType();

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "vatRateVatData")]
        public VatRateVatDataType VatRateVatData { get; set; } = new VatRateVatDataType();

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "vatRateGrossData")]
        public VatRateGrossDataType VatRateGrossData { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class VatRateNetDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "vatRateNetAmount")]
        public decimal VatRateNetAmount { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "vatRateNetAmountHUF")]
        public decimal VatRateNetAmountHuf { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class VatRateVatDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "vatRateVatAmount")]
        public decimal VatRateVatAmount { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "vatRateVatAmountHUF")]
        public decimal VatRateVatAmountHuf { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class VatRateGrossDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "vatRateGrossAmount")]
        public decimal VatRateGrossAmount { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "vatRateGrossAmountHUF")]
        public decimal VatRateGrossAmountHuf { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class SummaryGrossDataType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "invoiceGrossAmount")]
        public decimal InvoiceGrossAmount { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "invoiceGrossAmountHUF")]
        public decimal InvoiceGrossAmountHuf { get; set; }
    }

    #endregion
}
