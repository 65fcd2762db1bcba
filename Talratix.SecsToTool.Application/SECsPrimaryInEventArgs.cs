/*
 * Defines event argument classes for primary events, secondary events and host errors. Primary
 * arguments carry the event kind, an input message and a transaction ID; secondary arguments add
 * an output message and an untyped Tag. Error arguments carry a message, an optional source and a
 * transaction ID. Only the event kind, or the error message, is set by a constructor; everything
 * else is filled in afterwards through setters.
 */
namespace Talratix.SecsToTool.Application
{
	using System;
	using Talratix.SecsToTool.Common;

	public class SECsPrimaryInEventArgs : EventArgs
	{
		/// <summary>
		/// The 0 initializer equals PrimaryEventType.Connected, but the constructor always
		/// overwrites it.
		/// </summary>
		private PrimaryEventType eventId = 0;

		private SECsMessage _inputs;


		private int _transactionID;

		public SECsMessage Inputs
		{
			get { return _inputs; }
			set { _inputs = value; }
		}

		public int TransactionID
		{
			get { return _transactionID; }
			set { _transactionID = value; }
		}

		/// <summary>
		///	Gets or sets the eventId property.
		/// </summary>
		public PrimaryEventType EventId
		{
			get { return eventId; }
			set { eventId = value; }
		}

		public SECsPrimaryInEventArgs(PrimaryEventType primaryEventType)
		{
			this.eventId = primaryEventType;
		}
	}



	public class SECsSecondaryInEventArgs : EventArgs
	{
		private SecondaryEventType eventId = 0;
		private SECsMessage _inputs;
		private SECsMessage _outputs;
		private int _transactionID;
		private object _tag;

		public SECsMessage Inputs
		{
			get { return _inputs; }
			set { _inputs = value; }
		}

		public SECsMessage Outputs
		{
			get { return _outputs; }
			set { _outputs = value; }
		}

		public int TransactionID
		{
			get { return _transactionID; }
			set { _transactionID = value; }
		}

		/// <summary>
		/// Tag is an object slot that this class itself never reads or sets.
		/// </summary>
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		/// <summary>
		///	Gets or sets the eventId property.
		/// </summary>
		public SecondaryEventType EventId
		{
			get { return eventId; }
			set { eventId = value; }
		}


		/// <summary>
		/// Inputs, Outputs, TransactionID and Tag stay null or 0 until they are assigned.
		/// </summary>
		public SECsSecondaryInEventArgs(SecondaryEventType secondaryEventType)
		{
			this.eventId = secondaryEventType;
		}
	}

	public class SECsHostErrorEventArgs : EventArgs
	{
		private int _transactionId;
		private string _message;
		private string _source;

		/// <summary>
		/// With this overload, Source stays null and TransactionId stays 0 unless they are set
		/// later.
		/// </summary>
		public SECsHostErrorEventArgs(string message)
		{
			_message = message;
		}

		public SECsHostErrorEventArgs(string message, string source)
		{
			_message = message;
			_source = source;
		}

		public SECsHostErrorEventArgs(string message, string source, int transactionId)
		{
			_message = message;
			_source = source;
			_transactionId = transactionId;
		}

		public int TransactionId
		{
			get { return _transactionId; }
			set { _transactionId = value; }
		}

		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		public string Source
		{
			get { return _source; }
			set { _source = value; }
		}
	}
}
