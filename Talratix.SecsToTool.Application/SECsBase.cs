/*
 * Base class for a SECS host that talks to one piece of equipment. Initialize loads an equipment
 * model from XML, builds a SECsCompiler from the model's connection settings, checks the license
 * and subscribes to the compiler's notifications. Outgoing requests are built with
 * CreateTransaction and sent through ProcessOutStream. Incoming messages arrive through the
 * compiler handlers, which dispatch on the stream/function name and raise them again as
 * SECsPrimaryIn, SECsSecondaryIn or SECsHostError. Subclasses add further messages using the
 * protected lookup helpers, which turn logical names from the model into IDs and tool values into
 * logical values.
 */
using System;
using System.IO;
using System.Timers;
using System.Xml;
using System.Text;
using System.Runtime.CompilerServices;
using Talratix.SecsToTool.Compiler;
using Talratix.SecsToTool.Common;
using Talratix.SecsToTool.Compiler.Protocols;
using Talratix.Common.LicenseVerifier;
using Talratix.SecsToTool.ComponentModel;
using Talratix.SecsToTool.Application.Licenses;

namespace Talratix.SecsToTool.Application
{
	public abstract class SECsBase
	{
		#region Constants
		protected const string SV = "Status Variable";
		protected const string EC = "Equip Constant";

		#endregion

		#region Delegates
		public delegate void SECsHostErrorHandler(object sender, SECsHostErrorEventArgs e);
		public delegate void SECsPrimaryInEventHandler(object sender, SECsPrimaryInEventArgs e);
		public delegate void SECsSecondaryInEventHandler(object sender, SECsSecondaryInEventArgs e);

		#endregion

		#region Events
		/// <summary>
		/// Raised for connection changes (Connected and Disconnected, with no inputs) and for
		/// primary messages received from the tool, with their inputs and transaction id.
		/// </summary>
		public event SECsPrimaryInEventHandler SECsPrimaryIn;
		/// <summary>
		/// Raised when the reply to one of this host's requests arrives. It carries the original
		/// primary, the rebuilt reply, the transaction id and the tag captured when the transaction
		/// was created.
		/// </summary>
		public event SECsSecondaryInEventHandler SECsSecondaryIn;
		/// <summary>
		/// Also carries informational messages, such as the license status raised during
		/// Initialize, so handlers must be attached before Initialize to receive them.
		/// </summary>
		public event SECsHostErrorHandler SECsHostError;

		#endregion

		#region Variables
		protected enum  VariableType 
		{
			StatusVariable,
			EquipmentConstant,
			DataVariable
		}
	
        /// <summary>
        /// Created in InitializeGemConnection and null until then, so Connect, Disconnect and every
        /// send method depend on Initialize having run.
        /// </summary>
        private SECsCompiler _secsCompiler;
		private string _toolModelXmlFile;
		private string _loggerPath;
		private bool _activateLogger;
		private Equipment _equipmentModel;

		/// <summary>
		/// Set only after the model, compiler and handlers are all in place, so a failed Initialize
		/// leaves it false and a later call tries again.
		/// </summary>
		private bool _initialized = false;
		/// <summary>
		/// Copied into each transaction by CreateTransaction and reset to an empty string by
		/// ProcessOutStream, so a value set through Tag travels with the next outgoing request
		/// only.
		/// </summary>
		private object tag;
		/// <summary>
		/// Next value handed out by GetDataId.
		/// </summary>
		private long dataId = 100;
		/// <summary>
		/// Set by OnLicenseTimer. Once it is true, CreateTransaction throws, which blocks every
		/// request built through it.
		/// </summary>
		private bool _licenseExpires;
		/// <summary>
		/// Created only when the model's license path is empty.
		/// </summary>
		private System.Timers.Timer timerLicense;

		#endregion

