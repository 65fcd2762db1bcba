/*
 * Lists the SECS-II item formats a command parameter can declare: Ascii, Binary, Boolean, float
 * and signed and unsigned integer widths, and List. XmlSerializer writes each one by its listed
 * name, and Ascii, as the zero value, is the default.
 */
using System.Xml.Serialization;
namespace Talratix.SecsToTool.ComponentModel
{
	[System.SerializableAttribute()]
	public enum SECSFormats
	{
		[XmlEnumAttribute(Name="Ascii")]
		Ascii,
		[XmlEnumAttribute(Name="Binary")]
		Binary,
		[XmlEnumAttribute(Name="Boolean")]
		Boolean,
		[XmlEnumAttribute(Name="F4")]
		F4,
		[XmlEnumAttribute(Name="F8")]
		F8,
		[XmlEnumAttribute(Name="I1")]
		I1,
		[XmlEnumAttribute(Name="I2")]
		I2,
		[XmlEnumAttribute(Name="I4")]
		I4,
		[XmlEnumAttribute(Name="I8")]
		I8,
		[XmlEnumAttribute(Name="List")]
		List,
		[XmlEnumAttribute(Name="U1")]
		U1,
		[XmlEnumAttribute(Name="U2")]
		U2,
		[XmlEnumAttribute(Name="U4")]
		U4,
		[XmlEnumAttribute(Name="U8")]
		U8,
	}
}
