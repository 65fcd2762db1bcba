/*
 * Lists the Active and Passive HSMS connection modes, written to XML under the same names.
 */
using System.Xml.Serialization;
namespace Talratix.SecsToTool.ComponentModel
{
	[System.SerializableAttribute()]
	public enum HsmsConnectionMode
	{
		[XmlEnumAttribute(Name="Active")]
		Active,
		[XmlEnumAttribute(Name="Passive")]
		Passive,
	}
}
