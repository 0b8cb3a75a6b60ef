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
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable=false)]
	public class QueryInvoiceChainDigestResponse : QueryInvoiceChainDigestResponseType {

		private static XmlSerializer _serializer;
		private static XmlSerializer Serializer
		{
			get
			{
				if(_serializer == null) _serializer = new XmlSerializerFactory().CreateSerializer(typeof(QueryInvoiceChainDigestResponse));
				return _serializer;
			}
		}
		
		public override string Serialize(Encoding encoding)
		{
			using(MemoryStream memoryStream = new MemoryStream())
			{
				XmlWriterSettings xmlWriterSettings = new XmlWriterSettings
				{
					Encoding = encoding,
					Indent = true,
					IndentChars = "  "
				};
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
		
		public static bool Deserialize(string input, out QueryInvoiceChainDigestResponse obj, out System.Exception exception)
		{
			exception = null;
			obj = null;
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
		
		public static bool Deserialize(string input, out QueryInvoiceChainDigestResponse obj)
		{
			System.Exception exception = null;
			return Deserialize(input, out obj, out exception);
		}
		
		public static QueryInvoiceChainDigestResponse Deserialize(string input)
		{
			using(StringReader stringReader = new StringReader(input))
			{
				return ((QueryInvoiceChainDigestResponse)(Serializer.Deserialize(XmlReader.Create(stringReader))));
			}
		}
		
		public static QueryInvoiceChainDigestResponse Deserialize(Stream s)
		{
			return ((QueryInvoiceChainDigestResponse)(Serializer.Deserialize(s)));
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
		
		public static bool LoadFromFile(string fileName, Encoding encoding, out QueryInvoiceChainDigestResponse obj, out System.Exception exception)
		{
			exception = null;
			obj = null;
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
		
		public static bool LoadFromFile(string fileName, out QueryInvoiceChainDigestResponse obj, out System.Exception exception)
		{
			return LoadFromFile(fileName, Encoding.UTF8, out obj, out exception);
		}
		
		public static bool LoadFromFile(string fileName, out QueryInvoiceChainDigestResponse obj)
		{
			System.Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}

		public static QueryInvoiceChainDigestResponse LoadFromFile(string fileName)
		{
			return LoadFromFile(fileName, Encoding.UTF8);
		}
		
		public static QueryInvoiceChainDigestResponse LoadFromFile(string fileName, Encoding encoding)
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
