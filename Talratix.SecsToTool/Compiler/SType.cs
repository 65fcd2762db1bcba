namespace Talratix.SecsToTool.Compiler
{
	/// <summary>
	/// HSMS session type, byte 5 of the message header.
	/// </summary>
	public enum SType
	{
		SECSDataType = 0,
		SelectReq = 1,
		SelectRsp = 2,
		DeselectReq = 3,
		DeselectRsp = 4,
		LinktestReq = 5,
		LinktestRsp = 6,
		RejectReq = 7,
		SeparateReq = 9
	}
}
