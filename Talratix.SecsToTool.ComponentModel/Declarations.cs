/*
 * Holds a single string constant, SchemaVersion, in a struct.
 */
namespace Talratix.SecsToTool.ComponentModel
{
	public struct Declarations
	{
		public const string SchemaVersion = "";
	}
}
