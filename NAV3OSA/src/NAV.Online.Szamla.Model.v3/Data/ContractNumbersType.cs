namespace NAV.Online.Szamla.Model.v3.Data
{
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using System;
    using System.IO;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/data")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/data", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ContractNumbersType
    {

        private static System.Xml.Serialization.XmlSerializer _serializer;

        [System.Xml.Serialization.XmlElementAttribute("contractNumber", Order=0, ElementName="contractNumber")]
        [NAV.Tools.ItemRegularExpression(".*[^\\s].*")]
        public System.Collections.Generic.List<string> ContractNumber { get; set; }

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((_serializer == null))
                {
                    _serializer = new XmlSerializerFactory().CreateSerializer(typeof(ContractNumbersType));
                }
                return _serializer;
            }
        }

        public virtual bool ShouldSerializeContractNumber()
        {
            return ContractNumber != null && ContractNumber.Count > 0;
        }

        public virtual string Serialize(System.Text.Encoding encoding)
        {
            System.IO.StreamReader sr = null;
            System.IO.MemoryStream ms = null;
			
            try
            {
                ms = new System.IO.MemoryStream();
				
				XmlWriterSettings settings = new XmlWriterSettings ();
				settings.Encoding = encoding;
				settings.Indent = true;
				settings.IndentChars = "  ";
				XmlWriter writer = XmlWriter.Create(ms, settings);

                Serializer.Serialize(writer, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                sr = new System.IO.StreamReader(ms, encoding);
                return sr.ReadToEnd();
            }
            finally
            {
                if (sr != null)
                {
                    sr.Dispose();
                }
                if (ms != null)
                {
                    ms.Dispose();
                }
            }
        }
        
        public virtual string Serialize()
        {
            return this.Serialize(Encoding.UTF8);
        }

        public static bool Deserialize(string input, out ContractNumbersType obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        
        public static bool Deserialize(string input, out ContractNumbersType obj)
        {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
		
		 public static ContractNumbersType Deserialize(string input)
		{
			System.IO.StringReader sr = null; 
			try
			{
                sr = new System.IO.StringReader(input);
				return ((ContractNumbersType)(Serializer.Deserialize(XmlReader.Create(sr))));
			}
			finally
			{
				if (sr != null)
				{
					sr.Dispose();
				}
			}
		}
        
        public static ContractNumbersType Deserialize(System.IO.Stream s)
        {
            return ((ContractNumbersType)(Serializer.Deserialize(s)));
        }

        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e)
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
            System.IO.StreamWriter sw = null;
			
            try
            {
                string xml = this.Serialize(encoding);
                sw = new System.IO.StreamWriter(fileName, false, encoding);
                sw.WriteLine(xml);
                sw.Close();
            }
            finally
            {
                if (sw != null)
                {
                    sw.Dispose();
                }
            }
        }

        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out ContractNumbersType obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e)
            {
                exception = e;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out ContractNumbersType obj, out System.Exception exception)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out ContractNumbersType obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static ContractNumbersType LoadFromFile(string fileName)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8);
        }
        
        public static ContractNumbersType LoadFromFile(string fileName, System.Text.Encoding encoding)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
			
            try
            {
                file = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally
            {
                if (file != null)
                {
                    file.Dispose();
                }
                if (sr != null)
                {
                    sr.Dispose();
                }
            }
        }
    }
}
