namespace NAV.Online.Szamla.Model.v3.Annulment
{
    using System.Xml.Serialization;
    using NAV.Tools;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/annul")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/annul", IsNullable = false)]
    public class InvoiceAnnulment
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "annulmentReference")]
        public string AnnulmentReference { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public System.DateTime AnnulmentTimestamp { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "annulmentTimestamp")]
        public string AnnulmentTimestampString
        {
            get => FormatStrings.TimestampString(AnnulmentTimestamp);
            set => AnnulmentTimestamp = StringExtensions.GetTimestamp(value);
        }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "annulmentCode")]
        public AnnulmentCodeType AnnulmentCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "annulmentReason")]
        public string AnnulmentReason { get; set; }

        public virtual string Serialize(System.Text.Encoding encoding) => XmlSerialization.Serialize(this, encoding);

        public virtual string Serialize() => Serialize(System.Text.Encoding.UTF8);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/annul")]
    public enum AnnulmentCodeType
    {
        ERRATIC_DATA,
        ERRATIC_INVOICE_NUMBER,
        ERRATIC_INVOICE_ISSUE_DATE,
        ERRATIC_ELECTRONIC_HASH_VALUE,
    }
}