		#region Public Properties
		/// <summary>
		/// Set this before calling a send method to label that request; the label comes back in the
		/// SECsSecondaryIn event for its reply.
		/// </summary>
		public object Tag
		{
			set { tag = value; }
			get { return tag; }
		}
		public string LogfilePath
		{
			get
			{
				return _loggerPath;
			}
			set
			{
				_loggerPath = value;
			}
		}
		public bool ActivateLogger
		{
			get
			{
				return _activateLogger;
			}
			set
			{
				_activateLogger = value;
			}
		}
		public string ToolModelXmlFile
		{
			get
			{
				return _toolModelXmlFile;
			}
			set
			{
				_toolModelXmlFile = value;
			}		
		}
			

		#endregion

		#region Protected Properties
		protected Equipment EquipmentModel
		{
			get { return _equipmentModel; }
		}
		protected SecsItemFormats SecsItemDictionary
		{
			// Dereferences the model directly, so it throws if read before Initialize has loaded
			// the model or after the license timer has cleared it.
			get { return _equipmentModel.SecsItemFormats; }
		}

		#endregion

		#region Public readonly Properties
		public bool IsInitialized
		{
			get { return _initialized; }
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Builds the compiler from the model's connection section and then checks the license. It
		/// reads _equipmentModel, so Initialize calls it right after deserializing.
		/// </summary>
		private void InitializeGemConnection()
		{
			GemConnectionType protocol = EquipmentModel.GemConnection.protocol;
			HSMS hsmsData = EquipmentModel.GemConnection.HSMS;
			HsmsConnectionMode connectionMode = hsmsData.connectionMode;
			// Any mode other than Active maps to Passive, and any protocol other than Hsms maps to
			// RS232.
			SECsConnectionMode connMode = connectionMode == HsmsConnectionMode.Active? SECsConnectionMode.Active : SECsConnectionMode.Passive;
			SECsPortType portType = protocol == GemConnectionType.Hsms? SECsPortType.HSMS : SECsPortType.RS232;

			// The HSMS settings are copied whatever the port type, so an RS232 connection still
			// passes them to the compiler.
			SECsHSMS hsms = new SECsHSMS();
			hsms.LinkTest = hsmsData.linktestInterval;
			hsms.IPAddressLocal = hsmsData.localIPAddress;
			hsms.IPAddressRemote = hsmsData.remoteIPAddress;
			hsms.TCPPortLocal = hsmsData.localPortNumber;
			hsms.TCPPortRemote = hsmsData.remotePortNumber;
			hsms.HSMST3 = hsmsData.T3Timeout;
			hsms.HSMST5 = hsmsData.T5Timeout;
			hsms.HSMST6 = hsmsData.T6Timeout;
			hsms.HSMST7 = hsmsData.T7Timeout;
			hsms.HSMST8 = hsmsData.T8Timeout;

            _secsCompiler = new SECsCompiler(portType, connMode, hsms, EquipmentModel.Nameable.id
                , EquipmentModel.Logger.secsLogEnabled, EquipmentModel.Logger.smlLogEnabled);
			_secsCompiler.DeviceId = EquipmentModel.GemConnection.deviceId;

			// Every exception in this block, including the one thrown for a failed Verify, lands
			// in the catch below and is replaced by the same invalid-license SECsHostException.
			try
			{
				if(EquipmentModel.License.licensePath == string.Empty)
				{
					FireErrorEvent("Warning: unlicensed version. Limited to one hour connection", "SecsToTool.Net");
					// AutoReset is false, so the timer fires once, on a thread-pool thread, and
					// calls OnLicenseTimer one hour after Initialize.
					timerLicense = new System.Timers.Timer(1000*60*60); //one hour timer
					timerLicense.Elapsed += new ElapsedEventHandler(OnLicenseTimer);
					timerLicense.AutoReset = false;
					timerLicense.Enabled = true;
				}
				else
				{
					LicenseVerifer licenseVerifier = new LicenseVerifer(EquipmentModel.License.licensePath);
					if(!licenseVerifier.Verify(
						SecsToToolLiteLicense.ProductId, 
						SecsToToolLiteLicense.Version,
						SecsToToolLiteLicense.BaseKey))
					{
						throw new SECsHostException("Invalid SecsToTool.Net License file! Please make sure you have a valid license file");
					}
					FireErrorEvent("Message: Licensed successfully", "SecsToTool.Net");
				}
			}
			catch(Exception)
			{
				throw new SECsHostException("Invalid SecsToTool.Net License file! Please make sure you have a valid license file");
				
			}
		}
		/// <summary>
		/// Does nothing while _initialized is true. The file is loaded into an XmlDocument and its
		/// InnerXml string is handed to the serializer. A missing file is reported with its own
		/// message, a license SECsHostException passes through unchanged, and any other failure
		/// becomes a generic model error. Compiler handlers are attached only after the compiler
		/// exists and before the flag is set.
		/// </summary>
		public virtual void Initialize(string equipmentModelPath)
		{
			try
			{
				if(!_initialized)
				{
					// Deserialize EquipmentModel
                    SECsSerializer serializer = new SECsSerializer();
                    XmlDocument document = new XmlDocument();
                    document.Load(equipmentModelPath); 
                    _equipmentModel = serializer.Deserialize(document.InnerXml);

					// Intialize SECsCompiler
                    InitializeGemConnection();

					// Register Event Handlers
                    _secsCompiler.SECsCommNotification += new SECsManagerEventHandler(OnSECsCommNotification);
                    _secsCompiler.SECsPrimaryNotification += new SECsManagerEventHandler(OnSECsPrimaryNotification);
                    _secsCompiler.SECsSecondaryNotification += new SECsManagerEventHandler(OnSECsSecondaryNotification);
                    _secsCompiler.SECsErrorNotification += new SECsErrorEventHandler(OnSECsErrorNotification);

					_initialized = true;
				}
			}
			catch (FileNotFoundException fne)
			{
				throw new SECsHostException("Failed to initialized equipment model! " + fne.Message);
			}
			catch (SECsHostException sece)
			{
				throw sece;
			}
			catch (Exception)
			{
				throw new SECsHostException("Failed to initialized equipment model! Model could not be corrupted or non compliant to the schema");
			}
		}
		
		#region Firing Events to upper layer
		/// <summary>
		/// Raises the event only when a handler is attached; with none, the event data is dropped.
		/// </summary>
		private void OnSECsPrimaryIn(SECsPrimaryInEventArgs e)
		{
			if(SECsPrimaryIn != null) SECsPrimaryIn(this, e);
		}
		private void OnSECsSecondaryIn(SECsSecondaryInEventArgs e)
		{
			if(SECsSecondaryIn != null) SECsSecondaryIn(this, e);
		}
		/// <summary>
		/// Converts a compiler error into the host's own event args, keeping the message, source
		/// and transaction id.
		/// </summary>
		private void OnSECsErrorNotification(SECsErrorEventArgs e)
		{
			if (SECsHostError != null)
			{
				SECsHostErrorEventArgs args = new SECsHostErrorEventArgs(e.Message, e.Source, e.TransactionId);
				SECsHostError(this, args);
			}
		}
		/// <summary>
		/// Overload for errors built in this class; they are forwarded unchanged.
		/// </summary>
		private void OnSECsErrorNotification(SECsHostErrorEventArgs e)
		{
			if (SECsHostError != null)
			{
				SECsHostError(this, e);
			}
		}
		#endregion
		
		#region Interface for outside to fire primary events
		/// <summary>
		/// Connection-state events carry no inputs and no transaction id.
		/// </summary>
		protected void FireCommunicationEvent(PrimaryEventType primaryEvent)
		{
			SECsPrimaryInEventArgs customEvent = new SECsPrimaryInEventArgs(primaryEvent);
			OnSECsPrimaryIn(customEvent);
		}
		protected void FirePrimaryEvent(PrimaryEventType primaryEvent, SECsMessage inputs, int transactionID)
		{
			SECsPrimaryInEventArgs customEvent = new SECsPrimaryInEventArgs(primaryEvent);
			customEvent.Inputs = inputs;
			customEvent.TransactionID = transactionID;
			OnSECsPrimaryIn(customEvent);
		}

		#endregion
		
		#region Interface for outside to fire secondary events
		/// <summary>
		/// Copies the primary, secondary, id and tag from the transaction, so callers must replace
		/// transaction.Secondary with the rebuilt reply before calling it.
		/// </summary>
		protected void FireSecondaryEvent(SecondaryEventType secondaryEvent, SECsTransaction transaction)
		{
			SECsSecondaryInEventArgs customEvent = new SECsSecondaryInEventArgs(secondaryEvent);
			customEvent.Inputs = transaction.Primary;
			customEvent.Outputs = transaction.Secondary;
			customEvent.TransactionID = transaction.Id;
			customEvent.Tag = transaction.Tag;
			OnSECsSecondaryIn(customEvent);
		}
		#endregion 

		#region Interface for outside to fire Host error events
		protected void FireErrorEvent(string message, string source, int transactionId)
		{
			SECsHostErrorEventArgs e = new SECsHostErrorEventArgs(message, source, transactionId);
			OnSECsErrorNotification(e);
		}
		protected void FireErrorEvent(string message, string source)
		{
			SECsHostErrorEventArgs e = new SECsHostErrorEventArgs(message, source);
			OnSECsErrorNotification(e);
		}
		#endregion

		#endregion
		
		#region Public interfaces for applications to invoke
		/// <summary>
		/// Both calls pass straight to the compiler created in Initialize.
		/// </summary>
		public void Connect()
		{
            _secsCompiler.Connect();
		}
		public void Disconnect()
		{
            _secsCompiler.Disconnect();
		}
		#region Send Out Message to tool
		/// <summary>
		/// Clears the shared tag after CreateTransaction has copied it, so the next request does
		/// not inherit it. Replies sent through ReplyOutStream leave the tag as it is.
		/// </summary>
		protected void ProcessOutStream(SECsTransaction transaction)
		{
			tag = string.Empty;
			_secsCompiler.ProcessOutStream(transaction);
		}
		protected void ReplyOutStream(SECsTransaction transaction)
		{
			_secsCompiler.ReplyOutStream(transaction);
		}

		#endregion		
		#region Event handler for event from SECsCompiler
		/// <summary>
		/// Only Connected and Disconnected are forwarded; any other name is written to the console
		/// and not raised. This handler and the two below are virtual, so subclasses can override
		/// them to handle more messages.
		/// </summary>
		internal virtual void OnSECsCommNotification(object sender, SECsManagerEventArgs e)
		{
			switch (e.EventName)
			{
				case "Connected": 
					FireCommunicationEvent(PrimaryEventType.Connected); 
					break;
				case "Disconnected": 
					FireCommunicationEvent(PrimaryEventType.Disconnected); 
					break;
				default: 
					Console.WriteLine(e.EventName);
					break;
			}
		}
		/// <summary>
		/// Only an incoming S2F17 is answered here. Other primary messages are ignored unless an
		/// override handles them.
		/// </summary>
		internal virtual void OnSECsPrimaryNotification(object sender, SECsManagerEventArgs e)
		{
			switch(e.EventName)
			{
				case "S2F17":
					S2F17Request(e.Transaction);
					break;
			}
		}

		/// <summary>
		/// The keys are the reply's stream and function, and each one is routed to the method named
		/// after the request it answers.
		/// </summary>
		internal virtual void OnSECsSecondaryNotification(object sender, SECsManagerEventArgs e)
		{
			switch(e.EventName)
			{
				case "S2F18":
					S2F17Reply(e.Transaction);
					break;
				case "S7F4":
					S7F3Reply(e.Transaction);
					break;
				case "S7F6":
					S7F5Reply(e.Transaction);
					break;
			}

		}
		/// <summary>
		/// This is the handler registered with the compiler; it forwards to the overload that
		/// converts the args.
		/// </summary>
		private void OnSECsErrorNotification(object sender, SECsErrorEventArgs e)
		{
			OnSECsErrorNotification(e);
		}

		#endregion

        #region Date and Time
        /// <summary>
        /// Sends S2F17 and expects a reply. The S2F18 that comes back is handled by S2F17Reply.
        /// </summary>
        public void DateTimeRequest()
        {
            SECsTransaction transaction = CreateTransaction(true, 2, 17);
            transaction.Name = "Date Time Request";
            ProcessOutStream(transaction);
        }
        /// <summary>
        /// Listeners are told of the request first and synchronously. After that, the S2F18 reply
        /// is built in the clock format set in the model and sent on the same transaction.
        /// </summary>
        private void S2F17Request(SECsTransaction transaction)
        {
            SECsMessage inputs = new SECsMessage();
            inputs.Stream = 2;
            inputs.Function = 17;
            FirePrimaryEvent(PrimaryEventType.DateTimeRequest, inputs, transaction.Id);

            SECsMessage secMsg = new SECsMessage();
            secMsg.Stream = 2;
            secMsg.Function = 18;

            // The reply holds one ASCII item named TIME.
            secMsg.DataItem.Add("TIME");
            secMsg.DataItem["TIME"].Format = SECsFormat.ASCII;

            StringBuilder timeBuilder = new StringBuilder();
            DateTime now = DateTime.Now;

            // The yyyymmddhhmmsscc form is yyyyMMddHHmmss followed by "00", which is 16 characters. The other
            // form is yyMMddHHmmss, which is 12 characters. All parts come from one reading of
            // DateTime.Now, in local time.
            if (EquipmentModel.Clock.timeFormat == TimeFormatType.yyyymmddhhmmsscc)
            {
                timeBuilder.Append(now.ToString("yyyy"));
                timeBuilder.Append(now.ToString("MM"));
                timeBuilder.Append(now.ToString("dd"));
                timeBuilder.Append(now.ToString("HH"));
                timeBuilder.Append(now.ToString("mm"));
                timeBuilder.Append(now.ToString("ss"));
                timeBuilder.Append("00");
            }
            else
            {
                timeBuilder.Append(now.ToString("yy"));
                timeBuilder.Append(now.ToString("MM"));
                timeBuilder.Append(now.ToString("dd"));
                timeBuilder.Append(now.ToString("HH"));
                timeBuilder.Append(now.ToString("mm"));
                timeBuilder.Append(now.ToString("ss"));
            }
            secMsg.DataItem["TIME"].Value = timeBuilder.ToString();
            transaction.Secondary = secMsg;
            ReplyOutStream(transaction);
        }
        /// <summary>
        /// Expects exactly one item; with any other count, an error event is raised and no
        /// DateTimeReply event follows. The value is copied into a fresh S2F18 whose item is named
        /// TIME, so listeners can read it by name.
        /// </summary>
        private void S2F17Reply(SECsTransaction transaction)
        {
            if (transaction.Secondary.DataItem.Count != 1)
            {
                InvalidSecsStructure(2, 18);
                return;
            }
            SECsMessage reply = new SECsMessage();
            reply.Stream = 2;
            reply.Function = 18;
            reply.DataItem.Add("TIME");
            reply.DataItem["TIME"].Format = SECsFormat.ASCII;
            reply.DataItem["TIME"].Value = this.GetItemValue(transaction.Secondary.DataItem[0]);
            transaction.Secondary = reply;
            FireSecondaryEvent(SecondaryEventType.DateTimeReply, transaction);
        }

        #endregion

        #region Equip Process Program
        /// <summary>
        /// Sends S7F3 as a list of PPID and PPBODY, with the PPID format taken from the model. This
        /// overload always sends the body as Binary, while the object overload takes the body
        /// format from the model.
        /// </summary>
        public void SendProcessProgram(string ppid, byte[] ppbody)
        {
            SECsTransaction transaction = CreateTransaction(true, 7, 3);
            transaction.Name = "Process Program Send";
            SECsItem secItem = transaction.Primary.DataItem;

            secItem.Add("Ln");
            secItem["Ln"].Format = SECsFormat.LIST;

            secItem["Ln"].Add("PPID");
            secItem["Ln"]["PPID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ppid;
            secItem["Ln"]["PPID"].Value = ppid;

            secItem["Ln"].Add("PPBODY");
            secItem["Ln"]["PPBODY"].Format = SECsFormat.Binary;
            secItem["Ln"]["PPBODY"].Value = ppbody;

            ProcessOutStream(transaction);
        }
        public void SendProcessProgram(string ppid, object ppbody)
        {
            SECsTransaction transaction = CreateTransaction(true, 7, 3);
            transaction.Name = "Process Program Send";
            SECsItem secItem = transaction.Primary.DataItem;

            secItem.Add("Ln");
            secItem["Ln"].Format = SECsFormat.LIST;

            secItem["Ln"].Add("PPID");
            secItem["Ln"]["PPID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ppid;
            secItem["Ln"]["PPID"].Value = ppid;

            secItem["Ln"].Add("PPBODY");
            secItem["Ln"]["PPBODY"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ppbody;
            secItem["Ln"]["PPBODY"].Value = ppbody;

            ProcessOutStream(transaction);
        }
        /// <summary>
        /// Sends S7F5 with a single PPID item; the S7F6 that answers it is handled by S7F5Reply.
        /// </summary>
        public void ProcessProgramRequest(string ppid)
        {
            SECsTransaction transaction = CreateTransaction(true, 7, 5);
            transaction.Name = "Process Program Request";

            SECsItem secItem = transaction.Primary.DataItem;
            secItem.Add("PPID");
            secItem["PPID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ppid;
            secItem["PPID"].Value = ppid;

            ProcessOutStream(transaction);
        }

        /// <summary>
        /// Needs exactly one item in the S7F4. Its value is copied into an ACKC7 item marked
        /// Binary, whatever format arrived. Any other count raises an error event instead.
        /// </summary>
        private void S7F3Reply(SECsTransaction transaction)
        {
            if (transaction.Secondary.DataItem.Count == 1)
            {
                SECsMessage reply = new SECsMessage();
                reply.Stream = 7;
                reply.Function = 4;
                reply.DataItem.Add("ACKC7");
                reply.DataItem["ACKC7"].Format = SECsFormat.Binary;
                reply.DataItem["ACKC7"].Value = transaction.Secondary.DataItem[0].Value;
                transaction.Secondary = reply;
                FireSecondaryEvent(SecondaryEventType.ProcessProgramSendReply, transaction);
            }
            else
            {
                InvalidSecsStructure(7, 4);
            }
        }
        /// <summary>
        /// The S7F6 must hold one item with two children, which are taken by position as PPID and
        /// then PPBODY, each keeping the format it arrived with. If either check fails, an error
        /// event is raised and no secondary event follows.
        /// </summary>
        private void S7F5Reply(SECsTransaction transaction)
        {
            SECsMessage reply = new SECsMessage();
            if (transaction.Secondary.DataItem.Count != 1)
            {
                InvalidSecsStructure(7, 6);
                return;
            }
            if (transaction.Secondary.DataItem[0].Count != 2)
            {
                InvalidSecsStructure(7, 6);
                return;
            }
            reply.Stream = 7;
            reply.Function = 6;
            reply.DataItem.Add("Ln");
            reply.DataItem["Ln"].Format = SECsFormat.LIST;

            reply.DataItem["Ln"].Add("PPID");
            reply.DataItem["Ln"]["PPID"].Format = transaction.Secondary.DataItem[0][0].Format;
            reply.DataItem["Ln"]["PPID"].Value = transaction.Secondary.DataItem[0][0].Value;

            reply.DataItem["Ln"].Add("PPBODY");
            reply.DataItem["Ln"]["PPBODY"].Format = transaction.Secondary.DataItem[0][1].Format;
            reply.DataItem["Ln"]["PPBODY"].Value = transaction.Secondary.DataItem[0][1].Value;

            transaction.Secondary = reply;
            FireSecondaryEvent(SecondaryEventType.ProcessProgramDataReply, transaction);
        }
        #endregion
       
        #region Common Private methods given to child classes
        /// <summary>
        /// Raises a host error whose source is built from the two numbers; for example, 7 and 6
        /// give "S7F6".
        /// </summary>
        protected void InvalidSecsStructure(int streamId, int functionId)
        {
            string source = "S" + streamId + "F" + functionId;
            string message = "Invalid structure of " + source + " received! Thread is aborted";
            SECsHostErrorEventArgs e = new SECsHostErrorEventArgs(message, source);
            OnSECsErrorNotification(e);
        }
        protected SECsMessage GetSECsMessage(int streamId, int functionId)
        {
            SECsMessage message = new SECsMessage();
            message.Stream = streamId;
            message.Function = functionId;
            return message;
        }
        protected SECsFormat GetVariableFormat(string id, VariableType varType, string type)
        {
            return SECsFormat.ASCII;
        }
        /// <summary>
        /// Returns null for a null item instead of throwing.
        /// </summary>
        protected object GetItemValue(SECsItem item)
        {
            if (item != null)
                return item.Value;
            return null;
        }
        /// <summary>
        /// Scans the model in order; the first matching logical name wins, and -1 means not found.
        /// </summary>
        protected long GetSvIdByLogicalName(string logicalName)
        {
            for (int i = 0; i < EquipmentModel.StatusVariables.Count; i++)
            {
                if (EquipmentModel.StatusVariables[i].logicalName == logicalName)
                    return EquipmentModel.StatusVariables[i].id;
            }
            return -1;
        }
        /// <summary>
        /// Also returns the constant's value type through valueType. When nothing matches,
        /// valueType is ASCII and the result is -1.
        /// </summary>
        protected long GetEcIdByLogicalName(string logicalName, out SECsFormat valueType)
        {
            for (int i = 0; i < EquipmentModel.EquipmentConstants.Count; i++)
            {
                if (EquipmentModel.EquipmentConstants[i].logicalName == logicalName)
                {
                    valueType = (SECsFormat)EquipmentModel.EquipmentConstants[i].valueType;
                    return EquipmentModel.EquipmentConstants[i].id;
                }
            }
            valueType = SECsFormat.ASCII;
            return -1;
        }
        /// <summary>
        /// Same scan as GetSvIdByLogicalName, over the data variables.
        /// </summary>
        protected long GetDvIdByLogicalName(string logicalName)
        {
            for (int i = 0; i < EquipmentModel.DataVariables.Count; i++)
            {
                if (EquipmentModel.DataVariables[i].logicalName == logicalName)
                    return EquipmentModel.DataVariables[i].id;
            }
            return -1;
        }
        /// <summary>
        /// Searches the collection event list; returns -1 when nothing matches.
        /// </summary>
        protected long GetCeIdByLogicalName(string logicalName)
        {
            for (int i = 0; i < EquipmentModel.DataCollections.CEIDs.Count; i++)
            {
                if (EquipmentModel.DataCollections.CEIDs[i].logicalName == logicalName)
                    return EquipmentModel.DataCollections.CEIDs[i].id;
            }
            return -1;
        }
        /// <summary>
        /// Returns the command name, not a numeric ID, from the S2F21 list, or an empty string when
        /// nothing matches. GetHcmdIdByLogicalName does the same over the S2F41 list.
        /// </summary>
        protected string GetRcmdIdByLogicalName(string logicalName)
        {
            for (int i = 0; i < EquipmentModel.RemoteCommand.S2F21.Count; i++)
            {
                if (EquipmentModel.RemoteCommand.S2F21[i].logicalName == logicalName)
                    return EquipmentModel.RemoteCommand.S2F21[i].name;
            }
            return string.Empty;
        }
        protected string GetHcmdIdByLogicalName(string logicalName)
        {
            for (int i = 0; i < EquipmentModel.RemoteCommand.S2F41.Count; i++)
            {
                if (EquipmentModel.RemoteCommand.S2F41[i].logicalName == logicalName)
                    return EquipmentModel.RemoteCommand.S2F41[i].name;
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns the alarm id as text, or an empty string when nothing matches.
        /// </summary>
        protected string GetAlarmIdByLogicalName(string logicalName)
        {
            for (int i = 0; i < EquipmentModel.Alarms.Count; i++)
            {
                if (EquipmentModel.Alarms[i].logicalName == logicalName)
                    return EquipmentModel.Alarms[i].id.ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// Compares against the id's string form, so the match is exact text: "7" matches id 7, but
        /// "07" does not.
        /// </summary>
        protected string GetAlarmLogicalName(string alarmId)
        {
            for (int i = 0; i < EquipmentModel.Alarms.Count; i++)
            {
                if (EquipmentModel.Alarms[i].id.ToString() == alarmId)
                    return EquipmentModel.Alarms[i].logicalName;
            }
            return string.Empty;
        }
        /// <summary>
        /// Translates a raw tool value into its logical value for the status variable whose id text
        /// equals svId. For example, a mapping with toolValue "1" and logicalValue "Idle" turns "1"
        /// into "Idle". If the id or the value has no mapping, the input value comes back
        /// unchanged.
        /// </summary>
        protected string LookUpSvIdMappingValue(string svId, string svValue)
        {
            for (int i = 0; i < EquipmentModel.StatusVariables.Count; i++) 
            {
                if (EquipmentModel.StatusVariables[i].id.ToString() == svId)
                {
                    for (int j = 0; j < EquipmentModel.StatusVariables[i].MappingValueCollection.Count; j++)
                    {
                        MappingValue mv = EquipmentModel.StatusVariables[i].MappingValueCollection[j];
                        if (svValue == mv.toolValue)
                            return mv.logicalValue;
                    }
                }
            }

            return svValue;
        }
        /// <summary>
        /// Same translation as LookUpSvIdMappingValue, over the data variables;
        /// LookUpEcIdMappingValue below does the same over the equipment constants.
        /// </summary>
        protected string LookUpDvIdMappingValue(string dvId, string dvValue)
        {
            for (int i = 0; i < EquipmentModel.DataVariables.Count; i++)
            {
                if (EquipmentModel.DataVariables[i].id.ToString() == dvId)
                {
                    for (int j = 0; j < EquipmentModel.DataVariables[i].MappingValueCollection.Count; j++)
                    {
                        MappingValue mv = EquipmentModel.DataVariables[i].MappingValueCollection[j];
                        if (dvValue == mv.toolValue)
                            return mv.logicalValue;
                    }
                }
            }

            return dvValue;
        }
        protected string LookUpEcIdMappingValue(string ecId, string ecValue)
        {
            for (int i = 0; i < EquipmentModel.EquipmentConstants.Count; i++)
            {
                if (EquipmentModel.EquipmentConstants[i].id.ToString() == ecId)
                {
                    for (int j = 0; j < EquipmentModel.EquipmentConstants[i].MappingValueCollection.Count; j++)
                    {
                        MappingValue mv = EquipmentModel.EquipmentConstants[i].MappingValueCollection[j];
                        if (ecValue == mv.toolValue)
                            return mv.logicalValue;
                    }
                }
            }

            return ecValue;
        }
        /// <summary>
        /// Every outgoing request built here first checks the license expiry flag. It also copies
        /// the current tag into the transaction.
        /// </summary>
        protected SECsTransaction CreateTransaction(bool needReply, int streamId, int functionId)
        {
            if (!_licenseExpires)
            {
                SECsTransaction transaction = new SECsTransaction();
                transaction.NeedReply = needReply;
                transaction.Primary.Stream = streamId;
                transaction.Primary.Function = functionId;
                transaction.Tag = tag;
                return transaction;
            }
            throw new SECsHostException("License expires!!! Please restart the instance again");
        }
		/// <summary>
		/// Returns the current value and then increments it: the first call gives 100 and the next
		/// gives 101.
		/// </summary>
		protected long GetDataId()
		{
			return dataId++;
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Runs once, one hour after Initialize on a setup with an empty license path. It
		/// disconnects, drops the model and sets _licenseExpires so that CreateTransaction refuses
		/// further requests. Nothing in this class clears the flag again.
		/// </summary>
		private void OnLicenseTimer(object sender, ElapsedEventArgs e)
		{
			Disconnect();
			_equipmentModel = null;
			_licenseExpires = true;
			FireErrorEvent("License expires!!! Please restart the instance again", "License Manager");
		}
        #endregion
		#endregion
	}
}
