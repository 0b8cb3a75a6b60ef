namespace NAV.Online.Szamla.Model.v3.API {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Text;
    using System.IO;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRootAttribute("QueryTransactionListRequestType")]
    public class QueryTransactionListRequestType : BasicOnlineInvoiceRequestType {
        
        private bool _shouldSerializePage;
        
        private DateTimeIntervalParamType _insDate;
        
        private static System.Xml.Serialization.XmlSerializer _serializer;
        public QueryTransactionListRequestType() : 
                base() {
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=0, ElementName="page")]
        public int Page {
            get;
            set;
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1, ElementName="insDate")]
        public DateTimeIntervalParamType InsDate {
            get {
                if ((_insDate == null)) {
                    _insDate = new DateTimeIntervalParamType();
                }
                return _insDate;
            }
            set {
                _insDate = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2, ElementName="requestStatus")]
        public RequestStatusType RequestStatus {
            get;
            set;
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((_serializer == null)) {
                    System.Xml.Serialization.XmlSerializerFactory factory = new System.Xml.Serialization.XmlSerializerFactory();
                    _serializer = factory.CreateSerializer(typeof(QueryTransactionListRequestType));
                }
                return _serializer;
            }
        }
        
        public virtual bool ShouldSerializePage() {
            if (this._shouldSerializePage) {
                return true;
            }
            return (this.Page != 0);
        }
        
        public virtual bool ShouldSerializeInsDate() {
            return (this.InsDate != null);
        }
        
        /// <summary>
        /// Serializes current NAV.Online.Szamla.Model.v3.API.QueryTransactionListRequestType object into an XML encoded string
        /// </summary>
        /// <param name="encoding">Determines which encoding to use (UTF-*, ASCII, etc.)</param>
        /// <returns>A string object</returns>
        public override System.String Serialize(System.Text.Encoding encoding) {
            StreamReader reader = null;
            MemoryStream memoryStream = null;
            try {
                memoryStream = new MemoryStream();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = encoding;
                settings.Indent = true;
                settings.IndentChars = "  ";
                XmlWriter xmlWriter = XmlWriter.Create(memoryStream, settings);
                Serializer.Serialize(xmlWriter, this);
                memoryStream.Seek(0, SeekOrigin.Begin);
                reader = new StreamReader(memoryStream, encoding);
                return reader.ReadToEnd();
            }
            finally {
                if ((reader != null)) {
                    reader.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Serializes current NAV.Online.Szamla.Model.v3.API.QueryTransactionListRequestType object into an XML encoded string
        /// </summary>
        /// <returns>A string object</returns>
        public override string Serialize() {
            return Serialize(Encoding.UTF8);
        }
        
        /// <summary>
        /// Deserializes workflow markup into an NAV.Online.Szamla.Model.v3.API.QueryTransactionListRequestType object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output NAV.Online.Szamla.Model.v3.API.QueryTransactionListRequestType object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out QueryTransactionListRequestType obj, out System.Exception exception) {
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
        
        public static bool Deserialize(string input, out QueryTransactionListRequestType obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        public static QueryTransactionListRequestType Deserialize(string input) {
            StringReader stringReader = null;
            try {
                stringReader = new StringReader(input);
                return ((QueryTransactionListRequestType)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }
        
        public static QueryTransactionListRequestType Deserialize(System.IO.Stream s) {
            return ((QueryTransactionListRequestType)(Serializer.Deserialize(s)));
        }
        
        /// <summary>
        /// Serializes current NAV.Online.Szamla.Model.v3.API.QueryTransactionListRequestType object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        /// <param name="encoding">Determines which encoding to use (UTF-*, ASCII, etc.)</param>
        /// <param name="exception">output Exception value if failed</param>
        /// <returns>true if can serialize and save into file; otherwise, false</returns>
        public override bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            exception = null;
            try {
                SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }

        public override bool SaveToFile(string fileName, out System.Exception exception) {
            return SaveToFile(fileName, Encoding.UTF8, out exception);
        }

        public override void SaveToFile(string fileName) {
            SaveToFile(fileName, Encoding.UTF8);
        }

        public override void SaveToFile(string fileName, System.Text.Encoding encoding) {
            StreamWriter sr = null;
            try {
                string xmlString = Serialize(encoding);
                sr = new StreamWriter(fileName, false, encoding);
                sr.WriteLine(xmlString);
                sr.Close();
            }
            finally {
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deserializes xml markup from file into an NAV.Online.Szamla.Model.v3.API.QueryTransactionListRequestType object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="encoding">Determines which encoding to use when file is Not encoded by UTF-8</param>
        /// <param name="obj">Output NAV.Online.Szamla.Model.v3.API.QueryTransactionListRequestType object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if can deserialize and load file object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out QueryTransactionListRequestType obj, out System.Exception exception) {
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
        
        public static bool LoadFromFile(string fileName, out QueryTransactionListRequestType obj, out System.Exception exception) {
            return LoadFromFile(fileName, Encoding.UTF8, out obj, out exception);
        }
        
        public static bool LoadFromFile(string fileName, out QueryTransactionListRequestType obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static QueryTransactionListRequestType LoadFromFile(string fileName) {
            return LoadFromFile(fileName, Encoding.UTF8);
        }

        public static QueryTransactionListRequestType LoadFromFile(string fileName, System.Text.Encoding encoding) {
            FileStream file = null;
            StreamReader sr = null;
            try {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(file, encoding);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xmlString);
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
