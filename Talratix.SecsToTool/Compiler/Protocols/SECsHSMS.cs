/*
 * Holds HSMS connection settings: addresses and ports for the outgoing and listening sides, and
 * timer values in seconds that HSMSServer and T3Manager multiply by 1000 to get milliseconds.
 */
namespace Talratix.SecsToTool.Compiler.Protocols
{
    public class SECsHSMS
    {
        private string _ipAddressLocal;
        public string IPAddressLocal
        {
            get { return _ipAddressLocal; }
            set { _ipAddressLocal = value; }
        }

        private string _ipAddressRemote;
        public string IPAddressRemote
        {
            get { return _ipAddressRemote; }
            set { _ipAddressRemote = value; }
        }

        private int _tcpPortLocal;
        public int TCPPortLocal
        {
            get { return _tcpPortLocal; }
            set { _tcpPortLocal = value; }
        }

        private int _tcpPortRemote;
        public int TCPPortRemote
        {
            get { return _tcpPortRemote; }
            set { _tcpPortRemote = value; }
        }

        
        /// <summary>
        /// Seconds a registered transaction waits for its reply before T3Manager reports a timeout.
        /// </summary>
        private int _hsmsT3 = 45;
        public int HSMST3
        {
            get { return _hsmsT3; }
            set { _hsmsT3 = value; }
        }

        /// <summary>
        /// Seconds HSMSServer waits after a failed or lost link before calling OpenConnection
        /// again.
        /// </summary>
        private int _hsmsT5 = 10;
        public int HSMST5
        {
            get { return _hsmsT5; }
            set { _hsmsT5 = value; }
        }

        /// <summary>
        /// Seconds HSMSServer waits for the reply to a control request before it closes the link.
        /// </summary>
        private int _hsmsT6 = 5;
        public int HSMST6
        {
            get { return _hsmsT6; }
            set { _hsmsT6 = value; }
        }

        private int _hsmsT7 = 10;
        public int HSMST7
        {
            get { return _hsmsT7; }
            set { _hsmsT7 = value; }
        }

        private int _hsmsT8 = 5;
        public int HSMST8
        {
            get { return _hsmsT8; }
            set { _hsmsT8 = value; }
        }


        /// <summary>
        /// Seconds between one link-test reply and the next LinktestReq.
        /// </summary>
        private int _linkTest = 60;
        public int LinkTest
        {
            get { return _linkTest; }
            set { _linkTest = value; }
        }
    }
}
