/*
 * Implements the host side of a SECS-II exchange with one piece of equipment, using the tool model
 * in EquipmentModel to turn logical names into wire ids and to turn wire replies back into named
 * items. Public methods build a primary message with CreateTransaction(true, stream, function),
 * fill its DataItem tree and hand it to base.ProcessOutStream. Incoming traffic arrives through
 * the two notification overrides, which route each message by its SxFy name to a private handler.
 * Reply handlers check the reply's shape, rebuild it as a new SECsMessage with named items, store
 * it back in transaction.Secondary and call FireSecondaryEvent. Messages the equipment starts are
 * answered with ReplyOutStream and announced through FirePrimaryEvent. Several handlers depend on
 * what the sending method left in the transaction, such as the primary's item names and values or
 * its Name string.
 */
using System;
using Talratix.SecsToTool.Common;
using Talratix.SecsToTool.ComponentModel;
using System.Collections;
using System.Text;

namespace Talratix.SecsToTool.Application
{
	/// <summary>
	/// This class provides the complete definition of SECsHost for most timing critical 
	/// implementation
	/// </summary>
	public abstract class SECsHost : SECsBase 
	{
		/// <summary>
		/// Marker text compared with the string form of an ALCD value in the S5F6 and S5F8
		/// handlers; an entry whose ALCD prints as this text ends decoding of the whole reply with
		/// an error event.
		/// </summary>
		public const string SECsNull = "*null*";

		#region SECsHost public property
		/// <summary>
		/// Use this property to retrieve the Equipment Id from the tool configuration
		/// </summary>
		public string EquipmentId
		{
			// Each identity property reads straight from EquipmentModel.Nameable on every call,
			// with no caching, so it shows the model as it is at the time of reading; if
			// EquipmentModel or Nameable is null, the read throws.
			get { return this.EquipmentModel.Nameable.id; }
		}

		/// <summary>
		/// Use this property to retrieve the Alias from the tool configuration
		/// </summary>
		public string Alias
		{
			get{return this.EquipmentModel.Nameable.alias;}
		}

		/// <summary>
		/// Use this property to retrieve the Description from the tool configuration
		/// </summary>
		public string Description
		{
			get{return this.EquipmentModel.Nameable.description;}
		}

		/// <summary>
		/// Use this property to retrieve the Make from the tool configuration
		/// </summary>
		public string Make
		{
			get{return this.EquipmentModel.Nameable.make;}
		}

		/// <summary>
		/// Use this property to retrieve the Model from the tool configuration
		/// </summary>
		public string Model
		{
			get{return this.EquipmentModel.Nameable.model;}
		}

		/// <summary>
		/// Use this property to retrieve the Locator from the tool configuration
		/// </summary>
		public string Locator
		{
			get{return this.EquipmentModel.Nameable.locator;}
		}

		/// <summary>
		/// Use this property to retrieve the Software revision from the tool configuration
		/// </summary>
		public string SoftwareRevision
		{
			get{return this.EquipmentModel.Nameable.softwareRev;}
		}
		#endregion
		#region SECsHost internal methods
		/// <summary>
		/// Routes a message the equipment started, matched by its SxFy name. S1F1, S1F13, S5F1 and
		/// S6F11 have handlers in this class; any other stream 9 message goes to ProcessStream9
		/// whatever its function, and everything else falls through to the base class.
		/// </summary>
		internal override void OnSECsPrimaryNotification(object sender,SECsManagerEventArgs e) 
		{
			switch(e.EventName)
			{
				#region S1 Primary Message
				case "S1F1" : 
					S1F1Request(e.Transaction);
					break;
				case "S1F13" :
					S1F13Request(e.Transaction);
					break;
				#endregion
				#region User Defined Message
				case "S5F1":
					S5F1Event(e.Transaction);
					break;
				case "S6F11" :
					S6F11Event(e.Transaction);
					break;
				#endregion
				#region Default Message
				default :
					// This test looks at the numeric stream of the primary, not the event name, so
					// for example S9F7 reaches ProcessStream9 with function 7.
					if (e.Transaction.Primary.Stream == 9)
						ProcessStream9(e.Transaction);
					else
						base.OnSECsPrimaryNotification(sender,e);
					break;
				#endregion
			}
		}

