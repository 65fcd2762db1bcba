/*
 * Lists the two connection kinds, each written to XML under its member name.
 */
using System.Xml.Serialization;
namespace Talratix.SecsToTool.ComponentModel
{
	[System.SerializableAttribute()]
	public enum GemConnectionType
	{
		[XmlEnumAttribute(Name="Hsms")]
		Hsms,
		[XmlEnumAttribute(Name="RS232")]
		RS232,
	}
}
