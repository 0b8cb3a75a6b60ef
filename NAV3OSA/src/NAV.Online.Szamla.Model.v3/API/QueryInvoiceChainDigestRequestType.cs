using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace NAV.Online.Szamla.Model.v3.API
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
	[System.Xml.Serialization.XmlRootAttribute("QueryInvoiceChainDigestRequestType")]
	public class QueryInvoiceChainDigestRequestType : BasicOnlineInvoiceRequestType
	{
		private bool _shouldSerializePage;
		
		private InvoiceChainQueryType _invoiceChainQuery;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=0, ElementName = "page")]
		public int Page
		{
			get;
			set;
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=1, ElementName = "invoiceChainQuery")]
		public InvoiceChainQueryType InvoiceChainQuery
		{
			get
			{
				if (_invoiceChainQuery == null) {
					_invoiceChainQuery = new InvoiceChainQueryType();
				}
				return this._invoiceChainQuery;
			}
			set
			{
				this._invoiceChainQuery = value;
			}
		}
		
		public virtual bool ShouldSerializePage()
		{
		    if (this._shouldSerializePage == true) return true;
		    return this.Page != 0;
		}
		
		public virtual bool ShouldSerializeInvoiceChainQuery()
		{
		    return this.InvoiceChainQuery != null;
		}
		
		private static XmlSerializer _serializer;
		private static XmlSerializer Serializer
		{
			get
			{
				if(_serializer == null) _serializer = new XmlSerializerFactory().CreateSerializer(typeof(QueryInvoiceChainDigestRequestType));
				return _serializer;
			}
		}
		
		public override string Serialize(Encoding encoding)
		{
			using(MemoryStream memoryStream = new MemoryStream())
			{
				XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
				xmlWriterSettings.Encoding = encoding;
				xmlWriterSettings.Indent = true;
				xmlWriterSettings.IndentChars = "  ";
				XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings);
				
				Serializer.Serialize(xmlWriter, this);
				memoryStream.Seek(0, SeekOrigin.Begin);
				
				using(StreamReader streamReader = new StreamReader(memoryStream, encoding))
				{
					return streamReader.ReadToEnd();
				}
			}
		}
	
		public override string Serialize()
		{
			return Serialize(Encoding.UTF8);
		}
		
		public static bool Deserialize(string input, out QueryInvoiceChainDigestRequestType obj, out System.Exception exception)
		{
			exception = null;
			obj = default(QueryInvoiceChainDigestRequestType);
			try
			{
				obj = Deserialize(input);
				return true;
			}
			catch(System.Exception ex)
			{
				exception = ex;
				return false;
			}
		}
		
		public static bool Deserialize(string input, out QueryInvoiceChainDigestRequestType obj)
		{
			System.Exception exception = null;
			return Deserialize(input, out obj, out exception);
		}
		
		public static QueryInvoiceChainDigestRequestType Deserialize(string input)
		{
			using(StringReader stringReader = new StringReader(input))
			{
				return ((QueryInvoiceChainDigestRequestType)(Serializer.Deserialize(XmlReader.Create(stringReader))));
			}
		}
		
		public static QueryInvoiceChainDigestRequestType Deserialize(Stream s)
		{
			return ((QueryInvoiceChainDigestRequestType)(Serializer.Deserialize(s)));
		}
		
		public override bool SaveToFile(string fileName, Encoding encoding, out System.Exception exception)
		{
			exception = null;
			try
			{
				SaveToFile(fileName, encoding);
				return true;
			}
			catch (System.Exception ex)
			{
				exception = ex;
				return false;
			}
		}
		
		public override bool SaveToFile(string fileName, out System.Exception exception)
		{
			return SaveToFile(fileName, Encoding.UTF8, out exception);
		}
		
		public override void SaveToFile(string fileName)
		{
			SaveToFile(fileName, Encoding.UTF8);
		}
		
		public override void SaveToFile(string fileName, Encoding encoding)
		{
			string xmlString = Serialize(encoding);
			using (StreamWriter streamWriter = new StreamWriter(fileName, false, encoding))
			{
				streamWriter.WriteLine(xmlString);
				streamWriter.Close();
			}
		}
		
		public static bool LoadFromFile(string fileName, Encoding encoding, out QueryInvoiceChainDigestRequestType obj, out System.Exception exception)
		{
			exception = null;
			obj = default(QueryInvoiceChainDigestRequestType);
			try
			{
				obj = LoadFromFile(fileName, encoding);
				return true;
			}
			catch (System.Exception ex)
			{
				exception = ex;
				return false;
			}
		}
		
		public static bool LoadFromFile(string fileName, out QueryInvoiceChainDigestRequestType obj, out System.Exception exception)
		{
			return LoadFromFile(fileName, Encoding.UTF8, out obj, out exception);
		}
		
		public static bool LoadFromFile(string fileName, out QueryInvoiceChainDigestRequestType obj)
		{
			System.Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}
		
		public static QueryInvoiceChainDigestRequestType LoadFromFile(string fileName)
		{
			return LoadFromFile(fileName, Encoding.UTF8);
		}
		
		public static QueryInvoiceChainDigestRequestType LoadFromFile(string fileName, Encoding encoding)
		{
			using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			using (StreamReader sr = new StreamReader(file, encoding))
			{
				string xmlString = sr.ReadToEnd();
				sr.Close();
				file.Close();
				
				return Deserialize(xmlString);
			}
		}
	}
}