		/// <summary>
		/// Routes a reply to a request this host sent. Each case keys on the reply's name, one
		/// function number above the request, and calls the handler named after the request, so
		/// S1F4 goes to S1F3Reply. A reply with no case here goes to the base class, so a new
		/// request method needs a case here for its reply to reach a handler in this class.
		/// </summary>
		internal override void OnSECsSecondaryNotification(object sender,SECsManagerEventArgs e)
		{
			switch(e.EventName)
			{
				case "S1F2":
					S1F1Reply(e.Transaction);
					break;
				case "S1F4":
					S1F3Reply(e.Transaction);
					break;
				case "S1F12":
					S1F11Reply(e.Transaction);
					break;
				case "S1F14":
					S1F13Reply(e.Transaction);
					break;
				case "S1F16":
					S1F15Reply(e.Transaction);
					break;
				case "S1F18":
					S1F17Reply(e.Transaction);
					break;
				case "S2F14":
					S2F13Reply(e.Transaction);
					break;
				case "S2F16":
					S2F15Reply(e.Transaction);
					break;
				case "S2F22":
					S2F21Reply(e.Transaction);
					break;
				case "S2F30":
					S2F29Reply(e.Transaction);
					break;
				case "S2F32":
					S2F31Reply(e.Transaction);
					break;
				case "S2F34":
					S2F33Reply(e.Transaction);
					break;
				case "S2F36":
					S2F35Reply(e.Transaction);
					break;
				case "S2F38":
					S2F37Reply(e.Transaction);
					break;
				case "S2F42":
					S2F41Reply(e.Transaction);
					break;
				case "S5F4":
					S5F3Reply(e.Transaction);
					break;
				case "S5F6":
					S5F5Reply(e.Transaction);
					break;
				case "S5F8":
					S5F7Reply(e.Transaction);
					break;
				case "S6F16":
					S6F15Reply(e.Transaction);
					break;
				case "S7F18":
					S7F17Reply(e.Transaction);
					break;
				case "S7F20":
					S7F19Reply(e.Transaction);
					break;
				default :
					base.OnSECsSecondaryNotification(sender,e);
					break;
			}
		}
		#endregion
		#region SECsHost public methods
		/// <summary>
		/// Host issues a S1F1 message to query the communication
		/// state of the equipment
		/// </summary>
		public void AreYouThere()
		{
			// S1F1 carries no data items; only the transaction name is set before sending.
			SECsTransaction transaction = CreateTransaction(true,1,1);
			transaction.Name = "Are You There Request";
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S1F3 message to request data from the current
		/// value of equipment's variables as defined in the tool configuration
		/// </summary>
		public void EquipmentStatusVariables()
		{
			// Builds one list holding an id item for each status variable in the model, in model
			// order. Each item keeps the variable's logical name as its Name. S1F3Reply later
			// reads these names and ids back from the primary to label the reply values by
			// position. A model with no status variables sends an empty list.
			SECsTransaction transaction = CreateTransaction(true,1,3);
			transaction.Name = "Selected Equipment Status Request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			for(int i = 0 ; i < this.EquipmentModel.StatusVariables.Count ; i++)
			{
				refItem[0].Add();
				refItem[0][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.svid;
				refItem[0][i].Name =  this.EquipmentModel.StatusVariables[i].logicalName;
				refItem[0][i].Value = this.EquipmentModel.StatusVariables[i].id;
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S1F3 message to request data from the current
		/// value of equipment's variables as defined in svList
		/// </summary>
		public void EquipmentStatusVariables(SECsItem svList)
		{
			// Same message as the parameterless overload, but only for the variables named in
			// svList; only each entry's Name is read, as a logical name passed to
			// GetSvIdByLogicalName.
			long svId;
			SECsTransaction transaction = CreateTransaction(true,1,3);
			transaction.Name = "Selected Equipment Status Request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			// An empty svList throws here; the transaction already created is never passed to
			// ProcessOutStream.
			if(svList.Count == 0)
				throw new SECsHostException("svList is empty list");
			for(int i = 0 ; i < svList.Count ; i++)
			{
				refItem[0].Add();
				refItem[0][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.svid;
				svId = GetSvIdByLogicalName(svList[i].Name);
				refItem[0][i].Name =  svList[i].Name;
				refItem[0][i].Value = svId.ToString();
				// The lookup returns -1 for an unknown name. The item is filled with "-1" first,
				// then the throw leaves the method before ProcessOutStream, so one unknown name
				// stops the whole request. Example: names A, B, C with B unknown sends nothing and
				// the exception names B.
				if(svId == -1)
					throw new SECsHostException("Could not find this SV: " + svList[i].Name + " in the tool model. Thread is aborted"); 
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S1F11 message to query all the equipment variables list as
		/// defined in the configuration profile
		/// </summary>
		public void EquipmentStatusVariableNamelist()
		{
			// S1F11 primary built the same way as the S1F3 request: one list of SVIDs from the
			// model, each named by its logical name. S1F11Reply reads only the length of this
			// list, not its names.
			SECsTransaction transaction = CreateTransaction(true,1,11);
			transaction.Name = "Status Variable Namelist Request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			for(int i = 0 ; i < this.EquipmentModel.StatusVariables.Count ; i++)
			{
				refItem[0].Add();
				refItem[0][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.svid;
				refItem[0][i].Name =  this.EquipmentModel.StatusVariables[i].logicalName;
				refItem[0][i].Value = this.EquipmentModel.StatusVariables[i].id;
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S1F11 message to query the equipment variables list 
		/// as defined by svList
		/// </summary>
		public void EquipmentStatusVariableNamelist(SECsItem svList)
		{
			// Checks and lookups follow EquipmentStatusVariables(SECsItem): an empty svList, or
			// any name that resolves to -1, throws before the message is sent.
			long svId;
			SECsTransaction transaction = CreateTransaction(true,1,11);
			transaction.Name = "Status Variable Namelist Request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			if(svList.Count == 0)
				throw new SECsHostException("svList is empty list");
			for(int i = 0 ; i < svList.Count ; i++)
			{
				refItem[0].Add();
				refItem[0][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.svid;
				svId = GetSvIdByLogicalName(svList[i].Name);
				refItem[0][i].Name =  svList[i].Name;
				refItem[0][i].Value = svId.ToString();
				if(svId == -1)
					throw new SECsHostException("Could not find this SV: " + svList[i].Name + " in the tool model. Thread is aborted"); 
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S1F13 message to communicate with the equipment
		/// </summary>
		public void EstablishCommunication()
		{
			// The primary holds one empty list item named Ln; this host fills in no MDLN or
			// SOFTREV.
			SECsTransaction transaction = CreateTransaction(true,1,13);
			transaction.Name = "Establish Communication Request";
			transaction.Primary.DataItem.Add();
			transaction.Primary.DataItem.Items(0).Format = SECsFormat.List;
			transaction.Primary.DataItem.Items(0).Name = "Ln";
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S1F15 message to set the equipment state to offline
		/// using remote command
		/// </summary>
		public void RequestOffline()
		{
			// S1F15 here and S1F17 below carry no data; the equipment's acknowledgement is decoded
			// by S1F15Reply or S1F17Reply.
			SECsTransaction transaction = CreateTransaction(true,1,15);
			transaction.Name = "Offline Request";
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S1F17 message to set the equipment state to online
		/// using remote command
		/// </summary>
		public void RequestOnline()
		{
			SECsTransaction transaction = CreateTransaction(true,1,17);
			transaction.Name = "Online Request";
			base.ProcessOutStream(transaction);
		}
		#endregion
		#region SECsHost private methods
		#region Stream 1 handler
		/// <summary>
		/// Answers an equipment S1F1. Subscribers get a fresh S1F1 message with no data items, then
		/// an empty SECsMessage is set as the secondary and sent with ReplyOutStream. The event is
		/// raised first, so the reply goes out only after FirePrimaryEvent returns.
		/// </summary>
		private void S1F1Request(SECsTransaction transaction)
		{
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 1;
			eventArg.Function = 1;
			FirePrimaryEvent(PrimaryEventType.AreYouThereRequest,eventArg,transaction.Id);
			SECsMessage replyMsgEvtArg = new SECsMessage();
			transaction.Secondary = replyMsgEvtArg;
			base.ReplyOutStream(transaction);
		}

		/// <summary>
		/// Decodes the S1F2 reply. The reply must be a single list of exactly two items; anything
		/// else goes to InvalidSecsStructure and no event is raised. The two positions are read as
		/// MDLN then SOFTREV through GetItemValue and rebuilt as a named Ln list, which replaces
		/// the raw secondary before AreYouThereReply is raised.
		/// </summary>
		private void S1F1Reply(SECsTransaction transaction)
		{
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 1;
			eventArg.Function = 2;
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(1,2);
				return;
			}
			if(transaction.Secondary.DataItem[0].Count != 2)
			{
				base.InvalidSecsStructure(1,2);
				return;
			}
			eventArg.DataItem.Add("Ln");
			eventArg.DataItem["Ln"].Format = SECsFormat.List;
			eventArg.DataItem["Ln"].Add("MDLN");
			eventArg.DataItem["Ln"]["MDLN"].Format = SECsFormat.ASCII;
			eventArg.DataItem["Ln"].Add("SOFTREV");
			eventArg.DataItem["Ln"]["SOFTREV"].Format = SECsFormat.ASCII;
			eventArg.DataItem["Ln"]["MDLN"].Value = base.GetItemValue(transaction.Secondary.DataItem[0][0]);
			eventArg.DataItem["Ln"]["SOFTREV"].Value = base.GetItemValue(transaction.Secondary.DataItem[0][1]);
			transaction.Secondary = eventArg;
			base.FireSecondaryEvent(SecondaryEventType.AreYouThereReply, transaction);
		}
		
		/// <summary>
		/// Decodes S1F4 against the S1F3 request in the same transaction. Position i of the reply
		/// is paired with position i of the request: the request item's Name labels the value, and
		/// its Value (the SVID) goes with the raw reply value to LookUpSvIdMappingValue. Example: a
		/// request for SVIDs 10 and 11 named Temp and Press, answered with two values, gives
		/// Ln{Temp, Press}; a reply with one value raises an error event instead.
		/// </summary>
		private void S1F3Reply(SECsTransaction transaction)
		{
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 1;
			eventArg.Function = 4;
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(1,4);
				return;
			}
			// Only the lengths of the two lists are compared, not the ids; each rebuilt value
			// keeps the format the equipment sent.
			if(transaction.Primary.DataItem[0].Count == transaction.Secondary.DataItem[0].Count)
			{
				eventArg.DataItem.Add("Ln");
				eventArg.DataItem["Ln"].Format = SECsFormat.List;
				for(int i = 0 ; i <  transaction.Primary.DataItem[0].Count ; i++)
				{
					eventArg.DataItem["Ln"].Add(transaction.Primary.DataItem[0][i].Name);
					eventArg.DataItem["Ln"][i].Format = transaction.Secondary.DataItem[0][i].Format;
					eventArg.DataItem["Ln"][i].Value = base.LookUpSvIdMappingValue(transaction.Primary.DataItem[0][i].Value.ToString(),transaction.Secondary.DataItem[0][i].Value.ToString());
				}
			}
			else
			{
				base.FireErrorEvent("Primary and secondary message length mismatch",null,transaction.Id);
				return;
			}
			transaction.Secondary = eventArg;
			base.FireSecondaryEvent(SecondaryEventType.EquipmentStatusVariablesReply, transaction);
		}

		/// <summary>
		/// Decodes S1F12. Besides the matching length check, every entry must hold exactly three
		/// items (SVID, SVNAME, UNITS); the first entry that does not stops decoding with an error
		/// event and no reply event. SVID takes the model's svid format, while SVNAME and UNITS
		/// keep the formats the equipment sent.
		/// </summary>
		private void S1F11Reply(SECsTransaction transaction)
		{
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 1;
			eventArg.Function = 12;
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(1,12);
				return;
			}
			if(transaction.Primary.DataItem[0].Count == transaction.Secondary.DataItem[0].Count)
			{
				eventArg.DataItem.Add("Ln");
				eventArg.DataItem["Ln"].Format = SECsFormat.List;
				for(int i = 0 ; i < transaction.Primary.DataItem[0].Count ; i++)
				{
					if(transaction.Secondary.DataItem[0][i].Count != 3)
					{
						base.FireErrorEvent("Illegal message length in the secondary reply","S1F12",transaction.Id);
						return;
					}
					eventArg.DataItem["Ln"].Add("Ln");
					eventArg.DataItem["Ln"][i].Add("SVID");
					eventArg.DataItem["Ln"][i]["SVID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.svid;
					eventArg.DataItem["Ln"][i]["SVID"].Value = transaction.Secondary.DataItem[0][i][0].Value;
					eventArg.DataItem["Ln"][i].Add("SVNAME");
					eventArg.DataItem["Ln"][i]["SVNAME"].Format = transaction.Secondary.DataItem[0][i][1].Format;
					eventArg.DataItem["Ln"][i]["SVNAME"].Value = transaction.Secondary.DataItem[0][i][1].Value;
					eventArg.DataItem["Ln"][i].Add("UNITS");
					eventArg.DataItem["Ln"][i]["UNITS"].Format = transaction.Secondary.DataItem[0][i][2].Format;
					eventArg.DataItem["Ln"][i]["UNITS"].Value = transaction.Secondary.DataItem[0][i][2].Value;
				}
			}
			else
			{
				base.FireErrorEvent("Primary and secondary message length mismatch","S1F12",transaction.Id);
				return;
			}
			transaction.Secondary = eventArg;
			base.FireSecondaryEvent(SecondaryEventType.EquipmentStatusVariableNamelistReply, transaction);
		}

		/// <summary>
		/// Answers an equipment S1F13. The primary must be one list of two items, read as MDLN and
		/// SOFTREV and passed to subscribers as a named Ln list. A malformed primary goes to
		/// InvalidSecsStructure and returns, so no reply is sent and no event is raised.
		/// </summary>
		private void S1F13Request(SECsTransaction transaction)
        {
			SECsMessage eventArg = new SECsMessage();
			if(transaction.Primary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(1,13);
				return;
			}
			if(transaction.Primary.DataItem[0].Count != 2)
			{
				base.InvalidSecsStructure(1,13);
				return;
			}
			eventArg.DataItem.Add("Ln");
			eventArg.DataItem["Ln"].Format = SECsFormat.List;
			eventArg.DataItem["Ln"].Add("MDLN");
			eventArg.DataItem["Ln"]["MDLN"].Format = SECsFormat.ASCII;
			eventArg.DataItem["Ln"]["MDLN"].Value = transaction.Primary.DataItem[0][0].Value;
			eventArg.DataItem["Ln"].Add("SOFTREV");
			eventArg.DataItem["Ln"]["SOFTREV"].Format = SECsFormat.ASCII;
			eventArg.DataItem["Ln"]["SOFTREV"].Value = transaction.Primary.DataItem[0][1].Value;
			FirePrimaryEvent(PrimaryEventType.EstablishCommunicationRequest,eventArg,transaction.Id);
			SECsMessage replyMsgEvtArg = new SECsMessage();
			// The reply content is fixed: a list whose only item is a one-byte binary 0.
			replyMsgEvtArg.DataItem.Add();
			replyMsgEvtArg.DataItem[0].Format = SECsFormat.List;
			replyMsgEvtArg.DataItem[0].Add();
			replyMsgEvtArg.DataItem[0][0].Format = SECsFormat.Binary;
			replyMsgEvtArg.DataItem[0][0].Value = new byte[]{0};
			transaction.Secondary = replyMsgEvtArg;
			base.ReplyOutStream(transaction);
		}

		/// <summary>
		/// Decodes S1F14, expected as a list of two: COMMACK, then a list of two holding MDLN and
		/// SOFTREV. Each level's length is checked in turn, and any mismatch goes to
		/// InvalidSecsStructure. Values are copied as they arrive, not through GetItemValue, into a
		/// nested Ln{COMMACK, Ln{MDLN, SOFTREV}} tree.
		/// </summary>
		private void S1F13Reply(SECsTransaction transaction)
		{
			SECsMessage replyEventArg = new SECsMessage();
			replyEventArg.Stream = 1;
			replyEventArg.Function = 14;
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(1,14);
				return;
			}
			if(transaction.Secondary.DataItem[0].Count != 2)
			{
				base.InvalidSecsStructure(1,14);
				return;
			}
			if(transaction.Secondary.DataItem[0][1].Count != 2)
			{
				base.InvalidSecsStructure(1,14);
				return;
			}
			replyEventArg.DataItem.Add("Ln");
			replyEventArg.DataItem["Ln"].Format = SECsFormat.List;
			replyEventArg.DataItem["Ln"].Add("COMMACK");
			replyEventArg.DataItem["Ln"]["COMMACK"].Format = SECsFormat.Binary;
			replyEventArg.DataItem["Ln"].Add("Ln");
			replyEventArg.DataItem["Ln"]["Ln"].Format = SECsFormat.List;
			replyEventArg.DataItem["Ln"]["Ln"].Add("MDLN");
			replyEventArg.DataItem["Ln"]["Ln"].Items("MDLN").Format = SECsFormat.ASCII;
			replyEventArg.DataItem["Ln"]["Ln"].Add("SOFTREV");
			replyEventArg.DataItem["Ln"]["Ln"].Items("SOFTREV").Format = SECsFormat.ASCII;
			replyEventArg.DataItem["Ln"]["COMMACK"].Value = transaction.Secondary.DataItem[0][0].Value;
			replyEventArg.DataItem["Ln"]["Ln"].Items("MDLN").Value = transaction.Secondary.DataItem[0][1].Items(0).Value;
			replyEventArg.DataItem["Ln"]["Ln"].Items("SOFTREV").Value = transaction.Secondary.DataItem[0][1].Items(1).Value;
			transaction.Secondary = replyEventArg;
			base.FireSecondaryEvent(SecondaryEventType.EstablishCommunicationReply, transaction);
		}

		/// <summary>
		/// S1F16 here and S1F18 below need exactly one item, the acknowledge code, which
		/// GetItemValue reads into a binary OFLACK or ONLACK item.
		/// </summary>
		private void S1F15Reply(SECsTransaction transaction)
		{
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 1;
			eventArg.Function = 16;
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(1,16);
				return;
			}
			eventArg.DataItem.Add("OFLACK");
			eventArg.DataItem["OFLACK"].Format = SECsFormat.Binary;
			eventArg.DataItem["OFLACK"].Value = base.GetItemValue(transaction.Secondary.DataItem[0]);
			transaction.Secondary = eventArg; 
			base.FireSecondaryEvent(SecondaryEventType.RequestOfflineReply, transaction);
		}

		private void S1F17Reply(SECsTransaction transaction)
		{
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 1;
			eventArg.Function = 18;
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(1,18);
				return;
			}
			eventArg.DataItem.Add("ONLACK");
			eventArg.DataItem["ONLACK"].Format = SECsFormat.Binary;
			eventArg.DataItem["ONLACK"].Value = base.GetItemValue(transaction.Secondary.DataItem[0]);
			transaction.Secondary = eventArg; 
			base.FireSecondaryEvent(SecondaryEventType.RequestOnlineReply, transaction);
		}
		#endregion
		#region Stream 2 handler
		/// <summary>
		/// Host issues a S2F13 message to request the current equipment data constant values 
		/// as defined in the tool configuration
		/// </summary>
		public void EquipmentConstantListRequest()
		{
			// S2F13 primary: one list of ECIDs, one per equipment constant in the model, named by
			// logical name and formatted with the model's ecid format. S2F13Reply uses these names
			// and ids by position to label and map the returned values.
			SECsTransaction transaction = CreateTransaction(true,2,13);
			transaction.Name = "Selected Equipment Status Request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			for(int i = 0 ; i < this.EquipmentModel.EquipmentConstants.Count ; i++)
			{
				refItem[0].Add();
				refItem[0][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ecid;
				refItem[0][i].Name =  this.EquipmentModel.EquipmentConstants[i].logicalName;
				refItem[0][i].Value = this.EquipmentModel.EquipmentConstants[i].id;
			}
			base.ProcessOutStream(transaction);
		}
		
		/// <summary>
		/// Host issues a S2F13 message to request the current equipment data constant values 
		/// and multiple equipment data constant as defined in ecList
		/// </summary>
		public void EquipmentConstantListRequest(SECsItem ecList)
		{
			// Like EquipmentStatusVariables(SECsItem) but for equipment constants: names in ecList
			// resolve through GetEcIdByLogicalName, and an empty list or an id of -1 throws before
			// anything is sent.
			long ecId;
			SECsFormat format;
			SECsTransaction transaction = CreateTransaction(true,2,13);
			transaction.Name = "Status Variable Namelist Request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			if(ecList.Count == 0)
				throw new SECsHostException("ecList is empty list");
			for(int i = 0 ; i < ecList.Count ; i++)
			{
				refItem[0].Add();
				refItem[0][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ecid;
				ecId = GetEcIdByLogicalName(ecList[i].Name, out format);
				refItem[0][i].Name =  ecList[i].Name;
				refItem[0][i].Value = ecId.ToString();
				if(ecId == -1)
					throw new SECsHostException("Could not find this EC: " + ecList[i].Name + " in the tool model. Thread is aborted"); 
			}
			base.ProcessOutStream(transaction);
		}
		
		/// <summary>
		/// Host issues a S2F15 message to change the value of multiple equipment data constant
		/// as defined in the ecList configuration
		/// </summary>
		/// <param name="ecList">collection of equipment data constant</param>
		public void EquipmentConstantUpdate(SECsItem ecList)
		{
			// Builds an S2F15 body of one list with an ECID/value pair for each entry in ecList,
			// whose Name is a logical name and whose Value is the new value. The ECID item uses
			// SecsItemDictionary.ecid as its format, while the value item takes the format
			// GetEcIdByLogicalName returns for that constant. Example: ecList {Speed = 5} sends L[
			// L[ ECID of Speed, 5 in Speed's format ] ].
			SECsTransaction transaction = CreateTransaction(true,2,15);
			transaction.Name = "New Equipment Constant";
			// The empty check runs before any item is built; an unknown name later throws in the
			// middle of building, and nothing is sent.
			if(ecList.Count == 0)
				throw new SECsHostException("ecList is empty");
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			for(int i = 0 ; i < ecList.Count ; i++)
			{
				SECsFormat format = (SECsFormat)SecsItemDictionary.ecid;
				refItem[0].Add();
				refItem[0][i].Format = SECsFormat.List;
				refItem[0][i].Add();
				refItem[0][i][0].Format = format;
				refItem[0][i][0].Name = ecList[i].Name;
				SECsFormat ecFormat;
				long ecId = GetEcIdByLogicalName(ecList[i].Name, out ecFormat);
				if(ecId == -1)
					throw new SECsHostException("Could not find this EC: " + ecList[i].Name + " in the tool model. Thread is aborted");
				refItem[0][i][0].Value = ecId;
				refItem[0][i].Add();
				// The value item's Name is only the text form of the value, so ecList[i].Value
				// must be non-null here for ToString to succeed.
				refItem[0][i][1].Name = ecList[i].Value.ToString();
				refItem[0][i][1].Format = ecFormat;
				refItem[0][i][1].Value = ecList[i].Value;
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S2F21 message to send a remote command 
		/// that is defined in the config attribute.
		/// </summary>
		/// <param name="commandName">Remote command name</param>
		public void RemoteCommand(string commandName)
        {
			// Resolves the S2F21 command from its logical name; an empty result means the model
			// has no such command, and the method throws before filling the message. The sent item
			// holds the id in the rcmd format, with the logical name kept in Tag.
			SECsTransaction transaction = CreateTransaction(true,2,21);
			string rcmdId = GetRcmdIdByLogicalName(commandName);
			if(rcmdId == string.Empty)
				throw new SECsHostException("Remote command: '"+ commandName + "' dos not exist in the tool model. Thread is aborted");
			transaction.Name = "Remote Command Send";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = (SECsFormat)SecsItemDictionary.rcmd;
			refItem[0].Value = GetRcmdIdByLogicalName(commandName);
			refItem[0].Tag = commandName;
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S2F29 message to request equipment data constant
		/// namelist
		/// </summary>
		public void EquipmentConstantNamelist()
		{
			// S2F29 primary: the list of all model ECIDs, with the same shape as
			// EquipmentConstantListRequest; S2F29Reply checks that the reply has as many entries.
			SECsTransaction transaction = CreateTransaction(true,2,29);
			transaction.Name = "Equipment Constant Namelist Request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			for(int i = 0 ; i < this.EquipmentModel.EquipmentConstants.Count ; i++)
			{
				refItem[0].Add();
				refItem[0][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ecid;
				refItem[0][i].Name =  this.EquipmentModel.EquipmentConstants[i].logicalName;
				refItem[0][i].Value = this.EquipmentModel.EquipmentConstants[i].id;
			}
			base.ProcessOutStream(transaction);
		}
		
		/// <summary>
		/// Host issues a S2F29 message to request that a collection of  
		/// equipment data constant namelist as defined in ecNameList.
		/// </summary>
		public void EquipmentConstantNamelist(SECsItem ecNameList)
		{
			// Requests namelists only for the constants named in ecNameList; names resolve as in
			// EquipmentConstantListRequest(SECsItem), with the same throws on an empty list or an
			// id of -1.
			long ecId;
			SECsFormat format;
			SECsTransaction transaction = CreateTransaction(true,2,29);
			transaction.Name = "Equipment Constant Namelist Request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			if(ecNameList.Count == 0)
				throw new SECsHostException("ecNameList is empty");
			for(int i = 0 ; i < ecNameList.Count ; i++)
			{
				refItem[0].Add();
				refItem[0][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ecid;
				ecId = GetEcIdByLogicalName(ecNameList[i].Name, out format);
				refItem[0][i].Name =  ecNameList[i].Name;
				refItem[0][i].Value = ecId.ToString();
				if(ecId == -1)
					throw new SECsHostException("Could not find this EC: " + ecNameList[i].Name + " in the tool model. Thread is aborted"); 
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S2F31 message to set the equipment clock to
		/// current workstation clock
		/// </summary>
		public void DateTimeSetRequest()
		{
			// Sends S2F31 with a single ASCII TIME item built from DateTime.Now, the local clock
			// of this machine.
			SECsTransaction transaction = CreateTransaction(true,2,31);
			transaction.Name = "Date and Time set request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add("TIME");
			refItem["TIME"].Format = SECsFormat.ASCII;
			StringBuilder dateTime = new StringBuilder();
			DateTime now = DateTime.Now;
			// yyyymmddhhmmsscc selects the 16-character form yyyyMMddHHmmss followed by "00" for hundredths.
			// Any other setting gives the 12-character form yyMMddHHmmss. HH is the 24-hour clock
			// in both forms.
			if(this.EquipmentModel.Clock.timeFormat == TimeFormatType.yyyymmddhhmmsscc)
			{
				dateTime.Append(now.ToString("yyyy"));
				dateTime.Append(now.ToString("MM"));
				dateTime.Append(now.ToString("dd"));
				dateTime.Append(now.ToString("HH"));
				dateTime.Append(now.ToString("mm"));
				dateTime.Append(now.ToString("ss"));
				dateTime.Append("00");
			}
			else
			{
				dateTime.Append(now.ToString("yy"));
				dateTime.Append(now.ToString("MM"));
				dateTime.Append(now.ToString("dd"));
				dateTime.Append(now.ToString("HH"));
				dateTime.Append(now.ToString("mm"));
				dateTime.Append(now.ToString("ss"));
			}
			refItem["TIME"].Value = dateTime.ToString();
			base.ProcessOutStream(transaction);
		}

		public void DateTimeSetRequest(DateTime dateTime)
		{
			SECsTransaction transaction = CreateTransaction(true,2,31);
			transaction.Name = "Date and Time set request";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add("TIME");
			refItem["TIME"].Format = SECsFormat.ASCII;
			StringBuilder dateTimeString = new StringBuilder();
			// Formats the given value exactly like the parameterless overload, whatever Kind the
			// caller's DateTime has; no time-zone conversion is made, and the long form always
			// ends in 00 for hundredths.
			if(this.EquipmentModel.Clock.timeFormat == TimeFormatType.yyyymmddhhmmsscc)
			{
				
				dateTimeString.Append(dateTime.ToString("yyyy"));
				dateTimeString.Append(dateTime.ToString("MM"));
				dateTimeString.Append(dateTime.ToString("dd"));
				dateTimeString.Append(dateTime.ToString("HH"));
				dateTimeString.Append(dateTime.ToString("mm"));
				dateTimeString.Append(dateTime.ToString("ss"));
				dateTimeString.Append("00");
			}
			else
			{
				dateTimeString.Append(dateTime.ToString("yy"));
				dateTimeString.Append(dateTime.ToString("MM"));
				dateTimeString.Append(dateTime.ToString("dd"));
				dateTimeString.Append(dateTime.ToString("HH"));
				dateTimeString.Append(dateTime.ToString("mm"));
				dateTimeString.Append(dateTime.ToString("ss"));
			}
			refItem["TIME"].Value = dateTimeString.ToString();
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S2F33 message to either delete all the reports
		/// or define all the reports as defined in the configuration profile
		/// </summary>
		/// <param name="defineReportType">Either delete or define the report</param>
		public void DefineReports(DefineReportType defineReportType)
        {
			string itemName;
			SECsTransaction transaction = CreateTransaction(true,2,33);
			// DeleteReports sends DATAID and an empty report list; any other value defines every
			// report in the model. The Name set in each branch is what S2F33Reply compares to
			// choose the reply event, so "Delete All Reports" must stay identical in both places.
			if(defineReportType == DefineReportType.DeleteReports)
			{
				//Delete all reports
				transaction.Name = "Delete All Reports";
				SECsItem refItem = transaction.Primary.DataItem;
				refItem.Add();
				refItem[0].Format = SECsFormat.List;
				refItem[0].Add("DATAID");
				refItem[0]["DATAID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.dataid;
				refItem[0]["DATAID"].Value = this.GetDataId();
				refItem[0].Add("Ln");
				refItem[0]["Ln"].Format = SECsFormat.List;
			}
			else
			{
				//Define all reports			
				transaction.Name = "Define All Reports";
				SECsItem refItem = transaction.Primary.DataItem;
				refItem.Add();
				refItem[0].Format = SECsFormat.List;
				refItem[0].Add("DATAID");
				refItem[0]["DATAID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.dataid;
				refItem[0]["DATAID"].Value = this.GetDataId();
				refItem[0].Add("Ln");
				refItem[0]["Ln"].Format = SECsFormat.List;
				// One entry per model report, shaped L[ RPTID, L[ VID... ] ]. The item names
				// RPTID0, RPTID1 and so on only label items locally. Example: two reports, the
				// first listing three variables, give two entries, the first with a three-item VID
				// list.
				for(int i = 0 ; i < this.EquipmentModel.DataCollections.RPTIDs.Count; i++)
				{
					refItem[0]["Ln"].Add();
					refItem[0]["Ln"][i].Format = SECsFormat.List;
					itemName = "RPTID" + i.ToString();
					refItem[0]["Ln"][i].Add(itemName);
					refItem[0]["Ln"][i][0].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.rptid;
					refItem[0]["Ln"][i][0].Value = this.EquipmentModel.DataCollections.RPTIDs[i].id;
					refItem[0]["Ln"][i].Add();
					refItem[0]["Ln"][i][1].Format = SECsFormat.List;
					for(int j = 0 ; j < this.EquipmentModel.DataCollections.RPTIDs[i].ReportVariableCollection.Count ; j++)
					{
						ReportVariable varRefType = this.EquipmentModel.DataCollections.RPTIDs[i].ReportVariableCollection[j];
						refItem[0]["Ln"][i][1].Add();
						// Each VID takes the id format of its kind: svid for status variables,
						// ecid for equipment constants and ddid for any other type. The id is sent
						// as its string form.
						if(varRefType.varType == SecsVariableType.StatusVariable)
							refItem[0]["Ln"][i][1][j].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.svid;
						else if(varRefType.varType == SecsVariableType.EquipmentConstant)
							refItem[0]["Ln"][i][1][j].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ecid;
						else
							refItem[0]["Ln"][i][1][j].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ddid;
						refItem[0]["Ln"][i][1][j].Value = varRefType.id.ToString();
					}
				}
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S2F35 message to either unlink the event report or links
		/// all the event report as configured in the tool configuration profile
		/// </summary>
		/// <param name="linkEventReportType">Either unlink event reports or link event reports</param>
		public void LinkEventReport(LinkEventReportType linkEventReportType)
        {
			int i;
			SECsTransaction transaction = CreateTransaction(true,2,35);
			// Unlink sends every model CEID with an empty report list; otherwise each CEID carries
			// the ids of its linked reports. S2F35Reply chooses its event by comparing
			// transaction.Name with "Unlink Event Report", so that text must match on both sides.
			if(linkEventReportType == LinkEventReportType.UnlinkEventReports)
			{
				//Unlink an event report
				transaction.Name = "Unlink Event Report";
				SECsItem refItem = transaction.Primary.DataItem;
				refItem.Add();
				refItem[0].Format = SECsFormat.List;
				refItem[0].Add("DATAID");
				refItem[0]["DATAID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.dataid;
				refItem[0]["DATAID"].Value = this.GetDataId();
				refItem[0].Add("Ln");
				refItem[0]["Ln"].Format = SECsFormat.List;
				for(i = 0 ; i < this.EquipmentModel.DataCollections.CEIDs.Count ; i++)
				{
					refItem[0]["Ln"].Add();
					refItem[0]["Ln"][i].Format = SECsFormat.List;
					refItem[0]["Ln"][i].Add("CEID" + i.ToString());
					refItem[0]["Ln"][i][0].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ceid;
					refItem[0]["Ln"][i][0].Value = this.EquipmentModel.DataCollections.CEIDs[i].id;
					refItem[0]["Ln"][i].Add();
					refItem[0]["Ln"][i][1].Format = SECsFormat.List;
				}
			}
			else
			{
				//Link all event reports
				transaction.Name = "Link Event Report";
				SECsItem refItem = transaction.Primary.DataItem;
				refItem.Add();
				refItem[0].Format = SECsFormat.List;
				refItem[0].Add("DATAID");
				refItem[0]["DATAID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.dataid;
				refItem[0]["DATAID"].Value = this.GetDataId();
				refItem[0].Add("Ln");
				refItem[0]["Ln"].Format = SECsFormat.List;
				for(i = 0 ; i < this.EquipmentModel.DataCollections.CEIDs.Count ; i++)
				{
					refItem[0]["Ln"].Add();
					refItem[0]["Ln"][i].Format = SECsFormat.List;
					refItem[0]["Ln"][i].Add("CEID" + i.ToString());
					refItem[0]["Ln"][i][0].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ceid;
					refItem[0]["Ln"][i][0].Value = this.EquipmentModel.DataCollections.CEIDs[i].id;
					refItem[0]["Ln"][i].Add();
					refItem[0]["Ln"][i][1].Format = SECsFormat.List;
					// Report ids come from the CEID's RPTIDCollection in order; a CEID with no
					// linked reports still sends an empty inner list.
					for(int j = 0 ; j < this.EquipmentModel.DataCollections.CEIDs[i].RPTIDCollection.Count ; j++)
					{
						RPTIDType rptidRefType = this.EquipmentModel.DataCollections.CEIDs[i].RPTIDCollection[j];
						refItem[0]["Ln"][i][1].Add();
						refItem[0]["Ln"][i][1][j].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.rptid;
						refItem[0]["Ln"][i][1][j].Value = rptidRefType.id;
					}
				}
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S2F37 message to either enable all event reports or
		/// disable all event reports.
		/// </summary>
		/// <param name="isEnabled"> true to enable event reports : false to disable event reports</param>
		public void EnableEventReport(bool isEnabled)
        {
			// Sends CEED with an empty CEID list, the SECS-II form that applies the flag to all
			// events. S2F37Reply reads CEED back from this primary to choose between the enable
			// and disable events.
			SECsTransaction transaction = CreateTransaction(true,2,37);
			if(isEnabled)
			{
				transaction.Name = "Enable all Event Reports";
			}
			else
			{
				transaction.Name = "Disable all Event Reports";
			}
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add("Ln");
			refItem["Ln"].Format = SECsFormat.List;
			refItem["Ln"].Add("CEED");
			refItem["Ln"]["CEED"].Format = SECsFormat.Boolean;
			refItem["Ln"]["CEED"].Value = isEnabled;
			refItem["Ln"].Add("Ln");
			refItem["Ln"]["Ln"].Format = SECsFormat.List;
			base.ProcessOutStream(transaction);
		}
		
		/// <summary>
		/// Host issues a S2F37 to enable either event reports or disable
		/// event report as defined in the eventList
		/// </summary>
		/// <param name="eventList">event report</param>
		/// <param name="isEnabled"> true to enable event reports : false to disable event reports</param>
		public void EnableEventReport(SECsItem eventList, bool isEnabled)
        {
			long ceiField;
			SECsTransaction transaction = CreateTransaction(true,2,37);
			// An empty eventList throws, since an empty CEID list is the all-events form that
			// EnableEventReport(bool) sends.
			if(eventList.Count == 0)
				throw new SECsHostException("eventList contains an empty list! To enable/disable all alarm use EnableEventReport(bool) method instead");
			if(isEnabled)
			{
				transaction.Name = "Enable Event Reports";
			}
			else
			{
				transaction.Name = "Disable Event Reports";
			}
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add("Ln");
			refItem["Ln"].Format = SECsFormat.List;
			refItem["Ln"].Add("CEED");
			refItem["Ln"]["CEED"].Format = SECsFormat.Boolean;
			refItem["Ln"]["CEED"].Value = isEnabled;
			refItem["Ln"].Add("Ln");
			refItem["Ln"]["Ln"].Format = SECsFormat.List;
			// Each CEID is resolved from its logical name; -1 throws after the item is added, so
			// one unknown event stops the whole message.
			for(int i = 0 ; i < eventList.Count ; i++)
			{
				refItem["Ln"]["Ln"].Add();
				refItem["Ln"]["Ln"][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ceid;
				ceiField = GetCeIdByLogicalName(eventList[i].Name);
				refItem["Ln"]["Ln"][i].Name = eventList[i].Name;
				refItem["Ln"]["Ln"][i].Value = ceiField.ToString();
				if(ceiField == -1)
					throw new SECsHostException("Event: " + eventList[i].Name + " could not be found in the tool model. Thread is aborted");
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S2F41 message to send a host command 
		/// that is defined in the config attribute based on user parameters stored in commandParameters.
		/// </summary>
		/// <param name="commandName">Remote command name</param>
		/// <param name="commandParameters">Remote command parameters</param>
		public void HostCommand(string commandName, SECsItem commandParameters)
		{
			// Existence is checked against the logical names of the model's S2F41 commands before
			// a transaction is created; GetHcmdIdByLogicalName then supplies the id sent as RCMD.
			if(!CheckHostCommandExist(commandName))
				throw new SECsHostException("Host command: " + " does not exist in the tool model. Thread is aborted");
			SECsTransaction transaction = CreateTransaction(true,2,41);
			string rcmdId = GetHcmdIdByLogicalName(commandName);
			transaction.Name = "Host Command Send";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add("Ln");
			refItem[0].Format = SECsFormat.List;
			refItem[0].Add("RCMD");
			refItem[0][0].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.rcmd;
			refItem[0][0].Value = rcmdId;
			refItem[0][0].Tag = commandName;
			refItem[0].Add("Ln");
			refItem[0][1].Format = SECsFormat.List;
			// commandParameters is read in the shape QueryHostCommandParameters returns: each
			// item's Tag becomes the sent CPNAME, its Name is kept in that CPNAME item's Tag, and
			// its Format and Value become CPVAL. Example: an item named Recipe with Tag RCP and
			// Value "A1" sends L[ RCP, "A1" ]. An empty collection sends an empty parameter list.
			for(int j = 0 ; j < commandParameters.Count ; j++)
			{
				refItem[0][1].Add("Ln");
				refItem[0][1][j].Format = SECsFormat.List;
				refItem[0][1][j].Add("CPNAME");
				refItem[0][1][j][0].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.cpname;
				refItem[0][1][j][0].Tag = commandParameters[j].Name;
				refItem[0][1][j][0].Value = commandParameters[j].Tag;
				refItem[0][1][j].Add("CPVAL");
				refItem[0][1][j][1].Format = commandParameters[j].Format;
				refItem[0][1][j][1].Value = commandParameters[j].Value;
			}
			
			base.ProcessOutStream(transaction);
		}

		#region Stream 2 Reply Handler
		/// <summary>
		/// Decodes S2F14 the same way S1F3Reply decodes S1F4, but maps each value through
		/// LookUpEcIdMappingValue with the ECID from the matching request position.
		/// </summary>
		private void S2F13Reply(SECsTransaction transaction)
		{
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 2;
			eventArg.Function = 14;
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(2,14);
				return;
			}
			if(transaction.Primary.DataItem[0].Count == transaction.Secondary.DataItem[0].Count)
			{
				eventArg.DataItem.Add("Ln");
				eventArg.DataItem["Ln"].Format = SECsFormat.List;
				for(int i = 0 ; i <  transaction.Primary.DataItem[0].Count ; i++)
				{
					eventArg.DataItem["Ln"].Add(transaction.Primary.DataItem[0][i].Name);
					eventArg.DataItem["Ln"][i].Format = transaction.Secondary.DataItem[0][i].Format;
					eventArg.DataItem["Ln"][i].Value = base.LookUpEcIdMappingValue(transaction.Primary.DataItem[0][i].Value.ToString(), transaction.Secondary.DataItem[0][i].Value.ToString());
				}
			}
			else
			{
				base.FireErrorEvent("Primary and secondary message length mismatch","S2F14",transaction.Id);
				return;
			}
			transaction.Secondary = eventArg;
			base.FireSecondaryEvent(SecondaryEventType.EquipmentConstantListReply, transaction);			
		}
		
		/// <summary>
		/// One item is required; the message shell comes from base.GetSECsMessage(2,16) instead of
		/// being built by hand, and only the EAC code is kept.
		/// </summary>
		private void S2F15Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(2,16);
				return;
			}					
			SECsMessage eventArg = base.GetSECsMessage(2,16);
			eventArg.DataItem.Add("EAC");
			eventArg.DataItem["EAC"].Format = SECsFormat.Binary;
			eventArg.DataItem["EAC"].Value = base.GetItemValue(transaction.Secondary.DataItem[0]);
			transaction.Secondary = eventArg;
			base.FireSecondaryEvent(SecondaryEventType.NewEquipmentConstantReply, transaction);
		}

		/// <summary>
		/// CMDA keeps whatever format the equipment used instead of a fixed binary format.
		/// </summary>
		private void S2F21Reply(SECsTransaction transaction)
		{				   
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(2,22);
				return;
			}
			SECsMessage eventArg = base.GetSECsMessage(2,22);
			eventArg.DataItem.Add("CMDA");
			eventArg.DataItem["CMDA"].Format = transaction.Secondary.DataItem[0].Format;
			eventArg.DataItem["CMDA"].Value = base.GetItemValue(transaction.Secondary.DataItem[0]);
			transaction.Secondary = eventArg;
			base.FireSecondaryEvent(SecondaryEventType.RemoteCommandReply, transaction);
		}

		/// <summary>
		/// Decodes S2F30 against the S2F29 request: the entry counts must match, and each entry
		/// must carry exactly six items, read by position as ECID, ECNAME, ECMIN, ECMAX, ECDEF and
		/// UNITS. Only ECID takes the model's format; the rest keep the equipment's formats. A
		/// short entry stops decoding with InvalidSecsStructure and no event.
		/// </summary>
		private void S2F29Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(2,30);
				return;
			}					
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 2;
			eventArg.Function = 30;
			if(transaction.Primary.DataItem[0].Count == transaction.Secondary.DataItem[0].Count)
			{
				eventArg.DataItem.Add("Ln");
				eventArg.DataItem["Ln"].Format = SECsFormat.List;
				for(int i = 0 ; i <  transaction.Secondary.DataItem[0].Count ; i++)
				{
					if(transaction.Secondary.DataItem[0][i].Count != 6)//S2F30 has 6 parameter attribute
					{
						InvalidSecsStructure(2,30);
						return;
					}
					eventArg.DataItem["Ln"].Add("Ln");
					eventArg.DataItem["Ln"][i].Add("ECID");
					eventArg.DataItem["Ln"][i]["ECID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ecid;
					eventArg.DataItem["Ln"][i]["ECID"].Value = transaction.Secondary.DataItem[0][i][0].Value;//reading ECID attribute in S2F30
					eventArg.DataItem["Ln"][i].Add("ECNAME");
					eventArg.DataItem["Ln"][i]["ECNAME"].Format = transaction.Secondary.DataItem[0][i][1].Format;
					eventArg.DataItem["Ln"][i]["ECNAME"].Value = transaction.Secondary.DataItem[0][i][1].Value;//reading ECNAME attribute in S2F30
					eventArg.DataItem["Ln"][i].Add("ECMIN");
					eventArg.DataItem["Ln"][i]["ECMIN"].Format = transaction.Secondary.DataItem[0][i][2].Format;
					eventArg.DataItem["Ln"][i]["ECMIN"].Value = transaction.Secondary.DataItem[0][i][2].Value;//reading ECMIN attribute in S2F30
					eventArg.DataItem["Ln"][i].Add("ECMAX");
					eventArg.DataItem["Ln"][i]["ECMAX"].Format = transaction.Secondary.DataItem[0][i][3].Format;
					eventArg.DataItem["Ln"][i]["ECMAX"].Value = transaction.Secondary.DataItem[0][i][3].Value;//reading ECMAX attribute in S2F30
					eventArg.DataItem["Ln"][i].Add("ECDEF");
					eventArg.DataItem["Ln"][i]["ECDEF"].Format = transaction.Secondary.DataItem[0][i][4].Format;
					eventArg.DataItem["Ln"][i]["ECDEF"].Value = transaction.Secondary.DataItem[0][i][4].Value;//reading ECDEF attribute in S2F30
					eventArg.DataItem["Ln"][i].Add("UNITS");
					eventArg.DataItem["Ln"][i]["UNITS"].Format = transaction.Secondary.DataItem[0][i][5].Format;
					eventArg.DataItem["Ln"][i]["UNITS"].Value = transaction.Secondary.DataItem[0][i][5].Value;//reading UNITS attribute in S2F30
				}
			}
			else
			{
				base.FireErrorEvent("Primary and secondary message length mismatch","S2F30",transaction.Id);
				return;
			}
			transaction.Secondary = eventArg;
			base.FireSecondaryEvent(SecondaryEventType.EquipmentConstantNamelistReply, transaction);	
		}

		/// <summary>
		/// Keeps only the TIACK code from the single reply item.
		/// </summary>
		private void S2F31Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(2,32);
				return;
			}					
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 2;
			eventArg.Function = 32;
			eventArg.DataItem.Add("TIACK");
			eventArg.DataItem["TIACK"].Format = SECsFormat.Binary;
			eventArg.DataItem["TIACK"].Value = base.GetItemValue(transaction.Secondary.DataItem[0]);
			transaction.Secondary = eventArg;
			base.FireSecondaryEvent(SecondaryEventType.DateTimeSetReply, transaction);	
		}

		/// <summary>
		/// The event depends on the Name that DefineReports gave the transaction: the exact text
		/// "Delete All Reports" raises DeleteAllReportsReply, and any other name raises
		/// DefineReportsReply.
		/// </summary>
		private void S2F33Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(2,34);
				return;
			}					
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 2;
			eventArg.Function = 34;
			eventArg.DataItem.Add("DRACK");
			eventArg.DataItem["DRACK"].Format = SECsFormat.Binary;
			eventArg.DataItem["DRACK"].Value = base.GetItemValue(transaction.Secondary.DataItem[0]);
			transaction.Secondary = eventArg;
			if(transaction.Name == "Delete All Reports")
				FireSecondaryEvent(SecondaryEventType.DeleteAllReportsReply, transaction);
			else
				FireSecondaryEvent(SecondaryEventType.DefineReportsReply, transaction);
		}

		/// <summary>
		/// Same Name-based choice as S2F33Reply, keyed on "Unlink Event Report" from
		/// LinkEventReport.
		/// </summary>
		private void S2F35Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(2,36);
				return;
			}					
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 2;
			eventArg.Function = 36;
			eventArg.DataItem.Add("LRACK");
			eventArg.DataItem["LRACK"].Format = SECsFormat.Binary;
			eventArg.DataItem["LRACK"].Value = base.GetItemValue(transaction.Secondary.DataItem[0]);
			transaction.Secondary = eventArg;
			if(transaction.Name == "Unlink Event Report")
				FireSecondaryEvent(SecondaryEventType.UnlinkEventReportsReply, transaction);
			else
				FireSecondaryEvent(SecondaryEventType.LinkEventReportsReply, transaction);
		}

		/// <summary>
		/// Enable or disable is read from the CEED item of the primary still held by the
		/// transaction; a boolean true prints as "True", which upper-cases to "TRUE". This needs
		/// the primary built by EnableEventReport, with CEED under an item named Ln.
		/// </summary>
		private void S2F37Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(2,38);
				return;
			}					
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 2;
			eventArg.Function = 38;
			eventArg.DataItem.Add("ERACK");
			eventArg.DataItem["ERACK"].Format = SECsFormat.Binary;
			eventArg.DataItem["ERACK"].Value = base.GetItemValue(transaction.Secondary.DataItem[0]);
			transaction.Secondary = eventArg;
			if(transaction.Primary.DataItem["Ln"]["CEED"].Value.ToString().ToUpper() == "TRUE")
				FireSecondaryEvent(SecondaryEventType.EnableEventReportReply, transaction);
			else
				FireSecondaryEvent(SecondaryEventType.DisableEventReportReply, transaction);
		}

		/// <summary>
		/// Decodes S2F42 as a list of HACK and a parameter list. Each parameter entry must be a
		/// pair (CPNAME, CPACK); the first entry that is not stops decoding with
		/// InvalidSecsStructure. Copied entries are named Ln0, Ln1 and so on, and keep the
		/// equipment's formats. An empty parameter list is accepted and gives an empty Ln.
		/// </summary>
		private void S2F41Reply(SECsTransaction transaction)
		{
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 2;
			eventArg.Function = 42;
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(2,42);
				return;
			}
			if(transaction.Secondary.DataItem[0].Count != 2)
			{
				base.InvalidSecsStructure(2,42);
				return;
			}
			eventArg.DataItem.Add("Ln");
			eventArg.DataItem[0].Format = SECsFormat.List;
			eventArg.DataItem[0].Add("HACK");
			eventArg.DataItem[0]["HACK"].Format = SECsFormat.Binary;
			eventArg.DataItem[0]["HACK"].Value = base.GetItemValue(transaction.Secondary.DataItem[0][0]);
			eventArg.DataItem[0].Add("Ln");
			eventArg.DataItem[0]["Ln"].Format = SECsFormat.List;
			for(int i = 0 ; i < transaction.Secondary.DataItem[0][1].Count ; i++)
			{
				if(transaction.Secondary.DataItem[0][1][i].Count != 2)
				{
					base.InvalidSecsStructure(2,42);
					return;
				}
				eventArg.DataItem[0][1].Add("Ln" + i.ToString());
				eventArg.DataItem[0][1][i].Format = SECsFormat.List;
				eventArg.DataItem[0][1][i].Add("CPNAME");
				eventArg.DataItem[0][1][i][0].Format = transaction.Secondary.DataItem[0][1][i][0].Format;
				eventArg.DataItem[0][1][i][0].Value = transaction.Secondary.DataItem[0][1][i][0].Value;
				eventArg.DataItem[0][1][i].Add("CPACK");
				eventArg.DataItem[0][1][i][1].Format = transaction.Secondary.DataItem[0][1][i][1].Format;
				eventArg.DataItem[0][1][i][1].Value = transaction.Secondary.DataItem[0][1][i][1].Value;
			}
			transaction.Secondary = eventArg;
			base.FireSecondaryEvent(SecondaryEventType.HostCommandReply, transaction);
		}
		#endregion
		#endregion
		#region Stream 5 handler
		/// <summary>
		/// Host issues a S5F3 message to enable or disable all alarm reports
		/// </summary>
		public void EnableAlarm(bool isToEnable)
		{
			// ALED is one binary byte: 128, the high bit, enables and 0 disables. The ALID item
			// gets a format but no value. S5F3Reply tells enable from disable by the Name set in
			// each branch.
			byte[] alac;
			SECsTransaction transaction = CreateTransaction(true,5,3);
			if(isToEnable)
			{
				alac = new byte[]{128};
				transaction.Name = "Enable Alarm Report";
			}
			else
			{
				alac = new byte[]{0};
				transaction.Name = "Disable Alarm Report";
			}
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			refItem[0].Add("ALED");
			refItem[0]["ALED"].Format = SECsFormat.Binary;
			refItem[0]["ALED"].Value = alac;
			refItem[0].Add("ALID");
			refItem[0]["ALID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.alid;
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S5F3 message to either enable or disable specific alarm report
		/// as defined by alarm.
		/// </summary>
		public void EnableAlarm(string alarm, bool isToEnable)
		{
			byte[] alac;
			SECsTransaction transaction = CreateTransaction(true,5,3);
			// The alarm id comes back as a string that is empty when the logical name is not in
			// the model; that case throws before the message is built. Otherwise the message
			// matches EnableAlarm(bool), with the resolved id in ALID.
			string alarmExist = GetAlarmIdByLogicalName(alarm);
			if(alarmExist == string.Empty)
				throw new SECsHostException("Requested alarm is not defined in the model! Thread is aborted");
			if(isToEnable)
			{
				alac = new byte[]{128};
				transaction.Name = "Enable Alarm Report";
			}
			else
			{
				alac = new byte[]{0};
				transaction.Name = "Disable Alarm Report";
			}
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add();
			refItem[0].Format = SECsFormat.List;
			refItem[0].Add("ALED");
			refItem[0]["ALED"].Format = SECsFormat.Binary;
			refItem[0]["ALED"].Value = alac;
			refItem[0].Add("ALID");
			refItem[0]["ALID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.alid;
			refItem[0]["ALID"].Value = alarmExist;
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S5F5 message to list all known alarms
		/// </summary>
		public void ListAlarms()
        {
			// S5F5 with no data items; the reply is decoded by S5F5Reply.
			SECsTransaction transaction = CreateTransaction(true,5,5);
			transaction.Name = "List All Alarms";
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S5F5 message to list all 
		/// defined alarms  as defined in alList
		/// </summary>
		public void ListAlarms(SECsItem alList)
        {
			// The empty check runs before any transaction is created. The resolved ALIDs are then
			// added directly under DataItem, one per alarm and each named by its logical name; an
			// unknown name throws before the message is sent.
			if(alList.Count == 0)
				throw new SECsHostException("alList is empty! To List all available alarms use ListAlarm() method instead");
			SECsTransaction transaction = CreateTransaction(true,5,5);
			transaction.Name = "List Alarms";
			SECsItem refItem = transaction.Primary.DataItem;
			for(int i = 0 ; i < alList.Count ; i++)
			{
				string alarmExist = GetAlarmIdByLogicalName(alList[i].Name);
				if(alarmExist == string.Empty)
					throw new SECsHostException("Requested alarm is not defined in the model! Thread is aborted");
				refItem.Add();
				refItem[i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.alid;
				refItem[i].Name =  alList[i].Name;
				refItem[i].Value = alarmExist;
			}
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S5F7 message to list all enabled alarms
		/// </summary>
		public void ListEnabledAlarms()
        {
			// S5F7 with no data; S5F7Reply decodes the returned list of enabled alarms.
			SECsTransaction transaction = CreateTransaction(true,5,7);
			transaction.Name = "List All Enabled Alarms";
			base.ProcessOutStream(transaction);
		}
		
		#region Stream 5 Event Handler
		/// <summary>
		/// Handles an equipment S5F1 alarm report, which must be one list of three items: ALCD,
		/// ALID and ALTX. A malformed report goes to InvalidSecsStructure with no reply. A known
		/// alarm is answered with ACKC5 = 0, and subscribers then get AlarmSet or AlarmCleared
		/// carrying the model's logical name and description in place of the equipment's ALID and
		/// ALTX.
		/// </summary>
		private void S5F1Event(SECsTransaction transaction)
		{
			bool isEn = false;
			if(transaction.Primary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(5,1);
				return;
			}
			if(transaction.Primary.DataItem[0].Count != 3)
			{
				base.InvalidSecsStructure(5,1);
				return;
			}
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 5;
			eventArg.Function = 1;
			byte[] ackn;
			SECsMessage replyMsgEvtArg = new SECsMessage();
			replyMsgEvtArg.DataItem.Add("ACKC5");
			replyMsgEvtArg.DataItem["ACKC5"].Format = SECsFormat.Binary;
			// The ALID is matched against model alarm ids as text; an unknown alarm raises an
			// error event and is answered with ACKC5 = 1, with no alarm event.
			ALID alarm = GetAlarm(transaction.Primary.DataItem[0][1].Value.ToString());
			if(alarm == null)
			{
				base.FireErrorEvent("Alarm Id: " + transaction.Primary.DataItem[0][1].Value.ToString() + " is not defined in the Tool Model",
					"S5F12");
				ackn = new byte[]{1};
				replyMsgEvtArg.DataItem["ACKC5"].Value = ackn;
				transaction.Secondary = replyMsgEvtArg;
				ReplyOutStream(transaction);
				return;
			}
			if(transaction.Primary.DataItem[0].Count == 3)
			{
				eventArg.DataItem.Add("Ln");
				eventArg.DataItem["Ln"].Format = SECsFormat.List;
				// The ALCD byte is split in two: bit 7 (value 128) is the set or cleared flag and
				// the other bits are the category. BitArray numbers bits from the low end of the
				// byte, so index 7 is the 128 bit. Example: ALCD 130 gives category 2, Equipment
				// Safety, with isEn true; ALCD 2 gives the same category with isEn false. A value
				// that does not fit in a byte makes Convert.ToByte throw.
				int alaccd = Convert.ToInt32(transaction.Primary.DataItem[0][0].Value);
				byte[] tmparr = new byte[]{Convert.ToByte(transaction.Primary.DataItem[0][0].Value)};
				BitArray tmpBits = new BitArray(tmparr);
				if(alaccd >= 128)
				{
					alaccd -= 128;
				}
				isEn = tmpBits[7];
				string alCat = GetAlarmCategory(alaccd);
				eventArg.DataItem["Ln"].Add("ALCD");
				eventArg.DataItem["Ln"]["ALCD"].Format = SECsFormat.ASCII;
				eventArg.DataItem["Ln"]["ALCD"].Value = alCat;
				eventArg.DataItem["Ln"].Add("ALID");
				eventArg.DataItem["Ln"]["ALID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.alid;
				eventArg.DataItem["Ln"]["ALID"].Value = alarm.logicalName;
				eventArg.DataItem["Ln"].Add("ALTX");
				eventArg.DataItem["Ln"]["ALTX"].Format = SECsFormat.ASCII;
				eventArg.DataItem["Ln"]["ALTX"].Value = alarm.description;
				// The primary is replaced by the decoded message, so code that reads
				// transaction.Primary after this sees the model's names rather than the
				// equipment's raw values.
				transaction.Primary = eventArg;
				ackn = new byte[]{0};
				replyMsgEvtArg.DataItem["ACKC5"].Value = ackn;
				transaction.Secondary = replyMsgEvtArg;
			}
			else
			{
				ackn = new byte[]{1};
				replyMsgEvtArg.DataItem["ACKC5"].Value = ackn;
				transaction.Secondary = replyMsgEvtArg;
			}
			// The acknowledgement is sent before subscribers are told, so the reply does not wait
			// on event handlers.
			ReplyOutStream(transaction);
			if(isEn)
				FirePrimaryEvent(PrimaryEventType.AlarmSet, eventArg,transaction.Id);
			else
				FirePrimaryEvent(PrimaryEventType.AlarmCleared, eventArg,transaction.Id);
			return;
		}
		#endregion
		#region Stream 5 Reply Handler
		/// <summary>
		/// Keeps the ACKC5 code and chooses the event by transaction.Name: exactly "Enable Alarm
		/// Report", as set by either EnableAlarm overload, raises EnableAlarmReportReply, and any
		/// other name raises DisableAlarmReportReply.
		/// </summary>
		private void S5F3Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(5,4);
				return;
			}
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 5;
			eventArg.Function = 4;
			eventArg.DataItem.Add("ACKC5");
			eventArg.DataItem["ACKC5"].Format = SECsFormat.Binary;
			eventArg.DataItem["ACKC5"].Value = base.GetItemValue(transaction.Secondary.DataItem[0]);
			transaction.Secondary = eventArg; 
			if(transaction.Name == "Enable Alarm Report")
				FireSecondaryEvent(SecondaryEventType.EnableAlarmReportReply, transaction);
			else
				FireSecondaryEvent(SecondaryEventType.DisableAlarmReportReply, transaction);
		}

		/// <summary>
		/// Decodes S5F6 as a list of alarm entries, each exactly three items (ALCD, ALID, ALTX).
		/// ALCD is stored with bit 7 removed, next to an ALCDESC text from GetAlarmCategory; ALID
		/// and ALTX are copied from the equipment. The first malformed entry, or one whose ALCD
		/// prints as SECsNull, stops decoding, and no reply event is raised.
		/// </summary>
		private void S5F5Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(5,6);
				return;
			}
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 5;
			eventArg.Function = 6;
			eventArg.DataItem.Add("Ln");
			eventArg.DataItem["Ln"].Format = SECsFormat.List;
			for(int i = 0 ; i < transaction.Secondary.DataItem[0].Count ; i++)
			{
				eventArg.DataItem["Ln"].Add("Ln");
				eventArg.DataItem["Ln"][i].Format = SECsFormat.List;
				if(transaction.Secondary.DataItem[0][i].Count != 3)
				{
					base.InvalidSecsStructure(5,6);
					return;
				}
				if(transaction.Secondary.DataItem[0][i][0].Value.ToString() == SECsNull)
				{
					FireErrorEvent("Illegal value of ALCD received from equipment","S5F6");
					return;
				}
				// Example: ALCD 131 is stored as 3 with ALCDESC "Parameter control warning"; ALCD
				// 3 gives the same pair.
				int alaccd = Convert.ToInt32(transaction.Secondary.DataItem[0][i][0].Value);
				byte[] tmparr = new byte[]{Convert.ToByte(transaction.Secondary.DataItem[0][i][0].Value)};
				BitArray tmpBits = new BitArray(tmparr);
				if(alaccd >= 128)
				{
					alaccd -= 128;
				}
				bool isSet = tmpBits[7];
				string alCat = GetAlarmCategory(alaccd);
				eventArg.DataItem["Ln"][i].Add("ALCD");
				eventArg.DataItem["Ln"][i]["ALCD"].Format = SECsFormat.ASCII;
				eventArg.DataItem["Ln"][i]["ALCD"].Value = alaccd;
				eventArg.DataItem["Ln"][i].Add("ALCDESC");
				eventArg.DataItem["Ln"][i]["ALCDESC"].Format = SECsFormat.ASCII;
				eventArg.DataItem["Ln"][i]["ALCDESC"].Value = alCat;
				eventArg.DataItem["Ln"][i].Add("ALID");
				eventArg.DataItem["Ln"][i]["ALID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.alid;
				eventArg.DataItem["Ln"][i]["ALID"].Value = transaction.Secondary.DataItem[0][i][1].Value;
				eventArg.DataItem["Ln"][i].Add("ALTX");
				eventArg.DataItem["Ln"][i]["ALTX"].Format = SECsFormat.ASCII;
				eventArg.DataItem["Ln"][i]["ALTX"].Value = transaction.Secondary.DataItem[0][i][2].Value;
			}
			transaction.Secondary = eventArg; 
			base.FireSecondaryEvent(SecondaryEventType.ListAlarmsReply, transaction);
		}

		/// <summary>
		/// Decodes S5F8 with the same per-entry rules and layout as S5F5Reply, raising
		/// ListEnabledAlarmsReply instead.
		/// </summary>
		private void S5F7Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(5,8);
				return;
			}
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 5;
			eventArg.Function = 8;
			eventArg.DataItem.Add("Ln");
			eventArg.DataItem["Ln"].Format = SECsFormat.List;
			for(int i = 0 ; i < transaction.Secondary.DataItem[0].Count ; i++)
			{
				eventArg.DataItem["Ln"].Add("Ln");
				eventArg.DataItem["Ln"][i].Format = SECsFormat.List;
				if(transaction.Secondary.DataItem[0][i].Count != 3)
				{
					base.InvalidSecsStructure(5,8);
					return;
				}
				if(transaction.Secondary.DataItem[0][i][0].Value.ToString() == SECsNull)
				{
					FireErrorEvent("Illegal value of ALCD received from equipment","S5F6");
					return;
				}
				int alaccd = Convert.ToInt32(transaction.Secondary.DataItem[0][i][0].Value);
				byte[] tmparr = new byte[]{Convert.ToByte(transaction.Secondary.DataItem[0][i][0].Value)};
				BitArray tmpBits = new BitArray(tmparr);
				if(alaccd >= 128)
				{
					alaccd -= 128;
				}
				bool isSet = tmpBits[7];
				string alCat = GetAlarmCategory(alaccd);
				eventArg.DataItem["Ln"][i].Add("ALCD");
				eventArg.DataItem["Ln"][i]["ALCD"].Format = SECsFormat.ASCII;
				eventArg.DataItem["Ln"][i]["ALCD"].Value = alaccd;
				eventArg.DataItem["Ln"][i].Add("ALCDESC");
				eventArg.DataItem["Ln"][i]["ALCDESC"].Format = SECsFormat.ASCII;
				eventArg.DataItem["Ln"][i]["ALCDESC"].Value = alCat;
				eventArg.DataItem["Ln"][i].Add("ALID");
				eventArg.DataItem["Ln"][i]["ALID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.alid;
				eventArg.DataItem["Ln"][i]["ALID"].Value = transaction.Secondary.DataItem[0][i][1].Value;
				eventArg.DataItem["Ln"][i].Add("ALTX");
				eventArg.DataItem["Ln"][i]["ALTX"].Format = SECsFormat.ASCII;
				eventArg.DataItem["Ln"][i]["ALTX"].Value = transaction.Secondary.DataItem[0][i][2].Value;
			}
			transaction.Secondary = eventArg; 
			base.FireSecondaryEvent(SecondaryEventType.ListEnabledAlarmsReply, transaction);
		}
		#endregion
		#endregion
		#region Stream 6 handler
		/// <summary>
		/// Host issues a S6F15 message to request an event report
		/// as defined in the eventName parameter 
		/// </summary>
		public void EventReportRequest(string eventName)
		{
			// Resolves the CEID from its logical name; -1 throws before anything is sent. The CEID
			// item takes the model's ceid format and the numeric id.
			SECsTransaction transaction = CreateTransaction(true,6,15);
			long eventId = GetCeIdByLogicalName(eventName);
			if(eventId == -1)
				throw new SECsHostException("Requested event: " + eventName + " is not defined in the model! Thread aborted");
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add("CEID");
			refItem["CEID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ceid;
			refItem["CEID"].Value = eventId;
			base.ProcessOutStream(transaction);
		}

		#region Stream 6 Reply Handler
		/// <summary>
		/// S6F16 is decoded by HandleEventReport, the same decoder used for an equipment S6F11; a
		/// null result means the cause was already reported, and no reply event is raised.
		/// </summary>
		private void S6F15Reply(SECsTransaction transaction)
		{
			SECsMessage eventArg = null;
			eventArg = HandleEventReport(transaction.Secondary);
			if(eventArg != null)
			{
				eventArg.Stream = 6;
				eventArg.Function = 16;
				transaction.Secondary = eventArg; 
				FireSecondaryEvent(SecondaryEventType.EventReportReply, transaction);
			}

		}
		#endregion
		#endregion
		#region Stream 6 Event Handler
		/// <summary>
		/// Handles an equipment S6F11 event report. When HandleEventReport decodes it against the
		/// model, the decoded message replaces the primary, ACK6 = 0 is sent, and EventReport is
		/// raised after the reply. When decoding fails, the equipment still gets a reply, with ACK6
		/// = 1, and no event is raised.
		/// </summary>
		private void S6F11Event(SECsTransaction transaction)
		{
			SECsMessage replyMsgEvtArg = new SECsMessage();
			replyMsgEvtArg.Stream = 6;
			replyMsgEvtArg.Function = 12;
			replyMsgEvtArg.DataItem.Add("ACK6");
			replyMsgEvtArg.DataItem["ACK6"].Format = SECsFormat.Binary;
			SECsMessage eventArg = null;
			eventArg = HandleEventReport(transaction.Primary);
			if(eventArg != null)
			{
				eventArg.Stream = 6;
				eventArg.Function = 11;
				transaction.Primary = eventArg; 
				byte[] ackn;
				ackn = new byte[]{0};
				replyMsgEvtArg.DataItem["ACK6"].Value = ackn;
				transaction.Secondary = replyMsgEvtArg;
				ReplyOutStream(transaction);
				FirePrimaryEvent(PrimaryEventType.EventReport,eventArg,transaction.Id);
			}
			else
			{
				byte[] ackn;
				ackn = new byte[]{1};
				replyMsgEvtArg.DataItem["ACK6"].Value = ackn;
				transaction.Secondary = replyMsgEvtArg;
				ReplyOutStream(transaction);
			}

		}
		#endregion
		#region Stream 7 handler
		/// <summary>
		/// Host issues a S7F17 message to delete all process program in the
		/// tool storage
		/// </summary>
		public void DeleteProcessProgram()
		{
			// S7F17 with an empty PPID list, the SECS-II form that asks the equipment to delete
			// every process program.
			SECsTransaction transaction = CreateTransaction(true,7,17);
			transaction.Name = "Delete Process Program";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add("Ln");
			refItem["Ln"].Format = SECsFormat.List;
			base.ProcessOutStream(transaction);
		}

		/// <summary>
		/// Host issues a S7F17 message to delete the PP as defined
		/// in ppList
		/// </summary>
		public void DeleteProcessProgram(SECsItem ppList)
		{
			// An empty ppList throws, because the empty list is the delete-all form sent by the
			// parameterless overload. Each PPID item is named and valued by the entry's Name and
			// takes the model's ppid format.
			if(ppList.Count == 0)
				throw new SECsHostException("ppList is empty! To delete all process program in equipment storage, use DeleteProcessProgram() method instead");
			SECsTransaction transaction = CreateTransaction(true,7,17);
			transaction.Name = "Delete Process Program";
			SECsItem refItem = transaction.Primary.DataItem;
			refItem.Add("Ln");
			refItem["Ln"].Format = SECsFormat.List;
			for(int i = 0 ; i <  ppList.Count ; i++)
			{
				refItem["Ln"].Add(ppList[i].Name);
				refItem["Ln"][i].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ppid;
				refItem["Ln"][i].Value = ppList[i].Name;
			}
			base.ProcessOutStream(transaction);
		}		

		/// <summary>
		/// Host issues a S7F19 message to request the current EPPD
		/// </summary>
		public void CurrentEPPDRequest()
		{
			// S7F19 carries no data; S7F19Reply decodes the returned list.
			SECsTransaction transaction = CreateTransaction(true,7,19);
			transaction.Name = "Current EPPD Request";
			base.ProcessOutStream(transaction);
		}

		#region Stream 7 Reply Handler
		/// <summary>
		/// Copies the single reply item's Value as ACKC7 directly, without passing it through
		/// GetItemValue.
		/// </summary>
		private void S7F17Reply(SECsTransaction transaction)
		{
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(7,18);
				return;
			}
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 7;
			eventArg.Function = 18;
			eventArg.DataItem.Add("ACKC7");
			eventArg.DataItem["ACKC7"].Format = SECsFormat.Binary;
			eventArg.DataItem["ACKC7"].Value = transaction.Secondary.DataItem[0].Value;
			transaction.Secondary = eventArg; 
			base.FireSecondaryEvent(SecondaryEventType.ProcessProgramDeleteAck, transaction);
		}

		/// <summary>
		/// Copies each item of the returned list with its own format and value, unnamed, into a new
		/// Ln list. The new message is built before the length check but is used only when that
		/// check passes.
		/// </summary>
		private void S7F19Reply(SECsTransaction transaction)
		{
			SECsMessage eventArg = new SECsMessage();
			eventArg.Stream = 7;
			eventArg.Function = 20;
			eventArg.DataItem.Add("Ln");
			eventArg.DataItem["Ln"].Format = SECsFormat.List;
			if(transaction.Secondary.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(7,20);
				return;
			}
			for(int i = 0 ; i < transaction.Secondary.DataItem[0].Count ; i++)
			{
				eventArg.DataItem["Ln"].Add();
				eventArg.DataItem["Ln"][i].Format = transaction.Secondary.DataItem[0][i].Format;
				eventArg.DataItem["Ln"][i].Value = transaction.Secondary.DataItem[0][i].Value;
			}
			transaction.Secondary = eventArg; 
			base.FireSecondaryEvent(SecondaryEventType.CurrentEPPDReply, transaction);
		}
		#endregion
		#endregion
		#region Stream 9 handler
		/// <summary>
		/// Turns an equipment stream 9 message into one error event. Functions 1, 3, 5, 7, 9 and 11
		/// carry a single header item (MHEAD, or SHEAD for 9) read through GetItemValue; function
		/// 13 carries a pair read as MEXP and EDID. Any other function matches no case, and the
		/// error event is still raised, with empty text.
		/// </summary>
		private void ProcessStream9(SECsTransaction transaction)
		{
			StringBuilder sb = new StringBuilder();
			switch(transaction.Primary.Function)
			{
				case 1:
					sb.Append("Unrecognized Device ID!\n");
					sb.Append("MHEAD: "+base.GetItemValue(transaction.Primary.DataItem[0])+"\n");
					break;
				case 3:
					sb.Append("Unrecognized Stream Type\n");
					sb.Append("MHEAD: "+base.GetItemValue(transaction.Primary.DataItem[0])+"\n");
					break;
				case 5:
					sb.Append("Unrecognized Function Type\n");
					sb.Append("MHEAD: "+base.GetItemValue(transaction.Primary.DataItem[0])+"\n");
					break;
				case 7:
					sb.Append("Illegal Data\n");
					sb.Append("MHEAD: "+base.GetItemValue(transaction.Primary.DataItem[0])+"\n");
					break;
				case 9:
					sb.Append("Transaction Timer Timeout\n");
					sb.Append("SHEAD: "+base.GetItemValue(transaction.Primary.DataItem[0])+"\n");
					break;
				case 11:
					sb.Append("Data Too Long\n");
					sb.Append("MHEAD: "+base.GetItemValue(transaction.Primary.DataItem[0])+"\n");
					break;
				case 13:
					sb.Append("Conversation Timeout\n");
					sb.Append("MEXP: "+base.GetItemValue(transaction.Primary.DataItem[0][0])+"\n");
					sb.Append("EDID: "+base.GetItemValue(transaction.Primary.DataItem[0][1])+"\n");
					break;
			}
			base.FireErrorEvent(sb.ToString(),"Equipment",transaction.Id); 
		}
		#endregion
		#region Private methods
		/// <summary>
		/// Compares commandName with the logicalName of each S2F41 entry in the model and returns
		/// true on the first match; HostCommand calls this before building its message.
		/// </summary>
		private bool CheckHostCommandExist(string commandName)
		{
			for(int i = 0 ; i < this.EquipmentModel.RemoteCommand.S2F41.Count ; i++)
			{
				if(this.EquipmentModel.RemoteCommand.S2F41[i].logicalName == commandName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Same search over the model's S2F21 entries, but it compares their name field rather than
		/// logicalName.
		/// </summary>
		private bool CheckRemoteCommandExist(string commandName)
		{
			for(int i = 0 ; i < this.EquipmentModel.RemoteCommand.S2F21.Count ; i++)
			{
				if(this.EquipmentModel.RemoteCommand.S2F21[i].name == commandName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Retrieves the host command (S2F41) parameters as defined in the tool model
		/// </summary>
		public SECsItem QueryHostCommandParameters(string commandName)
		{
			// Builds the parameter template for one host command: one item per configured
			// parameter, with Name set to its logical name, Tag to its wire name, Format to its
			// type, and no Value. The caller fills in each Value and passes the collection to
			// HostCommand. Returns null when no S2F41 entry has that logical name; the first
			// matching entry wins.
			for(int i = 0 ; i < this.EquipmentModel.RemoteCommand.S2F41.Count ; i++)
			{
				if(this.EquipmentModel.RemoteCommand.S2F41[i].logicalName == commandName)
				{
					SECsItem cpList = new SECsItem();
					for(int j = 0; j < this.EquipmentModel.RemoteCommand.S2F41[i].CommandParameterCollection.Count; j++)
					{
						CommandParameter cp = this.EquipmentModel.RemoteCommand.S2F41[i].CommandParameterCollection[j];
						cpList.Add(cp.logicalName);
						cpList[j].Tag = cp.name;
						cpList[j].Format = (SECsFormat)cp.parameterType;
					}
					return cpList;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds the decoded shape expected for one event: Ln{DATAID, CEID, Ln{reports}}, where
		/// each report is Ln{RPTID, Ln{variables}}. CEID and RPTID hold logical names, RPTID's Tag
		/// keeps the numeric id for checking, and each variable item is named by its logical name,
		/// with its type in Tag and its id in Value. DATAID is left empty for HandleEventReport to
		/// fill.
		/// </summary>
		private SECsMessage QueryEventReport(string eventId)
		{
			CEID ceiRefType = null;
			int j;
			// Events are matched by the string form of their id against eventId; the first match
			// is used.
			for(j = 0 ; j < this.EquipmentModel.DataCollections.CEIDs.Count ; j++)
			{
				if(this.EquipmentModel.DataCollections.CEIDs[j].id.ToString() == eventId)
				{
					ceiRefType = this.EquipmentModel.DataCollections.CEIDs[j];
					break;
				}
			}
			// An unknown event raises an error event tagged S6F12 and returns null; the callers
			// treat null as already reported.
			if(ceiRefType != null)
			{
				SECsMessage eventArg = new SECsMessage();
				eventArg.DataItem.Add("Ln");
				eventArg.DataItem["Ln"].Format = SECsFormat.List;
				eventArg.DataItem["Ln"].Add("DATAID");
				eventArg.DataItem["Ln"]["DATAID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.dataid;
				eventArg.DataItem["Ln"].Add("CEID");
				eventArg.DataItem["Ln"]["CEID"].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.ceid;
				eventArg.DataItem["Ln"]["CEID"].Value = ceiRefType.logicalName;
				eventArg.DataItem["Ln"].Add("Ln");
				eventArg.DataItem["Ln"]["Ln"].Format = SECsFormat.List;
				for(j = 0 ; j < ceiRefType.RPTIDCollection.Count ; j++)
				{
					eventArg.DataItem["Ln"]["Ln"].Add("Ln");
					eventArg.DataItem["Ln"]["Ln"][j].Format = SECsFormat.List;
					eventArg.DataItem["Ln"]["Ln"][j].Add("RPTID");
					eventArg.DataItem["Ln"]["Ln"][j][0].Format = (SECsFormat)this.EquipmentModel.SecsItemFormats.rptid;
					RPTIDType rptidRefType = ceiRefType.RPTIDCollection[j];
					eventArg.DataItem["Ln"]["Ln"][j][0].Value = rptidRefType.logicalName;
					eventArg.DataItem["Ln"]["Ln"][j][0].Tag = rptidRefType.id;
					eventArg.DataItem["Ln"]["Ln"][j].Add("Ln");
					eventArg.DataItem["Ln"]["Ln"][j]["Ln"].Format = SECsFormat.List;
					for(int k = 0 ; k < rptidRefType.Count ; k++)
					{
						ReportVariable varRef = rptidRefType[k];
						eventArg.DataItem["Ln"]["Ln"][j]["Ln"].Add(varRef.logicalName);
						eventArg.DataItem["Ln"]["Ln"][j]["Ln"][varRef.logicalName].Tag = varRef.varType;
						eventArg.DataItem["Ln"]["Ln"][j]["Ln"][varRef.logicalName].Value = varRef.id;
					}
				}
				return eventArg;
			}
			else
			{
				base.FireErrorEvent("Event Id: " + eventId + " does not exist in the tool model",
					"S6F12"); 
				return null;
			}
		}

		/// <summary>
		/// Decodes an S6F11 or S6F16 body against the model template from QueryEventReport. The
		/// body must be a single list of three items: DATAID, CEID and the report list. The report
		/// count, each report's RPTID in order, and each report's variable count must all match the
		/// model; any mismatch raises an error event and returns null. Matching values are
		/// converted through the SV, EC or DV mapping lookup chosen by the variable's type.
		/// </summary>
		private SECsMessage HandleEventReport(SECsMessage input)
		{
			int i, j;
			SECsMessage eventArg = null;
			if(input.DataItem.Count != 1)
			{
				base.InvalidSecsStructure(input.Stream, input.Function);
				return null;
			}
			if(input.DataItem[0].Count == 3)
			{
				eventArg = QueryEventReport(input.DataItem[0][1].Value.ToString());
				if(eventArg == null)
					return null;
				// DATAID is the only template item filled straight from the equipment, together
				// with its format.
				eventArg.DataItem["Ln"]["DATAID"].Format = input.DataItem[0][0].Format;
				eventArg.DataItem["Ln"]["DATAID"].Value = input.DataItem[0][0].Value;
				// Any exception while walking the nested items, such as an index past the end of a
				// short report, becomes InvalidSecsStructure and a null result.
				try
				{
					// eventArg.DataItem[0][2] is the template's report list, the third child after
					// DATAID and CEID.
					if(input.DataItem[0][2].Count != eventArg.DataItem[0][2].Count)
					{
						FireErrorEvent("Event Id: " + input.DataItem[0][1].Value.ToString() + 
							" has a mismatch count of total reports sent by equipment as compared to what is configured in the tool model. Please verify your tool model configuration for this event!",
							"S6F12"); 
						return null;
					}
					for(i = 0 ; i < input.DataItem[0][2].Count ; i++)
					{
						// Reports are compared by position: the equipment's RPTID at i must equal,
						// as text, the id kept in the template's Tag at i. Example: if the model
						// links reports 5 then 7 and the equipment sends 7 then 5, decoding stops
						// with a mismatch.
						if(input.DataItem[0][2][i][0].Value.ToString() != eventArg.DataItem["Ln"]["Ln"][i][0].Tag.ToString())
						{
							FireErrorEvent("Report Id mismatch! Please verify your Tool Model configuration setting for this event.",
								"S6F12");
							return null;
						}
						eventArg.DataItem["Ln"]["Ln"][i][0].Format = input.DataItem[0][2][i][0].Format;
						if(input.DataItem[0][2][i][1].Count != eventArg.DataItem[0][2][i][1].Count)
						{
							FireErrorEvent("Report Id: " + input.DataItem[0][2][i][0].Value.ToString() + 
								" has a mismatch count of variables sent by equipment as compared to what is configured in the tool model. Please verify your tool model configuration for this report!",
								"S6F12"); 
							return null;
						}
						// Each value keeps the equipment's format; its template Value (the
						// variable id) and the raw value go to the lookup, whose result replaces
						// the id.
						for(j = 0 ;  j < input.DataItem[0][2][i][1].Count ; j++)
						{
							eventArg.DataItem["Ln"]["Ln"][i]["Ln"][j].Format = input.DataItem[0][2][i][1][j].Format;
							SECsBase.VariableType varRefType = (SECsBase.VariableType) eventArg.DataItem["Ln"]["Ln"][i]["Ln"][j].Tag;
							if(varRefType == SECsBase.VariableType.StatusVariable)
							{
								eventArg.DataItem["Ln"]["Ln"][i]["Ln"][j].Value = base.LookUpSvIdMappingValue(eventArg.DataItem["Ln"]["Ln"][i]["Ln"][j].Value.ToString(),input.DataItem[0][2][i][1][j].Value.ToString());
							}
							else if(varRefType == SECsBase.VariableType.EquipmentConstant)
							{
								eventArg.DataItem["Ln"]["Ln"][i]["Ln"][j].Value = base.LookUpEcIdMappingValue(eventArg.DataItem["Ln"]["Ln"][i]["Ln"][j].Value.ToString(),input.DataItem[0][2][i][1][j].Value.ToString());
							}
							else
								eventArg.DataItem["Ln"]["Ln"][i]["Ln"][j].Value = base.LookUpDvIdMappingValue(eventArg.DataItem["Ln"]["Ln"][i]["Ln"][j].Value.ToString(),input.DataItem[0][2][i][1][j].Value.ToString());
						}
					}
					return eventArg;
				}
				catch
				{
					base.InvalidSecsStructure(input.Stream, input.Function);
					return null;
				}
			}
			else
			{
				base.InvalidSecsStructure(input.Stream, input.Function);
				return null;
			}
		}

		/// <summary>
		/// Maps a category number, which the callers pass with bit 7 already removed, to its text:
		/// 0 to 8 have fixed texts, and any other number, such as 9 or 127, returns "Other
		/// categories".
		/// </summary>
		private string GetAlarmCategory(int alarmCat)
		{
			switch(alarmCat)
			{
				case 0: return "Not used";
				case 1: return "Personal Safety";
				case 2: return "Equipment Safety";
				case 3: return "Parameter control warning";
				case 4: return "Parameter control error";
				case 5: return "Irrecoverable error";
				case 6: return "Equipment status warning";
				case 7: return "Attention flags";
				case 8: return "Data integrity";
				default : return "Other categories";
			}
		}

		/// <summary>
		/// Finds the model alarm whose id, as text, equals alarmId; the first match wins, and null
		/// means the alarm is not in the model.
		/// </summary>
		private ALID GetAlarm(string alarmId)
		{
			for(int i = 0 ; i < this.EquipmentModel.Alarms.Count ; i++)
			{
				if(this.EquipmentModel.Alarms[i].id.ToString() == alarmId)
					return this.EquipmentModel.Alarms[i];
			}
			return null;
		}

		#endregion
		#endregion
	}
}
