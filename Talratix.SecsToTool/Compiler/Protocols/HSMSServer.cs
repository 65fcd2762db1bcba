/*
 * Runs an HSMS link over TCP. OpenConnection connects out to IPAddressRemote and TCPPortRemote,
 * and OpenListenPort accepts on TCPPortLocal; either way each frame is read as a 14-byte
 * length-and-header block, followed by any body. Control messages drive a select then link-test
 * handshake: T6 guards each reply, the first link-test reply sets Connected, and each later one
 * re-arms a periodic link test. A lost link arms T5, whose elapse reconnects. Data messages stop
 * their T3 timer in T3Manager and go to IStream, while ICommCallback hears connects and
 * disconnects; Initialize must supply both interfaces before any traffic.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Timers;
using Talratix.SecsToTool.Common;
using Talratix.SecsToTool.Common.Interfaces;

namespace Talratix.SecsToTool.Compiler.Protocols
{
    /// <summary>
    /// Holds the state of one pending asynchronous receive: the socket, a buffer sized to the bytes
    /// expected, how many bytes have arrived so far, and, while a body is read, the message whose
    /// header is already parsed.
    /// </summary>
    internal class CSocketPacket
    {
        public Socket thisSocket;
        public RawMessage Message;
        public byte[] DataBuffer;
        public int Received;
        public CSocketPacket(long messageLength)
        {
            DataBuffer = new byte[messageLength];
        }
    }

    internal class HSMSServer : ISECsServer, ITransaction
    {
        #region Constant declaration
        /// <summary>
        /// Size of the big-endian length prefix that comes before every header.
        /// </summary>
        private const int LengthByte = 4;
        private const string LOGGER_FILENAME = "CommSECsServer.log";

        #endregion

        #region Events
        private SECsDataArrivalEventHandler _secsDataArrived;
        public event SECsDataArrivalEventHandler SECsDataArrived
        {
            add
            {
                _secsDataArrived += value;
            }
            remove
            {
                _secsDataArrived -= value;
            }
        }
        #endregion Events

        #region Socket Listener Callback Function
        /// <summary>
        /// Created once by WaitForData and reused for every header read, including the continued
        /// reads in OnDataReceived.
        /// </summary>
        private AsyncCallback pfnWorkerCallBack;
        #endregion Socket Listener Callback Function



        #region private variables        
        private Socket _socketListener;
		/// <summary>
		/// Created by each OpenConnection call; in active mode T6 closes this socket.
		/// </summary>
		private Socket _socketSender;
        /// <summary>
        /// Every send and receive goes through this socket: the accepted socket in passive mode, or
        /// the connecting socket once OnRemoteConnect runs.
        /// </summary>
        private Socket _socketWorker;
		private SECsHSMS _properties;
        private SECsConnectionMode _connectionMode;
        /// <summary>
        /// Tracks T3 timers per transaction id and calls TimeOut on this instance when one expires.
        /// </summary>
        private Compiler.TransactionManager.T3Manager _t3Manager;
        private ICommCallback pCommCallback;
        private IStream pStream;

        /// <summary>
        /// Builds a 14-byte control frame: the 4-byte length prefix for a 10-byte header, then the
        /// header template with the session type in byte 5 and the two TransactionID bytes in bytes
        /// 8-9. headerByte is the _headerFormat array itself, so these bytes stay in the template
        /// until the next call overwrites them.
        /// </summary>
        private byte[] GetControlMessage(SType stype)
        {
            byte[] messageByte = new byte[LengthByte + _headerFormat.Length];
            byte[] lengthByte = GetLengthByte(_headerFormat.Length);            

            byte[] headerByte = _headerFormat;
            headerByte[5] = (byte) stype;
            Array.Copy(this.TransactionID, 0, headerByte, 8, this.TransactionID.Length);

            Array.Copy(lengthByte, 0, messageByte, 0, lengthByte.Length);
            Array.Copy(headerByte, 0, messageByte, LengthByte, headerByte.Length);
            
            return messageByte;
        }

        private bool _connected = false;
        /// <summary>
        /// Each assignment raises OnConnected or OnDisconnected on the callback, even when the
        /// value does not change, which is why callers test the flag before clearing it;
        /// pCommCallback must already be set by Initialize.
        /// </summary>
        private bool Connected
        {
            get { return _connected; }
            set
            {
                _connected = value;

                if (_connected == false)
                {
                    this.pCommCallback.OnDisconnected();
                }
                else
                {
                    this.pCommCallback.OnConnected();
                }
            }
        }

        private bool _selected = false;
        private bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }
        #endregion

        #region Ctor()
        /// <summary>
        /// Only creates and wires the timers and the T3 manager; no socket is opened until
        /// OpenConnection or OpenListenPort is called.
        /// </summary>
        public HSMSServer(SECsConnectionMode connectionMode, SECsHSMS properties, SECsLogger logger)
        {
            this._properties = properties;
            this._connectionMode = connectionMode;

            T6 = new Timer();
            T6.Elapsed += new ElapsedEventHandler(OnT6_Elapsed);
            T5 = new Timer();
            T5.Elapsed += new ElapsedEventHandler(OnT5_Elapsed);
            LinkTestTimer = new Timer();
            LinkTestTimer.Elapsed += new System.Timers.ElapsedEventHandler(LinkTestTimer_Elapsed);

            _t3Manager = new Compiler.TransactionManager.T3Manager(this, this._properties.HSMST3);
                        
            myLogger = logger;
        }
        #endregion Ctor

        /// <summary>
        /// Starts or stops T6 as a one-shot timer of HSMST6 seconds, so 5 gives 5000 ms. Every
        /// control request sent starts it, and an arriving SelectRsp or LinktestRsp stops it; the
        /// inner locks re-enter the monitor already held.
        /// </summary>
        private void ActivateT6(bool IsEnabled)
        {
            lock (this)
            {
                T6.AutoReset = false;

                if (IsEnabled)
                {
                    lock (this)
                    {
                        T6.Interval = this._properties.HSMST6 * 1000;
                        T6.Enabled = true;
                        T6.Start();
                    }
                }
                else
                {
                    lock (this)
                    {
                        T6.Enabled = false;
                        T6.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Starts or stops T5 as a one-shot timer of HSMST5 seconds; on elapse OpenConnection runs
        /// again, so each failed or lost link leads to one more connect attempt.
        /// </summary>
        private void ActivateT5(bool IsEnabled)
        {
            lock (this)
            {
                T5.AutoReset = false;
                
                if (IsEnabled)
                {
                    T5.Interval = this._properties.HSMST5 * 1000;
                    T5.Enabled = true;
                    T5.Start();
                }
                else
                {
                    if (T5.Enabled)
                    {
                        T5.Enabled = false;
                        T5.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Counter for outgoing control requests, advanced after each one is sent; TransactionID
        /// exposes its low two bytes.
        /// </summary>
        private int _transactionID = 1;
        private byte[] _headerFormat = new byte[] { 0xff, 0xff, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 , 0x00};
        private SECsLogger myLogger;

        private Timer T6;

        /// <summary>
        /// No reply came within T6 to the last control request: stops link testing, closes the
        /// socket of the current mode, clears Selected and Connected, and in active mode arms T5 so
        /// a reconnect follows.
        /// </summary>
        private void OnT6_Elapsed(object sender, ElapsedEventArgs e)
        {
            LinkTestTimer.Stop();
            if (_connectionMode == SECsConnectionMode.Active)
            {
                _socketSender.Close();
            }
            else
            {
                this._socketWorker.Close();
            }

            Selected = false;
            if ( Connected)
            {
                Connected = false;
            }
            if (_connectionMode == SECsConnectionMode.Active)
                ActivateT5(true);
        }


        private Timer T5;
        

        private void OnT5_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.OpenConnection();
        }

        private Timer LinkTestTimer;


        #region Public methods

        /// <summary>
        /// The same object must implement both ICommCallback and IStream, otherwise a cast throws
        /// InvalidCastException.
        /// </summary>
        public void Initialize(System.Object sender)
        {
            this.pCommCallback = (Common.Interfaces.ICommCallback)sender;
            this.pStream = (Common.Interfaces.IStream)sender;
        }

        public void OpenListenPort()
        {
            this.ListenConnection();
        }

        /// <summary>
        /// Resolves the remote host, takes its first address and starts an asynchronous connect
        /// whose result OnRemoteConnect handles. Only BeginConnect is inside the try, so a resolve
        /// failure reaches the caller, while exceptions from BeginConnect are swallowed.
        /// </summary>
        public void OpenConnection()
        {
            IPHostEntry iph = Dns.Resolve(this._properties.IPAddressRemote);
            IPAddress ip = iph.AddressList[0];

            IPEndPoint ipEndPoint = new IPEndPoint(ip, this._properties.TCPPortRemote);
            
            this._socketSender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); 
            try
            {                
                this._socketSender.BeginConnect(ipEndPoint, new AsyncCallback(OnRemoteConnect), _socketSender);
            }
            catch (System.ArgumentNullException)
            {
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
            catch (System.Exception)
            {

            }
        }        

        /// <summary>
        /// T5 is armed first; when the link was connected, CloseSession disables it again, so T5
        /// only stays running when Connected was already false. The SeparateReq goes through
        /// SendControlReqData, which also starts T6 and advances the transaction counter before the
        /// socket is closed.
        /// </summary>
        public void CloseConnection()
        {
            this.ActivateT5(true);
            if (this.Connected == true)
            {
                this.Connected = false;
                this.Selected = false;

                //not supposed to use it, but sending a seperate request before disconnect the socket is a good practice
                if (this._socketWorker.Connected == true)
                {
                    RawMessage secsMessage = new RawMessage(this.GetControlMessage(SType.SeparateReq));
                    this.SendControlReqData(secsMessage.Header, SType.SeparateReq);
                }
                
                this.CloseSession();				
            }
        }

        /// <summary>
        /// Writes the length prefix, header and body under the lock so no control frame from
        /// another thread lands between them; when not Connected the message is dropped without
        /// error.
        /// </summary>
        public void SendSECSData(RawMessage message)
        {
            if (Connected)
            {
                lock (this)
                {
                    _socketWorker.Send(message.LengthByte);
                    _socketWorker.Send(message.Header);
                    _socketWorker.Send(message.Body);
                }
            }            
        }

        /// <summary>
        /// Starts a T3 timer for a data request; ProcessSECsMessage stops it when a message with
        /// the same transaction id arrives, otherwise TimeOut is called.
        /// </summary>
        public void TriggerTransactionTimer(int transactionID)
        {
            this._t3Manager.Register(transactionID);
        }
        
        /// <summary>
        /// Returns the low 16 bits of _transactionID in big-endian order on a little-endian host:
        /// 258 (0x0102) gives 02 01 00 00 from BitConverter, then {0x01, 0x02}.
        /// </summary>
        public byte[] TransactionID
        {
            get {
                byte[] transactionID =  BitConverter.GetBytes(_transactionID);
                byte[] reverseBytes = new byte[2];

                reverseBytes[0] = transactionID[1];
                if (transactionID.Length >= 2)
                {
                    reverseBytes[1] = transactionID[0];
                }
                return reverseBytes;
            }            
        }

        /// <summary>
        /// Pre-increments, so if no control request has advanced the counter yet, the first call
        /// returns 2.
        /// </summary>
        public int GetNextTransactionID ()
        {
            this._transactionID++;
            return this._transactionID;
        }

        public bool IsConnected()
        {
            return Connected;
        }

        #endregion
        
        #region private methods

        /// <summary>
        /// Sends a reply to a peer request; unlike the request senders it starts no T6 and leaves
        /// the transaction counter alone, because the reply reuses the request header.
        /// </summary>
        private void SendControlRspData(byte[] buffer, SType stype)
        {
            this.myLogger.WriteOut(SMessage.Length.ToString(), GetLengthByte(_headerFormat.Length));
            this.myLogger.WriteOut(stype.ToString(), buffer);
            lock (this)
            {
                _socketWorker.Send(GetLengthByte(_headerFormat.Length));
                _socketWorker.Send(buffer);
            }
        }

        /// <summary>
        /// Same steps as the overload below, logging with the message's own session type.
        /// </summary>
        private void SendControlReqData(RawMessage message)
        {
            // for T6
            this.ActivateT6(true);
            this.myLogger.WriteOut(SMessage.Length.ToString(), GetLengthByte(_headerFormat.Length));
            this.myLogger.WriteOut(message.SECsSessionType.ToString(), message.Header);
            lock (this)
            {
                _socketWorker.Send(GetLengthByte(_headerFormat.Length));
                _socketWorker.Send(message.Header);
            }
            this._transactionID++;
        }

        /// <summary>
        /// Sends a control request: starts T6 so a missing reply drops the link, logs, writes a
        /// fresh length prefix and the 10-byte header under the lock, then advances the counter so
        /// the next GetControlMessage uses a new id.
        /// </summary>
        private void SendControlReqData(byte[] buffer, SType stype)
        {
            // for T6
            this.ActivateT6(true);

            this.myLogger.WriteOut(SMessage.Length.ToString(), GetLengthByte(_headerFormat.Length));
            this.myLogger.WriteOut(stype.ToString(), buffer);
            lock (this)
            {
                _socketWorker.Send(GetLengthByte(_headerFormat.Length));
                _socketWorker.Send(buffer);
            }
            this._transactionID++;
        }        

        /// <summary>
        /// AsyncState is the socket passed to BeginConnect, and it becomes the worker socket; when
        /// it is connected, the connect is completed, SelectReq is sent and reading starts,
        /// otherwise T5 is armed for another try.
        /// </summary>
        private void OnRemoteConnect(IAsyncResult asyn)
        {
            try
            {

                _socketWorker = (Socket)asyn.AsyncState;
                if (_socketWorker.Connected)
                {
                    _socketWorker.EndConnect(asyn);
                    this.OnConnected();
                    this.WaitForData(_socketWorker);
                }
                else
                {
                    this.ActivateT5(true);
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
            }            
        }

        /// <summary>
        /// Opens the handshake from the active side; the SelectRsp reply stops T6 and leads to the
        /// first link test.
        /// </summary>
        private void OnConnected()
        {   
            // send select request
            RawMessage message = new RawMessage(this.GetControlMessage(SType.SelectReq));
            this.SendControlReqData(message.Header, SType.SelectReq);
        }

        /// <summary>
        /// Completes a body read started by WaitForMessageBody. A short read re-issues BeginReceive
        /// for the rest at the Received offset, so a 20-byte body arriving as 12 and then 8 bytes
        /// takes two calls. Once the buffer is full, the body is attached to the already parsed
        /// header, the message is handed on and the next header read starts; zero bytes means the
        /// peer closed the link.
        /// </summary>
        public void OnBodyMessageReceived(IAsyncResult asyn)
        {
            try
            {
                CSocketPacket theSockId = (CSocketPacket)asyn.AsyncState;
                if (theSockId.thisSocket.Connected)
                {
                    int iRx = theSockId.thisSocket.EndReceive(asyn);
                    if (iRx > 0)
                    {
                        // the body may come in several parts: read on until all of it is in
                        theSockId.Received += iRx;
                        if (theSockId.Received < theSockId.DataBuffer.Length)
                        {
                            theSockId.thisSocket.BeginReceive(theSockId.DataBuffer, theSockId.Received, theSockId.DataBuffer.Length - theSockId.Received, SocketFlags.None, new AsyncCallback(this.OnBodyMessageReceived), theSockId);
                            return;
                        }
                        Byte[] content = new Byte[theSockId.Received];
                        Array.Copy(theSockId.DataBuffer, content, theSockId.Received);
                        
                        //append the message body
                        theSockId.Message.Body = content;

                        ProcessSECsMessage(theSockId.Message);

                        // listen to the next message once this body is in
                        this.WaitForData(theSockId.thisSocket);
                    }
                    else if (this.Connected)
                    {
                        // the equipment has closed the link
                        this.OnSeparateRequest(null);
                        if (_connectionMode == SECsConnectionMode.Active)
                            this.ActivateT5(true);
                    }
                }
            }
            catch (System.ObjectDisposedException)
            {
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
        }

        /// <summary>
        /// Completes the 14-byte length-and-header read started by WaitForData, continuing at the
        /// Received offset until all 14 bytes are in, then hands them to OnDataArrival. A zero-byte
        /// read while Connected ends the session as on a SeparateReq and, in active mode, arms T5.
        /// </summary>
        public void OnDataReceived(IAsyncResult asyn)
        {
            try
            {
                CSocketPacket theSockId = (CSocketPacket)asyn.AsyncState;
                if (theSockId.thisSocket.Connected)
                {
                    int iRx = theSockId.thisSocket.EndReceive(asyn);
                    if (iRx > 0)
                    {
                        // the header may come in several parts: read on until all of it is in
                        theSockId.Received += iRx;
                        if (theSockId.Received < theSockId.DataBuffer.Length)
                        {
                            theSockId.thisSocket.BeginReceive(theSockId.DataBuffer, theSockId.Received, theSockId.DataBuffer.Length - theSockId.Received, SocketFlags.None, pfnWorkerCallBack, theSockId);
                            return;
                        }
                        Byte[] content = new Byte[theSockId.Received];
                        Array.Copy(theSockId.DataBuffer, content, theSockId.Received);
                        this.OnDataArrival(content);
                    }
                    else if (this.Connected)
                    {
                        // the equipment has closed the link
                        this.OnSeparateRequest(null);
                        if (_connectionMode == SECsConnectionMode.Active)
                            this.ActivateT5(true);
                    }
                }
            }
            catch (System.ObjectDisposedException)
            {
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Parses the block into messages and passes each one to ProcessControlMessage. When a data
        /// message has a body, ResolveHeaderBuffer has already started its read, and a second read
        /// here would interleave with it, so WaitForData runs only when no body is pending.
        /// </summary>
        public void OnDataArrival(byte[] buffer)
        {            
            System.Collections.ArrayList messageList = this.ResolveHeaderBuffer(buffer);

            bool bodyToCome = false;
            for (int i = 0; i < messageList.Count; i++)
            {
                this.ProcessControlMessage((RawMessage)messageList[i]);
                bodyToCome |= ((RawMessage)messageList[i]).SECsSessionType == SType.SECSDataType && ((RawMessage)messageList[i]).MessageLength > 10;
            }

            // listen to more data; while a body is read, OnBodyMessageReceived listens on after it
            if (!bodyToCome)
            {
                this.WaitForData(_socketWorker);
            }
        }

        /// <summary>
        /// A message whose transaction id has a T3 timer stops that timer before reaching IStream;
        /// any other message passes straight on.
        /// </summary>
        private void ProcessSECsMessage(RawMessage secsMessage)
        {
            if (_t3Manager.IsTransactionExist(secsMessage.TransactionID))
            {
                this._t3Manager.Unregister(secsMessage.TransactionID);
            }            
            
            pStream.ProcessInStream(secsMessage);
        }

        /// <summary>
        /// SeparateReq is not logged here. Data messages and control types not listed match no case
        /// and are ignored; separate, deselect and reject all end the session through
        /// CloseConnection.
        /// </summary>
        private void ProcessControlMessage(RawMessage secsMessage)
        {
            if (secsMessage.SECsSessionType != SType.SeparateReq)
            {
                myLogger.WriteIn(SMessage.Length.ToString(), secsMessage.LengthByte);
                myLogger.WriteIn(secsMessage.SECsSessionType.ToString(), secsMessage.Header);
            }

            switch (secsMessage.SECsSessionType)
            {             
                case SType.SelectRsp:
                    this.ActivateT6(false);
                    this.OnSelectResponse(secsMessage);
                    break;
   
                case SType.LinktestReq:
                    this.OnLinktestRequest(secsMessage);
                    break;

                case SType.LinktestRsp:
                    this.ActivateT6(false); 
                    this.OnLinktestResponse(secsMessage);
                    break;

                case SType.SelectReq:
                    this.OnSelectRequest(secsMessage);
                    break;

                case SType.SeparateReq:
                case SType.DeselectReq:
                case SType.DeselectRsp:
                case SType.RejectReq:                    
                    this.CloseConnection();
                    break;
            }
        }
        
        private void OnSECsDataArrived(SECsDataArrivalEventArgs e)
        {
            if (_secsDataArrived != null)
            {
                _secsDataArrived(this, e);
            }            
        }

        /// <summary>
        /// Disables the three session timers and closes the worker socket; a pending receive then
        /// either finds the socket not connected or catches the exception from EndReceive, so
        /// reading stops.
        /// </summary>
        private void CloseSession ()
        {
            if (this.LinkTestTimer.Enabled)
            {
                LinkTestTimer.Enabled = false;
            }
            if (T5.Enabled)
            {
                this.T5.Enabled = false;
            }
            if (this.T6.Enabled)
            {
                this.T6.Enabled = false;
            }
            this._socketWorker.Close();
        }


        /// <summary>
        /// Accepts on every local interface at TCPPortLocal with a backlog of 4; each accepted
        /// socket replaces _socketWorker.
        /// </summary>
        private void ListenConnection()
        {
            _socketListener = new Socket (
                AddressFamily.InterNetwork, 
                SocketType.Stream, 
                ProtocolType.Tcp
                );
            
            IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Any, _properties.TCPPortLocal);

            _socketListener.Bind(ipEndPoint);
            _socketListener.Listen(4);
            _socketListener.BeginAccept(new AsyncCallback(OnClientConnect), null);
        }

        /// <summary>
        /// Starts the next accept before reading, so a later connection is accepted as well and
        /// becomes the new worker socket.
        /// </summary>
        private void OnClientConnect(IAsyncResult asyn)
        {
            try
            {
                this._socketWorker = this._socketListener.EndAccept(asyn);
                this._socketListener.BeginAccept(new AsyncCallback(OnClientConnect), null);
                this.WaitForData(this._socketWorker);
            }
            catch (ObjectDisposedException)
            {
                System.Diagnostics.Debugger.Log(0,"1", "\n OnClientConnection: Socket has been closed\n");
            }
            catch (SocketException se)
            {
                System.Diagnostics.Trace.WriteLine(se.Message);
            }
        }

        /// <summary>
        /// Reads the MessageLength - 10 body bytes after the header, so a length of 30 gives a
        /// 20-byte buffer; a length of 10 or less starts no read.
        /// </summary>
        private void WaitForMessageBody(Socket soc, RawMessage message)
        {
            if (message.MessageLength <= 10)
            {
                return;
            }

            AsyncCallback pfnWorkerCallback = new AsyncCallback(this.OnBodyMessageReceived);
            CSocketPacket theSocPkt = new CSocketPacket(message.MessageLength - 10);
            theSocPkt.thisSocket = soc;
            theSocPkt.Message = message;

            //Now start to listen for any data...
            soc.BeginReceive(theSocPkt.DataBuffer, 0,theSocPkt.DataBuffer.Length,
                SocketFlags.None,
                pfnWorkerCallback,
                theSocPkt);
        }
        
        /// <summary>
        /// Reading always begins with a fixed 14-byte block; any body is read afterwards by
        /// WaitForMessageBody.
        /// </summary>
        private void WaitForData(Socket soc)
        {
            try
            {
                if (pfnWorkerCallBack == null)
                {
                    pfnWorkerCallBack = new AsyncCallback(this.OnDataReceived);
                }

                // Message header = 10 bytes, mean that minimum getting 14 bytes will 
                // get you the length:byte, header 
                CSocketPacket theSocPkt = new CSocketPacket(14);
                theSocPkt.thisSocket = soc;
                soc.BeginReceive(theSocPkt.DataBuffer, 0, theSocPkt.DataBuffer.Length, SocketFlags.None, pfnWorkerCallBack, theSocPkt);
            }
            catch (SocketException se)
            {
                System.Diagnostics.Trace.WriteLine(se.Message);
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Ends the session from the peer's side: clears Selected, raises the disconnect callback
        /// only if Connected was set, then stops the timers and closes the socket.
        /// </summary>
        private void OnSeparateRequest(RawMessage message)
        {        
            this.Selected = false;
            if (Connected)
            {
                this.Connected = false;
            }
            this.CloseSession();
        }
        /// <summary>
        /// A link-test reply confirms the link: the first one sets Connected, T5 is stopped, and a
        /// one-shot LinkTestTimer is armed for LinkTest seconds, so with the default of 60 a link
        /// test follows about a minute after each reply.
        /// </summary>
        private void OnLinktestResponse(RawMessage message)
        {
            if (!this.Connected)
            {
                this.Connected = true;
            }
            
            this.ActivateT5(false);

            this.LinkTestTimer.Interval = this._properties.LinkTest * 1000;
            this.LinkTestTimer.AutoReset = false;
            this.LinkTestTimer.Enabled = true;
        }

        /// <summary>
        /// Echoes the request header with byte 5 changed to LinktestRsp, keeping its system bytes
        /// so the peer can match the reply; the received header array is changed in place.
        /// </summary>
        private void OnLinktestRequest(RawMessage message)
        {            
            byte[] headerByte = message.Header;
            headerByte[5] = (byte) SType.LinktestRsp;
            this.SendControlRspData(headerByte, SType.LinktestRsp);            
        }

        /// <summary>
        /// Replies with SelectRsp, then runs the same step as on receiving a SelectRsp, so the
        /// passive side also becomes Selected and sends its own LinktestReq.
        /// </summary>
        private void OnSelectRequest(RawMessage message)
        {
            byte[] headerByte = message.Header;
            headerByte[5] = (byte) SType.SelectRsp;
            this.SendControlRspData(headerByte, SType.SelectRsp);
            this.OnSelectResponse(message);
        }

        private void OnSelectResponse(RawMessage secsMessage)
        {
            this.Selected = true;

            // send Linktest.Req
            RawMessage message = new RawMessage(this.GetControlMessage(SType.LinktestReq));
            this.SendControlReqData(message.Header, SType.LinktestReq);            
        }

        /// <summary>
        /// Sends the next link test while selected, and T6 then guards its reply; once Selected is
        /// false the timer is stopped and the chain ends.
        /// </summary>
        private void LinkTestTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Selected)
            {
                RawMessage message = new RawMessage(this.GetControlMessage(SType.LinktestReq));
                this.SendControlReqData(message.Header, SType.LinktestReq);
            }
            else
            {
                LinkTestTimer.Stop();
            }
        }
        #endregion

        #region Byte Manipulation
        /// <summary>
        /// Returns size as four big-endian bytes on a little-endian host, so 10 gives {0x00, 0x00,
        /// 0x00, 0x0A}.
        /// </summary>
        private byte[] GetLengthByte(int size)
        {
            byte[] lengthByte = BitConverter.GetBytes(size);
            byte[] reversed = new byte[lengthByte.Length];

            for (int i = 0; i < lengthByte.Length; i++)
            {
                reversed[i] = lengthByte[lengthByte.Length - i - 1];
            }

            return reversed;
        }

        /// <summary>
        /// Splits a received block into messages, each starting with a 4-byte length. When that
        /// length plus 4 equals the whole buffer, the full frame is copied; otherwise only the
        /// 14-byte prefix and header are. With the usual 14-byte block, a control frame of length
        /// 10 is copied whole. A data frame of length 30 gives 30 + 4 = 34, not 14, so only its
        /// header is taken, its Body is empty, and WaitForMessageBody reads the 20 remaining bytes.
        /// </summary>
        private System.Collections.ArrayList ResolveHeaderBuffer(byte[] buffer)
        {
            System.Collections.ArrayList messageList = new System.Collections.ArrayList();            
            Int64 index = 0;
            int bufferLength = buffer.Length;

            byte[] secsLength = new byte[LengthByte];
            while (index < bufferLength)
            {
                Array.Copy(buffer, index, secsLength, 0, LengthByte);
                secsLength = ReverseByte(secsLength);
                Int64 messageLength = BitConverter.ToInt32(secsLength,0);
                byte[] messageBuffer;

                // every message carries at least the 10 byte header
                if (messageLength < 10)
                {
                    break;
                }

                //it means this message also have the body
                if (messageLength + secsLength.Length == buffer.Length)
                {
                    messageBuffer = new byte[messageLength + secsLength.Length];
                }
                else
                {
                    messageBuffer = new byte[10 + secsLength.Length];
                }

                Array.Copy(buffer, index, messageBuffer, 0, messageBuffer.Length);

                RawMessage secsMessage = new RawMessage(messageBuffer);
                messageList.Add(secsMessage);

                //if it's a secs messgae
                if (secsMessage.SECsSessionType == SType.SECSDataType)
                {   
                    // A data message of length 10 has no body and is handed on at once; a longer
                    // one is handed on only if its body was in this buffer.
                    if (messageLength == 10)
                    {
                        this.ProcessSECsMessage(secsMessage);
                    }
                    else
                    {
                        if (secsMessage.Body.Length > 0)
                        {
                            this.ProcessSECsMessage(secsMessage);
                        }
                        else
                        {
                            this.WaitForMessageBody(_socketWorker, secsMessage);
                        }
                    }
                }

		        // Moves past the whole frame, body included, even when only its header was in the
		        // buffer; for the length-30 example the index becomes 34 and the loop ends.
		        index = index + messageLength + secsLength.Length;
            }

			return messageList;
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

        /// <summary>
        /// Callback function for Transaction Timeout
        /// </summary>
        /// <param name="transactionId"></param>
        public void TimeOut(int transactionId, string timerId)
        {
            // Called by T3Manager when no reply came within HSMST3 seconds; the timer id is passed
            // on together with the transaction id.
            this.pStream.ProcessTimeOutError(transactionId, timerId);
        }

        #endregion
    }
}
