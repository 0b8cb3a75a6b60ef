namespace NAV.Online.Szamla.Model.v3.Data {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/data")]
    [System.Xml.Serialization.XmlRootAttribute("CustomerCompanyCodesType", Namespace="http://schemas.nav.gov.hu/OSA/3.0/data", IsNullable=true)]
    public class CustomerCompanyCodesType {
        
        private static System.Xml.Serialization.XmlSerializer _serializer;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customerCompanyCode", Order=0)]
        [NAV.Tools.ItemRegularExpressionAttribute(".*[^\\s].*")]
        public System.Collections.Generic.List<string> CustomerCompanyCode { get; set; }
        
        /// <remarks/>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((_serializer == null))
                {
                    _serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(CustomerCompanyCodesType));
                }
                return _serializer;
            }
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeCustomerCompanyCode() {
            return (
                (this.CustomerCompanyCode != null) 
                        && (this.CustomerCompanyCode.Count > 0));
        }
        
        /// <remarks/>
        public virtual string Serialize(System.Text.Encoding encoding) {
            System.IO.StreamReader sr = null;
            System.IO.MemoryStream ms = null;
            try {
                ms = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xws = new System.Xml.XmlWriterSettings();
                xws.Encoding = encoding;
                xws.Indent = true;
                xws.IndentChars = @"  ";
                System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(ms, xws);
                Serializer.Serialize(xw, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                sr = new System.IO.StreamReader(ms, encoding);
                return sr.ReadToEnd();
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
                if ((ms != null)) {
                    ms.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public virtual string Serialize() {
            return this.Serialize(System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerCompanyCodesType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerCompanyCodesType obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerCompanyCodesType Deserialize(string input) {
            System.IO.StringReader sr = null;
            try {
                sr = new System.IO.StringReader(input);
                return ((CustomerCompanyCodesType)(Serializer.Deserialize(System.Xml.XmlReader.Create(sr))));
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static CustomerCompanyCodesType Deserialize(System.IO.Stream s) {
            return ((CustomerCompanyCodesType)(Serializer.Deserialize(s)));
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            return this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8, out exception);
        }
        
        /// <remarks/>
        public virtual void SaveToFile(string fileName) {
            this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding) {
            System.IO.StreamWriter sw = null;
            try {
                string xml = this.Serialize(encoding);
                sw = new System.IO.StreamWriter(fileName, false, encoding);
                sw.WriteLine(xml);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    sw.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out CustomerCompanyCodesType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerCompanyCodesType obj, out System.Exception exception) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8, out obj, out exception);
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerCompanyCodesType obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerCompanyCodesType LoadFromFile(string fileName) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static CustomerCompanyCodesType LoadFromFile(string fileName, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/data")]
    [System.Xml.Serialization.XmlRootAttribute("CustomerDeclarationType", IsNullable=false)]
    public class CustomerDeclarationType {
        
        private bool _shouldSerializeProductStream;
        
        private bool _shouldSerializeProductFeeWeight;
        
        private static System.Xml.Serialization.XmlSerializer _serializer;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("productStream", Order=0)]
        public ProductStreamType ProductStream { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ProductFeeWeight { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("productFeeWeight", Order=1)]
        public string ProductFeeWeightString {
            get {
                return NAV.Tools.FormatStrings.ParseableString(this.ProductFeeWeight);
            }
            set {
                this.ProductFeeWeight = NAV.Tools.StringExtensions.GetDecimal(value);
            }
        }
        
        /// <remarks/>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((_serializer == null))
                {
                    _serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(CustomerDeclarationType));
                }
                return _serializer;
            }
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeProductFeeWeight() {
            if (_shouldSerializeProductFeeWeight) {
                return true;
            }
            return (this.ProductFeeWeight != 0M);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeProductStream() {
            if (_shouldSerializeProductStream) {
                return true;
            }
            return (((int)(this.ProductStream)) != 0);
        }
        
        /// <remarks/>
        public virtual string Serialize(System.Text.Encoding encoding) {
            System.IO.StreamReader sr = null;
            System.IO.MemoryStream ms = null;
            try {
                ms = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xws = new System.Xml.XmlWriterSettings();
                xws.Encoding = encoding;
                xws.Indent = true;
                xws.IndentChars = @"  ";
                System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(ms, xws);
                Serializer.Serialize(xw, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                sr = new System.IO.StreamReader(ms, encoding);
                return sr.ReadToEnd();
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
                if ((ms != null)) {
                    ms.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public virtual string Serialize() {
            return this.Serialize(System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerDeclarationType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerDeclarationType obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerDeclarationType Deserialize(string input) {
            System.IO.StringReader sr = null;
            try {
                sr = new System.IO.StringReader(input);
                return ((CustomerDeclarationType)(Serializer.Deserialize(System.Xml.XmlReader.Create(sr))));
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static CustomerDeclarationType Deserialize(System.IO.Stream s) {
            return ((CustomerDeclarationType)(Serializer.Deserialize(s)));
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            return this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8, out exception);
        }
        
        /// <remarks/>
        public virtual void SaveToFile(string fileName) {
            this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding) {
            System.IO.StreamWriter sw = null;
            try {
                string xml = this.Serialize(encoding);
                sw = new System.IO.StreamWriter(fileName, false, encoding);
                sw.WriteLine(xml);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    sw.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out CustomerDeclarationType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerDeclarationType obj, out System.Exception exception) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8, out obj, out exception);
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerDeclarationType obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerDeclarationType LoadFromFile(string fileName) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static CustomerDeclarationType LoadFromFile(string fileName, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/data")]
    [System.Xml.Serialization.XmlRootAttribute("CustomerInfoType", IsNullable=false)]
    public class CustomerInfoType {
        
        private static System.Xml.Serialization.XmlSerializer _serializer;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customerVatStatus", Order=0)]
        public CustomerVatStatusType CustomerVatStatus { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customerVatData", Order=1)]
        public CustomerVatDataType CustomerVatData { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customerName", Order=2)]
        [System.ComponentModel.DataAnnotations.RegularExpressionAttribute(".*[^\\s].*")]
        public string CustomerName { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customerAddress", Order=3)]
        public NAV.Online.Szamla.Model.v3.Base.AddressType CustomerAddress { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customerBankAccountNumber", Order=4)]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(34, MinimumLength=15)]
        [System.ComponentModel.DataAnnotations.RegularExpressionAttribute("[0-9]{8}[-][0-9]{8}[-][0-9]{8}|[0-9]{8}[-][0-9]{8}|[A-Z]{2}[0-9]{2}[0-9A-Za-z]" +
            "{11,30}")]
        public string CustomerBankAccountNumber { get; set; }
        
        /// <remarks/>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((_serializer == null))
                {
                    _serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(CustomerInfoType));
                }
                return _serializer;
            }
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeCustomerAddress() {
            return (this.CustomerAddress != null);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeCustomerVatData() {
            return (this.CustomerVatData != null);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeCustomerName() {
            return !string.IsNullOrEmpty(this.CustomerName);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeCustomerBankAccountNumber() {
            return !string.IsNullOrEmpty(this.CustomerBankAccountNumber);
        }
        
        /// <remarks/>
        public virtual string Serialize(System.Text.Encoding encoding) {
            System.IO.StreamReader sr = null;
            System.IO.MemoryStream ms = null;
            try {
                ms = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xws = new System.Xml.XmlWriterSettings();
                xws.Encoding = encoding;
                xws.Indent = true;
                xws.IndentChars = @"  ";
                System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(ms, xws);
                Serializer.Serialize(xw, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                sr = new System.IO.StreamReader(ms, encoding);
                return sr.ReadToEnd();
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
                if ((ms != null)) {
                    ms.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public virtual string Serialize() {
            return this.Serialize(System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerInfoType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerInfoType obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerInfoType Deserialize(string input) {
            System.IO.StringReader sr = null;
            try {
                sr = new System.IO.StringReader(input);
                return ((CustomerInfoType)(Serializer.Deserialize(System.Xml.XmlReader.Create(sr))));
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static CustomerInfoType Deserialize(System.IO.Stream s) {
            return ((CustomerInfoType)(Serializer.Deserialize(s)));
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            return this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8, out exception);
        }
        
        /// <remarks/>
        public virtual void SaveToFile(string fileName) {
            this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding) {
            System.IO.StreamWriter sw = null;
            try {
                string xml = this.Serialize(encoding);
                sw = new System.IO.StreamWriter(fileName, false, encoding);
                sw.WriteLine(xml);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    sw.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out CustomerInfoType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerInfoType obj, out System.Exception exception) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8, out obj, out exception);
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerInfoType obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerInfoType LoadFromFile(string fileName) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static CustomerInfoType LoadFromFile(string fileName, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/data")]
    [System.Xml.Serialization.XmlRootAttribute("CustomerTaxNumberType", IsNullable=false)]
    public class CustomerTaxNumberType : NAV.Online.Szamla.Model.v3.Base.TaxNumberType {
        
        private static System.Xml.Serialization.XmlSerializer _serializer;
        
        /// <remarks/>
        public NAV.Online.Szamla.Model.v3.Base.TaxNumberType TaxNumber {
            set {
                this.CountyCode = value.CountyCode;
                this.TaxpayerId = value.TaxpayerId;
                this.VatCode = value.VatCode;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("groupMemberTaxNumber", Order=0)]
        public NAV.Online.Szamla.Model.v3.Base.TaxNumberType GroupMemberTaxNumber { get; set; }
        
        /// <remarks/>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((_serializer == null))
                {
                    _serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(CustomerTaxNumberType));
                }
                return _serializer;
            }
        }
        
        /// <remarks/>
        public override string Serialize(System.Text.Encoding encoding) {
            System.IO.StreamReader sr = null;
            System.IO.MemoryStream ms = null;
            try {
                ms = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xws = new System.Xml.XmlWriterSettings();
                xws.Encoding = encoding;
                xws.Indent = true;
                xws.IndentChars = @"  ";
                System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(ms, xws);
                Serializer.Serialize(xw, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                sr = new System.IO.StreamReader(ms, encoding);
                return sr.ReadToEnd();
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
                if ((ms != null)) {
                    ms.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public override string Serialize() {
            return this.Serialize(System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerTaxNumberType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerTaxNumberType obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerTaxNumberType Deserialize(string input) {
            System.IO.StringReader sr = null;
            try {
                sr = new System.IO.StringReader(input);
                return ((CustomerTaxNumberType)(Serializer.Deserialize(System.Xml.XmlReader.Create(sr))));
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static CustomerTaxNumberType Deserialize(System.IO.Stream s) {
            return ((CustomerTaxNumberType)(Serializer.Deserialize(s)));
        }
        
        /// <remarks/>
        public override bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        /// <remarks/>
        public override bool SaveToFile(string fileName, out System.Exception exception) {
            return this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8, out exception);
        }
        
        /// <remarks/>
        public override void SaveToFile(string fileName) {
            this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public override void SaveToFile(string fileName, System.Text.Encoding encoding) {
            System.IO.StreamWriter sw = null;
            try {
                string xml = this.Serialize(encoding);
                sw = new System.IO.StreamWriter(fileName, false, encoding);
                sw.WriteLine(xml);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    sw.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out CustomerTaxNumberType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerTaxNumberType obj, out System.Exception exception) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8, out obj, out exception);
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerTaxNumberType obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerTaxNumberType LoadFromFile(string fileName) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static CustomerTaxNumberType LoadFromFile(string fileName, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/data")]
    [System.Xml.Serialization.XmlRootAttribute("CustomerVatDataType", IsNullable=false)]
    public class CustomerVatDataType {
        
        private bool _shouldSerializeItem;
        
        private static System.Xml.Serialization.XmlSerializer _serializer;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("communityVatNumber", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("customerTaxNumber", typeof(CustomerTaxNumberType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("thirdStateTaxId", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public CustomerVatDataTypeItemChoices ItemElementName { get; set; }
        
        /// <remarks/>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((_serializer == null))
                {
                    _serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(CustomerVatDataType));
                }
                return _serializer;
            }
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeItem() {
            if (_shouldSerializeItem) {
                return true;
            }
            return (this.Item != null);
        }
        
        /// <remarks/>
        public virtual string Serialize(System.Text.Encoding encoding) {
            System.IO.StreamReader sr = null;
            System.IO.MemoryStream ms = null;
            try {
                ms = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xws = new System.Xml.XmlWriterSettings();
                xws.Encoding = encoding;
                xws.Indent = true;
                xws.IndentChars = @"  ";
                System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(ms, xws);
                Serializer.Serialize(xw, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                sr = new System.IO.StreamReader(ms, encoding);
                return sr.ReadToEnd();
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
                if ((ms != null)) {
                    ms.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public virtual string Serialize() {
            return this.Serialize(System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerVatDataType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out CustomerVatDataType obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerVatDataType Deserialize(string input) {
            System.IO.StringReader sr = null;
            try {
                sr = new System.IO.StringReader(input);
                return ((CustomerVatDataType)(Serializer.Deserialize(System.Xml.XmlReader.Create(sr))));
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static CustomerVatDataType Deserialize(System.IO.Stream s) {
            return ((CustomerVatDataType)(Serializer.Deserialize(s)));
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            return this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8, out exception);
        }
        
        /// <remarks/>
        public virtual void SaveToFile(string fileName) {
            this.SaveToFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding) {
            System.IO.StreamWriter sw = null;
            try {
                string xml = this.Serialize(encoding);
                sw = new System.IO.StreamWriter(fileName, false, encoding);
                sw.WriteLine(xml);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    sw.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out CustomerVatDataType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerVatDataType obj, out System.Exception exception) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8, out obj, out exception);
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out CustomerVatDataType obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        /// <remarks/>
        public static CustomerVatDataType LoadFromFile(string fileName) {
            return LoadFromFile(fileName, System.Text.UTF8Encoding.UTF8);
        }
        
        /// <remarks/>
        public static CustomerVatDataType LoadFromFile(string fileName, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
    }
}
#pragma warning restore 1591
