/*
 * Converts between SECS-II item trees and HSMS-style byte frames, and routes those frames through
 * an ISECsServer transport. For outgoing messages, the TraverseOut pair flattens the item tree
 * into a list of byte arrays. ConstructRawMessage or ReplyOutStream then frames that list behind a
 * 4-byte length and a 10-byte header and hands it to the server; a transaction that expects a
 * reply is first registered by ID. Incoming frames reach ProcessInStream, which decodes the header
 * and rebuilds the item tree with the TraverseIn pair. It raises a primary event for an odd
 * function number, and for an even one matches the registered transaction and raises a secondary
 * event. A synchronous sender polls a second registry that ProcessInStream fills, and both
 * directions write a hex log and an indented SML text log as items are encoded or decoded.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Threading;
using System.Runtime.CompilerServices;
using Talratix.SecsToTool.Common;
using Talratix.SecsToTool.Common.Interfaces;
using Talratix.SecsToTool.Compiler.Protocols;

namespace Talratix.SecsToTool.Compiler
{
    /// <summary>
    /// One instance owns a single server connection, its two logs and both registries; the instance
    /// itself is the lock object for the transaction registry and for all of ProcessInStream.
    /// </summary>
    public class SECsCompiler: ICommCallback, IStream 
	{
        private const string FORMAT_ERROR = "Format Error";

        #region Events
        /// <summary>
        /// Raised with the text Connected or Disconnected when OnConnected or OnDisconnected is
        /// called.
        /// </summary>
        public event SECsManagerEventHandler SECsCommNotification;
        /// <summary>
        /// Raised by ProcessInStream for each received message whose function number is odd; the
        /// event args carry a new transaction holding the decoded message as its Primary.
        /// </summary>
        public event SECsManagerEventHandler SECsPrimaryNotification;
        /// <summary>
        /// Raised by ProcessInStream for a received even-function message that matched a registered
        /// transaction; the decoded message sits in that transaction's Secondary.
        /// </summary>
        public event SECsManagerEventHandler SECsSecondaryNotification;
        /// <summary>
        /// Raised for unmatched replies, timeouts, sends without a connection, and malformed or
        /// truncated item data found while decoding.
        /// </summary>
        public event SECsErrorEventHandler SECsErrorNotification;
        #endregion


        #region Variables
        /// <summary>
        /// Transport built by SECsFactory in the constructor; every send, connection check,
        /// transaction ID and reply timer goes through it.
        /// </summary>
        private ISECsServer SECsServer;
        /// <summary>
        /// Maps a transaction ID to the SECsTransaction whose reply is still awaited;
        /// ConstructRawMessage adds entries, and they are removed when the reply arrives or the
        /// timeout is reported.
        /// </summary>
        private Hashtable _transactionRegistry;
        /// <summary>
        /// Maps a transaction ID to the secondary SECsMessage of a synchronous transaction;
        /// ProcessInStream fills it and the blocking ProcessOutStream overload drains it.
        /// </summary>
        private Hashtable _secondaryRegistry;
        /// <summary>
        /// Hex log of length, header and body bytes in both directions; it is also handed to the
        /// factory.
        /// </summary>
        private SECsLogger myLogger;
        /// <summary>
        /// Indented text log of each message in SML form, written while items are encoded or
        /// decoded.
        /// </summary>
        private SECsLogger smlLogger;
        /// <summary>
        /// Default names only; the constructor replaces both with a prefix plus the caller's log
        /// file name.
        /// </summary>
        private string LOGGER_FILENAME = "TxSECsServer.log";
        private string SML_FILENAME = "TxSmlSECs.log";
        private SECsConnectionMode _connectionMode;
        private SECsHSMS _hsmsProperties;
        private SECsPortType _secsPortType;
        /// <summary>
        /// Device ID written most significant byte first into the first two header bytes of every
        /// outgoing frame; received frames do not update it.
        /// </summary>
        private short _deviceId = 0;
        #endregion


        #region Properties
        /// <summary>
        /// Only stores the value; the server's mode was fixed from the constructor argument and
        /// this setter does not change it.
        /// </summary>
        public SECsConnectionMode ConnectionMode
        { 
            get{ return _connectionMode;} 
            set{ _connectionMode = value;} 
        }
        /// <summary>
        /// Only stored; nothing in this class reads it after it is set.
        /// </summary>
        public SECsHSMS HSMS
        { 
            get{ return _hsmsProperties;} 
            set{ _hsmsProperties = value;}
        }
        /// <summary>
        /// Only stored; the server was built from the constructor's port type, not from this
        /// property.
        /// </summary>
        public SECsPortType PortType
        { 
            get{ return _secsPortType;} 
            set{ _secsPortType = value;} 
        }
        /// <summary>
        /// Changing it affects only frames built after the change, since each frame reads it when
        /// its header is assembled.
        /// </summary>
        public short DeviceId
        {
            get{ return this._deviceId; }
            set{ _deviceId = value;}
        }
        #endregion
		

        /// <summary>
        /// Sets up both logs, builds the transport through SECsFactory and, in passive mode, opens
        /// the listening port at once; the outgoing connection is opened only by Connect. The log
        /// files are SECS-&lt;name&gt; and SML-&lt;name&gt; in the application's base directory
        /// plus its relative search path, so a log name of Tool.log gives SECS-Tool.log and
        /// SML-Tool.log.
        /// </summary>
        public SECsCompiler( SECsPortType _secsPortType, SECsConnectionMode _secsMode, 
            object _connectionProperties, string _logfileName, bool _secsLog, bool _smlLog)
        {
            // RelativeSearchPath may be null, and string concatenation then treats it as empty,
            // leaving just the base directory.
            string logDir = AppDomain.CurrentDomain.BaseDirectory + AppDomain.CurrentDomain.RelativeSearchPath;
            this.LOGGER_FILENAME = "SECS-" + _logfileName;
            myLogger = new SECsLogger(logDir + "\\" + LOGGER_FILENAME, true);
            myLogger.PadRight = 7;
            myLogger.Active = _secsLog;
            this.SML_FILENAME = "SML-" + _logfileName;
            smlLogger = new SECsLogger(logDir + "\\" + SML_FILENAME, true);   
            smlLogger.Active = _smlLog;

            SECsFactory secsFactory = new SECsFactory( _secsPortType, _secsMode, _connectionProperties, myLogger );
            
            SECsServer = secsFactory.GetServer();
            // The server receives this instance, which implements ICommCallback, before any port
            // is opened, so it is already set when listening starts.
            SECsServer.Initialize( this );
            if( _secsMode == SECsConnectionMode.Passive )
            {
                SECsServer.OpenListenPort();
            }

            _transactionRegistry = new Hashtable();
            _secondaryRegistry = new Hashtable();
        }

        /// <summary>
        /// Connection state is not returned here; every send path checks SECsServer.IsConnected
        /// before sending.
        /// </summary>
        public void Connect()
        {
            SECsServer.OpenConnection();
        }

        /// <summary>
        /// Closes the server connection; registered transactions stay in the registry until a reply
        /// or a timeout removes them.
        /// </summary>
        public void Disconnect()
        {
            SECsServer.CloseConnection();
        }


        /// <summary>
        /// These four raisers check for subscribers before invoking, so raising with none attached
        /// does nothing; handlers run synchronously on the calling thread, which inside
        /// ProcessInStream means while the instance lock is held.
        /// </summary>
        private void OnSECsCommNotification(SECsManagerEventArgs e)
        {
            if (SECsCommNotification != null)
            {
                SECsCommNotification( this, e );
            }
        }
				
        private void OnSECsPrimaryNotification(SECsManagerEventArgs e)
        {
            if (SECsPrimaryNotification != null)
            {
                SECsPrimaryNotification( this, e );
            }
        }

        private void OnSECsSecondaryNotification(SECsManagerEventArgs e)
        {
            if (SECsSecondaryNotification != null)
            {
                SECsSecondaryNotification( this, e );
            }
        }

        private void OnSECsErrorNotification(SECsErrorEventArgs e)
        {
            if (SECsErrorNotification != null)
            {
                SECsErrorNotification(this, e);
            }
        }

        /// <summary>
        /// Raises SECsCommNotification with the text Connected; OnDisconnected below does the same
        /// with Disconnected.
        /// </summary>
        public void OnConnected()
        {
            SECsManagerEventArgs e = new SECsManagerEventArgs("Connected");
            OnSECsCommNotification(e);
        }

        public void OnDisconnected()
        {
            SECsManagerEventArgs e = new SECsManagerEventArgs("Disconnected");            
            OnSECsCommNotification(e);
        }

        /// <summary>
        /// Short SML type names for the log: A, B, Bool and C for ASCII, binary, boolean and
        /// character, and the enum name otherwise, so U4 is written as U4 and LIST as LIST.
        /// </summary>
        private string GetFormatAbbrv(SECsFormat format)
        {
            string abbrv;
            switch (format)
            {
                case SECsFormat.ASCII:
                    abbrv = "A";
                    break;
                case SECsFormat.BINARY:
                    abbrv = "B";
                    break;
                case SECsFormat.BOOLEAN:
                    abbrv = "Bool";
                    break;
                case SECsFormat.CHARACTER:
                    abbrv = "C";
                    break;
                default:
                    abbrv = format.ToString();
                    break;
            }

            return abbrv;
        }

        /// <summary>
        /// Encodes one non-list item into its format byte, length bytes and value bytes, returned
        /// through the three ref arrays. The value is converted with Convert for the item's format
        /// and laid out most significant byte first. The length is the fewest bytes that hold the
        /// value's byte count, and the low two bits of the format byte are rewritten to that count.
        /// Conversion exceptions are not caught here but by the TraverseOut methods that call it.
        /// </summary>
        private void GetDataItemValue(SECsItem item, ref byte[] itemFormat, ref byte[] itemLength, ref byte[] itemValue)
        {
            byte[] buffFormat = null;
            byte[] value = null;
            byte[] length;
            switch (item.Format)
            {
                case SECsFormat.ASCII:
                    // Each format byte carries the format code in its upper six bits and 01 in its
                    // lower two, meaning one length byte: 0x41 is 010000 01, which GetFormat reads
                    // back as ASCII with one length byte.
                    buffFormat = new byte[] { 0x41 };
                    itemFormat = buffFormat;
                    // A null string becomes zero bytes here, though the null branch below then
                    // sets the value array to null.
                    itemValue = Encoding.ASCII.GetBytes((string)item.Value ?? "");
                    break;
                case SECsFormat.BINARY:
                    buffFormat = new byte[] { 0x21 };
                    itemFormat = buffFormat;
                    value = (byte[])item.Value ?? new byte[0];
                    itemValue = value;
                    break;
                case SECsFormat.BOOLEAN:
                    buffFormat = new byte[] { 0x25 };
                    itemFormat = buffFormat;
                    // BitConverter gives a single byte for a bool, so the reversal leaves it as
                    // is.
                    itemValue = BitConverter.GetBytes(Convert.ToBoolean(item.Value));
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.CHARACTER:
                    buffFormat = new byte[] { 0x49 };
                    itemFormat = buffFormat;
                    // A char becomes two bytes in the machine's byte order and is not reversed,
                    // unlike the numeric formats.
                    itemValue = BitConverter.GetBytes(Convert.ToChar(item.Value));
                    break;
                case SECsFormat.I8:
                    buffFormat = new byte[] { 0x61 };
                    itemFormat = buffFormat;
                    // BitConverter emits the machine's byte order, and reversing gives
                    // most-significant-first order on a little-endian machine: 1L becomes seven
                    // 0x00 bytes followed by 0x01.
                    itemValue = BitConverter.GetBytes(Convert.ToInt64(item.Value));
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.I4:
                    buffFormat = new byte[] { 0x71 };
                    itemFormat = buffFormat;
                    itemValue = BitConverter.GetBytes(Convert.ToInt32(item.Value));
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.I2:
                    buffFormat = new byte[] { 0x69 };
                    itemFormat = buffFormat;
                    itemValue = BitConverter.GetBytes(Convert.ToInt16(item.Value));
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.I1:
                    buffFormat = new byte[] { 0x65 };
                    itemFormat = buffFormat;
                    // Only the low eight bits survive the cast to byte, so -1 becomes 0xFF; a
                    // value outside the Int16 range throws OverflowException from Convert.ToInt16.
                    int itemPosValue = Convert.ToInt16(item.Value);
                    itemValue = new byte[] { (byte)itemPosValue };
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.F8:
                    buffFormat = new byte[] { 0x81 };
                    itemFormat = buffFormat;
                    itemValue = BitConverter.GetBytes(Convert.ToDouble(item.Value));
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.F4:
                    buffFormat = new byte[] { 0x91 };
                    itemFormat = buffFormat;
                    itemValue = BitConverter.GetBytes(Convert.ToSingle(item.Value));
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.U8:
                    buffFormat = new byte[] { 0xA1 };
                    itemFormat = buffFormat;
                    itemValue = BitConverter.GetBytes(Convert.ToUInt64(item.Value));
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.U4:
                    buffFormat = new byte[] { 0xB1 };
                    itemFormat = buffFormat;
                    itemValue = BitConverter.GetBytes(Convert.ToUInt32(item.Value));
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.U2:
                    buffFormat = new byte[] { 0xA9 };
                    itemFormat = buffFormat;
                    itemValue = BitConverter.GetBytes(Convert.ToUInt16(item.Value));
                    itemValue = ReverseByte(itemValue);
                    break;
                case SECsFormat.U1:
                    buffFormat = new byte[] { 0xA5 };
                    itemFormat = buffFormat;
                    // Same truncation as I1: 200 becomes 0xC8 and 300 becomes 0x2C.
                    int itemPosUValue = Convert.ToInt16(item.Value);
                    itemValue = new byte[] { (byte)itemPosUValue };
                    itemValue = ReverseByte(itemValue);
                    break;
            }

            // With a value present, the length is computed from the encoded bytes; a null value
            // instead yields no value bytes and a single zero length byte.
            if (item.Value != null)
            {
                // GetBytes of an int gives four bytes, least significant first on a little-endian
                // machine.
                length = BitConverter.GetBytes(itemValue.Length);
                
                // last ends as one past the highest non-zero byte and stays 1 when the count is
                // zero, so at least one length byte is always written. For 300 value bytes, 0x012C
                // gives [2C,01,00,00] and last becomes 2.
                int last = 1;
                for (int i = 0; i < length.Length; i++)
                {
                    if (length[i] > 0)
                    {
                        last = i + 1;
                    }
                }

                // Keeps the low last bytes and reverses them to most significant first: [2C,01]
                // becomes [01,2C].
                byte[] buffLength = new byte[last];
                Array.Copy(length, 0, buffLength, 0, last);
                itemLength = ReverseByte(buffLength);

                // BitArray index 0 is the least significant bit of the format byte, so these two
                // bits hold the length-byte count: 01 from the switch stays for one byte, becomes
                // 10 for two and 11 for three.
                BitArray bits = new BitArray(buffFormat);
                if (last == 2)
                {
                    bits[0] = false;
                    bits[1] = true;
                }
                else if (last == 3)
                {
                    bits[0] = true;
                    bits[1] = true;
                }

                // AssembleBits returns all eight bits most significant first, and that string is
                // passed through Bits to produce the replacement format byte.
                itemFormat = new byte[] { (byte)new Bits(AssembleBits(bits, 0, 8)).ToInt() };
            }
            else
            {
                // The format byte from the switch is kept with its one-length-byte bits, and
                // callers skip the null value array when copying.
                itemValue = null;
                itemLength = new byte[] { 0x00 };
            }

            //change the item value in event of identifier
            if (item.Format != SECsFormat.UNKNOWN && item.Tag != null)
            {
                // Runs after encoding, so the bytes come from the original value while Value is
                // left holding Tag; callers log Value after this call, so the SML log shows the
                // Tag.
                item.Value = item.Tag;
            }
        }

        /// <summary>
        /// Returns a new array in reverse order and leaves the input untouched: [1,2,3] gives
        /// [3,2,1]. It turns BitConverter output into most-significant-first wire order and back.
        /// </summary>
        private byte[] ReverseByte(byte[] buffer)
        {
            byte[] value = new byte[buffer.Length];
            for (int index = 0; index < buffer.Length; index++)
            {
                value[index] = buffer[buffer.Length - index - 1];
            }

            return value;
        }

        /// <summary>
        /// Reads only header bytes 2 and 3: the top bit of byte 2 is the wait flag, the rest of
        /// byte 2 is the stream, and byte 3 is the function.
        /// </summary>
        private void ResolveMessageHeader(byte[] header, ref int streamID, ref int functionID,
            ref bool wait)
        {
            byte[] buff = new byte[] { header[2] };
            BitArray bits = new BitArray(buff);
            // BitArray index 7 is the most significant bit; for header[2] = 0x81, wait is true and
            // the stream is 0x81 - 128 = 1.
            wait = bits[7];       
     
            if (wait)
            {
                streamID = header[2] - 128;
            }
            else
            {
                streamID = header[2];
            }
            functionID = header[3];
        }

        /// <summary>
        /// Decodes a value's bytes into text for the item. ASCII is read as a string; numeric bytes
        /// are reversed from wire order into the order BitConverter reads on a little-endian
        /// machine, then read from offset 0. The callers send BINARY, LIST and UNKNOWN through
        /// other branches, so those never reach this switch.
        /// </summary>
        private string GetMessageValue(SECsFormat formatCode, byte[] message)
        {
            object obj = null;

            switch (formatCode)
            {
                case SECsFormat.ASCII:
                    obj = Encoding.ASCII.GetString(message);
                    break;
                case SECsFormat.BOOLEAN:
                    obj = BitConverter.ToBoolean(message, 0);
                    break;
                case SECsFormat.CHARACTER:
                    obj = BitConverter.ToChar(message, 0);
                    break;
                case SECsFormat.F4:
                    message = ReverseByte(message);
                    obj = BitConverter.ToSingle(message, 0);
                    break;
                case SECsFormat.F8:
                    message = ReverseByte(message);
                    obj = BitConverter.ToDouble(message, 0);
                    break;
                case SECsFormat.I1:
                    message = ReverseByte(message);
                    // The single byte is read as signed by hand: 0xFF gives 255 - 256 = -1, while
                    // 0x7F stays 127.
                    byte posValue = message[0];
                    if (posValue > 0x7F)
                    {
                        obj = posValue -256;
                    }
                    else
                    {
                        obj = (int)posValue;
                    }
                    break;
                case SECsFormat.I2:
                    message = ReverseByte(message);
                    obj = BitConverter.ToInt16(message, 0);
                    break;
                case SECsFormat.I4:
                    message = ReverseByte(message);
                    obj = BitConverter.ToInt32(message, 0);
                    break;
                case SECsFormat.I8:
                    message = ReverseByte(message);
                    obj = BitConverter.ToInt64(message, 0);
                    break;
                case SECsFormat.U1:
                    message = ReverseByte(message);
                    // Stored as uint, so a byte of 0xC8 reads as 200.
                    obj = (uint)message[0];
                    break;
                case SECsFormat.U2:
                    message = ReverseByte(message);
                    obj = BitConverter.ToUInt16(message, 0);
                    break;
                case SECsFormat.U4:
                    message = ReverseByte(message);
                    obj = BitConverter.ToUInt32(message, 0);
                    break;
                case SECsFormat.U8:
                    message = ReverseByte(message);
                    obj = BitConverter.ToUInt64(message, 0);
                    break;
            }
            return obj.ToString();
        }

        /// <summary>
        /// Splits a format byte into its format code and its length-byte count, returning the
        /// format and setting formatLength. The upper six bits select the SECsFormat and the lower
        /// two give 1, 2 or 3 length bytes; 0xB1 is 101100 01, which is U4 with one length byte.
        /// </summary>
        private SECsFormat GetFormat(byte formatCode, ref int formatLength)
        {
            byte[] buff = new byte[] { formatCode };
            BitArray bits = new BitArray(buff);

            //get the format length....bottom 2 bits give the number of length bytes.
            string lengthBits = AssembleBits(bits, 6, 8);
            // When the lower bits are 00, formatLength keeps whatever value the caller passed in.
            switch (lengthBits)
            {
                case "01":
                    formatLength = 1;
                    break;
                case "10":
                    formatLength = 2;
                    break;
                case "11":
                    formatLength = 3;
                    break;
            }

            //get the format code....cut off 2bits; upper six are significant.
            string formatBits = AssembleBits(bits, 0, 6);
            SECsFormat format = SECsFormat.UNKNOWN;

            switch (formatBits)
            {
                case "000000":
                    format = SECsFormat.LIST;// List
                    break;
                case "001000":
                    format = SECsFormat.BINARY;// Binary
                    break;
                case "001001":
                    format = SECsFormat.BOOLEAN;// Boolean
                    break;
                case "010000":
                    format = SECsFormat.ASCII;// Ascii
                    break;
                case "010001":
                    // The identifier code maps to UNKNOWN, which the decoders treat like an
                    // unrecognized code and stop on.
                    format = SECsFormat.UNKNOWN;// Identifier
                    break;
                case "010010":
                    format = SECsFormat.CHARACTER;// Character
                    break;
                case "011000":
                    format = SECsFormat.I8;// Int64
                    break;
                case "011001":
                    format = SECsFormat.I1;// Int8
                    break;
                case "011010":
                    format = SECsFormat.I2;// Int16
                    break;
                case "011100":
                    format = SECsFormat.I4;// Int32
                    break;
                case "100000":
                    format = SECsFormat.F8;// Double
                    break;
                case "100100":
                    format = SECsFormat.F4;// Float
                    break;
                case "101000":
                    format = SECsFormat.U8;// UInt64
                    break;
                case "101001":
                    format = SECsFormat.U1;// UInt8
                    break;
                case "101010":
                    format = SECsFormat.U2;// UInt16
                    break;
                case "101100":
                    format = SECsFormat.U4;// UInt32
                    break;
            }

            return format;
        }

        /// <summary>
        /// Builds a string of 0s and 1s from bit positions index up to, but not including, length,
        /// counted from the most significant end; length is an end position, not a count.
        /// </summary>
        private string AssembleBits(BitArray bits, int index, int length)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = index; i < length; i++)
            {
                // Position i from the top is BitArray index Length - 1 - i, so for one byte i = 0
                // reads bit 7. For 0x41, positions 0 to 5 give 010000 and positions 6 to 7 give
                // 01.
                if (bits.Get(bits.Length - (1 + i)))
                {
                    sb.Append(1);
                }
                else
                {
                    sb.Append(0);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Flattens the top level of the message into byte arrays, in order, appended to alMessage,
        /// and adds their total size to buffSize. A list of more than 255 entries is written with two
        /// length bytes.
        /// </summary>
        private void TraverseOutMessage(SECsMessage pMessage, ref ArrayList alMessage, ref int buffSize)
        {
            byte[] format = null;
            byte[] value = null;
            byte[] length = null;

            SECsItem item = pMessage.DataItem;
            // Walks only the root's direct children and sends nested lists to
            // TraverseOutMessageChild; buffSize grows by exactly the bytes appended.
            for (int i = 0; i < item.Count; i++)
            {
                if (item[i].Format == SECsFormat.LIST)
                {
                    // A list header is a format byte with list code 0 and the length-byte count in
                    // its low bits, followed by the child count: 3 children give [0x01][0x03], and
                    // 300 give [0x02][0x01,0x2C].
                    format = new byte[] { (byte)(item[i].Count > 255 ? 0x02 : 0x01) };
                    length = item[i].Count > 255 ? new byte[] { (byte)(item[i].Count >> 8), (byte)item[i].Count } : new byte[] { (byte)item[i].Count };

                    alMessage.Add(format);
                    alMessage.Add(length);
                    buffSize += format.Length + length.Length;
                        
                    // The SML opening tag is written before the children and the closing one
                    // after, with the indent raised in between, so nesting in the log follows
                    // nesting in the message.
                    smlLogger.WriteLine( "<L[" + item[i].Count.ToString() + "]");
                    smlLogger.Indent();
                    TraverseOutMessageChild(item[i], ref alMessage, ref buffSize);
                    smlLogger.Unindent();
                    smlLogger.WriteLine(">");
                }
                else
                {
                    try
                    {
                        // Encodes first so a conversion failure throws before anything is added;
                        // the log lines then read Value, which GetDataItemValue may have replaced
                        // with the item's Tag.
                        GetDataItemValue(item[i], ref format, ref length, ref value);
                        if (item[i].Format == SECsFormat.ASCII)
                        {
                            smlLogger.WriteLine("<" + GetFormatAbbrv(item[i].Format) +
                                 "[" + item[i].Value.ToString().Length + "] '" + item[i].Value + "'>");
                        }
                        else if (item[i].Format == SECsFormat.BINARY)
                        {
                            byte[] bytes = (byte[])item[i].Value;
                            smlLogger.WriteLine("<" + GetFormatAbbrv(item[i].Format) +
                                "[" + bytes.Length + "] " + BitConverter.ToString(bytes).Replace("-", " ") + ">");
                        }
                        else
                        {
                            smlLogger.WriteLine("<" + GetFormatAbbrv(item[i].Format) +
                                 "[" + item[i].Value.ToString().Length + "] " + item[i].Value + ">");
                        }

                        // Format, length and value are added in that order, which is the order
                        // they are later copied into the frame.
                        alMessage.Add(format);
                        alMessage.Add(length);
                        alMessage.Add(value);
                        
                        buffSize += (value.Length + length.Length + format.Length);
                    }
                    catch (InvalidCastException)
                    {                        
                        // Each conversion failure is rethrown as SECsHostException naming the
                        // value and format, so a bad item stops the whole message before it is
                        // framed or sent.
                        throw new SECsHostException("Invalid Cast! Value: " + item[i].Value.ToString() + 
                            " could not be casted to Format: " + item[i].Format.ToString());                        
                    }
                    catch (OverflowException)
                    {                        
                        throw new SECsHostException("Overflow! Value: " + item[i].Value.ToString() + 
                            " could not be converted to Format: " + item[i].Format.ToString());                                                    
                    }
                    catch (FormatException)
                    {                        
                        throw new SECsHostException("Invalid Format! Value: " + item[i].Value.ToString() + 
                            " with an invalid Format: " + item[i].Format.ToString());                        
                    }
                    catch (Exception e)
                    {
                        // Any other exception is rethrown the same way, keeping its own message.
                        throw new SECsHostException(e.Message + " Value: " + item[i].Value.ToString() + 
                            " with an invalid Format: " + item[i].Format.ToString());
                        
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same encoding as TraverseOutMessage to the children of a list item,
        /// recursing for nested lists. Unlike the root walk, it accepts items with a null value and
        /// adds only their format and length bytes to buffSize.
        /// </summary>
        private void TraverseOutMessageChild(SECsItem item, ref ArrayList alMessage, ref int buffSize)
        {
            byte[] format = null;
            byte[] value = null;
            byte[] length = null;

            for (int i = 0; i < item.Count; i++)
            {
                if (item[i].Format == SECsFormat.LIST)
                {
                    format = new byte[] { (byte)(item[i].Count > 255 ? 0x02 : 0x01) };
                    length = item[i].Count > 255 ? new byte[] { (byte)(item[i].Count >> 8), (byte)item[i].Count } : new byte[] { (byte)item[i].Count };

                    alMessage.Add(format);
                    alMessage.Add(length);
                    buffSize += format.Length + length.Length;

                    smlLogger.WriteLine("<L[" + item[i].Count.ToString() + "]");
                    smlLogger.Indent();
                    TraverseOutMessageChild(item[i], ref alMessage, ref buffSize);
                    smlLogger.Unindent();
                    smlLogger.WriteLine(">");
                }
                else
                {
                    try
                    {
                        GetDataItemValue(item[i], ref format, ref length, ref value);
                        // The null value array is still added to alMessage; ConstructRawMessage
                        // and ReplyOutStream skip null entries when copying.
                        alMessage.Add(format);
                        alMessage.Add(length);
                        alMessage.Add(value);
                        if (item[i].Value == null)
                        {
                            smlLogger.WriteLine("<" + GetFormatAbbrv(item[i].Format) + "[0] *null*>");
                            // The null value array adds no bytes, so only the format byte and the
                            // single zero length byte are counted.
                            buffSize += (format.Length + length.Length);
                        }
                        else
                        {

                            if (item[i].Format == SECsFormat.ASCII)
                            {
                                smlLogger.WriteLine("<" + GetFormatAbbrv(item[i].Format) +
                                  "[" + item[i].Value.ToString().Length + "] '" + item[i].Value + "'>");
                            }
                            else if (item[i].Format == SECsFormat.BINARY)
                            {
                                byte[] bytes = (byte[])item[i].Value;
                                smlLogger.WriteLine("<" + GetFormatAbbrv(item[i].Format) +
                                    "[" + bytes.Length + "] " + BitConverter.ToString(bytes).Replace("-", " ") + ">");
                            }
                            else
                            {
                                smlLogger.WriteLine("<" + GetFormatAbbrv(item[i].Format) +
                                     "[" + item[i].Value.ToString().Length + "] " + item[i].Value + ">");
                            }
                            buffSize += (value.Length + (length.Length + format.Length));
                        }
                    }
                    catch (InvalidCastException)
                    {                        
                        throw new SECsHostException("Invalid Cast! Value: " + item[i].Value.ToString() +
                            " could not be casted to Format: " + item[i].Format.ToString());                        
                    }
                    catch (OverflowException)
                    {                        
                        throw new SECsHostException("Overflow! Value: " + item[i].Value.ToString() +
                            " could not be converted to Format: " + item[i].Format.ToString());
                        
                    }
                    catch (FormatException)
                    {
                        throw new SECsHostException("Invalid Format! Value: " + item[i].Value.ToString() +
                            " with an invalid Format: " + item[i].Format.ToString());                       
                    }
                    catch (Exception e)
                    {                        
                        throw new SECsHostException(e.Message + " Value: " + item[i].Value.ToString() +
                            " with an invalid Format: " + item[i].Format.ToString());                        
                    }
                }
            }
        }

        /// <summary>
        /// Decodes a received body into primaryMessage.DataItem, using total as the read offset.
        /// Each top-level element is either a list, decoded into a new child item by
        /// TraverseInMessageChild, or a value item decoded here. Truncation, an empty top-level
        /// list or an unrecognized format ends the parse early and keeps the items read so far;
        /// truncation and bad formats also raise an error event.
        /// </summary>
        private void TraverseInMessage(ref SECsMessage primaryMessage, byte[] message)
        {
            long total = 0;

            SECsFormat format = SECsFormat.LIST;
            long length;

            byte[] buffMessage = message;
            byte[] buffValue;
            int formatLength = 1;
            while (total < message.Length)
            {
                int increment = 0;
                // The byte at total is a format byte whenever the loop starts, because each branch
                // below leaves total just past the element it decoded.
                byte formatCode = buffMessage[total];

                // formatLength is set here, but this top-level loop reads one length byte whatever
                // it says.
                format = GetFormat(formatCode, ref formatLength);

                total += 1;
                if (format == SECsFormat.LIST)
                {
                    if (!HasBytes(buffMessage, total, 1))
                    {
                        return;
                    }
                    length = buffMessage[total];
                    // An empty top-level list stops decoding at this point and adds no item for
                    // it.
                    if (length == 0)
                    {
                        ReplyZeroLength();
                        return;
                    }
                    total += 1;
                    smlLogger.WriteLine("<L[" + length.ToString() + "]");
                    smlLogger.Indent();
                    // Adds an empty child to the root and marks it as a list before filling it, so
                    // the tree order matches the byte order.
                    SECsItem parentItem = primaryMessage.DataItem;
                    parentItem.Add();
                    parentItem[parentItem.Count - 1].Format = format;

                    SECsItem childItem = parentItem[parentItem.Count - 1];
                    // total and increment are shared by reference: the child call moves total past
                    // the whole list and counts its direct children into increment.
                    TraverseInMessageChild(ref childItem, buffMessage, ref total, ref increment, ref length);
                    smlLogger.Unindent();
                    smlLogger.WriteLine(">");
                }
                else if (format == SECsFormat.UNKNOWN)
                {
                    // The parse stops here, and the items decoded so far stay in primaryMessage.
                    OnSECsErrorNotification(new SECsErrorEventArgs("Unrecognized format [" + formatCode.ToString() + "] sent by equipment in the primary message! Thread is aborted"));
                    return;
                }
                else
                {
                    if (!HasBytes(buffMessage, total, 1))
                    {
                        return;
                    }
                    // For a value item the length byte is a byte count, so 0x05 means five value
                    // bytes follow.
                    length = buffMessage[total];
                    total += 1;
                    if (!HasBytes(buffMessage, total, length))
                    {
                        return;
                    }
                    buffValue = new byte[length];
                    Array.Copy(buffMessage, total, buffValue, 0, length);

                    SECsItem item = new SECsItem();
                    item.Format = format;

                    // A zero-length value is stored and logged as the text *null* rather than left
                    // null.
                    if (buffValue.Length == 0)
                    {
                        item.Value = "*null*";
                        smlLogger.WriteLine("<" + GetFormatAbbrv(format) +
                          "[" + item.Value.ToString().Length + "] " + item.Value + ">");
                    }
                    else if (format == SECsFormat.BINARY)
                    {
                        // A one-byte binary value is stored as a byte, and longer ones as the byte
                        // array.
                        if (buffValue.Length == 1)
                        {
                            item.Value = buffValue[0];
                        }
                        else
                        {
                            item.Value = buffValue;
                        }
                        smlLogger.WriteLine("<" + GetFormatAbbrv(format) +
                            "[" + buffValue.Length + "] " + BitConverter.ToString(buffValue).Replace("-", " ") + ">");
                    }
                    else
                    {
                        item.Value = GetMessageValue(format, buffValue);
                        if (format == SECsFormat.ASCII)
                        {
                            smlLogger.WriteLine("<" + GetFormatAbbrv(format) +
                                 "[" + item.Value.ToString().Length + "] '" + item.Value + "'>");
                        }
                        else
                        {
                            smlLogger.WriteLine("<" + GetFormatAbbrv(format) +
                                 "[" + item.Value.ToString().Length + "] " + item.Value + ">");
                        }
                    }
                    primaryMessage.DataItem.Add(item);
                }

                // For a list, increment equals the child count once the child call has consumed
                // every child, so total is not moved again. For a value item, increment stays 0
                // and total skips the value bytes; a zero-length value makes both 0 and needs no
                // skip.
                if (increment != length)
                {
                    total += length;
                }
            }
        }
        
        /// <summary>
        /// Decodes the children of one list into item, stopping after length direct children or at
        /// the end of the message. index is the shared read offset and incrementer is the parent's
        /// child counter; both are passed by reference so the caller sees how far decoding went.
        /// Unlike the top level, value items here read one, two or three length bytes as GetFormat
        /// reports, and nested lists recurse with their own counter.
        /// </summary>
        private void TraverseInMessageChild(ref SECsItem item, byte[] message, ref long index, ref int incrementer, ref long length)
        {
            SECsFormat format;
            long encLength = 0;
            byte[] buffValue;

            int formatLength = 1;
            // incrementer counts direct children only; a nested list adds 1 here after its own
            // children are decoded.
            while (index < message.Length && incrementer < length)
            {
                int increment = 0;
                byte formatCode = message[index];
                format = GetFormat(formatCode, ref formatLength);
                if (format == SECsFormat.LIST)
                {
                    // Nested lists read a single count byte after the format byte.
                    index += 1;
                    if (!HasBytes(message, index, 1))
                    {
                        return;
                    }
                    encLength = message[index];
                    index += 1;
                    smlLogger.WriteLine("<L[" + encLength.ToString() + "]");
                    smlLogger.Indent();
                    item.Add();
                    item[item.Count - 1].Format = format;

                    SECsItem childItem = item[item.Count - 1];
                    // The nested call gets a fresh counter, increment, and the nested list's count
                    // as its limit, so its children are not counted against this list.
                    TraverseInMessageChild(ref childItem, message, ref index, ref increment, ref encLength);
                    smlLogger.Unindent();
                    smlLogger.WriteLine(">");

                    incrementer += 1;
                }
                else if (format == SECsFormat.UNKNOWN)
                {
                    OnSECsErrorNotification(new SECsErrorEventArgs("Unrecognized format [" + formatCode.ToString() + "] sent by equipment in the primary message! Thread is aborted"));
                    return;
                }
                else
                {

                    // The child is counted before its bytes are checked, so a truncated item still
                    // counts toward the limit before the return.
                    incrementer += 1;
                    index += 1;

                    // formatLength from GetFormat says how many length bytes follow: 1, 2 or 3.
                    if (!HasBytes(message, index, formatLength))
                    {
                        return;
                    }
                    byte[] buffLength = new byte[formatLength];
                    Array.Copy(message, index, buffLength, 0, formatLength);
                    buffLength = ReverseByte(buffLength);

                    // One, two or three length bytes, read as an unsigned count (reversed above, so
                    // the first is the least significant).
                    if (buffLength.Length == 1)
                    {
                        encLength = buffLength[0];
                    }
                    else if (buffLength.Length == 2)
                    {
                        // Two bytes reversed to least significant first: wire [01,2C] becomes
                        // [2C,01], which reads as 300.
                        encLength = BitConverter.ToUInt16(buffLength, 0);
                    }
                    else
                    {
                        // Wire [00,00,01] is reversed to [01,00,00] and gives 1.
                        encLength = buffLength[0] | (buffLength[1] << 8) | (buffLength[2] << 16);
                    }
                    
                    // index now points at the first value byte.
                    index += formatLength;

                    if (!HasBytes(message, index, encLength))
                    {
                        return;
                    }
                    buffValue = new byte[encLength];
                    Array.Copy(message, index, buffValue, 0, encLength);

                    SECsItem buffItem = new SECsItem();
                    buffItem.Format = format;

                    if (buffValue.Length == 0)
                    {
                        buffItem.Value = "*null*";
                        smlLogger.WriteLine("<" + GetFormatAbbrv(format) +
                          "[" + buffItem.Value.ToString().Length + "] " + buffItem.Value + ">");
                    }
                    else if (format == SECsFormat.BINARY)
                    {
                        if (buffValue.Length == 1)
                        {
                            buffItem.Value = buffValue[0];
                        }
                        else
                        {
                            buffItem.Value = buffValue;
                        }
                        smlLogger.WriteLine("<" + GetFormatAbbrv(format) +
                            "[" + buffValue.Length + "] " + BitConverter.ToString(buffValue).Replace("-", " ") + ">");
                    }
                    else
                    {
                        buffItem.Value = GetMessageValue(format, buffValue);
                        if (format == SECsFormat.ASCII)
                        {
                            smlLogger.WriteLine("<" + GetFormatAbbrv(format) +
                                "[" + buffItem.Value.ToString().Length + "] '" + buffItem.Value + "'>");
                        }
                        else
                        {
                            smlLogger.WriteLine("<" + GetFormatAbbrv(format) +
                                "[" + buffItem.Value.ToString().Length + "] " + buffItem.Value + ">");
                        }
                    }

                    // Decoded values are appended to this list item in the order they appear.
                    item.Add(buffItem);
                }

                // Same skip rule as the top level: a nested list has already moved index and
                // leaves increment equal to its count, while a value item moves index past its
                // encLength bytes.
                if (increment != encLength)
                {
                    index += encLength;
                }
            }
        }

        private void ReplyZeroLength()
        {
        }

        /// <summary>
        /// Returns true when count bytes starting at index lie inside message. Otherwise it raises
        /// an error event and returns false, and every caller then returns at once. With a 7-byte
        /// message, index 5 and count 3 need 8 bytes, so the check fails.
        /// </summary>
        private bool HasBytes(byte[] message, long index, long count)
        {
            if (count >= 0 && index >= 0 && index + count <= message.Length)
            {
                return true;
            }
            OnSECsErrorNotification(new SECsErrorEventArgs("Item length exceeds the data sent by equipment in the message! Thread is aborted"));
            return false;
        }
        
        /// <summary>
        /// Reported when a reply matches no registered transaction, for example one whose timeout
        /// already removed it.
        /// </summary>
        private void AbortTransaction()
        {
            SECsErrorEventArgs args = new SECsErrorEventArgs("Transaction Aborted");
            OnSECsErrorNotification(args);
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException if the ID is already registered.
        /// </summary>
        private void RegisterTransaction(SECsTransaction transaction)
        {
            lock (this)
            {
                _transactionRegistry.Add(transaction.Id, transaction);
            }
        }

        /// <summary>
        /// Removing an ID that is not present does nothing.
        /// </summary>
        private void UnRegisterTransaction(SECsTransaction transaction)
        {
            lock (this)
            {
                _transactionRegistry.Remove(transaction.Id);
            }
        }

        /// <summary>
        /// Writes one SML header line such as S1F1 [00000042] W, preceded by a receive time when
        /// direction is 1 and a send time otherwise.
        /// </summary>
        private void LogHeader(int direction, int streamId, int functionId, int transId, bool wait)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("S");
            sb.Append(streamId.ToString());
            sb.Append("F");
            sb.Append(functionId.ToString());
            sb.Append(" ");
            sb.Append("[");
            // Pads the ID to eight digits: 42 becomes 00000042.
            sb.Append(transId.ToString().PadLeft("00000000".Length, '0'));
            sb.Append("]");
            if (direction == 1)
            {
                smlLogger.WriteReceiveTime();
            }
            else
            {
                smlLogger.WriteSendTime();
            }

            if (wait)
            {
                sb.Append(" ");
                sb.Append("W");
            }
            smlLogger.WriteLine(sb.ToString());
        }
				
        #region External Methods
        /// <summary>
        /// Handles one received frame: logs it, decodes the header, builds the item tree and raises
        /// the matching event. Odd function numbers start a new transaction. Even ones are replies
        /// that must match a transaction in _transactionRegistry by ID; an unmatched reply raises
        /// Transaction Aborted and is dropped. The whole method runs under the instance lock, so
        /// event handlers run while it is held.
        /// </summary>
        public void ProcessInStream(RawMessage message)
        {
            int streamId = 0, functionId = 0;
            bool wait = false;
            lock(this)
            {
                SECsTransaction transaction = null;
                SECsMessage primaryMessage = null;
                bool isPrimary = false;

                myLogger.WriteIn(SMessage.Length.ToString(), message.LengthByte);
                myLogger.WriteIn(SMessage.Header.ToString(), message.Header);

                if (message.Body.Length > 0)
                {
                    myLogger.WriteIn(SMessage.Data.ToString(), message.Body);
                }

                ResolveMessageHeader(message.Header, ref streamId, ref functionId, ref wait);
                LogHeader(1, streamId, functionId, message.TransactionID, wait);

                // Odd functions such as S1F1 are primary messages; even ones such as S1F2 are
                // replies.
                if (functionId % 2 > 0)
                {
                    transaction = new SECsTransaction ();
                    primaryMessage = transaction.Primary;
                    isPrimary = true;
                }
                else
                {
                    // The same thread already holds this lock, and a C# lock can be re-entered by
                    // its owner, so this inner lock does not block.
                    lock(this)
                    {
                        transaction = (SECsTransaction)_transactionRegistry[message.TransactionID];
                        isPrimary = false;
                        if (transaction != null)
                        {
                            primaryMessage = transaction.Secondary;
                        }
                        else
                        {
                            this.AbortTransaction();
                            return;
                        }
                    }
                }

                // For a new primary this records the sender's ID, which ReplyOutStream later
                // writes back into the reply header.
                transaction.Id = message.TransactionID;
                // NeedReply follows the received wait bit; ReplyOutStream does not check it.
                transaction.NeedReply = wait;
                                
                // Decoding fills, in place, the Primary of a new transaction or the Secondary of
                // the matched one.
                TraverseInMessage(ref primaryMessage, message.Body);
                smlLogger.WriteSeparator();
                

                // Stream and function are set after decoding, taken from the header.
                primaryMessage.Stream = streamId;
                primaryMessage.Function = functionId;

                SECsManagerEventArgs e = new SECsManagerEventArgs("S" + streamId + "F" + functionId);
                e.Transaction = transaction;
                

                if (isPrimary)
                {
                    OnSECsPrimaryNotification(e);
                }
                else
                {
                    // The blocking ProcessOutStream overload sets Sync to true; its reply is then
                    // placed where that caller is polling, and the secondary event is still raised
                    // as well.
                    if (transaction.Sync)
                    {
                        _secondaryRegistry[transaction.Id] = transaction.Secondary;
                    }
                    OnSECsSecondaryNotification(e);
                    // The transaction leaves the registry only after the handlers have run.
                    UnRegisterTransaction(transaction);
                }
            }
        }

        /// <summary>
        /// Drops the timed-out transaction from the registry before reporting it, so a reply that
        /// arrives later finds no match and is aborted; the error event carries the transaction ID.
        /// </summary>
        public void ProcessTimeOutError(int transactionId, string timerId)
        {
            lock (this)
            {
                _transactionRegistry.Remove(transactionId);
            }
            SECsErrorEventArgs args = new SECsErrorEventArgs("Transaction: " + transactionId.ToString() + " Timeout [" + timerId + "]", "IxraRex", transactionId);
            OnSECsErrorNotification(args);
        }

        /// <summary>
        /// Builds and sends the reply to a received primary. The function number is the primary's
        /// plus one, the transaction ID is the primary's, and the body is the transaction's
        /// Secondary. The frame is laid out as 4 length bytes, then 10 header bytes, then the body
        /// from offset 14. The frame is built and logged even when there is no connection; in that
        /// case an error event is raised instead of sending.
        /// </summary>
        public void ReplyOutStream(SECsTransaction transaction)
        {
            byte[] buffHeader = new byte[10];
            byte[] buffLength = new byte[4];
            byte[] buffData = new byte[14];
            byte[] data;
            int buffSize = 0;

            // A short gives two bytes, reversed to most significant first: DeviceId 1 becomes
            // [00,01].
            byte[] deviceId = BitConverter.GetBytes(this.DeviceId);
            byte[] transId = BitConverter.GetBytes(transaction.Id);

            deviceId = ReverseByte(deviceId);
            transId = ReverseByte(transId);

            buffHeader[0] = deviceId[0];
            buffHeader[1] = deviceId[1];

            // The wait bit is left clear, since a reply does not ask for a further reply.
            buffHeader[2] = (byte)transaction.Primary.Stream;
               

            // S1F1 is answered as S1F2.
            buffHeader[3] = (byte)(transaction.Primary.Function + 1);//increment function by 1 on reply.

            // Header bytes 4 and 5 stay zero; byte 4 is never set and starts at zero in a new
            // array.
            buffHeader[5] = 0;

            // Bytes 6 to 9 carry the primary's transaction ID most significant first, matching the
            // ID the request arrived with.
            buffHeader[6] = transId[0];
            buffHeader[7] = transId[1];
            buffHeader[8] = transId[2];
            buffHeader[9] = transId[3];

            LogHeader(2, transaction.Primary.Stream, transaction.Primary.Function+1, transaction.Id, false);

            //encode the message.....
            ArrayList alMessage = new ArrayList();
            TraverseOutMessage(transaction.Secondary, ref alMessage, ref buffSize);
            smlLogger.WriteSeparator();

            //get buffLength....the entire byte[] recorded........records the lenght...
            buffLength = BitConverter.GetBytes(buffSize + buffHeader.Length);//length of header must be included in overall buffer length.
            // A 6-byte body gives 16, written as [00,00,00,10].
            buffLength = ReverseByte(buffLength);

            //create a super buffer of raw data and get calculate its length....
            data = new byte[buffLength.Length + buffHeader.Length + buffSize];
            
            Array.Copy(buffLength, 0, data, 0, buffLength.Length);//entire record length - HSMS length marker included
            // The header goes at offset 4, after the length bytes; body bytes then start at 14,
            // which is buffData's length.
            Array.Copy(buffHeader, 0, data, 4, buffHeader.Length);//header
            
            //data from message appended to the end....
            int count = buffData.Length;
            byte[] buff;
            for (int i = 0; i < alMessage.Count; i++)
            {
                buff = (byte[])alMessage[i];

                // Null entries are the value arrays of null items and are skipped; their size was
                // never added to buffSize.
                if (buff != null)
                {
                    Array.Copy(buff, 0, data, count, buff.Length);
                    count += buff.Length;
                }
            }
            
            
            RawMessage rawMessage = new RawMessage(data);
            transaction.Id = rawMessage.TransactionID;
            myLogger.WriteOut("Length", rawMessage.LengthByte);
            myLogger.WriteOut("Header", rawMessage.Header);
            if (rawMessage.Body.Length > 0)
            {
                myLogger.WriteOut("Data", rawMessage.Body);
            }

            // If the connection has dropped, the reply is not queued; only an error event reports
            // it.
            if (SECsServer.IsConnected())
            {
                SECsServer.SendSECSData(rawMessage);       
            }
            else
            {
                SECsErrorEventArgs args = new SECsErrorEventArgs("No Active Connection to process the transaction", "IxraRex", transaction.Id);
                OnSECsErrorNotification(args);
            }
        }

        /// <summary>
        /// Frames the transaction's Primary for sending with a new transaction ID from the server,
        /// sets the wait bit when NeedReply is true, and records sync on the transaction. A
        /// transaction that waits for a reply is registered and its timer started here, before the
        /// caller sends. Conversion errors from encoding throw before any transaction is
        /// registered.
        /// </summary>
        private RawMessage ConstructRawMessage(SECsTransaction transaction, bool sync)
        {
            byte[] buffHeader = new byte[10];
            byte[] buffLength = new byte[4];
            byte[] buffData = new byte[14];
            byte[] data;
            int buffSize = 0;

            byte[] deviceId = BitConverter.GetBytes(this.DeviceId);
            // Each call takes a fresh ID from the server, so sending the same transaction again
            // uses a new ID.
            int transactionId = SECsServer.GetNextTransactionID();
            byte[] transId = BitConverter.GetBytes(transactionId);
            
            deviceId = ReverseByte(deviceId);
            transId = ReverseByte(transId);

            buffHeader[0] = deviceId[0];
            buffHeader[1] = deviceId[1];

            if (transaction.NeedReply)
            {
                // Adding 128 sets the top bit of the stream byte, which ResolveMessageHeader reads
                // as the wait bit: stream 1 becomes 0x81.
                buffHeader[2] = (byte)(transaction.Primary.Stream+128);
            }
            else
                buffHeader[2] = (byte)transaction.Primary.Stream;

            buffHeader[3] = (byte)transaction.Primary.Function;

            buffHeader[5] = 0;

            buffHeader[6] = transId[0];
            buffHeader[7] = transId[1];
            buffHeader[8] = transId[2];
            buffHeader[9] = transId[3];

            LogHeader(2, transaction.Primary.Stream, transaction.Primary.Function, transactionId, transaction.NeedReply);

            ArrayList alMessage = new ArrayList();
            TraverseOutMessage(transaction.Primary, ref alMessage, ref buffSize);
            smlLogger.WriteSeparator();

            // The length counts the 10 header bytes and the body, not the 4 length bytes
            // themselves.
            buffLength = BitConverter.GetBytes(buffSize + buffHeader.Length);
            buffLength = ReverseByte(buffLength);
            data = new byte[buffHeader.Length + buffLength.Length + buffSize];
            
            Array.Copy(buffLength, 0, data, 0, buffLength.Length);
            Array.Copy(buffHeader, 0, data, 4, buffHeader.Length);
 
            // Body bytes start at offset 14, after the 4 length bytes and the 10 header bytes.
            int count = buffData.Length;
            byte[] buff;
            for (int i = 0; i < alMessage.Count; i++)
            {
                buff = (byte[])alMessage[i];
                if (buff != null)
                {
                    Array.Copy(buff, 0, data, count, buff.Length);
                    count += buff.Length;
                }
            }

            RawMessage rawMessage = new RawMessage(data);
            transaction.Id = rawMessage.TransactionID;
            // Sync is what makes ProcessInStream copy the reply into _secondaryRegistry for the
            // blocking overload.
            transaction.Sync = sync;
            // A transaction that waits for a reply is registered before it is sent, so a quick
            // reply can always find it.
            if (transaction.NeedReply)
            {
                RegisterTransaction(transaction);
                SECsServer.TriggerTransactionTimer(transaction.Id);
            }

            myLogger.WriteOut("Length", rawMessage.LengthByte);
            myLogger.WriteOut("Header", rawMessage.Header);
            if (rawMessage.Body.Length > 0)
            {
                myLogger.WriteOut("Data", rawMessage.Body);
            }

            return rawMessage;
        }

        /// <summary>
        /// Sends without waiting; a reply, if NeedReply asked for one, arrives only through
        /// SECsSecondaryNotification. Without a connection nothing is built or registered, and an
        /// error event is raised with the transaction's current ID.
        /// </summary>
        public void ProcessOutStream(SECsTransaction transaction)
        {
            if (SECsServer.IsConnected())
            {
                RawMessage rawMessage = this.ConstructRawMessage(transaction, false);
                SECsServer.SendSECSData(rawMessage);
            }
            else
            {
                SECsErrorEventArgs args = new SECsErrorEventArgs("No Active Connection to process the transaction", "IxraRex", transaction.Id);
                OnSECsErrorNotification(args);
            }
        }

        private void GetReply(int transactionId)
        {
            Thread.Sleep(20000);
            SECsMessage secondaryMessage = (SECsMessage)_secondaryRegistry[transactionId];
            if (secondaryMessage != null)
            {
                _secondaryRegistry.Remove(transactionId);
            }
        }

        /// <summary>
        /// Sends and then blocks the caller until ProcessInStream has put the reply in
        /// _secondaryRegistry or waitSeconds have passed; returns the reply, or null when none came.
        /// </summary>
        public SECsMessage ProcessOutStream(SECsTransaction transaction, int waitSeconds)
        {
            if (SECsServer.IsConnected())
            {
                // Without NeedReply the transaction is not registered, so no reply can be matched,
                // and this call returns null after waiting the full waitSeconds.
                RawMessage rawMessage = this.ConstructRawMessage(transaction, true);
                this.SECsServer.SendSECSData(rawMessage);

                DateTime end = DateTime.Now.AddSeconds(waitSeconds);
                // Polls every 20 ms, so waitSeconds = 5 gives up to about 250 checks before it
                // stops.
                while (!_secondaryRegistry.ContainsKey(rawMessage.TransactionID) && DateTime.Now < end)
                {
                    Thread.Sleep(20);
                }
                // The entry is removed once taken, so a reply is returned to this caller only
                // once.
                SECsMessage secondaryMessage = (SECsMessage)_secondaryRegistry[rawMessage.TransactionID];
                if (secondaryMessage != null)
                {
                    _secondaryRegistry.Remove(rawMessage.TransactionID);
                }

                return secondaryMessage;
            }
            else
            {
                // Nothing is built or registered when there is no connection; the error event is
                // raised and null is returned.
                SECsErrorEventArgs args = new SECsErrorEventArgs("No Active Connection to process the transaction", "IxraRex", transaction.Id);
                OnSECsErrorNotification(args);
                return null;
            }
        }
        #endregion
    }
}
