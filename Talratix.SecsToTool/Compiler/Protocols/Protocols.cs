/*
 * Defines the choices for how a SECS link connects and which port type it uses.
 */
namespace Talratix.SecsToTool.Compiler.Protocols
{
	public enum SECsConnectionMode
	{
		Active,
		Passive,
		Alternating
	}

	public enum SECsPortType
	{
		RS232,
		HSMS
	}
}
