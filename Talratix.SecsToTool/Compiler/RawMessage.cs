/*
 * Splits one HSMS frame into its 4-byte length prefix, 10-byte header and any body, and decodes
 * the message length, the transaction id and the session type from them. Parsing happens once in
 * the constructor. Header, Body and LengthByte stay settable, so a body read later can be
 * attached, but MessageLength, TransactionID and SECsSessionType keep the values read at
 * construction.
 */
using System;

namespace Talratix.SecsToTool.Compiler
{
    public class RawMessage
    {
        private byte[] rawBuffer = null;

        private SType _secsSessionType;
        public SType SECsSessionType
        {
            get { return _secsSessionType; }
        }

        private byte[] _lengthByte;

        private byte[] _header;

        private byte[] _body;

        private int _transactionID;
        public int TransactionID
        {
            get { return _transactionID; }
        }

        private long _messageLength;
        public long MessageLength
        {
            get { return _messageLength; }
        }

        public byte[] RawBuffer
        {
            get { return rawBuffer; }
        }

        public byte[] LengthByte
        {
            get { return _lengthByte; }
            set { _lengthByte = value; }
        }

        public byte[] Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public byte[] Body
        {
            get { return _body; }
            set { _body = value; }
        }

        /// <summary>
        /// The buffer is kept as given and must hold at least 14 bytes.
        /// </summary>
        public RawMessage(byte[] buffer)
        {
            this.rawBuffer = buffer;
            this.InitializeMessageContent ();
        }


        private bool _needSecondaryEvent = false;

        public bool NeedSecondaryEvent
        {
            get { return _needSecondaryEvent; }
            set { _needSecondaryEvent = value; }
        }

        /// <summary>
        /// A buffer shorter than 14 bytes gives a negative body size, and the array creation throws
        /// OverflowException. MessageLength comes from the prefix, not from the buffer size, so a
        /// 14-byte buffer whose prefix reads 30 has an empty Body yet MessageLength 30; this is how
        /// HSMSServer learns a body is still to come.
        /// </summary>
        private void InitializeMessageContent ()
        {
            byte[] lengthbyte = new byte[4];
            byte[] header = new byte[10];
            byte[] body = new byte[this.rawBuffer.Length - header.Length - lengthbyte.Length];             

            byte[] systemBytes = new byte[4];
            byte[] messageLength = new byte[4];
            
            Array.Copy (rawBuffer, lengthbyte, lengthbyte.Length);
            Array.Copy (rawBuffer, lengthbyte.Length, header, 0, header.Length);

            if (body.Length > 0)
            {
                Array.Copy(rawBuffer, header.Length + lengthbyte.Length, body, 0, body.Length);
            }

            _lengthByte = lengthbyte;
            // The prefix is big-endian, so it is reversed for BitConverter on a little-endian
            // host: {00, 00, 00, 1E} gives 30.
            messageLength = ReverseByte(_lengthByte);

            _header = header;
            _body = body;

            // the four system bytes carry the transaction id
            Array.Copy(_header, 6, systemBytes, 0, 4);
            systemBytes = ReverseByte(systemBytes);
            _transactionID = BitConverter.ToInt32(systemBytes, 0);

            _messageLength = BitConverter.ToInt32(messageLength, 0);

            // Byte 5 of the header selects the session type.
            _secsSessionType = (SType)header[5];
        }

        private byte[] ReverseByte(byte[] buffer)
        {
            byte[] reversed = new byte[buffer.Length];

            for (int i = 0; i < buffer.Length; i++)
            {
                reversed[i] = buffer[buffer.Length - i - 1];
            }

            return reversed;
        }
    }
}
