/*
 * Builds the protocol server for a port type. HSMS casts the connection properties to SECsHSMS and
 * constructs an HSMSServer. RS232 constructs nothing, so GetServer then throws, and any other port
 * type throws at once.
 */
using System;
using Talratix.SecsToTool.Common;
using Talratix.SecsToTool.Common.Interfaces;

namespace Talratix.SecsToTool.Compiler.Protocols
{
	/// <summary>
	/// Summary description for SECsFactory.
	/// </summary>
    public class SECsFactory
	{
        private ISECsServer serverController;
        
        public SECsFactory(
            SECsPortType _secsPortType,
            SECsConnectionMode _secsMode,
            System.Object _connectionProperties,
            SECsLogger logger        
        )
        {
            switch (_secsPortType)
            {
                case SECsPortType.HSMS:
                    // Throws InvalidCastException when the properties object is not an SECsHSMS.
                    SECsHSMS hsmsProperties = (SECsHSMS) _connectionProperties;
                    this.serverController = new HSMSServer(_secsMode, hsmsProperties, logger);
                    break;
                case SECsPortType.RS232:
                    break;
                default:
                    throw new ApplicationException("This Port is not supported by SECsServer, use only HSMS/RS232");
            }
        }

		public ISECsServer GetServer ()
		{
            if (serverController != null)
            {
                return serverController;
            }
            else
            {
                throw new ApplicationException("Unable to get Server");
            }
		}
	}
}
