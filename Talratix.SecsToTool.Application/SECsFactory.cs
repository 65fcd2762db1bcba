/*
 * Creates SECsHost instances; CreateInstance returns a new SECsFactory on every call.
 */
using Talratix.SecsToTool.Common;
namespace Talratix.SecsToTool.Application
{
	public class SECsFactory : SECsHost
	{
		public SECsFactory()
		{

		}

		public static SECsFactory CreateInstance()
		{
			return new SECsFactory();
		}
	}
}
