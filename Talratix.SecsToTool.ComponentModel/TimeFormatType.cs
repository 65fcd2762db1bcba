/*
 * Offers two timestamp layouts, each written to XML as its own pattern string.
 */
using System.Xml.Serialization;
namespace Talratix.SecsToTool.ComponentModel
{
	[System.SerializableAttribute()]
	public enum TimeFormatType
	{
		[XmlEnumAttribute(Name="yyyymmddhhmmsscc")]
		yyyymmddhhmmsscc,
		[XmlEnumAttribute(Name="yymmddhhmmss")]
		yymmddhhmmss,
	}
}
