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
	[System.Xml.Serialization.XmlRootAttribute("ProcessingResultListType")]
	public class ProcessingResultListType
	{
		private bool _shouldSerializeOriginalRequestVersion;

        private List<ProcessingResultType> _processingResult;

		/// <remarks/>
        [XmlElement(Order = 0, ElementName = "processingResult")]
        public List<ProcessingResultType> ProcessingResult
		{
			get
			{
			    if (_processingResult == null)
			    {
			        _processingResult = new List<ProcessingResultType>();
			    }
			    return this._processingResult;
			}
			set
			{
			    this._processingResult = value;
			}
		}
		
		public virtual bool ShouldSerializeProcessingResult()
		{
		    return this.ProcessingResult != null && this.ProcessingResult.Count > 0;
		}
		
		public virtual bool ShouldSerializeOriginalRequestVersion()
		{
			if(this._shouldSerializeOriginalRequestVersion == true) return true;
	        return this.OriginalRequestVersion != default(OriginalRequestVersionType);
		}
		
		public virtual bool ShouldSerializeAnnulmentData()
		{
		    return this.AnnulmentData != null;
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=1, ElementName = "originalRequestVersion")]
		public OriginalRequestVersionType OriginalRequestVersion
		{
            get;
            set;
        }

		private static XmlSerializer _serializer;
		private static XmlSerializer Serializer
		{
			get
			{
				if(_serializer == null) _serializer = new XmlSerializerFactory().CreateSerializer(typeof(ProcessingResultListType));
				return _serializer;
			}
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
		
		public static bool Deserialize(string input, out ProcessingResultListType obj, out System.Exception exception)
		{
			exception = null;
			obj = default(ProcessingResultListType);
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
		
		public static bool Deserialize(string input, out ProcessingResultListType obj)
		{
			System.Exception exception = null;
			return Deserialize(input, out obj, out exception);
		}
		
		public static ProcessingResultListType Deserialize(string input)
		{
			using(StringReader stringReader = new StringReader(input))
			{
				return ((ProcessingResultListType)(Serializer.Deserialize(XmlReader.Create(stringReader))));
			}
		}
		
		public static ProcessingResultListType Deserialize(Stream s)
		{
			return ((ProcessingResultListType)(Serializer.Deserialize(s)));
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
		
		public static bool LoadFromFile(string fileName, Encoding encoding, out ProcessingResultListType obj, out System.Exception exception)
		{
			exception = null;
			obj = default(ProcessingResultListType);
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
		
		public static bool LoadFromFile(string fileName, out ProcessingResultListType obj, out System.Exception exception)
		{
			return LoadFromFile(fileName, Encoding.UTF8, out obj, out exception);
		}
		
		public static bool LoadFromFile(string fileName, out ProcessingResultListType obj)
		{
			System.Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}
		
		public static ProcessingResultListType LoadFromFile(string fileName)
		{
			return LoadFromFile(fileName, Encoding.UTF8);
		}
		
		public static ProcessingResultListType LoadFromFile(string fileName, Encoding encoding)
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=2, ElementName="annulmentData")]
		public AnnulmentDataType AnnulmentData
		{
			get;
			set;
		}
	}
}
