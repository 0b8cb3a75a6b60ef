namespace NAV.Common
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using NAV.Tools;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class BasicRequestType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "header")]
        public BasicHeaderType Header { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "user")]
        public UserHeaderType User { get; set; }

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
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class BasicHeaderType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "requestId")]
        public string RequestId { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public System.DateTime Timestamp { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "timestamp")]
        public string TimestampString
        {
            get => FormatStrings.TimestampString(Timestamp);
            set => Timestamp = StringExtensions.GetTimestamp(value);
        }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "requestVersion")]
        public string RequestVersion { get; set; } = "3.0";

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "headerVersion")]
        public string HeaderVersion { get; set; } = "1.0";
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class UserHeaderType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "login")]
        public string Login { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "passwordHash")]
        public CryptoType PasswordHash { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "taxNumber")]
        public string TaxNumber { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "requestSignature")]
        public CryptoType RequestSignature { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class CryptoType
    {
        /// <remarks/>
        [XmlAttribute("cryptoType")]
        public string Type { get; set; }

        /// <remarks/>
        [XmlText]
        public string Value { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class BasicResponseType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "header")]
        public BasicHeaderType Header { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "result")]
        public BasicResultType Result { get; set; }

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
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class GeneralErrorHeaderResponseType : BasicResponseType
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class BasicResultType
    {
        private List<NotificationType> _notifications;

        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "funcCode")]
        public FunctionCodeType FuncCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "errorCode")]
        public string ErrorCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "message")]
        public string Message { get; set; }

        /// <remarks/>
        [XmlArray(Order = 3, ElementName = "notifications")]
        [XmlArrayItem("notification", IsNullable = false)]
        public List<NotificationType> Notifications
        {
            get => _notifications ??= new List<NotificationType>();
            set => _notifications = value;
        }

        public virtual bool ShouldSerializeNotifications() => Notifications.Count > 0;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public enum FunctionCodeType
    {
        OK,
        ERROR,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class NotificationType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "notificationCode")]
        public string NotificationCode { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "notificationText")]
        public string NotificationText { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class TechnicalValidationResultType
    {
        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "validationResultCode")]
        public TechnicalResultCodeType ValidationResultCode { get; set; }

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
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public enum TechnicalResultCodeType
    {
        CRITICAL,
        ERROR,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public enum BusinessResultCodeType
    {
        ERROR,
        WARN,
        INFO,
    }
}
