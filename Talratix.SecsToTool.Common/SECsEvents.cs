/*
 * Declares the delegates and argument classes for the SECS manager's general, error and
 * data-arrival events, the exception raised for host failures, and Bits, which reads a string of
 * binary digits as an integer.
 */
using System;

namespace Talratix.SecsToTool.Common
{
    public delegate void SECsManagerEventHandler(object sender, SECsManagerEventArgs e);
    public delegate void SECsErrorEventHandler(object sender, SECsErrorEventArgs e);
    public delegate void SECsDataArrivalEventHandler(object sender, SECsDataArrivalEventArgs e);

    public class SECsManagerEventArgs : EventArgs
    {
        public string EventName;
        /// <summary>
        /// Left null by the constructor.
        /// </summary>
        public SECsTransaction Transaction;

        public SECsManagerEventArgs(string eventName)
        {
            EventName = eventName;
        }
    }

    public class SECsErrorEventArgs : EventArgs
    {
        public string Message;
        public string Source;
        /// <summary>
        /// Stays 0 when the one-argument constructor is used.
        /// </summary>
        public int TransactionId;

        public SECsErrorEventArgs(string message)
        {
            Message = message;
        }

        public SECsErrorEventArgs(string message, string source, int transactionId)
        {
            Message = message;
            Source = source;
            TransactionId = transactionId;
        }
    }

    public class SECsDataArrivalEventArgs : EventArgs
    {
    }

    public class SECsHostException : Exception
    {
        public SECsHostException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A byte written as a string of 0s and 1s, most significant bit first.
    /// </summary>
    public class Bits
    {
        private string _bits;

        public Bits(string bits)
        {
            _bits = bits;
        }

        public int ToInt()
        {
            // Base 2 parsing turns "00000101" into 5 and "11111111" into 255. A character other
            // than 0 or 1 throws FormatException, and 32 digits starting with 1 give a negative
            // number.
            return Convert.ToInt32(_bits, 2);
        }
    }
}
