/*
 * Holds static product identity values for the Lite edition: a product id, a version string and a
 * base key.
 */
namespace Talratix.SecsToTool.Application.Licenses
{
	using Talratix.SecsToTool.Application;

	class SecsToToolLiteLicense
	{
		public static string ProductId = "SecsToToolLite.Net";
		public static string Version = "1.00.01";
		public static string BaseKey = "<BASE_KEY>";

		public SecsToToolLiteLicense()
		{

		}
	}
}
