/*
 * Names three message parts, Length, Header and Data, with underlying values 0 to 2.
 */
namespace Talratix.SecsToTool.Compiler
{
	public enum SMessage
	{
		Length,
		Header,
		Data
	}
}
