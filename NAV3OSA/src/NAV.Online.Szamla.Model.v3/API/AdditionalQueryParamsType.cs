namespace NAV.Online.Szamla.Model.v3.API
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    
    
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot("AdditionalQueryParamsType")]
    [System.ComponentModel.DesignerCategory("code")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    public class AdditionalQueryParamsType
    {
        private bool _shouldSerializeSource = false;

        /// <remarks/>
        [XmlElement(Order = 0, ElementName = "taxNumber")]
        [RegularExpression(@"[0-9]{8}")]
        public string TaxNumber { get; set; }

        /// <remarks/>
        [XmlElement(Order = 1, ElementName = "groupMemberTaxNumber")]
        [RegularExpression(@"[0-9]{8}")]
        public string GroupMemberTaxNumber { get; set; }

        /// <remarks/>
        [XmlElement(Order = 2, ElementName = "name")]
        public string Name { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3, ElementName = "invoiceCategory")]
        public NAV.Online.Szamla.Model.v3.Base.InvoiceCategoryType InvoiceCategory { get; set; }

        /// <remarks/>
        [XmlElement(Order = 4, ElementName = "paymentMethod")]
        public NAV.Online.Szamla.Model.v3.Base.PaymentMethodType PaymentMethod { get; set; }

        /// <remarks/>
        [XmlElement(Order = 5, ElementName = "invoiceAppearance")]
        public NAV.Online.Szamla.Model.v3.Base.InvoiceAppearanceType InvoiceAppearance { get; set; }

        /// <remarks/>
        [XmlElement(Order = 6, ElementName = "source")]
        public SourceType Source { get; set; }

        public virtual bool ShouldSerializeSource()
        {
            return _shouldSerializeSource || this.Source != default(SourceType);
        }

        /// <remarks/>
        [XmlElement(Order = 7, ElementName = "currency")]
        [RegularExpression(@"[A-Z]{3}")]
        public string Currency { get; set; }
        private static XmlSerializer _serializer;

        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializerFactory().CreateSerializer(typeof(AdditionalQueryParamsType));
                }
                return _serializer;
            }
        }

        /// <summary>
        /// Serializes current AdditionalQueryParamsType object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize(System.Text.Encoding encoding)
        {
            StreamReader streamReader = null;
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Encoding = encoding;
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.IndentChars = "  ";
                XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings);
                Serializer.Serialize(xmlWriter, this);
				memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new StreamReader(memoryStream, encoding);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if ((streamReader != null))
                {
                    streamReader.Dispose();
                }
                if ((memoryStream != null))
                {
                    memoryStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Serializes current AdditionalQueryParamsType object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            return Serialize(System.Text.Encoding.UTF8);
        }

        public virtual bool ShouldSerializeTaxNumber()
        {
            return !string.IsNullOrEmpty(TaxNumber);
        }

        public virtual bool ShouldSerializeGroupMemberTaxNumber()
        {
            return !string.IsNullOrEmpty(GroupMemberTaxNumber);
        }

        public virtual bool ShouldSerializeName()
        {
            return !string.IsNullOrEmpty(Name);
        }

        public virtual bool ShouldSerializeCurrency()
        {
            return !string.IsNullOrEmpty(Currency);
        }

        /// <summary>
        /// Deserializes workflow markup into an AdditionalQueryParamsType object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output AdditionalQueryParamsType object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out AdditionalQueryParamsType obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(input);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string input, out AdditionalQueryParamsType obj)
        {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }

        public static AdditionalQueryParamsType Deserialize(string input)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(input);
                return ((AdditionalQueryParamsType)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if ((stringReader != null))
                {
                    stringReader.Dispose();
                }
            }
        }

        public static AdditionalQueryParamsType Deserialize(System.IO.Stream s)
        {
            return ((AdditionalQueryParamsType)(Serializer.Deserialize(s)));
        }

        /// <summary>
        /// Serializes current AdditionalQueryParamsType object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        /// <param name="exception">output Exception value if failed</param>
        /// <returns>true if can serialize and save into file; otherwise, false</returns>
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName, encoding);
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public virtual bool SaveToFile(string fileName, out System.Exception exception)
        {
            return SaveToFile(fileName, System.Text.Encoding.UTF8, out exception);
        }

        public virtual void SaveToFile(string fileName)
        {
            SaveToFile(fileName, System.Text.Encoding.UTF8);
        }

        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding)
        {
            StreamWriter stream = null;
            try
            {
                string xmlString = Serialize(encoding);
                stream = new StreamWriter(fileName, false, encoding);
                stream.WriteLine(xmlString);
                stream.Close();
            }
            finally
            {
                if ((stream != null))
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Deserializes xml markup from file into an AdditionalQueryParamsType object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output AdditionalQueryParamsType object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out AdditionalQueryParamsType obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out AdditionalQueryParamsType obj, out System.Exception exception)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out AdditionalQueryParamsType obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static AdditionalQueryParamsType LoadFromFile(string fileName)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8);
        }

        public static AdditionalQueryParamsType LoadFromFile(string fileName, System.Text.Encoding encoding)
        {
            FileStream file = null;
            StreamReader sr = null;
            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(file, encoding);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xmlString);
            }
            finally
            {
                if ((file != null))
                {
                    file.Dispose();
                }
                if ((sr != null))
                {
                    sr.Dispose();
                }
            }
        }
    }
}
