using Talratix.SecsToTool.Common.Interfaces;

namespace Talratix.SecsToTool.Common.Interfaces
{
	internal interface ICommCallback
	{
		void OnConnected();

		void OnDisconnected();
	}

    internal interface IHost
	{
		void Connect();

		void Initialize();
    }

    /// <summary>
    /// Contract a host link implements to exchange SECS-II messages with a tool and time each
    /// transaction.
    /// </summary>
    public interface ISECsServer
    {
        /// <summary>
        ///     Transaction Id에 의해 Timer를 가동한다.
        /// </summary>
        /// <param name="transactionID">Transaction ID.</param>
        void TriggerTransactionTimer(int transactionID);

        /// <summary>
        ///		SECS-II Server에 연결 여부, HSMS 프로토콜의 경우 Select가 Complete되어도
        ///		Control State가 SELECTED가 되지 않았을 경우 false를 return.
        ///		SELECTED state로 정상 변경했을 때 true return.
        /// </summary>
        /// <returns> 연결 상태에 따라 true or false</returns>
        bool IsConnected();

        /// <summary>
        /// Supplies the ID that pairs a primary message with its reply.
        /// </summary>
        int GetNextTransactionID();

        /// <summary>
        ///		HSMS Protocol의 Transaction Id를 생성하여 반환한다.
        /// </summary>
        /// <returns>Transaction ID.</returns>
        byte[] TransactionID
        {
            get;
        }

        /// <summary>
        ///		TransactionId에 해당하는 Sml Reply 메시지를 전송 받으면 발생되는 이벤트.
        /// </summary>
        event SECsDataArrivalEventHandler SECsDataArrived;

        /// <summary>
        /// Sends an already framed message; replies arrive through SECsDataArrived.
        /// </summary>
        void SendSECSData(Compiler.RawMessage message);

        void Initialize(object sender);

        void OpenListenPort();

        void OpenConnection();

        void CloseConnection();
    }

	internal interface IStream
	{
		/// <summary>
		/// Blocking form: waits up to waitSeconds for the reply message.
		/// </summary>
		SECsMessage ProcessOutStream(SECsTransaction transaction, int waitSeconds);

		void ProcessInStream(Compiler.RawMessage message);

		void ProcessOutStream(SECsTransaction transaction);

		void ReplyOutStream(SECsTransaction transaction);

		/// <summary>
		/// Receives the transaction and timer that expired, so the pending transaction can be
		/// ended.
		/// </summary>
		void ProcessTimeOutError(int transactionId, string timerId);
	}

	internal interface ITransaction
	{
        /// <summary>
        /// Handles a T3 timer that has timed out.
        /// </summary>
        /// <param name="transactionId"> Transaction Id of the T3 Timer that has timed out</param>
        /// <param name="timerId">Timer ID of the T3 Timer that has timed out</param>
		void TimeOut(int transactionId, string timerId);
	}
}
