namespace NAV.Online.Szamla.Model.v3.Base
{
    using System.Linq;
    using System.Xml.Serialization;
    using NAV.Tools;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public class TaxNumberType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "taxpayerId")]
        public string TaxpayerId { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "vatCode")]
        public string VatCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "countyCode")]
        public string CountyCode { get; set; }

        /// <summary>
        /// Az adószám szokásos (12345678-1-12) alakja
        /// </summary>
        public static implicit operator string(TaxNumberType taxNumber)
        {
            return taxNumber == null ? null : string.Join("-", new[] { taxNumber.TaxpayerId, taxNumber.VatCode, taxNumber.CountyCode }.Where(p => !string.IsNullOrEmpty(p)));
        }

        public virtual string Serialize(System.Text.Encoding encoding) => XmlSerialization.Serialize(this, encoding);

        public virtual string Serialize() => Serialize(System.Text.Encoding.UTF8);

        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) => XmlSerialization.SaveToFile(this, fileName, encoding, out exception);

        public virtual bool SaveToFile(string fileName, out System.Exception exception) => SaveToFile(fileName, System.Text.Encoding.UTF8, out exception);

        public virtual void SaveToFile(string fileName) => SaveToFile(fileName, System.Text.Encoding.UTF8);

        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding) => System.IO.File.WriteAllText(fileName, Serialize(encoding), encoding);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public class AddressType
    {
        /// <remarks/>
        [XmlElement("simpleAddress", typeof(SimpleAddressType), Order = 0)]
        public object Item { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public class SimpleAddressType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "countryCode")]
        public string CountryCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "postalCode")]
        public string PostalCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "city")]
        public string City { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "additionalAddressDetail")]
        public string AdditionalAddressDetail { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public enum PaymentMethodType
    {
        TRANSFER,
        CASH,
        CARD,
        VOUCHER,
        OTHER,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public enum InvoiceCategoryType
    {
        NORMAL,
        SIMPLIFIED,
        AGGREGATE,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public enum InvoiceAppearanceType
    {
        PAPER,
        ELECTRONIC,
        EDI,
        UNKNOWN,
    }
}
