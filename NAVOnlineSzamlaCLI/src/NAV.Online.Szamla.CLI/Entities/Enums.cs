using System;
using System.Xml.Serialization;

namespace NAV.Online.Szamla
{
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/2.0/api")]
	[System.Xml.Serialization.XmlRootAttribute("InvoiceStatusType")]
	public enum InvoiceStatusTypeExtended
	{

		[System.Xml.Serialization.XmlEnumAttribute("UNKNOWN")]
		Unknown = 0,

		[System.Xml.Serialization.XmlEnumAttribute("SEND")]
		Send = 1,

		[System.Xml.Serialization.XmlEnumAttribute("DELIVERED")]
		Delivered = 2,

		[System.Xml.Serialization.XmlEnumAttribute("RECEIVED")]
		Received = 3,

		[System.Xml.Serialization.XmlEnumAttribute("PROCESSING")]
		Processing = 4,

		[System.Xml.Serialization.XmlEnumAttribute("SAVED")]
		Saved = 9,

		[System.Xml.Serialization.XmlEnumAttribute("DONE")]
		Done = 5,

		[System.Xml.Serialization.XmlEnumAttribute("DONE_WITH_ERRORS")]
		DoneWithErrors = 6,

		[System.Xml.Serialization.XmlEnumAttribute("ABORTED")]
		Aborted = 7,

		[System.Xml.Serialization.XmlEnumAttribute("COMM_ERROR")]
		CommunicationError = 8,
	}
}
