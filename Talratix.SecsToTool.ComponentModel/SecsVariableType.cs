/*
 * Names the three variable kinds, status variable, equipment constant and data variable, and
 * serializes each to XML under the same name.
 */
using System.Xml.Serialization;
namespace Talratix.SecsToTool.ComponentModel
{
	[System.SerializableAttribute()]
	public enum SecsVariableType
	{
		[XmlEnumAttribute(Name="StatusVariable")]
		StatusVariable,
		[XmlEnumAttribute(Name="EquipmentConstant")]
		EquipmentConstant,
		[XmlEnumAttribute(Name="DataVariable")]
		DataVariable,
	}
}
