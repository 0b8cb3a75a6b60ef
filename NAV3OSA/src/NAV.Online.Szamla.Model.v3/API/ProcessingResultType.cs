using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace NAV.Online.Szamla.Model.v3.API
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
	[System.Xml.Serialization.XmlRootAttribute("ProcessingResultType")]
	public class ProcessingResultType
	{
		private bool _shouldSerializeInvoiceStatus;
		private bool _shouldSerializeCompressedContentIndicator;
		private bool _shouldSerializeBatchIndex;
		private bool _shouldSerializeIndex;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=0, ElementName = "index")]
		[Range(1,100)]
		public int Index
		{
			get;
			set;
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=1, ElementName = "batchIndex")]
		public int BatchIndex
		{
			get;
			set;
        }

		/// <remarks/>
		[System.Xml.Serialization.XmlElement(Order = 2, ElementName = "invoiceStatus")]
		public InvoiceStatusType InvoiceStatus
		{
			get;
			set;
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElement("technicalValidationMessages", Order = 3, ElementName = "technicalValidationMessages")]
		public System.Collections.Generic.List<NAV.Common.TechnicalValidationResultType> TechnicalValidationMessages
		{
			get;
			set;
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElement("businessValidationMessages", Order = 4, ElementName = "businessValidationMessages")]
		public System.Collections.Generic.List<BusinessValidationResultType> BusinessValidationMessages
		{
			get;
			set;
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=5, ElementName = "compressedContentIndicator")]
		public bool CompressedContentIndicator
		{
			get; 
			set;
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=6, ElementName = "originalRequest")]
		public byte[] OriginalRequest
		{
			get;
			set;
		}
		
		public ProcessingResultType() {
			this.CompressedContentIndicator = false;
		}
		
		private static XmlSerializer _serializer;
		private static XmlSerializer Serializer
		{
			get
			{
				if(_serializer == null) _serializer = new XmlSerializerFactory().CreateSerializer(typeof(ProcessingResultType));
				return _serializer;
			}
		}
		
		public virtual bool ShouldSerializeTechnicalValidationMessages()
		{
		    return this.TechnicalValidationMessages != null && this.TechnicalValidationMessages.Count > 0;
		}
		
		public virtual bool ShouldSerializeBusinessValidationMessages()
		{
		    return this.BusinessValidationMessages != null && this.BusinessValidationMessages.Count > 0;
		}
		
		public virtual bool ShouldSerializeIndex()
		{
		    if (this._shouldSerializeIndex == true) return true;
		    return this.Index != 0;
		}

		public virtual bool ShouldSerializeBatchIndex()
		{
		    if (this._shouldSerializeBatchIndex == true) return true;
		    return this.BatchIndex != 0;
		}
		
		public virtual bool ShouldSerializeCompressedContentIndicator()
		{
			if(this._shouldSerializeCompressedContentIndicator == true) return true;
	        return this.CompressedContentIndicator != false;
		}
		
		public virtual bool ShouldSerializeInvoiceStatus()
		{
			if(this._shouldSerializeInvoiceStatus == true) return true;
	        return this.InvoiceStatus != default(InvoiceStatusType);
		}
		
		public virtual string Serialize(Encoding encoding)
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
	
		public virtual string Serialize()
		{
			return Serialize(Encoding.UTF8);
		}
		
		public static bool Deserialize(string input, out ProcessingResultType obj, out System.Exception exception)
		{
			exception = null;
			obj = default(ProcessingResultType);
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
		
		public static bool Deserialize(string input, out ProcessingResultType obj)
		{
			System.Exception exception = null;
			return Deserialize(input, out obj, out exception);
		}
		
		public static ProcessingResultType Deserialize(string input)
		{
			using(StringReader stringReader = new StringReader(input))
			{
				return ((ProcessingResultType)(Serializer.Deserialize(XmlReader.Create(stringReader))));
			}
		}
		
		public static ProcessingResultType Deserialize(Stream s)
		{
			return ((ProcessingResultType)(Serializer.Deserialize(s)));
		}
		
		public virtual bool SaveToFile(string fileName, Encoding encoding, out System.Exception exception)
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
		
		public virtual bool SaveToFile(string fileName, out System.Exception exception)
		{
			return SaveToFile(fileName, Encoding.UTF8, out exception);
		}
		
		public virtual void SaveToFile(string fileName)
		{
			SaveToFile(fileName, Encoding.UTF8);
		}
		
		public virtual void SaveToFile(string fileName, Encoding encoding)
		{
			string xmlString = Serialize(encoding);
			using (StreamWriter streamWriter = new StreamWriter(fileName, false, encoding))
			{
				streamWriter.WriteLine(xmlString);
				streamWriter.Close();
			}
		}
		
		public static bool LoadFromFile(string fileName, Encoding encoding, out ProcessingResultType obj, out System.Exception exception)
		{
			exception = null;
			obj = default(ProcessingResultType);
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
		
		public static bool LoadFromFile(string fileName, out ProcessingResultType obj, out System.Exception exception)
		{
			return LoadFromFile(fileName, Encoding.UTF8, out obj, out exception);
		}
		
		public static bool LoadFromFile(string fileName, out ProcessingResultType obj)
		{
			System.Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}
		
		public static ProcessingResultType LoadFromFile(string fileName)
		{
			return LoadFromFile(fileName, Encoding.UTF8);
		}
		
		public static ProcessingResultType LoadFromFile(string fileName, Encoding encoding)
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
