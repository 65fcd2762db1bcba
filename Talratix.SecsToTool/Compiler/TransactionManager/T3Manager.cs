/*
 * Keeps one one-shot timer per outstanding transaction id in a synchronized Hashtable. Register
 * starts a timer of the configured seconds, and Unregister stops and removes it when the reply
 * arrives. If the timer elapses first, the entry is removed and ITransaction.TimeOut is called
 * with the id and "T3".
 */
using System.Collections;
using System.Timers;

namespace Talratix.SecsToTool.Compiler.TransactionManager
{
    /// <summary>
    /// Carries the transaction id so the shared elapsed handler knows which entry fired.
    /// </summary>
    internal class SECsTimer : System.Timers.Timer
    {
        int _transactionID = 0;
        public SECsTimer(int transactionID)
        {
            _transactionID = transactionID;
        }
        public int TransactionID
        {
            get { return _transactionID; }
            set { _transactionID = value; }
        }
    }

	internal class T3Manager
	{
		#region Private variables
		private Hashtable _t3Registry; 
		private int _timeoutInterval;
		private Common.Interfaces.ITransaction _pTransaction;
		#endregion
		
		#region Get function
		public bool IsTransactionExist (int transactionID)
		{
			return _t3Registry.ContainsKey(transactionID);
		}
		#endregion

		#region Constructor
		public T3Manager(Common.Interfaces.ITransaction pTransaction, int timeoutInterval)
		{
			// Synchronized because elapsed handlers run on thread-pool threads alongside Register
			// and Unregister calls.
			_t3Registry = Hashtable.Synchronized(new Hashtable());
			this._timeoutInterval = timeoutInterval;
			this._pTransaction = pTransaction;
		}
		#endregion

		public void Register (int transactionID)
		{
			SECsTimer timer = new SECsTimer(transactionID);

			timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnT3_Elapsed);
			timer.AutoReset = false;
			timer.Interval = this._timeoutInterval * 1000;
			timer.Enabled = true;
			timer.Start();			
			// Hashtable.Add throws ArgumentException if this id is already registered.
			_t3Registry.Add(transactionID , timer);
		}

		/// <summary>
		/// The id must be registered: a missing id yields a null timer and a
		/// NullReferenceException, which is why ProcessSECsMessage checks IsTransactionExist first.
		/// </summary>
		public void Unregister (int transactionID)
		{
			SECsTimer timer = (SECsTimer)_t3Registry[transactionID];
			timer.Enabled = false;
			timer.Stop();
			_t3Registry.Remove(transactionID);
		}

		private void OnT3_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			//stop timer
			SECsTimer timer = (SECsTimer)sender;
			timer.Enabled = false;
			timer.Stop();

			_t3Registry.Remove(timer.TransactionID);

            this._pTransaction.TimeOut(timer.TransactionID, "T3");
		}		
	}
}
