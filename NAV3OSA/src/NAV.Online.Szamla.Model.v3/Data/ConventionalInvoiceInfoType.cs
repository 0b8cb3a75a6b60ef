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
    [System.Xml.Serialization.XmlRootAttribute("ConventionalInvoiceInfoType")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ConventionalInvoiceInfoType
    {

        private static System.Xml.Serialization.XmlSerializer _serializer;

        [System.Xml.Serialization.XmlArrayAttribute("orderNumbers", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("orderNumber", IsNullable=false)]
        public System.Collections.Generic.List<string> OrderNumbers { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("deliveryNotes", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("deliveryNote", IsNullable=false)]
        public System.Collections.Generic.List<string> DeliveryNotes { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("shippingDates", Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("shippingDate", IsNullable=false)]
        public System.Collections.Generic.List<string> ShippingDates { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("contractNumbers", Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("contractNumber", IsNullable=false)]
        public System.Collections.Generic.List<string> ContractNumbers { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("supplierCompanyCodes", Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("supplierCompanyCode", IsNullable=false)]
        public System.Collections.Generic.List<string> SupplierCompanyCodes { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("customerCompanyCodes", Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("customerCompanyCode", IsNullable=false)]
        public System.Collections.Generic.List<string> CustomerCompanyCodes { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("dealerCodes", Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute("dealerCode", IsNullable=false)]
        public System.Collections.Generic.List<string> DealerCodes { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("costCenters", Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute("costCenter", IsNullable=false)]
        public System.Collections.Generic.List<string> CostCenters { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("projectNumbers", Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("projectNumber", IsNullable=false)]
        public System.Collections.Generic.List<string> ProjectNumbers { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("generalLedgerAccountNumbers", Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute("generalLedgerAccountNumber", IsNullable=false)]
        public System.Collections.Generic.List<string> GeneralLedgerAccountNumbers { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("glnNumbersSupplier", Order=10)]
        [System.Xml.Serialization.XmlArrayItemAttribute("glnNumber", IsNullable=false)]
        public System.Collections.Generic.List<string> GlnNumbersSupplier { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("glnNumbersCustomer", Order=11)]
        [System.Xml.Serialization.XmlArrayItemAttribute("glnNumber", IsNullable=false)]
        public System.Collections.Generic.List<string> GlnNumbersCustomer { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("materialNumbers", Order=12)]
        [System.Xml.Serialization.XmlArrayItemAttribute("materialNumber", IsNullable=false)]
        public System.Collections.Generic.List<string> MaterialNumbers { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("itemNumbers", Order=13)]
        [System.Xml.Serialization.XmlArrayItemAttribute("itemNumber", IsNullable=false)]
        public System.Collections.Generic.List<string> ItemNumbers { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("ekaerIds", Order=14)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ekaerId", IsNullable=false)]
        public System.Collections.Generic.List<string> EkaerIds { get; set; }
        
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((_serializer == null))
                {
                    _serializer = new XmlSerializerFactory().CreateSerializer(typeof(ConventionalInvoiceInfoType));
                }
                return _serializer;
            }
        }

        public virtual bool ShouldSerializeOrderNumbers()
        {
            return OrderNumbers != null && OrderNumbers.Count > 0;
        }

        public virtual bool ShouldSerializeDeliveryNotes()
        {
            return DeliveryNotes != null && DeliveryNotes.Count > 0;
        }

        public virtual bool ShouldSerializeShippingDates()
        {
            return ShippingDates != null && ShippingDates.Count > 0;
        }

        public virtual bool ShouldSerializeContractNumbers()
        {
            return ContractNumbers != null && ContractNumbers.Count > 0;
        }

        public virtual bool ShouldSerializeSupplierCompanyCodes()
        {
            return SupplierCompanyCodes != null && SupplierCompanyCodes.Count > 0;
        }

        public virtual bool ShouldSerializeCustomerCompanyCodes()
        {
            return CustomerCompanyCodes != null && CustomerCompanyCodes.Count > 0;
        }

        public virtual bool ShouldSerializeDealerCodes()
        {
            return DealerCodes != null && DealerCodes.Count > 0;
        }

        public virtual bool ShouldSerializeCostCenters()
        {
            return CostCenters != null && CostCenters.Count > 0;
        }

        public virtual bool ShouldSerializeProjectNumbers()
        {
            return ProjectNumbers != null && ProjectNumbers.Count > 0;
        }

        public virtual bool ShouldSerializeGeneralLedgerAccountNumbers()
        {
            return GeneralLedgerAccountNumbers != null && GeneralLedgerAccountNumbers.Count > 0;
        }

        public virtual bool ShouldSerializeGlnNumbersSupplier()
        {
            return GlnNumbersSupplier != null && GlnNumbersSupplier.Count > 0;
        }

        public virtual bool ShouldSerializeGlnNumbersCustomer()
        {
            return GlnNumbersCustomer != null && GlnNumbersCustomer.Count > 0;
        }

        public virtual bool ShouldSerializeMaterialNumbers()
        {
            return MaterialNumbers != null && MaterialNumbers.Count > 0;
        }

        public virtual bool ShouldSerializeItemNumbers()
        {
            return ItemNumbers != null && ItemNumbers.Count > 0;
        }

        public virtual bool ShouldSerializeEkaerIds()
        {
            return EkaerIds != null && EkaerIds.Count > 0;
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

        public static bool Deserialize(string input, out ConventionalInvoiceInfoType obj, out System.Exception exception)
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
        
        public static bool Deserialize(string input, out ConventionalInvoiceInfoType obj)
        {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
		
		 public static ConventionalInvoiceInfoType Deserialize(string input)
		{
			System.IO.StringReader sr = null; 
			try
			{
                sr = new System.IO.StringReader(input);
				return ((ConventionalInvoiceInfoType)(Serializer.Deserialize(XmlReader.Create(sr))));
			}
			finally
			{
				if (sr != null)
				{
					sr.Dispose();
				}
			}
		}
        
        public static ConventionalInvoiceInfoType Deserialize(System.IO.Stream s)
        {
            return ((ConventionalInvoiceInfoType)(Serializer.Deserialize(s)));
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

        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out ConventionalInvoiceInfoType obj, out System.Exception exception)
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
        
        public static bool LoadFromFile(string fileName, out ConventionalInvoiceInfoType obj, out System.Exception exception)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out ConventionalInvoiceInfoType obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static ConventionalInvoiceInfoType LoadFromFile(string fileName)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8);
        }
        
        public static ConventionalInvoiceInfoType LoadFromFile(string fileName, System.Text.Encoding encoding)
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
